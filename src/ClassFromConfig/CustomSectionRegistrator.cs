/*
 * Adds a section entry for a generated configuration section class to an existing config file and
 * saves the file in place. The file is loaded with whitespace preserved, so its formatting
 * survives, and tab and CRLF text nodes are inserted by hand to indent the new markup. It rejects
 * a file with no configuration element and a section name that is already registered. When
 * configSections is absent, it is created as the root's first child.
 */
using System;
using System.Xml;
using TelvoNia.ClassFromConfig.Model;

namespace TelvoNia.ClassFromConfig
{
  public static class CustomSectionRegistrator
  {
    public static void Register(string filename, string assemblyName, ConfigSectionClass c)
    {
      XmlDocument xmlDocument = new XmlDocument();
      xmlDocument.XmlResolver = null;
      xmlDocument.PreserveWhitespace = true;
      xmlDocument.Load(filename);

      XmlNode rootNode = xmlDocument.SelectSingleNode("//configuration");
      if (rootNode == null)
      {
        throw new FormatException("Can not find configuration root node. Not a config file?");
      }

      //try find registation of our custom section
      XmlNode customConfigSectionNode = xmlDocument.SelectSingleNode(string.Format("//configuration/configSections/section[@name='{0}']", c.NodeName));
      // This is raised before anything is changed, so the file is not saved and keeps no duplicate
      // section name.
      if (customConfigSectionNode != null)
      {
        throw new OperationCanceledException(string.Format("Section {0} is already registered", c.NodeName));
      }

      //make sure configSections node is in place
      XmlNode configSectionsNode = xmlDocument.SelectSingleNode("//configuration/configSections");
      if (configSectionsNode == null)
      {
        configSectionsNode = xmlDocument.CreateElement("configSections");
        rootNode.PrependChild(configSectionsNode);
        rootNode.PrependChild(xmlDocument.CreateTextNode("\r\n\t"));
        rootNode.InsertAfter(xmlDocument.CreateTextNode("\r\n"), configSectionsNode);
      }

      //create custom config section registration node
      customConfigSectionNode = xmlDocument.CreateElement("section");
      // An empty configSections gets a line break before the entry; otherwise the entry relies on
      // whitespace already there and adds only tabs.
      if (configSectionsNode.ChildNodes.Count == 0)
      {
        configSectionsNode.AppendChild(xmlDocument.CreateTextNode("\r\n\t\t"));
      }
      else
      {
        configSectionsNode.AppendChild(xmlDocument.CreateTextNode("\t\t"));
      }
      configSectionsNode.AppendChild(customConfigSectionNode);

      //add attributes
      customConfigSectionNode.Attributes.Append(xmlDocument.CreateAttribute("name")).Value = c.NodeName;
      // Writes the assembly-qualified form Namespace.Class, Assembly, for example
      // MyApp.Config.MySection, MyApp.
      customConfigSectionNode.Attributes.Append(xmlDocument.CreateAttribute("type")).Value = string.Format("{0}.{1}, {2}", c.Namespace.Name, c.Name, assemblyName);

      configSectionsNode.AppendChild(xmlDocument.CreateTextNode("\r\n\t"));
      xmlDocument.Save(filename);
    }
  }
}
