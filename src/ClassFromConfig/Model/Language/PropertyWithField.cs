/*
 * Builds a property whose getter and setter bodies are generated text backed by a private Field
 * that it owns. Setting Name, Type or ReadOnly keeps the field's name and type, and both accessor
 * bodies, in step with the property. Getter and Setter cannot be assigned directly. With
 * KeepTogether set, the declaration writes the field immediately before the property. Otherwise
 * only the property is written, and the field is reachable through Field for emitting elsewhere.
 */
using System;
using System.IO;

namespace TelvoNia.ClassFromConfig.Model.Language
{
    /// <summary>
    /// A property with a custom made field.
    /// /// </summary>
    public class PropertyWithField : Property
    {
        /// <summary>
        /// The generated field
        /// </summary>
        private readonly Field _field;
        private bool _keepTogether;
        private bool _readonly; 

        public PropertyWithField(string name) : base(name)
        {
            // The field starts with an empty name. The Name assignment that follows derives its
            // real name and fills the getter and setter.
            _field = new Field(string.Empty);
            this.Name = name;
        }

        public PropertyWithField(string name, Type type)
            : base(name, type)
        {
            _field = new Field(string.Empty, type);
            this.Name = name;
        }

        public PropertyWithField(string name, Type type, AccessModifiers access, Modifiers modifier)
            : base(name, type, access, modifier)
        {
            // The field is always private but copies the property's modifier, so a static property
            // gets a static backing field.
            _field = new Field(string.Empty, type,AccessModifiers.Private,modifier);
            this.Name = name;
        }

        public Field Field
        {
            get { return _field; }
        }

        public bool KeepTogether
        {
            get { return _keepTogether; }
            set { _keepTogether = value; }
        }

        public bool ReadOnly
        {
            get { return _readonly; }
            set
            {
                _readonly = value;
                if (!_readonly)
                {
                    // Turning ReadOnly off rebuilds the setter from the field's current name;
                    // turning it on removes the setter.
                    base.Setter = _field.Name + " = value;";
                }
                else
                {
                    base.Setter = null;
                }
            }
        }

        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
                if (!string.IsNullOrEmpty(value))
                {
                    // Prefixes an underscore and lowercases the first character: "Count" becomes
                    // "_count", and "URL" becomes "_uRL".
                    _field.Name = '_' + value[0].ToString().ToLower() + value.Substring(1);
                    base.Getter = "return " + _field.Name + ";";
                    if (!_readonly)
                    {
                        base.Setter = _field.Name + " = value;";
                    }
                }
                else
                {
                    // For a null or empty name the getter is cleared, as is the setter unless
                    // ReadOnly is set. The field keeps its previous name.
                    base.Getter = null;
                    if (!_readonly)
                    {
                        base.Setter = null;
                    }
                }
            }
        }

        public override Type Type
        {
            get
            {
                return base.Type;
            }
            set
            {
                base.Type = value;
                // Keeps the backing field's type identical to the property's type.
                _field.Type = value;
            }
        }

        public override string Getter
        {
            get
            {
                return base.Getter;
            }
            set
            {
                // Accessor bodies come only from Name and ReadOnly; direct assignment throws.
                throw new NotSupportedException("Can not manually set getter");
            }
        }

        public override string Setter
        {
            get
            {
                return base.Setter;
            }
            set
            {
                throw new NotSupportedException("Can not manually set setter");
            }
        }

        public override void GenerateDeclaration(StringWriter sw)
        {
            if (_keepTogether)
            {
                // The field declaration is written first, so it appears directly above the
                // property in the output.
                _field.GenerateDeclaration(sw);
                base.GenerateDeclaration(sw);
            }
            else
            {
                base.GenerateDeclaration(sw); 
            }
        }
    }
}
