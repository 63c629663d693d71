/*
 * Loads a config file with external entity resolution turned off and inlines each configuration
 * child that carries a non-empty configSource attribute, returning one merged document.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace TelvoNia.ClassFromConfig
{
  public static class ConfigFileHelpers
  {
    public static XmlDocument LoadConfigXml(string filename)
    {
      XmlDocument doc = new XmlDocument();
      doc.XmlResolver = null;
      doc.Load(filename);
      XmlNodeList externalConfigs = doc.SelectNodes("//configuration/*[@configSource!='']");
      foreach (XmlNode node in externalConfigs)
      {
        XmlDocument sectionDoc = new XmlDocument();
        sectionDoc.XmlResolver = null;
        // configSource is resolved against the main file's directory, so a relative value such as
        // sections/app.config is read from beside that file.
        sectionDoc.Load(Path.Combine(Path.GetDirectoryName(filename), node.Attributes["configSource"].Value));
        XmlNode sectionNode = sectionDoc.SelectSingleNode("//" + node.Name);
        Utilities.MergeXmlNodes(node, sectionNode);
        node.Attributes.Remove(node.Attributes["configSource"]);
      }
      return doc;
    }
  }
}
