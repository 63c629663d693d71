/*
 * Checks the rules the generator relies on, one helper at a time: which type RecognizeType picks
 * for each set of enabled kinds, how keys become property names, how words are pluralized, and how
 * help text wraps. One test runs the whole program to see plural section names turned into
 * singular class names.
 */
using System;
using TelvoNia.ClassFromConfig;
using Xunit;

namespace ClassFromConfig.Tests
{
    /// <summary>
    /// The rules the jobs rest on: type recognition, property names, plural and singular, help wrapping.
    /// </summary>
    public class RuleTests : ProgramRun
    {
        /// <summary>
        /// These rows show the order of precedence. 42 is Int32 when integers are on but Double
        /// with only d. a|b and 1|2 become String[] whenever arrays are on, even with i enabled,
        /// and String otherwise. A value no enabled kind matches falls back to String.
        /// </summary>
        [Theory]
        [InlineData("true", "b,i,d,t,a", typeof(bool))]
        [InlineData("true", "i,d,t,a", typeof(string))]
        [InlineData("42", "b,i,d,t,a", typeof(int))]
        [InlineData("42", "d", typeof(double))]
        [InlineData("1.5", "b,i,d,t,a", typeof(double))]
        [InlineData("2020-01-02", "b,i,d,t,a", typeof(DateTime))]
        [InlineData("a|b", "b,i,d,t,a", typeof(string[]))]
        [InlineData("a|b", "b,i,d,t", typeof(string))]
        [InlineData("1|2", "i,a", typeof(string[]))]
        [InlineData("plain", "b,i,d,t,a", typeof(string))]
        public void TypeRecognition(string value, string options, Type expected)
        {
            // Starting from false and switching on only the letters present makes each row test
            // one exact set. For example, true with i,d,t,a has booleans off and so comes out as
            // String.
            TypeRecognitionOptions typeOptions = new TypeRecognitionOptions(false);
            typeOptions.Boolean = options.Contains("b");
            typeOptions.Integer = options.Contains("i");
            typeOptions.Double = options.Contains("d");
            typeOptions.DateTime = options.Contains("t");
            typeOptions.Array = options.Contains("a");

            Assert.Equal(expected, TypeRecognizer.RecognizeType(value, typeOptions));
        }

        [Theory]
        [InlineData("max-count", "MaxCount")]
        [InlineData("connection_string.name", "ConnectionStringName")]
        [InlineData("2nd value", "TwoNdValue")]
        [InlineData("URL", "URL")]
        public void PropertyNames(string key, string expected)
        {
            // Separators (- _ . and space) are dropped and each part is capitalized. A leading
            // digit is spelled out, so 2nd becomes TwoNd, and an all-caps word such as URL is kept
            // as it is.
            Assert.Equal(expected, Utilities.MakeValidPropertyName(key));
        }

        [Theory]
        [InlineData("Host", "Hosts")]
        [InlineData("Address", "Addresses")]
        [InlineData("Entry", "Entries")]
        public void SingularToPlural(string word, string expected)
        {
            // Three pluralization rules: plain s (Host), es after ss (Address), and y to ies
            // (Entry).
            Assert.Equal(expected, Utilities.SingularToPlural(word));
        }

        [Fact]
        public void PluralSectionNamesGiveSingularElementClasses()
        {
            // Section names ending in ies, s and esses are expected to singularize to Category,
            // Entry and Address. entries uses its own entry element, while the other two use add.
            string config = WriteConfig(
                "<categories><add name=\"a\"/><add name=\"b\"/></categories>\n" +
                "<entries><entry key=\"a\"/><entry key=\"b\"/></entries>\n" +
                "<addresses><add name=\"a\"/><add name=\"b\"/></addresses>");

            Assert.Equal(0, Run(config, "-cs"));
            string code = Generated();
            Assert.Contains("public class CategoryElement : ConfigurationElement", code);
            Assert.Contains("public class CategoryElementCollection : ConfigurationElementCollection", code);
            Assert.Contains("public class EntryElementCollection : ConfigurationElementCollection", code);
            Assert.Contains("public EntryElementCollection Entries", code);
            Assert.Contains("public class AddressElementCollection : ConfigurationElementCollection", code);
        }

        [Fact]
        public void HelpParagraphsWrapAtTheIndent()
        {
            // "-x   one two" is exactly 12 characters, and adding " three" would make 18, so three
            // wraps onto a second line that starts with the five-space indent.
            Assert.Equal(new string[] { "-x   one two", "     three" },
                Utilities.FormatParagraph("-x   one two three", 12, string.Empty, "     "));
        }
    }
}
