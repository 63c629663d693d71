using System;
using Attribute = TelvoNia.ClassFromConfig.Model.Language.Attribute;
using WG = TelvoNia.ClassFromConfig;
using WMLa = TelvoNia.ClassFromConfig.Model.Language;

namespace TelvoNia.ClassFromConfig.Model
{
    public class ConfigProperty : WMLa.Property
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
            WMLa.AccessModifiers access, WMLa.Modifiers modifier)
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

                if (_configPropAttribute == null)
                {
                    _configPropAttribute = new Attribute("ConfigurationProperty");
                    _configPropAttribute.Arguments.Add(new WMLa.LiteralValue(_attributeName));
                    this.Attributes.Add(_configPropAttribute);
                }
                else
                    (_configPropAttribute.Arguments[0] as WG.Model.Language.LiteralValue).Value = _attributeName;

            }
        }
    }
}
