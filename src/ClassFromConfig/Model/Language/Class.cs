/*
 * Models a generated class and writes its whole declaration. The header holds the comment,
 * attributes, modifiers, the class keyword, the name and an optional base type. The body follows
 * in a fixed order: fields, constructors, nested classes, properties and methods, each group
 * wrapped in a #region only when it has entries. The base type lives in the inherited Type
 * property, where object means no base clause. Each member renders itself through its
 * GeneratableList, and NewConstructor binds a constructor to this class before adding it.
 */
using System;	// Type
using System.IO;		// StringWriter
using System.Text;		// StringBuilder
using TelvoNia.ClassFromConfig;

namespace TelvoNia.ClassFromConfig.Model.Language
{
    public class Class : Member
    {
        #region Fields

        private GeneratableList _fields;
        private GeneratableList _constructors;
        private GeneratableList _properties;
        private GeneratableList _methods;
        private GeneratableList _childClasses;
        private Namespace _namespace;

        #endregion

        #region Constructors

        public Class(string name)
            : base(name)
        {
            // Type doubles as the base class. Object is the value that suppresses the base clause.
            Type = typeof(object);

            // Fields are created without a separator argument, while the other groups pass a line
            // break between entries.
            _fields = new GeneratableList();
            _constructors = new GeneratableList(Environment.NewLine);
            _properties = new GeneratableList(Environment.NewLine);
            _methods = new GeneratableList(Environment.NewLine);
            _childClasses = new GeneratableList(Environment.NewLine);
        }

        public Class(string name, Type inheritedFrom)
            :this(name)
        {
            Type = inheritedFrom;
        }

        public Class(string name, Namespace ns)
            : this(name)
        {
            Type = typeof(object);
            _namespace = ns;
        }

        public Class(string name, Namespace ns, Type inheritedFrom)
            :this(name, inheritedFrom)
        {
            _namespace = ns;
        }
        #endregion

        #region Properties

        public Namespace Namespace
        {
            get { return _namespace; }
            set { _namespace = value; }
        }

        public GeneratableList Fields
        {
            get { return _fields; }
        }

        public GeneratableList Constructors
        {
            get { return _constructors; }
        }

        public GeneratableList Properties
        {
            get { return _properties; }
        }

        public GeneratableList Methods
        {
            get { return _methods; }
        }

        public GeneratableList ChildClasses
        {
            get { return _childClasses; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a constructor bound to this class, adds it to Constructors and returns it so the
        /// caller can fill it in.
        /// </summary>
        public ConstructorMethod NewConstructor()
        {
            ConstructorMethod method = new ConstructorMethod(this);
            _constructors.Add(method);
            return method;
        }

        public override void GenerateDeclaration(StringWriter sw)
        {
            if (this.Comment != null)
                Comment.GenerateDeclaration(sw);

            if (Attributes.Count > 0)
            {
                Attributes.GenerateInvocation(sw);
                sw.WriteLine();
            }

            if (AccessModifier != AccessModifiers.None)
            {
                sw.Write(AccessModifier.ToString().ToLower());
                sw.Write(' ');
            }

            if (Modifiers != Modifiers.None)
            {
                sw.Write(EnumUtils.ToString(Modifiers).ToLower());
                sw.Write(' ');
            }

            sw.Write("class ");
            sw.Write(Name);
            // Only the base type's short Name is written, so the generated file must import that
            // type's namespace.
            if (Type != typeof(object))
            {
                sw.Write(" : ");
                sw.Write(Type.Name);
            }
            sw.WriteLine();
            // The regions below appear in the output in the order they are tested here.
            sw.WriteLine("{");

            // Fields
            if (_fields.Count > 0)
            {
                sw.WriteLine("#region Fields");
                sw.WriteLine();

                _fields.GenerateDeclaration(sw);
                sw.WriteLine();

                sw.WriteLine("#endregion");
                sw.WriteLine();
            }

            // Constructors & Finalizers
            if (_constructors.Count > 0)
            {
                sw.WriteLine("#region Constructors & Finalizers");
                sw.WriteLine();

                _constructors.GenerateDeclaration(sw);
                sw.WriteLine();

                sw.WriteLine("#endregion");
                sw.WriteLine();
            }

            // Classes
            if (_childClasses.Count > 0)
            {
                sw.WriteLine("#region Nested Classes");
                sw.WriteLine();

                _childClasses.GenerateDeclaration(sw);
                sw.WriteLine();

                sw.WriteLine("#endregion");
                sw.WriteLine();
            }

            // Properties
            if (_properties.Count > 0)
            {
                sw.WriteLine("#region Properties");
                sw.WriteLine();

                _properties.GenerateDeclaration(sw);
                sw.WriteLine();

                sw.WriteLine("#endregion");
                sw.WriteLine();
            }

            // Methods
            if (_methods.Count > 0)
            {
                sw.WriteLine("#region Methods");
                sw.WriteLine();

                _methods.GenerateDeclaration(sw);
                sw.WriteLine();

                // The last region has no trailing blank line, so the closing brace follows
                // #endregion directly.
                sw.WriteLine("#endregion");
            }

            sw.WriteLine("}");
        }

        /// <summary>
        /// Invocation is a parameterless instantiation; a class named Config renders as new
        /// Config().
        /// </summary>
        public override void GenerateInvocation(StringWriter sw)
        {
            sw.Write("new ");
            base.GenerateInvocation(sw);
            sw.Write("()");
        }

        #endregion
    }
}
