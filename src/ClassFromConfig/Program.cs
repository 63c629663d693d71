/*
 * Command-line tool that turns a .config file into C# source for a configuration class. Main hands
 * the arguments to the ConsoleFx CommandLine engine, whose attributed switch methods fill the
 * private option fields. ExecuteNormal then finds the config file and, if asked, overlays options
 * from a classFromConfig element in that file. It then either registers a settings section and
 * stops, or passes the options to ConfigGenerator. The generated ConfigNamespace is wrapped in a
 * SourceFile, rendered into memory and written to the output file, and its section groups can then
 * be registered back into the config.
 */
using System;
using System.Configuration;
using System.IO;
using System.Text;
using System.Xml;
using ConsoleFx;
using ConsoleFx.Validators;
using TelvoNia.ClassFromConfig.Model;
using TelvoNia.ClassFromConfig.Model.Language;




namespace TelvoNia.ClassFromConfig
{
    /// <summary>
    /// Two usage groups are declared: group 1 takes at most one positional parameter (the config
    /// path), and group 2 takes none. Each switch below states its role in both groups.
    /// </summary>
    [CommandLine(DisplayUsageOnError = false, Grouping = CommandLineGrouping.Both)]
    [ParameterUsage(1, MinOccurences = 0, MaxOccurences = 1)]
    [ParameterUsage(2, MinOccurences = 0, MaxOccurences = 0)]
    public sealed class Program : ConsoleProgram
    {
        /// <summary>
        /// These are the defaults used when neither a switch nor the settings section sets them.
        /// </summary>
        private string _namespace = "TelvoNia.Utilities";
        private string _class = "Config";
        /// <summary>
        /// An empty string means "not set"; ExecuteNormal then builds the path from the config
        /// file's folder and the class name.
        /// </summary>
        private string _output = string.Empty;
        private bool _safe = false;
        private bool _removeExtNamespace = false;
        private bool _removeExtClass = false;

        /// <summary>
        /// Application settings and connection strings are included unless turned off, while custom
        /// sections must be asked for.
        /// </summary>
        private bool _appSettings = true;
        private bool _connStrings = true;
        private bool _customSections = false;
        private bool _registerSections = false;
        /// <summary>
        /// Stays null unless set; when sections are registered without it, ExecuteNormal falls back
        /// to the namespace name.
        /// </summary>
        private string _sectionAssembly = null;
        private bool _createSettings = false;

        private bool _generateFromSettings = false;

        /// <summary>
        /// Stays null unless the excludeSections switch or setting supplies values, and is passed
        /// to the generator as it is.
        /// </summary>
        private string[] _excludeSections;

        /// <summary>
        /// Starts from TypeRecognitionOptions(false) and is changed only by TypeSwitch and
        /// DelimiterSwitch, whether they are called from the command line or from
        /// ReadSettingsFromConfig.
        /// </summary>
        private TypeRecognitionOptions _typeRecognitionOptions = new TypeRecognitionOptions(false);

        /// <summary>
        /// Holds the enum's default value until UseCommentsSwitch assigns it.
        /// </summary>
        private CommentRecognitionOptions _recognizeComments;




        #region Main & Usage

        private static void Main(string[] args)
        {
            ConsoleEx.WriteLine("ClassFromConfig 1.4 for C#.NET");
            ConsoleEx.WriteLine(" Copyright (c) 2007-2009 Alex Sample");
            ConsoleEx.WriteLine();
            Utilities.ConsoleWriteParagraph("Code generation utility that creates a static class based on appSettings and ConnectionStrings configuration section in Web.config or App.config and also generates custom section classes.", " ", " ");
            ConsoleEx.WriteLine();
            ConsoleEx.WriteLine("  http://classfromconfig.example/");
            ConsoleEx.WriteLine();
            // The value that CommandLine.Run returns becomes the process exit code.
            Environment.Exit(CommandLine.Run<Program>(args));
        }




        public override void DefaultErrorHandler(Exception exception)
        {
            // Only the exception message is printed, in red, with no stack trace.
            ConsoleEx.WriteLine(ConsoleColor.Red, null, exception.Message);
            ConsoleEx.WriteLine();
        }



        public override void DisplayUsage()
        {
            Utilities.ConsoleWriteParagraph(HelpText, string.Empty, "                           ");
        }



        private static string HelpText
        {
            // The embedded Help.txt is read again each time this property is used.
            get { return Utilities.GetEmbeddedText("Help.txt"); }
        }

        #endregion Main & Usage




        #region Switches

        #region Class, Namespace, Output

        [SwitchUsage(1, SwitchUsage.Optional)]
        [SwitchUsage(2, SwitchUsage.Required)]
        [RegexValidator(0, @"(\w+(\.\w+)?)")]
        [Switch("namespace", ShortName = "n", MinParameters = 1, MaxParameters = 1, MaxOccurences = 1)]
        public void NamespaceSwitch(string[] parameters)
        {
            // Reading parameters[0] is guaranteed to work because the switch requires exactly one
            // parameter.
            _namespace = parameters[0];
        }




        [SwitchUsage(1, SwitchUsage.Optional)]
        [SwitchUsage(2, SwitchUsage.Required)]
        [RegexValidator(0, @"(\w+)")]
        [Switch("class", ShortName = "c", MinParameters = 1, MaxParameters = 1, MaxOccurences = 1)]
        public void ClassSwitch(string[] parameters)
        {
            _class = parameters[0];
        }





        [SwitchUsage(1, SwitchUsage.Optional)]
        [SwitchUsage(2, SwitchUsage.Required)]
        [PathValidator(0, CheckIfExists = true, PathType = PathType.File)]
        [Switch("output", ShortName = "o", MinParameters = 1, MaxParameters = 1, MaxOccurences = 1)]
        public void OutputSwitch(string[] parameters)
        {
            _output = parameters[0];
        }



        [SwitchUsage(1, SwitchUsage.Optional)]
        [SwitchUsage(2, SwitchUsage.Required)]
        [Switch("safe", ShortName = "s", MaxOccurences = 1)]
        public void SafeSwitch(string[] parameters)
        {
            // A flag switch: it takes no parameters, so ReadSettingsFromConfig can call it with
            // null.
            _safe = true;
        }



        [SwitchUsage(1, SwitchUsage.Optional)]
        [SwitchUsage(2, SwitchUsage.Required)]
        [Switch("customsections", ShortName = "cs", MaxOccurences = 1)]
        public void CustomSectionsSwitch(string[] parameters)
        {
            _customSections = true;
        }



        [SwitchUsage(1, SwitchUsage.Optional)]
        [SwitchUsage(2, SwitchUsage.Required)]
        [LookupValidator(-1, "c,class,n,namespace", IgnoreCase = true)]
        [Switch("extension", ShortName = "x", MinParameters = 0, MaxParameters = 2, MaxOccurences = 2)]
        public void ExtensionSwitch(string[] parameters)
        {
            // A bare -x strips extensions from both the class name and the namespace.
            if (parameters.Length == 0)
            {
                _removeExtClass = true;
                _removeExtNamespace = true;
                return;
            }

            for (int i = 0; i < parameters.Length; i++)
            {
                // Both short and long forms are accepted, and with up to two values both targets
                // can be named, for example "-x c n"; any other value is ignored.
                if (parameters[i].Equals("c", StringComparison.OrdinalIgnoreCase))
                    _removeExtClass = true;
                else if (parameters[i].Equals("n", StringComparison.OrdinalIgnoreCase))
                    _removeExtNamespace = true;
                else if (parameters[i].Equals("class", StringComparison.OrdinalIgnoreCase))
                    _removeExtClass = true;
                else if (parameters[i].Equals("namespace", StringComparison.OrdinalIgnoreCase))
                    _removeExtNamespace = true;
            }
        }

        #endregion Class, Namespace, Output




        #region Options

        [SwitchUsage(1, SwitchUsage.Optional)]
        [SwitchUsage(2, SwitchUsage.Required)]
        [LookupValidator(-1, "yes,no,true,false,1,0", IgnoreCase = true)]
        [Switch("connStrings", ShortName = "cn", MinParameters = 0, MaxParameters = 1, MaxOccurences = 1)]
        public void ConnStringsSwitch(string[] parameters)
        {
            // A bare switch turns connection strings on.
            if (parameters.Length == 0)
            {
                _connStrings = true;
                return;
            }

            // "0" and "1" are compared exactly, and the words without regard to case. Any value
            // outside these lists turns the option off.
            if (parameters[0].Equals("no", StringComparison.OrdinalIgnoreCase)
                || parameters[0].Equals("false", StringComparison.OrdinalIgnoreCase)
                || parameters[0] == "0")
                _connStrings = false;
            else if (parameters[0].Equals("yes", StringComparison.OrdinalIgnoreCase)
                || parameters[0].Equals("true", StringComparison.OrdinalIgnoreCase)
                || parameters[0] == "1")
                _connStrings = true;
            else
                _connStrings = false;
        }



        [SwitchUsage(1, SwitchUsage.Optional)]
        [SwitchUsage(2, SwitchUsage.Required)]
        [LookupValidator(-1, "yes,no,true,false,1,0", IgnoreCase = true)]
        [Switch("appSettings", ShortName = "as", MinParameters = 0, MaxParameters = 1, MaxOccurences = 1)]
        public void AppSettingsSwitch(string[] parameters)
        {
            // Same rules as ConnStringsSwitch: a bare switch means on, and anything not read as
            // yes means off.
            if(parameters.Length == 0)
            {
                _appSettings = true;
                return;
            }
            
            if (parameters[0].Equals("no", StringComparison.OrdinalIgnoreCase)
                || parameters[0].Equals("false", StringComparison.OrdinalIgnoreCase)
                || parameters[0] == "0")
                _appSettings = false;
            else if (parameters[0].Equals("yes", StringComparison.OrdinalIgnoreCase) 
                || parameters[0].Equals("true", StringComparison.OrdinalIgnoreCase)
                || parameters[0] == "1")
                _appSettings = true;
            else
                _appSettings = false;
        }



        [SwitchUsage(1, SwitchUsage.Optional)]
        [SwitchUsage(2, SwitchUsage.Required)]
        [LookupValidator(-1, "b,i,d,t,a", IgnoreCase = true)]
        [Switch("type", ShortName = "t", MinParameters = 0, MaxParameters = 4, MaxOccurences = 4)]
        public void TypeSwitch(string[] parameters)
        {
            // With no values, every kind of type recognition is switched on.
            if (parameters.Length == 0)
            {
                _typeRecognitionOptions.SetAll(true);
                return;
            }

            for (int i = 0; i < parameters.Length; i++)
            {
                // Long names such as "bool" or "datetime" are matched here as well; they can
                // arrive from ReadSettingsFromConfig, which calls this method directly with
                // comma-split values.
                if (parameters[i].Equals("b", StringComparison.OrdinalIgnoreCase)
                    || parameters[i].Equals("bool", StringComparison.OrdinalIgnoreCase))
                    _typeRecognitionOptions.Boolean = true;
                else if (parameters[i].Equals("i", StringComparison.OrdinalIgnoreCase)
                    || parameters[i].Equals("int", StringComparison.OrdinalIgnoreCase))
                    _typeRecognitionOptions.Integer = true;
                else if (parameters[i].Equals("d", StringComparison.OrdinalIgnoreCase)
                    || parameters[i].Equals("double", StringComparison.OrdinalIgnoreCase))
                    _typeRecognitionOptions.Double = true;
                else if (parameters[i].Equals("t", StringComparison.OrdinalIgnoreCase)
                    || parameters[i].Equals("datetime", StringComparison.OrdinalIgnoreCase))
                    _typeRecognitionOptions.DateTime = true;
                else if (parameters[i].Equals("a", StringComparison.OrdinalIgnoreCase)
                    || parameters[i].Equals("array", StringComparison.OrdinalIgnoreCase))
                    _typeRecognitionOptions.Array = true;
            }
        }





        [SwitchUsage(1, SwitchUsage.Optional)]
        [SwitchUsage(2, SwitchUsage.Required)]
        [Switch("delimiter", ShortName = "ad", MinParameters = 1)]
        public void DelimiterSwitch(string[] parameters)
        {
            // Replaces the whole delimiter list with the given values; since no maximum is set,
            // any number can be supplied.
            _typeRecognitionOptions.ArrayDelimiters = parameters;
        }

        #endregion Options




        #region Other switches

        [SwitchUsage(1, SwitchUsage.Optional)]
        [SwitchUsage(2, SwitchUsage.Never)]
        [Switch("help", ShortName = "?", MaxOccurences = 1)]
        public void HelpSwitch(string[] parameters)
        {
            // ShowHelp belongs to the base ConsoleProgram; this switch is marked Never in group 2.
            ShowHelp = true;
        }

        #endregion Other switches




        #region Custom Sections

        [SwitchUsage(1, SwitchUsage.Optional)]
        [SwitchUsage(2, SwitchUsage.Required)]
        [Switch("registerSections", ShortName = "r", MaxOccurences = 1)]
        public void RegisterSectionsSwitch(string[] parameters)
        {
            _registerSections = true;
        }



        [SwitchUsage(1, SwitchUsage.Optional)]
        [SwitchUsage(2, SwitchUsage.Required)]
        [RegexValidator(0, @"(\w+(\.\w+)?)")]
        [Switch("sectionAssembly", ShortName = "sa", MinParameters = 1, MaxParameters = 1, MaxOccurences = 1)]
        public void SectionAssemblySwitch(string[] parameters)
        {
            _sectionAssembly = parameters[0];
        }

        #endregion Custom Sections




        #region Settings

        [SwitchUsage(1, SwitchUsage.Optional)]
        [SwitchUsage(2, SwitchUsage.Never)]
        [Switch("createSettings", ShortName = "cr", MaxOccurences = 1)]
        public void CreateSettingsSwitch(string[] parameters)
        {
            // Makes ExecuteNormal register the settings section in the config file and return
            // before any code is generated.
            _createSettings = true;
        }




        [SwitchUsage(1, SwitchUsage.Optional)]
        [SwitchUsage(2, SwitchUsage.Never)]
        [Switch("settings", ShortName = "set", MaxOccurences = 1)]
        public void SettingsSwitch(string[] parameters)
        {
            // Makes ExecuteNormal overlay options read by ReadSettingsFromConfig from the config
            // file itself.
            _generateFromSettings = true;
        }

        #endregion Settings




        #region Exclusion switches

        [SwitchUsage(1, SwitchUsage.Optional)]
        [SwitchUsage(2, SwitchUsage.Required)]
        [Switch("excludeSections", ShortName = "xs", MinParameters = 1)]
        public void ExcludeSectionsSwitch(string[] parameters)
        {
            // The values are kept as given; the settings path splits them on commas and drops
            // empty entries first.
            _excludeSections = parameters;
        }

        #endregion Exclusion switches

        #region Comments switches

        [SwitchUsage(1, SwitchUsage.Optional)]
        [SwitchUsage(2, SwitchUsage.Required)]
        [Switch("useComments", ShortName = "uc", MinParameters = 0, MaxParameters = 1, MaxOccurences = 1)]
        [LookupValidator(-1, "above,below", IgnoreCase = true)]
        public void UseCommentsSwitch(string[] parameters)
        {
            // A bare switch means Above, and a value that is neither "above" nor "below" leaves
            // the current setting unchanged.
            if (parameters.Length == 0)
            {
                _recognizeComments = CommentRecognitionOptions.Above;
                return;
            }
            
            if (parameters[0].Equals("above", StringComparison.OrdinalIgnoreCase))
                _recognizeComments = CommentRecognitionOptions.Above;
            else if (parameters[0].Equals("below", StringComparison.OrdinalIgnoreCase))
                _recognizeComments = CommentRecognitionOptions.Below;
        }

        #endregion Comments switches

        #endregion Switches




        #region Execute

        /// <summary>
        /// Runs after the switches have been applied and returns 0 on success or -1 when there is
        /// nothing to do or the settings section already exists. Missing files surface as
        /// FileNotFoundException.
        /// </summary>
        public override int ExecuteNormal(string[] args)
        {
            // We need atleast one parameter, you know...
            if(args.Length == 0)
            {
                DisplayUsage();
                return -1;
            }

            string path = args[0];
            // A folder argument is accepted either with a trailing separator, where GetFileName
            // returns "", or as an existing directory; App.config is tried first and then
            // Web.config. For "C:\proj\" the first path tried is "C:\proj\App.config".
            if (Path.GetFileName(path) == string.Empty || Directory.Exists(path))
            {
                path = Path.Combine(args[0], "App.config");
                if (!File.Exists(path))
                {
                    path = Path.Combine(args[0], "Web.config");
                    if (!File.Exists(path))
                        throw new FileNotFoundException(string.Format("Can't find any configuration files in \"{0}\"", args[0]));
                }
            }
            else if (!File.Exists(path))
            {
                throw new FileNotFoundException(string.Format("Can't find configuration file \"{0}\"", path));
            }

            // GetFileNameWithoutExtension drops everything from the last dot, so
            // "Config.Generated" becomes "Config" and "TelvoNia.Utilities" becomes "TelvoNia".
            // This runs before the settings overlay, so names read from the file keep their dots.
            if (_removeExtClass)
                _class = Path.GetFileNameWithoutExtension(_class);

            if (_removeExtNamespace)
                _namespace = Path.GetFileNameWithoutExtension(_namespace);

            // Mapping the file explicitly opens any .config path, not only the running
            // executable's own one.
            ExeConfigurationFileMap cfm = new ExeConfigurationFileMap();
            cfm.ExeConfigFilename = path;
            Configuration cfg = ConfigurationManager.OpenMappedExeConfiguration(cfm, ConfigurationUserLevel.None);

            StringBuilder builder = new StringBuilder();

            // Each entry present in the settings section overwrites the matching field, including
            // values already set by switches, because it calls the same switch methods.
            if (_generateFromSettings)
                ReadSettingsFromConfig(path);

            // This runs after the settings overlay, so an output path from the file wins.
            // Otherwise, for "C:\proj\App.config" and class "Config", the output is
            // "C:\proj\Config.cs".
            if (_output == string.Empty)
            {
                _output = Path.Combine(Path.GetDirectoryName(path), _class + ".cs");
            }

            if (_registerSections && string.IsNullOrEmpty(_sectionAssembly))
            {
                _sectionAssembly = _namespace;
            }

            // Display start information

            ConsoleEx.WriteLine("Settings");
            ConsoleEx.WriteLine("\tConfig file: {0}", path);

            // The option summary is printed only when code will be generated.
            if (!_createSettings)
            {
                if (_generateFromSettings)
                    ConsoleEx.WriteLine("\tFrom config file settings");
                else
                    ConsoleEx.WriteLine("\tFrom command line parameters");
                ConsoleEx.WriteLine("\tOutput file: {0}", _output);
                ConsoleEx.WriteLine("\tNamespace: {0}", _namespace);
                ConsoleEx.WriteLine("\tClass name: {0}", _class);
                ConsoleEx.WriteLine("\tParse Boolean: {0}", _typeRecognitionOptions.Boolean.ToString());
                ConsoleEx.WriteLine("\tParse Integer: {0}", _typeRecognitionOptions.Integer.ToString());
                ConsoleEx.WriteLine("\tParse Double: {0}", _typeRecognitionOptions.Double.ToString());
                ConsoleEx.WriteLine("\tParse DateTime: {0}", _typeRecognitionOptions.DateTime.ToString());
                ConsoleEx.WriteLine("\tParse Array: {0}", _typeRecognitionOptions.Array.ToString());
                ConsoleEx.WriteLine("\t\tArray delimiters: {0}", string.Join(", ", _typeRecognitionOptions.ArrayDelimiters));
                ConsoleEx.WriteLine("\tUse comments: {0}", _recognizeComments);
                ConsoleEx.WriteLine("\tApplication Settings: {0}", _appSettings);
                ConsoleEx.WriteLine("\tConnection Strings: {0}", _connStrings);
                ConsoleEx.WriteLine("\tCustom sections: {0}", _customSections);
                if(_excludeSections != null && _excludeSections.Length > 0)
                    ConsoleEx.WriteLine("\t\tExclude sections: {0}", string.Join(", ", _excludeSections));
                ConsoleEx.WriteLine("\tRegister sections: {0}", _registerSections);
                if (_registerSections)
                    ConsoleEx.WriteLine("\tSections assembly name: {0}", _sectionAssembly);
            }
            ConsoleEx.WriteLine();

            if (_createSettings)
            {
                ConsoleEx.WriteLine("Creating settings section in {0}...", path);
                try
                {
                    // On this path the method returns here, so nothing else runs.
                    SettingsSectionRegistrator.Register(path);
                    return 0;
                }
                catch (OperationCanceledException)
                {
                    // OperationCanceledException is taken to mean the section already exists,
                    // which gives the -1 exit code.
                    Console.Error.WriteLine("Settings section is already registered!");
                    return -1;
                }
            }

            // All options are copied onto the generator before Generate, which builds the model
            // from the opened configuration.
            ConfigGenerator generator = new ConfigGenerator(cfg);
            generator.Logger = new ConsoleLogger();
            generator.Namespace = _namespace;
            generator.TypeRecognitionOptions = _typeRecognitionOptions;
            generator.ClassName = _class;
            generator.AppSettings = _appSettings;
            generator.ConnectionStrings = _connStrings;
            generator.CustomSections = _customSections;
            generator.ExcludeSections = _excludeSections;
            generator.SafeStrings = _safe;
            generator.RecognizeComments = _recognizeComments;

            ConsoleEx.WriteLine("Analysing & creating structures...");
            ConsoleEx.WriteLine();
            ConfigNamespace namspace = generator.Generate();


            TelvoNia.ClassFromConfig.Model.SourceFile sourceFile = 
                new TelvoNia.ClassFromConfig.Model.SourceFile(namspace);
            // These using directives are added to the generated source file.
            sourceFile.Using.Add("System");
            sourceFile.Using.Add("System.Configuration");
            
            // Rendering into memory first means an exception during generation leaves any existing
            // output file untouched.
            using (IndentStringWriter sw = new IndentStringWriter(builder))
            {
                sourceFile.GenerateDeclaration(sw);
            }

            ConsoleEx.WriteLine("Generating output to: {0}", _output);

            // StreamWriter creates the file or overwrites an existing one.
            using (StreamWriter sw = new StreamWriter(_output))
            {
                sw.Write(builder);
            }

            if (_registerSections)
            {
                ConsoleEx.WriteLine(string.Format("Registering custom sections in {0}...", path));
                // Every section class group is registered through its MainSection. A group that
                // cannot be registered prints its message and does not stop the others.
                foreach (ConfigSectionClassGroup group in namspace.SectionClassGroups)
                {
                    try
                    {
                        CustomSectionRegistrator.Register(path, _sectionAssembly, group.MainSection);
                    }
                    catch (OperationCanceledException ex)
                    {
                        ConsoleEx.WriteLine("\t" + ex.Message);
                    }
                }
            }

            ConsoleEx.WriteLine("Done!");

            return 0;
        }


        /// <summary>
        /// Reads option overrides from the add elements under configuration/classFromConfig,
        /// matching each on its name attribute and routing its value attribute through the matching
        /// switch method. Throws OperationCanceledException when that element is absent.
        /// </summary>
        private void ReadSettingsFromConfig(string filename)
        {
            // A path with no root is made absolute against the current directory before loading.
            if(Path.GetPathRoot(filename).Length == 0)
                filename = Path.Combine(Environment.CurrentDirectory, filename);

            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched.
            doc.XmlResolver = null;
            doc.Load(filename);

            XmlNode root = doc.SelectSingleNode("//configuration/classFromConfig");
            if(root == null)
                throw new OperationCanceledException("Settings section is not registered");

            XmlNode tmp = root.SelectSingleNode("add[@name='namespace']");
            if (tmp != null)
                NamespaceSwitch(new string[] { tmp.Attributes["value"].Value });

            tmp = root.SelectSingleNode("add[@name='class']");
            if (tmp != null)
                ClassSwitch(new string[] { tmp.Attributes["value"].Value });

            tmp = root.SelectSingleNode("add[@name='output']");
            if (tmp != null)
                OutputSwitch(new string[] { tmp.Attributes["value"].Value });

            tmp = root.SelectSingleNode("add[@name='safe']");
            // Flag options are turned on only when the value equals "true" ignoring case; any
            // other value leaves the field as it was.
            if (tmp != null && tmp.Attributes["value"].Value.Equals("true", StringComparison.CurrentCultureIgnoreCase))
                SafeSwitch(null);


            tmp = root.SelectSingleNode("add[@name='type']");
            // Values are split on commas only, so "b,i" enables Boolean and Integer. Spaces stay
            // in the entries, and entries that match no type are ignored.
            if (tmp != null)
                TypeSwitch(tmp.Attributes["value"].Value.Split(new char[] { ',' }));

            tmp = root.SelectSingleNode("add[@name='delimiter']");
            if (tmp != null)
                DelimiterSwitch(tmp.Attributes["value"].Value.Split(new char[] { ',' }));

            tmp = root.SelectSingleNode("add[@name='useComments']");
            if (tmp != null)
                UseCommentsSwitch(new string[] { tmp.Attributes["value"].Value });


            tmp = root.SelectSingleNode("add[@name='appSettings']");
            if (tmp != null)
                AppSettingsSwitch(new string[] { tmp.Attributes["value"].Value });

            tmp = root.SelectSingleNode("add[@name='connStrings']");
            if (tmp != null)
                ConnStringsSwitch(new string[] { tmp.Attributes["value"].Value });

            tmp = root.SelectSingleNode("add[@name='customSections']");
            if (tmp != null && tmp.Attributes["value"].Value.Equals("true", StringComparison.CurrentCultureIgnoreCase))
                CustomSectionsSwitch(null);


            tmp = root.SelectSingleNode("add[@name='excludeSections']");
            // Empty entries are dropped, so "a,,b" yields two sections.
            if (tmp != null)
                ExcludeSectionsSwitch(tmp.Attributes["value"].Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));


            // This entry's name is "registerSection", without the plural s, even though the switch
            // is registerSections.
            tmp = root.SelectSingleNode("add[@name='registerSection']");
            if (tmp != null && tmp.Attributes["value"].Value.Equals("true", StringComparison.CurrentCultureIgnoreCase))
                RegisterSectionsSwitch(null);

            tmp = root.SelectSingleNode("add[@name='sectionAssembly']");
            if (tmp != null)
                SectionAssemblySwitch(new string[] { tmp.Attributes["value"].Value });
        }
        #endregion Execute
    }
}
