/*
 * Collects static helpers: turning arbitrary text into a property identifier, merging XML nodes,
 * simple English plural and singular forms, reading an embedded text resource, and word-wrapping
 * paragraphs for console output. MakeValidPropertyName chains regex passes whose order matters.
 * ConsoleWriteParagraph chooses a width and relies on FormatParagraph to split and wrap lines,
 * with separate first-line and continuation indents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Reflection;

namespace TelvoNia.ClassFromConfig
{
    public class Utilities
    {
        public static string MakeValidPropertyName(string s)
        {
            // The passes run in order. Runs of non-alphanumerics become one space, each letter run
            // gets an upper-case first letter, a leading digit becomes its English word, and then
            // the spaces are removed. So "max-items 2" becomes "Max Items 2" and then "MaxItems2".
            // Likewise "3d view" becomes "3D View", then "ThreeD View", then "ThreeDView".
            string propertyName = Regex.Replace(s, "[^a-zA-Z0-9]+", " ", RegexOptions.ECMAScript);
            propertyName = Regex.Replace(propertyName, "[a-zA-Z]+", new MatchEvaluator(CapMatchText));
            propertyName = Regex.Replace(propertyName, "^(\\d)", new MatchEvaluator(DigitToWordMatchText));
            // " *" also matches empty strings, but replacing those with nothing changes nothing,
            // so only the spaces disappear.
            propertyName = Regex.Replace(propertyName, " *", "");

            return propertyName;
        }

        private static string CapMatchText(Match m)
        {
            string s = m.ToString();
            // Only the first character changes and the rest keeps its case, so "xmlFile" becomes
            // "XmlFile".
            if (Char.IsLower(s[0]))
                return Char.ToUpper(s[0]) + s.Substring(1, s.Length - 1);

            return s;
        }

        private static string DigitToWordMatchText(Match m)
        {
            string numbers = "Zero,One,Two,Three,Four,Five,Six,Seven,Eight,Nine";
            string[] words = numbers.Split(',');

            // The match is a single digit, so it indexes the ten words directly; 7 gives Seven.
            return words[Convert.ToInt32(m.Value)];
        }

        /// <summary>
        /// Copies source into dest. Attributes missing from dest are added with the source value,
        /// and existing ones keep theirs. Every child is appended: elements as new empty elements
        /// filled recursively, other nodes imported deeply into dest's document. Children are
        /// appended rather than matched, so merging the same source twice doubles them.
        /// </summary>
        public static void MergeXmlNodes(XmlNode dest, XmlNode source)
        {
            foreach (XmlAttribute att in source.Attributes)
            {
                if (dest.Attributes[att.Name] == null)
                    dest.Attributes.Append(dest.OwnerDocument.CreateAttribute(att.Name)).Value = att.Value;
            }

            foreach (XmlNode node in source.ChildNodes)
            {
                XmlNode newNode = node.NodeType == XmlNodeType.Element ? dest.OwnerDocument.CreateElement(node.Name) : dest.OwnerDocument.ImportNode(node, true);
                dest.AppendChild(newNode);
                if (node.NodeType == XmlNodeType.Element)
                    MergeXmlNodes(newNode, node);
            }
        }

        public static string SingularToPlural(string word)
        {
            // The final s is checked first: class gives classes, entry gives entries, item gives
            // items.
            if (word.EndsWith("s"))
                return word + "es";
            if (word.EndsWith("y"))
                return word.Substring(0, word.Length - 1) + "ies";

            return word + "s";
        }

        internal static string PluralToSingular(string word)
        {
            // Reverses the plural rules in the same order: entries gives entry, classes gives
            // class, items gives item. A word without a final s is returned unchanged.
            if (word.EndsWith("ies"))
                return word.Substring(0, word.Length - 3) + "y";
            if (word.EndsWith("ses"))
                return word.Substring(0, word.Length - 2);
            if (word.EndsWith("s"))
                return word.Substring(0, word.Length - 1);

            return word;
        }

        internal static string GetEmbeddedText(string filename)
        {
            // The resource name is the Utilities namespace, a dot and the filename. The bytes are
            // decoded as ASCII.
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(typeof(Utilities).Namespace + "." + filename))
            {
                int length = (int)stream.Length;
                byte[] b = new byte[length];
                stream.Read(b, 0, length);
                return Encoding.ASCII.GetString(b);
            }
        }

        internal static void ConsoleWriteParagraph(string s, string firstIndent, string indent)
        {
            string[] lines;

            // When LargestWindowWidth reports zero, a width of 80 is used. Otherwise the width is
            // one column less than the console window.
            if (Console.LargestWindowWidth == 0)
                lines = FormatParagraph(s, 80, firstIndent, indent);
            else
                lines = FormatParagraph(s, Console.WindowWidth - 1, firstIndent, indent);

            foreach (string Line in lines)
                Console.WriteLine(Line);
        }

        internal static string[] SplitLines(string s)
        {
            return s.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
        }

        /// <summary>
        /// Splits s on line breaks. Any line that would exceed maxLength with the first indent is
        /// removed and replaced in place by pieces: the first gets firstIndent, later ones get
        /// indent. Lines that fit only get firstIndent. A maxLength of zero or less returns the
        /// lines unwrapped and unindented.
        /// </summary>
        public static string[] FormatParagraph(string s, int maxLength, string firstIndent, string indent)
        {
            List<string> lines;
            int cLine, cStr;
            string str;
            int index;

            lines = new List<string>(s.Split(new string[] { Environment.NewLine }, StringSplitOptions.None));

            if (maxLength > 0)
            {
                for (cLine = 0; cLine < lines.Count; cLine++)
                {
                    if (((lines[cLine]).Length + firstIndent.Length) > maxLength)
                    {
                        cStr = 0;
                        str = lines[cLine];
                        lines.RemoveAt(cLine);

                        while (str.Length > 0)
                        {
                            if ((str.Length + (cStr == 0 ? firstIndent.Length : indent.Length)) > maxLength)
                            {
                                // Breaks at the last space at or before the available width, or
                                // cuts hard at that width (at least one character) when there is
                                // none. With maxLength 10 and no indents, "aaaa bbbb cccc" hits
                                // the space at index 9 and gives "aaaa bbbb" and "cccc".
                                index = maxLength - (cStr > 0 ? indent.Length : firstIndent.Length);
                                while (index > 0 && " ".IndexOf(str[index]) < 0)
                                    --index;
                                if (index <= 0)
                                    index = Math.Max(1, maxLength - (cStr > 0 ? indent.Length : firstIndent.Length));

                                if (cStr == 0)
                                    lines.Insert(cLine, firstIndent + str.Substring(0, index));
                                else
                                    lines.Insert(cLine, indent + str.Substring(0, index).Trim());

                                // Trimming drops the space at the break, so the next piece starts
                                // with a word.
                                str = str.Remove(0, index).Trim();
                                cLine++;
                            }
                            else if (str.Length > 0)
                            {
                                if (cStr == 0)
                                    lines.Insert(cLine, firstIndent + str);
                                else
                                    lines.Insert(cLine, indent + str);
                                cLine++;
                                str = "";
                            }
                            cStr++;
                        }
                        // After the pieces are inserted, cLine points at the following original
                        // line. Stepping back keeps the loop increment from skipping it.
                        cLine--;
                    }
                    else if (firstIndent.Length > 0)
                        lines[cLine] = firstIndent + lines[cLine];
                }
            }
            return lines.ToArray();
        }
    }
}
