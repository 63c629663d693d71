using System;
using System.IO;

namespace TelvoNia.ClassFromConfig.Model.Language
{
    public class Field : Member
    {
        private BaseEntity _initialValue;
        /// <summary>
        /// Defaults to true, so an assigned InitialValue is emitted as an initializer unless this
        /// is switched off.
        /// </summary>
        private bool _assignValueWhenDeclared = true;
        /// <summary>
        /// Creates a new field with void type.
        /// </summary>
        /// <param name="name"></param>
        public Field(string name) : base(name)
        {
        }

        /// <summary>
        /// Creates a new field, given name and type.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="type"></param>
        public Field(string name, Type type) : base(name, type)
        { }

        /// <summary>
        /// Creates a new field with the given properties.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="type"></param>
        /// <param name="access"></param>
        /// <param name="modifier"></param>
        public Field(string name, Type type, AccessModifiers access, Modifiers modifier)
            : base(name, type, access, modifier)
        { }

        public BaseEntity InitialValue
        {
            get { return _initialValue; }
            set { _initialValue = value; }
        }

        public bool AssignValueWhenDeclared
        {
            get { return _assignValueWhenDeclared; }
            set { _assignValueWhenDeclared = value; }
        }

        public override void GenerateDeclaration(StringWriter sw)
        {
            base.GenerateDeclaration(sw);
            // The initializer is written only when the flag is set and a value exists. It is " = "
            // followed by the value's invocation text.
            if (_assignValueWhenDeclared && _initialValue != null)
            {
                sw.Write(" = ");
                _initialValue.GenerateInvocation(sw);
            }
            // The semicolon and line break are always written, so every field declaration ends its
            // own line.
            sw.WriteLine(";");
        }
    }
}
