/*
 * Property model for a generated configuration element, optionally typed by a collection class.
 * Setting IsDefaultCollection stores the flag and appends an "IsDefaultCollection = true" or "=
 * false" argument to the property's first attribute. That attribute must already exist and be a
 * Language.Attribute, and each set appends one more argument.
 */
using TelvoNia.ClassFromConfig.Model.Language;

namespace TelvoNia.ClassFromConfig.Model
{
	/// <summary>
	/// Class ConfigElementSectionProperty represents property in custom class derived from ConfigurationElement.
	/// </summary>
	public class ConfigElementSectionProperty : ConfigProperty
	{
		public ConfigElementSectionProperty(string name, string attributeName)
			: base(name, attributeName)
		{
		}

		public ConfigElementSectionProperty(string name, string attributeName, ConfigElementCollectionClass type)
			: base(name, attributeName, new ClassType(type) )
		{
		}

		public ConfigElementSectionProperty(string name, string attributeName, ConfigElementCollectionClass type,
		                                    AccessModifiers access, Modifiers modifier)
			: base(name, attributeName, new ClassType(type), access, modifier)
		{
		}

		private bool _isDefaultCollection;

		public bool IsDefaultCollection
		{
			get { return _isDefaultCollection; }
			set 
			{	
				_isDefaultCollection = value;
				(this.Attributes[0] as Language.Attribute).Arguments.Add(new TextExpression("IsDefaultCollection = " + value.ToString().ToLower() ));
			}
		}
	}
}
