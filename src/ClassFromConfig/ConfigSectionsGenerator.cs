/*
 * Reads a .config file both through System.Configuration and as raw XML, works out which top-level
 * nodes are custom sections, and builds a code model of ConfigurationSection, ConfigurationElement
 * and collection classes, plus one accessor property per section on a main class. Generate is the
 * entry point: it classifies names, inlines configSource files into the loaded XML, filters
 * exclusions, and then calls GenerateSection for each root section. GenerateSection walks child
 * nodes recursively and calls GeneratePropertiesFromXml to turn attributes into properties. The
 * private methods query _configXml, which only Generate loads, and they add to _sectionClassGroup,
 * which Generate resets to null for each root section.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

using TelvoNia.ClassFromConfig.Model;
using TelvoNia.ClassFromConfig.Model.Language;

namespace TelvoNia.ClassFromConfig
{
	public class ConfigSectionsGenerator
	{
		#region Fields

		/// <summary>
		/// Source configuration: its FilePath locates the XML and any configSource files, and its
		/// Sections and SectionGroups are used to classify names.
		/// </summary>
		private Configuration _config;
		/// <summary>
		/// Receives every generated class and section group; its Name is also the prefix that keeps
		/// a declared section eligible for generation.
		/// </summary>
		private ConfigNamespace _namespace;
		/// <summary>
		/// Raw XML of the config file, loaded by Generate and queried with XPath by the private
		/// methods, so Generate must run before them.
		/// </summary>
		private XmlDocument _configXml;

		/// <summary>
		/// Gets one read-only property, with a backing field, for each generated root section.
		/// </summary>
		private Class _mainClass;
		/// <summary>
		/// Collects every class produced for the current root section; it is set back to null
		/// before each root section and created by the first section class generated after that.
		/// </summary>
		private ConfigSectionClassGroup _sectionClassGroup;

		private bool _legacyMode;
		/// <summary>
		/// Passed to TypeRecognizer for each attribute value; its ArrayDelimiters also become the
		/// Split arguments for String[] properties.
		/// </summary>
		private TypeRecognitionOptions _typeRecognitionOptions;

		private AccessModifiers _access;
		private Modifiers _modifiers;

		/// <summary>
		/// Regular expressions matched case-insensitively against root section names; a name
		/// matching any of them gets no classes.
		/// </summary>
		private string[] _excludeSections;

		private ILogger _logger;
		#endregion

		#region Properties

		public TypeRecognitionOptions TypeRecognitionOptions
		{
			get { return _typeRecognitionOptions; }
		}

		public AccessModifiers Access
		{
			get { return _access; }
			set { _access = value; }
		}

		public Modifiers Modifiers
		{
			get { return _modifiers; }
			set { _modifiers = value; }
		}

		public string[] ExcludeSections
		{
			get { return _excludeSections; }
			set { _excludeSections = value; }
		}

		public ILogger Logger
		{
			get { return _logger; }
			set { _logger = value; }
		}
		#endregion

		#region Ctor.

		/// <summary>
		/// Sets only the values Generate cannot run without; Access, Modifiers, ExcludeSections and
		/// Logger are optional and set through properties beforehand.
		/// </summary>
		public ConfigSectionsGenerator(Configuration config, ConfigNamespace ns, Class c, TypeRecognitionOptions typeRecognitionOptions)
		{
			_config              = config;
			_typeRecognitionOptions = typeRecognitionOptions;

			_namespace = ns;
			_mainClass = c;
		}
		#endregion

		#region Public methods

		public void Generate()
		{
			// читаем секции по XML, нужны(?) атрибуты 'type'
			_configXml = new XmlDocument();
			// With no resolver, loading does not fetch external resources such as DTDs that the
			// XML refers to.
			_configXml.XmlResolver = null;
			_configXml.Load(_config.FilePath);

			// собираем полный список имён секций
			StringCollection rootSectionNames = new StringCollection();
			// Names that must not become generated sections: sections with a real handler type,
			// section groups, declared sections whose type is outside the target namespace, and
			// configSections and location.
			StringCollection reservedNames = new StringCollection();

			for(int i=0; i<_config.Sections.Count; i++)
			{
				// A section that throws ConfigurationErrorsException when read is neither a
				// candidate nor reserved here, but it can still become a candidate in the XML scan
				// below.
				try
				{
					ConfigurationSection section = _config.Sections[i];

					// Empty sections do not have a section type in them, in that case the
					// Section type will return 'System.Configuration.DefaultSection'
					if (section.SectionInformation.Type.StartsWith(typeof(DefaultSection).FullName))
					{
						// Untyped (DefaultSection) sections are the candidates; the Contains check
						// keeps each name once.
						if(!rootSectionNames.Contains(section.SectionInformation.Name))
							rootSectionNames.Add(section.SectionInformation.Name);
					}
					else
					{
						reservedNames.Add(section.SectionInformation.Name); 
					}
				}
				catch (ConfigurationErrorsException)
				{}
			}

			for(int i=0; i< _config.SectionGroups.Count; i++ )
			{
				try
				{
					ConfigurationSectionGroup sectionGroup = _config.SectionGroups[i];
					reservedNames.Add(sectionGroup.SectionGroupName);
				}
				catch (ConfigurationErrorsException)
				{}
			}

			XmlNodeList sectionNodes = _configXml.SelectNodes("//configuration/configSections/section");

			foreach(XmlNode sectionNode in sectionNodes)
			{
				// Declarations whose type starts with the target namespace name stay eligible, so
				// sections declared for earlier generated classes are generated again rather than
				// reserved.
				if(!sectionNode.Attributes["type"].Value.StartsWith(_namespace.Name))
					reservedNames.Add(sectionNode.Attributes["name"].Value );

			}

			reservedNames.Add("configSections");
			reservedNames.Add("location");

			XmlNode configurationNode = _configXml.SelectSingleNode("//configuration");

			// Every other element under configuration becomes a candidate; names starting with "#"
			// are text, comment and similar non-element nodes.
			foreach(XmlNode node in configurationNode.ChildNodes)
			{
				if(!reservedNames.Contains(node.Name) && !rootSectionNames.Contains(node.Name) 
					&& !node.Name.StartsWith("#") )
				{
					rootSectionNames.Add(node.Name);
				}
			}

			foreach (string sectionName in rootSectionNames)
			{
				XmlNode sectionNode = _configXml.SelectSingleNode("//configuration/" + sectionName);

				// A section with a non-empty configSource is loaded from that path relative to the
				// config file's folder. Its content is merged into the main document and the
				// attribute is removed, so later XPath queries see the content inline.
				if(sectionNode.Attributes["configSource"] != null && !string.IsNullOrEmpty(sectionNode.Attributes["configSource"].Value))
				{
					// secion loaded from separate file
					// attempt to load .config

					XmlDocument sectionConfig = new XmlDocument();
					sectionConfig.XmlResolver = null;
					sectionConfig.Load( Path.Combine(
						Path.GetDirectoryName(_config.FilePath),
						sectionNode.Attributes["configSource"].Value ) 
						);

					XmlNode loadedSectionNode = sectionConfig.SelectSingleNode("//" + sectionName);

					Utilities.MergeXmlNodes(sectionNode, loadedSectionNode);
					sectionNode.Attributes.Remove( sectionNode.Attributes["configSource"] );
				}
			}

			foreach (string sectionName in rootSectionNames)
			{
				// Exclusion stops at the first matching pattern; a null or empty list excludes
				// nothing.
				if(_excludeSections != null && _excludeSections.Length > 0)
				{
					bool bExclude = false;
					foreach(string exclude in _excludeSections)
					{
						if(Regex.IsMatch(sectionName, exclude, RegexOptions.IgnoreCase))
						{
							bExclude = true;
							break;
						}
					}

					if(bExclude)
						continue;
				}
			
				XmlNode sectionNode            = _configXml.SelectSingleNode   ("//configuration/" + sectionName);
				XmlNodeList sectionChildrenAdd = _configXml.SelectNodes("//configuration/" + sectionName + "/add");
				// A section is a collection if it has any add children. Otherwise the name of its
				// first child element decides: the section is a collection only if two or more
				// children share that name. For example, server, server makes it a collection of
				// server, while conn, log does not.
				bool isSectionCollectionOfSameType = sectionChildrenAdd.Count > 0;

				if(sectionChildrenAdd.Count == 0 && sectionNode.SelectNodes("*").Count > 0)
				{
					sectionChildrenAdd = _configXml.SelectNodes("//configuration/" + sectionName + "/" + sectionNode.SelectNodes("*")[0].Name);
					isSectionCollectionOfSameType = sectionChildrenAdd.Count > 1;
				}

				string rootSectionPropertyName = Utilities.MakeValidPropertyName(sectionName);
				// Cleared so that the GenerateSection call below starts a new group for this
				// section.
				_sectionClassGroup = null;

				if( isSectionCollectionOfSameType )
				{
					// Children are not scanned here (false), because the repeated children become
					// the element collection built below instead.
					ConfigElementClass rootSectionClass = GenerateSection(rootSectionPropertyName + "Section", 
						sectionName, typeof(ConfigurationSection),
						"//configuration/" + sectionName, // xpath to xml node that will be used to generate propeties
						false);

					PropertyWithField rootSectionProperty = new PropertyWithField(rootSectionPropertyName, new ClassType(rootSectionClass));
					rootSectionProperty.AccessModifier = _access;
					rootSectionProperty.Modifiers = _modifiers;
					rootSectionProperty.Field.Modifiers = _modifiers;
					_mainClass.Properties.Add(rootSectionProperty);
					_mainClass.Fields.Add(rootSectionProperty.Field);
					rootSectionProperty.ReadOnly       = true;
					rootSectionProperty.KeepTogether   = false;

					// When the main class is static, the field takes its GetSection value at its
					// declaration; otherwise AssignValueWhenDeclared is false.
					if( (_mainClass.Modifiers & Modifiers.Static) == Modifiers.Static )
						rootSectionProperty.Field.AssignValueWhenDeclared = true;
					else
						rootSectionProperty.Field.AssignValueWhenDeclared    = false;

					// The emitted initializer uses "as", so the property yields null when the
					// section is absent or of another type.
					rootSectionProperty.Field.InitialValue = new TextExpression(
						string.Format("ConfigurationManager.GetSection(\"{0}\") as {1}", sectionName, rootSectionProperty.Type.Name), rootSectionProperty.Type);

					rootSectionProperty.Comment.Summary = string.Format("Gets a {0} which is stored in the \"//configuration/{1}\" config node", rootSectionProperty.Type.Name, sectionName );

					// The element class is named after the child element, except for add children,
					// where it uses the singular of the section's property name.
					string elementSingleName = Utilities.MakeValidPropertyName(sectionChildrenAdd[0].Name);
					if(sectionChildrenAdd[0].Name == "add")
						elementSingleName = Utilities.PluralToSingular(rootSectionPropertyName);

					// create element class for section elements
					ConfigElementClass elementClass = GenerateSection(elementSingleName + "Element", 
						sectionChildrenAdd[0].Name, typeof(ConfigurationElement),
						"//configuration/" + sectionName + "/" + sectionChildrenAdd[0].Name, // xpath to xml node that will be used to generate properties
						true);

					elementClass.AccessModifier = AccessModifiers.Public;

					string elementCollectionClassSuffix = "Collection";
					// The collection class gets the suffix Collection when the element class is a
					// ConfigSectionClass and ElementCollection otherwise.
					if (!(elementClass is ConfigSectionClass))
					{
						elementCollectionClassSuffix = "ElementCollection";
					}

					ConfigElementCollectionClass c = new ConfigElementCollectionClass(elementSingleName + elementCollectionClassSuffix, sectionName, _namespace, elementClass);
					c.AccessModifier = AccessModifiers.Public;
					_namespace.Classes.Add(c);
					// Joins the group the root section's GenerateSection call created, so the
					// collection is emitted in that section's region.
					_sectionClassGroup.Add(c); 
					c.Comment.Summary = string.Format("Custom configuration element collection for accessing \"//configuration/{0}\" nodes in config file", sectionName);

					// The section node's own attributes are also added as properties on the
					// collection class.
					GeneratePropertiesFromXml(c, sectionNode);

					Property elementCollectionProperty = new Property("Items", new ClassType(c));
					elementCollectionProperty.AccessModifier = _access;
					// The getter reads base[""], the unnamed default collection that the attribute
					// below declares.
					elementCollectionProperty.Getter = string.Format("return ({0})base[\"\"];", c.Name, elementSingleName);

					// For children other than add, the property is named with the plural of the
					// element name instead of Items.
					if(sectionChildrenAdd[0].Name != "add")
					{
						elementCollectionProperty.Name = Utilities.SingularToPlural(elementSingleName);
					}

					// Emits [ConfigurationProperty("", IsDefaultCollection = true)], so the
					// section's unnamed child elements fill this collection.
					Model.Language.Attribute a = new Model.Language.Attribute("ConfigurationProperty");
					a.Arguments.Add(new LiteralValue(""));
					TextExpression t = new TextExpression("IsDefaultCollection = true");
					a.Arguments.Add(t);

					elementCollectionProperty.Attributes.Add(a);
					rootSectionClass.Properties.Add(elementCollectionProperty);

					elementCollectionProperty.Comment.Summary = string.Format("Gets a {0} which is stored in the \"//configuration/{1}\" config node", elementCollectionProperty.Type.Name, sectionName );
				}
				else
				{
					// Non-collection sections scan their children (true), so each nested element
					// gets its own class and property.
					ConfigElementClass rootSectionClass = GenerateSection(rootSectionPropertyName + "Section", 
						sectionName, typeof(ConfigurationSection),
						"//configuration/" + sectionName, // xpath to xml node that will be used to generate propeties
						true );

					PropertyWithField rootSectionProperty = new PropertyWithField(rootSectionPropertyName, new ClassType(rootSectionClass));
					rootSectionProperty.AccessModifier = _access;
					rootSectionProperty.Modifiers = _modifiers;
					rootSectionProperty.Field.Modifiers = _modifiers;
					_mainClass.Properties.Add(rootSectionProperty);
					_mainClass.Fields.Add(rootSectionProperty.Field);
					rootSectionProperty.ReadOnly       = true;
					rootSectionProperty.KeepTogether   = false;

					if( (_mainClass.Modifiers & Modifiers.Static) == Modifiers.Static )
						rootSectionProperty.Field.AssignValueWhenDeclared = true;
					else
						rootSectionProperty.Field.AssignValueWhenDeclared    = false;

					rootSectionProperty.Field.InitialValue = new TextExpression(
						string.Format("ConfigurationManager.GetSection(\"{0}\") as {1}", sectionName, rootSectionProperty.Type.Name), rootSectionProperty.Type);

					rootSectionProperty.Comment.Summary = string.Format("Gets a {0} which is stored in the \"{1}\" config node", rootSectionProperty.Type.Name, sectionName );

				}
			}			
		}
		#endregion

		#region Private methods

		/// <param name="xmlPath">Root node of corresponding section in XML file</param>
		ConfigElementClass GenerateSection(string sectionName, string nodeName, Type baseType, string xmlPath, bool scanChildren)
		{
			if(_logger != null)
				_logger.Log(string.Format("Generating {0}...", sectionName) );

			ConfigElementClass sectionClass;
			if(baseType == typeof(ConfigurationSection))
			{
				sectionClass = new ConfigSectionClass(sectionName, nodeName, _namespace);
			}
			else if( baseType == typeof(ConfigurationElement) )
			{
				sectionClass = new ConfigElementClass(sectionName, nodeName, _namespace);
			}
			else
				throw new NotSupportedException();

			_namespace.Classes.Add(sectionClass);
			// Generate always asks for a ConfigurationSection first after a reset, so the group
			// exists before any element or nested section class is added to it.
			if(_sectionClassGroup == null && sectionClass is ConfigSectionClass )
			{
				_sectionClassGroup = new ConfigSectionClassGroup( sectionClass as ConfigSectionClass );
				_namespace.SectionClassGroups.Add(_sectionClassGroup);
			}
			else
				_sectionClassGroup.Add(sectionClass);

			sectionClass.AccessModifier = AccessModifiers.Public;
			sectionClass.Comment.Summary = string.Format("Custom configuration section for accessing \"{0}\" nodes in config file", xmlPath );

			// SelectSingleNode returns the first match, so with repeated elements only the first
			// instance defines the properties.
			XmlNode sectionNodes = _configXml.SelectSingleNode(xmlPath);
			GeneratePropertiesFromXml(sectionClass, sectionNodes);

			if(scanChildren)
			{
				// Если есть вложенные узлы - нужно сгенерировать классы для них
				foreach (XmlNode childNode in sectionNodes.ChildNodes)
				{
					// sectionNodes[name] returns the first child element with that name, so each
					// distinct child name is processed once and its repeats are skipped.
					if (childNode.NodeType != XmlNodeType.Element || sectionNodes[childNode.Name] != childNode)
						continue;

					string propertyName = Utilities.MakeValidPropertyName(childNode.Name);
					
					// Uses the same collection test as Generate: any add children, or at least two
					// children sharing the first child's name.
					XmlNodeList insideAddNodes = _configXml.SelectNodes(xmlPath + "/" + childNode.Name + "/add");
					bool isChildNodeCollectionOfSameType = insideAddNodes.Count > 0; 
					if(insideAddNodes.Count == 0)
					{
						XmlNode firstInsideNode = _configXml.SelectSingleNode(xmlPath + "/" + childNode.Name );

						if(firstInsideNode.SelectNodes("*").Count > 0)
						{
							insideAddNodes = _configXml.SelectNodes(xmlPath + "/" + childNode.Name + "/" + firstInsideNode.SelectNodes("*")[0].Name);
							isChildNodeCollectionOfSameType = insideAddNodes.Count > 1;
						}
					}

					if( isChildNodeCollectionOfSameType )
					{
						if (_logger!=null)	
							_logger.Log(string.Format("Generating {0}...", propertyName + "Collection") );

						// вызываем рекурсивно
						ConfigElementClass elementClass = GenerateSection(propertyName + "Element", 
							insideAddNodes[0].Name, typeof(ConfigurationElement),
							xmlPath + "/" + childNode.Name + "/" + insideAddNodes[0].Name, // xpath to xml node that will be used to generate properties
							true);

						elementClass.AccessModifier = AccessModifiers.Public;

						ConfigElementCollectionClass c = new ConfigElementCollectionClass(propertyName + "Collection", childNode.Name, _namespace, elementClass);
						_namespace.Classes.Add(c);
						_sectionClassGroup.Add(c); 
						c.AccessModifier = _access;
						c.Comment.Summary = string.Format("Custom configuration element collection for accessing \"{0}\" nodes in config file", xmlPath + "/" + childNode.Name);

						GeneratePropertiesFromXml(c, childNode);

						// prop supplies the name and type copied to prop2; prop2 is the property
						// added to the class.
						PropertyWithField prop = new PropertyWithField(propertyName, new ClassType(c));
						prop.AccessModifier   = AccessModifiers.Public;
						prop.ReadOnly         = true;
						prop.Field.AssignValueWhenDeclared    = false;
						prop.Field.Modifiers  = Modifiers.ReadOnly;
						
						Model.Language.Attribute attr = new Model.Language.Attribute("ConfigurationProperty");
						attr.Arguments.Add(new LiteralValue(childNode.Name));
						TextExpression t = new TextExpression("IsDefaultCollection = false");
						attr.Arguments.Add(t);
						prop.Attributes.Add(attr);

						prop.Comment.Summary = string.Format("Gets a {0} which is stored in the \"{1}\" config node", prop.Type.Name, childNode.Name);

						TextExpression initCode = new TextExpression(string.Format("({0})base[\"{1}\"]", prop.Type.Name, childNode.Name));
						prop.Field.InitialValue = initCode;

						Property prop2 = new Property(prop.Name, prop.Type);
						prop2.AccessModifier = prop.AccessModifier;

						attr = new Model.Language.Attribute("ConfigurationProperty");
						attr.Arguments.Add(new LiteralValue(childNode.Name));
						t = new TextExpression("IsDefaultCollection = false");
						attr.Arguments.Add(t);
						prop2.Attributes.Add(attr);

						// The getter casts base[nodeName] on each read.
						prop2.Getter = string.Format("return ({0})base[\"{1}\"];", prop2.Type.Name, childNode.Name);

						sectionClass.Properties.Add(prop2);

						prop2.Comment.Summary = string.Format("Gets a {0} which is stored in the \"{1}\" config node", prop.Type.Name, childNode.Name);

					}
					else // ConfigurationElement or ConfigurationSection
					{
						// create property for child node
						Class childNodeClass;
						// A child with no element children becomes an element class, and one with
						// element children becomes a section class. Both are generated without
						// scanning (false), so from deeper levels only that child's attributes
						// become properties.
						if (_configXml.SelectNodes(xmlPath + "/" + childNode.Name + "/*").Count == 0)
						{
							childNodeClass = GenerateSection(propertyName + "Element", 
								childNode.Name, typeof(ConfigurationElement), 
								xmlPath + "/" + childNode.Name, // xpath to xml node that will be used to generate properties
								false);
						}
						else
						{
							childNodeClass = GenerateSection(propertyName + "Section", 
								childNode.Name, typeof(ConfigurationSection), 
								xmlPath + "/" + childNode.Name, // xpath to xml node that will be used to generate properties
								false);
						}
						childNodeClass.AccessModifier = _access;

						PropertyWithField prop = new PropertyWithField(propertyName, new ClassType(childNodeClass));
						prop.AccessModifier   = AccessModifiers.Public;
						prop.ReadOnly         = true;
						prop.Field.AssignValueWhenDeclared    = false;
		
						Model.Language.Attribute attr = new Model.Language.Attribute("ConfigurationProperty");
						attr.Arguments.Add(new LiteralValue(childNode.Name));
						prop.Attributes.Add(attr);

						TextExpression initCode = new TextExpression(string.Format("({0})base[\"{1}\"]", prop.Type.Name, childNode.Name));
						prop.Field.InitialValue = initCode;

						Property prop2     = new Property(prop.Name, prop.Type);
						prop2.AccessModifier = prop.AccessModifier;

						attr = new Model.Language.Attribute("ConfigurationProperty");
						attr.Arguments.Add(new LiteralValue(childNode.Name));
						TextExpression t = new TextExpression("IsDefaultCollection = false");
						attr.Arguments.Add(t);
						prop2.Attributes.Add(attr);

						prop2.Getter = string.Format("return ({0})base[\"{1}\"];", prop2.Type.Name, childNode.Name);

						sectionClass.Properties.Add(prop2);

						prop2.Comment.Summary = string.Format("Gets a {0} which is stored in the \"{1}\" config node", prop.Type.Name, xmlPath + "/" + childNode.Name );
					}
				}			
			}

			// The constructor is added last, once every property of the class has been added.
			ConstructorMethod con = sectionClass.NewConstructor();
			con.AccessModifier = _access;
			con.InitializeFields();
			con.CreateComment();

			return sectionClass;
		}

		/// <summary>
		/// Adds one read-only property to c for each attribute of sectionXml. The property's type
		/// is inferred from the attribute's value, and its ConfigurationProperty name is the
		/// attribute name.
		/// </summary>
		void GeneratePropertiesFromXml(Class c, XmlNode sectionXml)
		{
			// generate properties
			foreach (XmlAttribute att in sectionXml.Attributes)
			{
				PropertyWithField prop = new PropertyWithField("");
				prop.Type = TypeRecognizer.RecognizeType(att.Value, _typeRecognitionOptions);
				prop.Name = Utilities.MakeValidPropertyName(att.Name);
				prop.AccessModifier = AccessModifiers.Public;

				Model.Language.Attribute attr = new Model.Language.Attribute("ConfigurationProperty");
				attr.Arguments.Add(new LiteralValue(att.Name));
				prop.Attributes.Add(attr);

				prop.ReadOnly       = true;
				prop.KeepTogether   = false;
				prop.Field.AssignValueWhenDeclared  = false;

				TextExpression initCode = null;
				// Chooses the field initializer by type name. Boolean treats an empty or null
				// value as false, Int32, Double and DateTime are parsed, String is cast, and
				// String[] is split. For example, an attribute enabled recognized as Boolean
				// yields "!string.IsNullOrEmpty((string)base["enabled"]) ?
				// Boolean.Parse((string)base["enabled"]) : false". Any other type leaves the field
				// without an initial value.
				switch (prop.Type.Name)
				{
					case "Boolean":
						initCode = new TextExpression(string.Format("!string.IsNullOrEmpty((string)base[\"{0}\"]) ? {1}.Parse((string)base[\"{0}\"]) : false", att.Name, prop.Type.Name));
						break;

					case "Int32":
					case "Double":
					case "DateTime":
						initCode = new TextExpression(string.Format("{1}.Parse((string)base[\"{0}\"])", att.Name, prop.Type.Name));
						break;

					case "String":
						initCode = new TextExpression(string.Format("(string)base[\"{0}\"]", att.Name));
						break;
					case "String[]":
						StringWriter delimiters = new StringWriter();
						// Renders the delimiter array as a literal array expression, which is then
						// inserted as the first argument of Split.
						new LiteralValueArray(_typeRecognitionOptions.ArrayDelimiters).GenerateInvocation(delimiters);
						initCode = new TextExpression(string.Format("((string)base[\"{0}\"]).Split({1}, StringSplitOptions.None)", att.Name, delimiters));
						break;
				}

				if(initCode != null)
				{
					prop.Field.InitialValue = initCode;
				}

				Property prop2 = new Property(prop.Name, prop.Type);
				prop2.AccessModifier = prop.AccessModifier;
				attr = new Model.Language.Attribute("ConfigurationProperty");
				attr.Arguments.Add(new LiteralValue(att.Name));
				prop2.Attributes.Add(attr);
				// For most types the getter returns a cast of base[attributeName].
				prop2.Getter = string.Format("return ({0})base[\"{1}\"];", prop2.Type.Name, att.Name);

				if(prop.Type == typeof(string[]))
				{
					// the config system reads the raw string, the getter splits it
					attr = new Model.Language.Attribute("System.ComponentModel.TypeConverter");
					attr.Arguments.Add(new TextExpression("typeof(System.ComponentModel.StringConverter)"));
					prop2.Attributes.Add(attr);
					// The getter reuses the split expression built in the String[] case above.
					prop2.Getter = "return " + initCode.Expression + ";";
				}

				c.Properties.Add(prop2);

				prop2.Comment.Summary = string.Format("Gets a value stored in the \"{0}\" attribute", att.Name );

				if(_logger != null)
					_logger.Log(string.Format("\t\"{0}\" -> {2} {1};", att.Name, prop.Name, prop.Type.Name));
			}

			// The empty log line separates one class's attribute list from the next.
			if(_logger != null)
				_logger.Log(string.Empty);
		}
		#endregion
	}
}
