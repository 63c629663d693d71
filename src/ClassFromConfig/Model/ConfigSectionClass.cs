/*
 * Models a generated class derived from ConfigurationSection, the kind of class registered in
 * configSections.
 */
using System;
using System.Configuration;
using TelvoNia.ClassFromConfig.Model.Language;

namespace TelvoNia.ClassFromConfig.Model
{
  public class ConfigSectionClass : ConfigElementClass
  {
    public ConfigSectionClass(string name, string nodeName, Namespace ns) : base(name, nodeName, ns)
    {
      Type = typeof(ConfigurationSection);
    }
  }
}
