/*
 * Defines the code model for generated C#. A named, typed entity is the root. A member adds a
 * declaration made of comment, attributes, modifiers, type and name. An attribute renders as a
 * bracketed invocation, and a property adds get and set bodies. Derived declarations call the base
 * version to write the header, then append their own body to the same StringWriter. Braces go out
 * as separate lines so a writer such as IndentStringWriter can indent what lies between them.
 */
using System;
using System.IO;

namespace TelvoNia.ClassFromConfig.Model.Language
{
    public class BaseEntity : IGeneratable
    {
        private string _name;
        private Type _type;

        public BaseEntity()
        {
        }

        public BaseEntity(string name)
        {
            _name = name;
        }

        public BaseEntity(string name, Type type)
        {
            _name = name;
            _type = type;
        }

        public virtual string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        
        public virtual Type Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Entities that keep these defaults throw when asked to declare or invoke themselves.
        /// </summary>
        public virtual void GenerateDeclaration(StringWriter sw)
        {
            throw new NotImplementedException();
        }

        public virtual void GenerateInvocation(StringWriter sw)
        {
            throw new NotImplementedException();
        }
    }

    public class Member : BaseEntity
    {
        #region Fields

        private AccessModifiers _accessModifier = AccessModifiers.Private;
        private Modifiers _modifiers;
        private Comment _comment;
        /// <summary>
        /// Attributes are joined by line breaks, so each one renders on its own line above the
        /// member.
        /// </summary>
        private GeneratableList _attributes = new GeneratableList(Environment.NewLine);

        #endregion

        #region Constructors

        public Member()
        {
        }

        public Member(string name)
            : base(name)
        {
        }

        public Member(string name, Type type)
            : base(name, type)
        {
        }

        public Member(string name, Type type, AccessModifiers access, Modifiers modifier)
            :this(name, type)
        {
            _accessModifier = access;
            _modifiers = modifier;
        }

        #endregion

        #region Properties

        public AccessModifiers AccessModifier
        {
            get { return _accessModifier; }
            set { _accessModifier = value; }
        }

        public Modifiers Modifiers
        {
            get { return _modifiers; }
            set { _modifiers = value; }
        }

        public GeneratableList Attributes
        {
            get { return _attributes; }
        }

        public Comment Comment
        {
            get
            {
                // Created on demand when read. GenerateDeclaration tests the field rather than
                // this getter, so a member whose comment was never touched writes no comment
                // block.
                if (_comment == null)
                {
                    _comment = new Comment();
                }
                return _comment;
            }
            set { _comment = value; }
        }

        #endregion

        public override void GenerateDeclaration(StringWriter sw)
        {
            if (_comment != null)
                _comment.GenerateDeclaration(sw);

            if (_attributes.Count > 0)
            {
                _attributes.GenerateInvocation(sw);
                sw.WriteLine();
            }

            if (AccessModifier != AccessModifiers.None)
            {
                // Enum names become keywords by lowercasing; for example, Public is written as
                // public.
                sw.Write(AccessModifier.ToString().ToLower());
                sw.Write(' ');
            }

            if (Modifiers != Modifiers.None)
            {
                sw.Write(EnumUtils.ToString(Modifiers).ToLower());
                sw.Write(' ');
            }

            // The written type depends on Type. A ClassType writes its own Name and void writes
            // the keyword. A ConstructorType writes nothing, so only the name follows. Any other
            // type writes its short name when its namespace is exactly System (System.Int32 gives
            // Int32) and its full name otherwise.
            if (Type is ClassType)
            {
                sw.Write((Type as ClassType).Name);
                sw.Write(' ');
            }
            else if (Type == typeof(void))
                sw.Write("void ");
            else if (!(Type is ConstructorType))
            {
                if (Type.Namespace == "System")
                    sw.Write(Type.Name);
                else
                    sw.Write(Type.FullName);

                sw.Write(' ');
            }

            sw.Write(Name);
        }

        public override void GenerateInvocation(StringWriter sw)
        {
            sw.Write(Name);
        }
    }

    public class Attribute : Member
    {
        private GeneratableList _arguments;

        public Attribute(string name)
            : base(name)
        {
            // Arguments are joined with commas, giving output such as [Name(a, b)].
            _arguments = new GeneratableList(", ");
        }

        public GeneratableList Arguments
        {
            get { return _arguments; }
        }

        /// <summary>
        /// Attributes are only rendered as invocations, so declaring one is rejected.
        /// </summary>
        public override void GenerateDeclaration(StringWriter sw)
        {
            throw new InvalidOperationException();
        }

        public override void GenerateInvocation(StringWriter sw)
        {
            sw.Write("[");

            sw.Write(Name);

            // Parentheses appear only when there are arguments, so an attribute without any
            // renders as [Name].
            if (_arguments.Count > 0)
            {
                sw.Write("(");

                if (_arguments != null)
                    _arguments.GenerateInvocation(sw);

                sw.Write(")");
            }

            sw.Write("]");
        }
    }

    public class Property : Member
    {
        private string _getter;
        private string _setter;

        public Property(string name)
            : base(name)
        {
        }

        public Property(string name, Type type)
            : base(name, type)
        {
        }

        public Property(string name, Type type, AccessModifiers access, Modifiers modifier)
            : base(name, type, access, modifier)
        {
        }

        public virtual string Getter
        {
            get { return _getter; }
            set { _getter = value; }
        }

        public virtual string Setter
        {
            get { return _setter; }
            set { _setter = value; }
        }

        /// <summary>
        /// Writes the member header, then a braced body with a get block and a set block for each
        /// accessor whose text is non-empty. Each accessor text is passed to
        /// Helpers.WriteMultiline.
        /// </summary>
        public override void GenerateDeclaration(StringWriter sw)
        {
            base.GenerateDeclaration(sw);

            sw.WriteLine();
            sw.WriteLine("{");

            if (!String.IsNullOrEmpty(Getter))
            {
                sw.WriteLine("get");
                sw.WriteLine("{");
                Helpers.WriteMultiline(Getter, sw);
                sw.WriteLine("}");
            }

            if (!String.IsNullOrEmpty(Setter))
            {
                sw.WriteLine("set");
                sw.WriteLine("{");
                Helpers.WriteMultiline(Setter, sw);
                sw.WriteLine("}");
            }

            sw.WriteLine("}");
        }
    }
}
