/*
 * Adds a classFromConfig section to an existing configuration file and fills it with default
 * entries. The XML is loaded with whitespace preserved. Files without a configuration element, or
 * with the section already declared, are rejected. When configSections is missing it is created at
 * the top of configuration. The section is declared with a name-value handler, its element and a
 * comment are placed right after configSections, one add element is written per setting, and the
 * file is saved over itself. Whitespace text nodes are inserted by hand so the result keeps tab
 * indentation and CRLF line breaks.
 */
using System;
using System.Xml;

namespace TelvoNia.ClassFromConfig
{
    public static class SettingsSectionRegistrator
    {
        public static void Register(string filename)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external resources referenced by the document are not fetched
            // while loading.
            doc.XmlResolver = null;
            // Preserving whitespace keeps the existing layout on save; the hand-made text nodes
            // below depend on this.
            doc.PreserveWhitespace = true;
            doc.Load(filename);
            // The //configuration path matches the first configuration element anywhere in the
            // document.
            XmlNode configuration = doc.SelectSingleNode("//configuration");
            if (configuration == null)
                throw new FormatException("Can not find configuration root node. Not a config file?");

            // A second registration is rejected with OperationCanceledException, so the file never
            // gets duplicate declarations.
            XmlNode sectionsNode = doc.SelectSingleNode("//configuration/configSections/section[@name='classFromConfig']");
            if (sectionsNode != null)
                throw new OperationCanceledException("Settings section is already registered");

            sectionsNode = doc.SelectSingleNode("//configuration/configSections");
            if (sectionsNode == null)
            {
                // A new configSections goes first inside configuration, which the .NET
                // configuration system requires. The two text nodes put it on its own tab-indented
                // line.
                sectionsNode = doc.CreateElement("configSections");
                configuration.PrependChild(sectionsNode);
                configuration.PrependChild(doc.CreateTextNode("\r\n\t"));
                configuration.InsertAfter(doc.CreateTextNode("\r\n"), sectionsNode);
            }

            XmlNode section = doc.CreateElement("section");
            // An empty configSections needs a line break before its first entry. Otherwise only
            // the indent is added after the existing content.
            if (sectionsNode.ChildNodes.Count == 0)
                sectionsNode.AppendChild(doc.CreateTextNode("\r\n\t\t"));
            else
                sectionsNode.AppendChild(doc.CreateTextNode("\t\t"));

            sectionsNode.AppendChild(section);
            section.Attributes.Append(doc.CreateAttribute("name")).Value = "classFromConfig";
            section.Attributes.Append(doc.CreateAttribute("type")).Value = "System.Configuration.NameValueSectionHandler,System";
            // This whitespace puts the closing configSections tag back at one tab.
            sectionsNode.AppendChild(doc.CreateTextNode("\r\n\t"));

            XmlNode sectionNode = doc.CreateElement("classFromConfig");
            // Each InsertAfter places its node directly after configSections, so these calls run
            // in reverse. The final order is configSections, line break, comment, line break,
            // section element, line break.
            configuration.InsertAfter(sectionNode, sectionsNode);
            configuration.InsertAfter(doc.CreateComment("This section is to customize ClassFromConfig (http://classfromconfig.example/)"), sectionsNode);
            configuration.InsertAfter(doc.CreateTextNode("\r\n\r\n\t"), sectionsNode);
            configuration.InsertBefore(doc.CreateTextNode("\r\n\t"), sectionNode);
            configuration.InsertAfter(doc.CreateTextNode("\r\n"), sectionNode);

            // Every add element is preceded by a line break plus two tabs. The last text node
            // drops back to one tab for the closing tag.
            sectionNode.AppendChild(doc.CreateTextNode("\r\n\t\t"));
            XmlNode addNode = doc.CreateElement("add");
            // Each entry is a name and value pair, the form that the NameValueSectionHandler
            // declared above reads.
            addNode.Attributes.Append(doc.CreateAttribute("name")).Value = "namespace";
            addNode.Attributes.Append(doc.CreateAttribute("value")).Value = "TelvoNia.Utilities";
            sectionNode.AppendChild(addNode);
            sectionNode.AppendChild(doc.CreateTextNode("\r\n\t\t"));
            addNode = doc.CreateElement("add");
            addNode.Attributes.Append(doc.CreateAttribute("name")).Value = "class";
            addNode.Attributes.Append(doc.CreateAttribute("value")).Value = "Config";
            sectionNode.AppendChild(addNode);
            sectionNode.AppendChild(doc.CreateTextNode("\r\n\t\t"));
            addNode = doc.CreateElement("add");
            addNode.Attributes.Append(doc.CreateAttribute("name")).Value = "output";
            addNode.Attributes.Append(doc.CreateAttribute("value")).Value = "Config.cs";
            sectionNode.AppendChild(addNode);
            sectionNode.AppendChild(doc.CreateTextNode("\r\n\t\t"));
            addNode = doc.CreateElement("add");
            addNode.Attributes.Append(doc.CreateAttribute("name")).Value = "safe";
            addNode.Attributes.Append(doc.CreateAttribute("value")).Value = "true";
            sectionNode.AppendChild(addNode);
            sectionNode.AppendChild(doc.CreateTextNode("\r\n\t\t"));
            addNode = doc.CreateElement("add");
            addNode.Attributes.Append(doc.CreateAttribute("name")).Value = "type";
            addNode.Attributes.Append(doc.CreateAttribute("value")).Value = "b,i,d,t,a";
            sectionNode.AppendChild(addNode);
            sectionNode.AppendChild(doc.CreateTextNode("\r\n\t\t"));
            addNode = doc.CreateElement("add");
            addNode.Attributes.Append(doc.CreateAttribute("name")).Value = "delimiter";
            addNode.Attributes.Append(doc.CreateAttribute("value")).Value = "|";
            sectionNode.AppendChild(addNode);
            sectionNode.AppendChild(doc.CreateTextNode("\r\n\t\t"));
            addNode = doc.CreateElement("add");
            addNode.Attributes.Append(doc.CreateAttribute("name")).Value = "useComments";
            addNode.Attributes.Append(doc.CreateAttribute("value")).Value = "above";
            sectionNode.AppendChild(addNode);
            sectionNode.AppendChild(doc.CreateTextNode("\r\n\t\t"));
            addNode = doc.CreateElement("add");
            addNode.Attributes.Append(doc.CreateAttribute("name")).Value = "appSettings";
            addNode.Attributes.Append(doc.CreateAttribute("value")).Value = "true";
            sectionNode.AppendChild(addNode);
            sectionNode.AppendChild(doc.CreateTextNode("\r\n\t\t"));
            addNode = doc.CreateElement("add");
            addNode.Attributes.Append(doc.CreateAttribute("name")).Value = "connStrings";
            addNode.Attributes.Append(doc.CreateAttribute("value")).Value = "true";
            sectionNode.AppendChild(addNode);
            sectionNode.AppendChild(doc.CreateTextNode("\r\n\t\t"));
            addNode = doc.CreateElement("add");
            addNode.Attributes.Append(doc.CreateAttribute("name")).Value = "customSections";
            addNode.Attributes.Append(doc.CreateAttribute("value")).Value = "true";
            sectionNode.AppendChild(addNode);
            sectionNode.AppendChild(doc.CreateTextNode("\r\n\t\t"));
            addNode = doc.CreateElement("add");
            addNode.Attributes.Append(doc.CreateAttribute("name")).Value = "excludeSections";
            addNode.Attributes.Append(doc.CreateAttribute("value")).Value = "";
            sectionNode.AppendChild(addNode);
            sectionNode.AppendChild(doc.CreateTextNode("\r\n\t\t"));
            addNode = doc.CreateElement("add");
            addNode.Attributes.Append(doc.CreateAttribute("name")).Value = "registerSection";
            addNode.Attributes.Append(doc.CreateAttribute("value")).Value = "true";
            sectionNode.AppendChild(addNode);
            sectionNode.AppendChild(doc.CreateTextNode("\r\n\t\t"));
            addNode = doc.CreateElement("add");
            addNode.Attributes.Append(doc.CreateAttribute("name")).Value = "sectionAssembly";
            addNode.Attributes.Append(doc.CreateAttribute("value")).Value = "TelvoNia.Utilities";
            sectionNode.AppendChild(addNode);
            sectionNode.AppendChild(doc.CreateTextNode("\r\n\t"));

            // Saves over the loaded file. Formatting outside the new nodes is kept because
            // whitespace was preserved.
            doc.Save(filename);
        }

    }
}
