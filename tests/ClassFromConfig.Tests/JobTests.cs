/*
 * Runs the program end to end, as its entry point would. Each test writes a configuration file
 * into its temp folder with WriteConfig, calls Run with switches, and checks the exit code, the
 * captured console text and the generated source or the rewritten config. Settings and Sections
 * are shared XML bodies that go inside the configuration root. Most assertions look for exact
 * fragments of generated C#, so they pin down its spacing, escapes and naming. Where a test runs
 * twice, the assertions after the second run expect the same output file to be rewritten, so each
 * Generated call sees only the latest run.
 */
using System.Configuration;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using TelvoNia.ClassFromConfig;
using Xunit;

namespace ClassFromConfig.Tests
{
    /// <summary>
    /// One test a job of shared/JOBS.md, through CommandLine.Run&lt;Program&gt; as Main runs it.
    /// </summary>
    public class JobTests : ProgramRun
    {
        /// <summary>
        /// Holds one key for each kind the type recognizer handles: a boolean, an integer under a
        /// hyphenated key, a double, a date, a value with both | and ; in it, a plain string, and a
        /// key with a backslash. Main is the only connection string the file declares itself.
        /// </summary>
        private const string Settings =
            "<appSettings>\n" +
            "  <add key=\"Enabled\" value=\"true\"/>\n" +
            "  <add key=\"max-count\" value=\"42\"/>\n" +
            "  <add key=\"Ratio\" value=\"1.5\"/>\n" +
            "  <add key=\"Start\" value=\"2020-01-02\"/>\n" +
            "  <add key=\"Hosts\" value=\"a|b;c\"/>\n" +
            "  <add key=\"Name\" value=\"hello\"/>\n" +
            "  <add key=\"Temp\\Dir\" value=\"x\"/>\n" +
            "</appSettings>\n" +
            "<connectionStrings>\n" +
            "  <add name=\"Main\" connectionString=\"Server=x\"/>\n" +
            "</connectionStrings>";

        /// <summary>
        /// Holds custom sections of three shapes. mail has attributes and one child element,
        /// servers is a list of add entries, and hosts repeats its own host element. legacy exists
        /// only to be excluded by a -xs pattern.
        /// </summary>
        private const string Sections =
            "<mail server=\"smtp.example\" port=\"25\">\n" +
            "  <sender address=\"a@b.c\"/>\n" +
            "</mail>\n" +
            "<servers>\n" +
            "  <add name=\"alpha\" url=\"http://alpha\" weight=\"3\"/>\n" +
            "  <add name=\"beta\" url=\"http://beta\" weight=\"5\"/>\n" +
            "</servers>\n" +
            "<hosts>\n" +
            "  <host name=\"h1\"/>\n" +
            "  <host name=\"h2\"/>\n" +
            "</hosts>\n" +
            "<legacy value=\"x\"/>";

        [Fact]
        public void Job1_TypedAppSettings()
        {
            string config = WriteConfig(Settings);

            Assert.Equal(0, Run(config, "-t", "-s"));
            string code = Generated();
            Assert.Contains("public static partial class Config", code);
            Assert.Contains("public static Boolean Enabled", code);
            Assert.Contains("public static Int32 MaxCount", code);
            Assert.Contains("public static Double Ratio", code);
            Assert.Contains("public static DateTime Start", code);
            Assert.Contains("public static String[] Hosts", code);
            Assert.Contains("_name = ConfigurationManager.AppSettings[\"Name\"] ?? string.Empty;", code);
            // The generated attribute and lookup must keep the backslash of the key Temp\Dir
            // escaped as a double backslash inside the C# literal. The field name _tempDir drops
            // it.
            Assert.Contains("[ConfigurationProperty(\"Temp\\\\Dir\")]", code);
            Assert.Contains("_tempDir = ConfigurationManager.AppSettings[\"Temp\\\\Dir\"]", code);

            // -t:b,a limits recognition to booleans and arrays, so the 42 of max-count stays a
            // String. -ad:; reaches the program as the single value ";", which makes ; the only
            // array delimiter. a|b;c still contains ;, so Hosts stays String[]. Without -s the ??
            // string.Empty fallback disappears.
            Assert.Equal(0, Run(config, "-t:b,a", "-ad:;"));
            code = Generated();
            Assert.Contains("public static Boolean Enabled", code);
            Assert.Contains("public static String MaxCount", code);
            Assert.Contains("public static String[] Hosts", code);
            Assert.Contains("_arrayDelimiters = new string[] { \";\" };", code);
            Assert.Contains("_name = ConfigurationManager.AppSettings[\"Name\"];", code);

            // -as:no switches appSettings off, so no property named Enabled is generated at all.
            Assert.Equal(0, Run(config, "-as:no"));
            Assert.DoesNotContain("Enabled", Generated());
        }

        [Fact]
        public void Job2_ConnectionStringsWrapper()
        {
            string config = WriteConfig(Settings);

            // Given only the file path, the program is expected to generate the connection-string
            // wrapper by default. It gets one field and one property for each connection string
            // the file declares, plus a static ConnectionStrings accessor on the main class.
            Assert.Equal(0, Run(config));
            string code = Generated();
            Assert.Contains("public partial class ConnectionStringWrapper", code);
            Assert.Contains("_main = ConfigurationManager.ConnectionStrings[\"Main\"].ConnectionString;", code);
            Assert.Contains("public String Main", code);
            Assert.DoesNotContain("LocalSqlServer", code); // inherited from the machine config
            Assert.Contains("public static ConnectionStringWrapper ConnectionStrings", code);

            // -cn:no removes the wrapper class and its accessor entirely.
            Assert.Equal(0, Run(config, "-cn:no"));
            Assert.DoesNotContain("ConnectionStringWrapper", Generated());
        }

        [Fact]
        public void Job3_ConfigFileLookup()
        {
            // A folder can be passed in place of a file. The program is expected to find
            // App.config in one folder and Web.config in another, and to write Config.cs next to
            // the file it found.
            Directory.CreateDirectory(Path.Combine(Folder, "app"));
            WriteConfig(Settings, Path.Combine("app", "App.config"));
            Directory.CreateDirectory(Path.Combine(Folder, "web"));
            WriteConfig("<appSettings><add key=\"WebOnly\" value=\"1\"/></appSettings>", Path.Combine("web", "Web.config"));
            string empty = Directory.CreateDirectory(Path.Combine(Folder, "empty")).FullName;

            Assert.Equal(0, Run(Path.Combine(Folder, "app")));
            Assert.Contains("Enabled", Generated(Path.Combine("app", "Config.cs")));

            Assert.Equal(0, Run(Path.Combine(Folder, "web")));
            Assert.Contains("WebOnly", Generated(Path.Combine("web", "Config.cs")));

            // An empty folder is an error (-1), and the message quotes the full folder path.
            Assert.Equal(-1, Run(empty));
            Assert.Contains("Can't find any configuration files in \"" + empty + "\"", Output);
        }

        [Fact]
        public void Job4_NamesAndOutput()
        {
            string config = WriteConfig(Settings);
            string output = Path.Combine(Folder, "Out.cs");
            // Out.cs is created empty first because -o only accepts an existing file, as the
            // -o:missing.cs case of Job11_Errors shows.
            File.WriteAllText(output, "");

            // With -x:c only the class name loses its last dotted part, so Settings.Gen gives the
            // class Settings while the namespace stays My.Space.Gen. The \n after the class name
            // checks that nothing follows it on that line.
            Assert.Equal(0, Run(config, "-n:My.Space.Gen", "-c:Settings.Gen", "-o:" + output, "-x:c"));
            string code = File.ReadAllText(output);
            Assert.Contains("namespace My.Space.Gen", code);
            Assert.Contains("public static partial class Settings\n", code);

            // With -x and no value, both names lose their last dotted part: My.Space becomes My
            // and Cfg.Gen becomes Cfg. With no -o, the output file takes the trimmed class name,
            // Cfg.cs.
            Assert.Equal(0, Run(config, "-n:My.Space", "-c:Cfg.Gen", "-x"));
            code = Generated("Cfg.cs");
            Assert.Contains("namespace My\n", code);
            Assert.Contains("public static partial class Cfg\n", code);
        }

        [Fact]
        public void Job5_CommentsAsRemarks()
        {
            string config = WriteConfig(
                "<appSettings>\n  <!-- above text -->\n  <add key=\"Mode\" value=\"fast\"/>\n  <!-- below text -->\n</appSettings>");

            // -uc copies the XML comment above a key into a remarks block directly over that key's
            // property. -uc:below takes the comment after the key instead. The third run, without
            // -uc, must carry no comment text.
            Assert.Equal(0, Run(config, "-uc"));
            Assert.Matches(@"/// <remarks>\s+/// above text\s+/// </remarks>\s+\[ConfigurationProperty\(""Mode""\)\]", Generated());

            Assert.Equal(0, Run(config, "-uc:below"));
            Assert.Matches(@"/// <remarks>\s+/// below text\s+/// </remarks>\s+\[ConfigurationProperty\(""Mode""\)\]", Generated());

            Assert.Equal(0, Run(config));
            Assert.DoesNotContain("above text", Generated());
            Assert.DoesNotContain("below text", Generated());

            // This appSettings section points at settings.config through configSource. With -uc
            // the comment is expected to be read from that referenced file, not from
            // Source.config.
            File.WriteAllText(Path.Combine(Folder, "settings.config"),
                "<appSettings>\n  <!-- from the source file -->\n  <add key=\"Mode\" value=\"fast\"/>\n</appSettings>");
            Assert.Equal(0, Run(WriteConfig("<appSettings configSource=\"settings.config\"/>", "Source.config"), "-uc"));
            Assert.Matches(@"/// from the source file\s+/// </remarks>\s+\[ConfigurationProperty\(""Mode""\)\]", Generated("Config.cs"));
        }

        [Fact]
        public void Job6_CustomSectionClasses()
        {
            string config = WriteConfig(Sections);

            // -cs generates classes for custom sections. -xs takes comma-separated name patterns
            // to skip: ^leg drops legacy, and ^nothing matches no section without causing an
            // error.
            Assert.Equal(0, Run(config, "-cs", "-xs:^leg,^nothing"));
            string code = Generated();

            // mail has attributes and a single child. It becomes a section class with a property
            // per attribute, plus an element class for sender that is read through base["sender"].
            Assert.Contains("public class MailSection : ConfigurationSection", code);
            Assert.Matches(@"\[ConfigurationProperty\(""server""\)\]\s+public String Server", code);
            Assert.Contains("public class SenderElement : ConfigurationElement", code);
            Assert.Contains("return (SenderElement)base[\"sender\"];", code);
            Assert.Contains("public static MailSection Mail", code);

            // An add list becomes a default collection registered under the empty name. The
            // singular of servers names the element class, and the element key comes from each
            // entry's name attribute.
            Assert.Contains("public class ServersSection : ConfigurationSection", code);
            Assert.Contains("public class ServerElement : ConfigurationElement", code);
            Assert.Contains("public class ServerElementCollection : ConfigurationElementCollection", code);
            Assert.Matches(@"\[ConfigurationProperty\("""", IsDefaultCollection = true\)\]\s+public ServerElementCollection Items", code);
            Assert.Contains("return (ServerElementCollection)base[\"\"];", code);
            Assert.Contains("return ((ServerElement)element).Name;", code);
            Assert.Contains("_servers = ConfigurationManager.GetSection(\"servers\") as ServersSection;", code);

            // hosts repeats host instead of add, so its collection overrides ElementName to return
            // "host". Only one ElementName appears in the whole file, so servers, which uses add,
            // gets no such override.
            Assert.Contains("public class HostElementCollection : ConfigurationElementCollection", code);
            Assert.Matches(@"\[ConfigurationProperty\("""", IsDefaultCollection = true\)\]\s+public HostElementCollection Hosts", code);
            Assert.Matches(@"protected override String ElementName\s+\{\s+get\s+\{\s+return ""host"";", code);
            Assert.Single(Regex.Matches(code, "ElementName"));

            Assert.DoesNotContain("Legacy", code);
        }

        [Fact]
        public void Job6_CommentsClearRepeatsAndArrays()
        {
            // This file holds a comment inside mail, a child (to) that repeats, an attribute with
            // a | separator, and a routes list that starts with clear.
            string config = WriteConfig(
                "<mail list=\"a|b\">\n  <!-- who sends -->\n  <sender address=\"a\"/>\n  <to address=\"x\"/>\n  <to address=\"y\"/>\n</mail>\n" +
                "<routes>\n  <!-- all routes -->\n  <clear/>\n  <add name=\"r1\"/>\n  <add name=\"r2\"/>\n</routes>");

            // -cs together with -t also types section attributes. list becomes a String[] property
            // that is stored as a string through StringConverter and split on | when read.
            Assert.Equal(0, Run(config, "-cs", "-t"));
            string code = Generated();
            Assert.Contains("public class SenderElement : ConfigurationElement", code);
            // The two to elements must give exactly one ToElement class and one To property, not
            // one of each per occurrence.
            Assert.Single(Regex.Matches(code, "public class ToElement "));
            Assert.Single(Regex.Matches(code, "public ToElement To"));
            Assert.Matches(@"\[System.ComponentModel.TypeConverter\(typeof\(System.ComponentModel.StringConverter\)\)\]\s+public String\[\] List\s+\{\s+get\s+\{\s+" +
                @"return \(\(string\)base\[""list""\]\)\.Split\(new string\[\] \{ ""\|"" \}, StringSplitOptions.None\);", code);
            Assert.Contains("public class RouteElementCollection : ConfigurationElementCollection", code);
            Assert.Contains("public RouteElementCollection Items", code);
            // clear must not produce a member named Clear, while the add entries that follow still
            // give RouteElementCollection and its Items property.
            Assert.DoesNotContain("Clear", code);
        }

        [Fact]
        public void Job7_RegisterCustomSections()
        {
            string config = WriteConfig(Sections);

            // -r writes section declarations into the config file itself. Each type is the default
            // namespace plus the section class name, followed by the assembly name given by -sa.
            Assert.Equal(0, Run(config, "-cs", "-r", "-sa:MyApp"));
            string xml = File.ReadAllText(config);
            Assert.Contains("<section name=\"servers\" type=\"TelvoNia.Utilities.ServersSection, MyApp\" />", xml);
            Assert.Contains("<section name=\"hosts\" type=\"TelvoNia.Utilities.HostsSection, MyApp\" />", xml);

            // An identical second run must report the existing registration and keep exactly one
            // declaration for servers, yet still generate the section classes.
            Assert.Equal(0, Run(config, "-cs", "-r", "-sa:MyApp"));
            Assert.Contains("Section servers is already registered", Output);
            Assert.Single(Regex.Matches(File.ReadAllText(config), "<section name=\"servers\""));
            Assert.Contains("public class ServersSection : ConfigurationSection", Generated());
        }

        [Fact]
        public void Job7_AssemblyDefaultsToNamespace()
        {
            string config = WriteConfig(Sections);

            // Without -sa, the assembly part of the type name is expected to be the -n namespace.
            Assert.Equal(0, Run(config, "-cs", "-r", "-n:My.App"));
            Assert.Contains("<section name=\"mail\" type=\"My.App.MailSection, My.App\" />", File.ReadAllText(config));
        }

        [Fact]
        public void Job8_CreateSettingsSection()
        {
            string config = WriteConfig(Settings);

            // -cr adds a classFromConfig section handled by NameValueSectionHandler. It stores the
            // current options as name/value pairs, with b,i,d,t,a as the default type list, and
            // generates no code.
            Assert.Equal(0, Run(config, "-cr"));
            string xml = File.ReadAllText(config);
            Assert.Contains("<section name=\"classFromConfig\" type=\"System.Configuration.NameValueSectionHandler,System\" />", xml);
            Assert.Contains("<add name=\"namespace\" value=\"TelvoNia.Utilities\" />", xml);
            Assert.Contains("<add name=\"type\" value=\"b,i,d,t,a\" />", xml);
            Assert.False(File.Exists(Path.Combine(Folder, "Config.cs")));

            // A second -cr must report that the section exists and leave a single classFromConfig
            // element. Its exit code is not checked.
            Run(config, "-cr");
            Assert.Contains("Settings section is already registered!", Output);
            Assert.Single(Regex.Matches(File.ReadAllText(config), "<classFromConfig>"));
        }

        [Fact]
        public void Job9_GenerateFromSettings()
        {
            string output = Path.Combine(Folder, "Out.cs");
            // The classFromConfig section supplies the namespace, class, output path, type letters
            // and connStrings flag that switches would otherwise give. Its section declaration
            // must come first, so it goes at the top of the body.
            string config = WriteConfig(
                "<configSections><section name=\"classFromConfig\" type=\"System.Configuration.NameValueSectionHandler,System\"/></configSections>\n" +
                "<classFromConfig>\n" +
                "  <add name=\"namespace\" value=\"From.Settings\"/>\n" +
                "  <add name=\"class\" value=\"Cfg\"/>\n" +
                "  <add name=\"output\" value=\"" + output + "\"/>\n" +
                "  <add name=\"type\" value=\"b\"/>\n" +
                "  <add name=\"connStrings\" value=\"false\"/>\n" +
                "</classFromConfig>\n" + Settings);

            // -set makes the run take its options from that section. Only b is recognized there,
            // so 42 stays a String, and connStrings false drops the wrapper.
            Assert.Equal(0, Run(config, "-set"));
            Assert.Contains("From config file settings", Output);
            string code = File.ReadAllText(output);
            Assert.Contains("namespace From.Settings", code);
            Assert.Contains("public static partial class Cfg", code);
            Assert.Contains("public static Boolean Enabled", code);
            Assert.Contains("public static String MaxCount", code);
            Assert.DoesNotContain("ConnectionStringWrapper", code);

            // -set on a file without a registered classFromConfig section fails with -1.
            Assert.Equal(-1, Run(WriteConfig(Settings, "Plain.config"), "-set"));
            Assert.Contains("Settings section is not registered", Output);
        }

        [Fact]
        public void Job10_Usage()
        {
            // -? is expected to print usage, list each switch by its long and short name, and exit
            // with 0.
            Assert.Equal(0, Run("-?"));
            Assert.Contains("Usage: ClassFromConfig", Output);
            Assert.Contains("-createSettings, -cr", Output);

            // A run with no arguments is expected to be an error (-1) that still prints usage,
            // since the error path displays usage by default.
            Assert.Equal(-1, Run());
            Assert.Contains("Usage: ClassFromConfig", Output);
        }

        /// <summary>
        /// Each case must fail with -1 before any code is written. The cases are a config file that
        /// does not exist, an unknown switch, a value the validator on -t rejects, a -o file that
        /// does not exist, and a second positional argument. That last one no usage group accepts,
        /// so it gives "Invalid combination of parameters and switches".
        /// </summary>
        [Theory]
        [InlineData("missing.config", "-t", "Can't find configuration file")]
        [InlineData("App.config", "-zz", "Unknown switch -zz")]
        [InlineData("App.config", "-t:x", "Invalid value \"x\" for switch -t")]
        [InlineData("App.config", "-o:missing.cs", "Invalid value \"missing.cs\" for switch -o")]
        [InlineData("App.config", "Other.config", "Invalid combination")]
        public void Job11_Errors(string configName, string argument, string message)
        {
            // App.config is written even for the missing.config case, so that case fails only
            // because of the name it is given.
            WriteConfig(Settings);

            Assert.Equal(-1, Run(Path.Combine(Folder, configName), argument));
            Assert.Contains(message, Output);
            Assert.False(File.Exists(Path.Combine(Folder, "Config.cs")));
        }

        [Fact]
        public void Job12_GenerationForCallers()
        {
            string config = WriteConfig(Settings);
            // The -t run produces the reference Config.cs. ConfigGenerator is then driven directly
            // over the same file, opened through OpenMappedExeConfiguration, with both sections on
            // and TypeRecognitionOptions(true). The test expects this to give the same code as -t.
            Run(config, "-t");

            ExeConfigurationFileMap map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = config;
            ConfigGenerator generator = new ConfigGenerator(ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None));
            generator.AppSettings = true;
            generator.ConnectionStrings = true;
            generator.TypeRecognitionOptions = new TypeRecognitionOptions(true);
            StringBuilder builder = new StringBuilder();
            generator.Generate(builder);

            Assert.Equal(WithoutTimestamp(Generated()), WithoutTimestamp(builder.ToString()));
        }

        private static string WithoutTimestamp(string code)
        {
            // Blanks everything from "Last updated:" to the end of that line, because . does not
            // match a newline. Two generations made at different moments can then compare equal.
            return Regex.Replace(code, "Last updated: .*", "");
        }
    }
}
