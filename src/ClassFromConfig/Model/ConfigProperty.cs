/*
 * Models a generated property that carries a ConfigurationProperty attribute, whose single literal
 * argument is the configuration attribute name. Every constructor assigns through the
 * AttributeName setter. On first use the setter creates and registers the attribute; afterwards it
 * only rewrites the argument, so the property never collects a second copy.
 */
using System;
using Attribute = TelvoNia.ClassFromConfig.Model.Language.Attribute;

namespace TelvoNia.ClassFromConfig.Model
{
    public class ConfigProperty : Language.Property
    {
        private Attribute _configPropAttribute;
        private string _attributeName;

        public ConfigProperty(string name, string attributeName)
            : base(name)
        {
            AttributeName = attributeName;
        }

        public ConfigProperty(string name, string attributeName, Type type)
            : base(name, type)
        {
            AttributeName = attributeName;
        }

        public ConfigProperty(string name, string attributeName, Type type, 
            Language.AccessModifiers access, Language.Modifiers modifier)
            : base(name, type, access, modifier)
        {
            AttributeName = attributeName;
        }

        public string AttributeName
        {
            get { return _attributeName; }
            set 
            { 
                _attributeName = value;

                // The first assignment builds the attribute and adds it to Attributes. Later
                // assignments update argument zero in place.
                if (_configPropAttribute == null)
                {
                    _configPropAttribute = new Attribute("ConfigurationProperty");
                    _configPropAttribute.Arguments.Add(new Language.LiteralValue(_attributeName));
                    this.Attributes.Add(_configPropAttribute);
                }
                else
                    (_configPropAttribute.Arguments[0] as Language.LiteralValue).Value = _attributeName;

            }
        }
    }
}
