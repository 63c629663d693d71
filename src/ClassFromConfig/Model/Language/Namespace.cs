/*
 * Models a namespace in the generated C# source. NewClass creates Class objects bound to this
 * namespace and keeps them in a GeneratableList. GenerateDeclaration writes those classes between
 * the "namespace Name {" header and the closing brace.
 */
using System;
using System.IO;

namespace TelvoNia.ClassFromConfig.Model.Language
{
    public class Namespace : BaseEntity
    {
        private GeneratableList _classes;

        public Namespace(string name)
            : base(name)
        {
            _classes = new GeneratableList(Environment.NewLine);
        }

        public GeneratableList Classes
        {
            get { return _classes; }
        }

        public Class NewClass(string name)
        {
            // The new class gets this namespace as its parent, and it is added to _classes so that
            // GenerateDeclaration writes it out.
            Class classObj = new Class(name, this);
            _classes.Add(classObj);
            return classObj;
        }

        public Class NewClass(string name, Type type)
        {
            Class classObj = new Class(name, this, type);
            _classes.Add(classObj);
            return classObj;
        }

        public override void GenerateDeclaration(StringWriter sw)
        {
             sw.Write("namespace ");
            sw.WriteLine(Name);
            sw.WriteLine("{");
            _classes.GenerateDeclaration(sw);
            // The closing brace is written without a trailing newline, so whatever encloses this
            // declaration decides what follows it.
            sw.Write("}");
        }

        public override void GenerateInvocation(StringWriter sw)
        {
            // A namespace has no invocation form, so every call throws.
            throw new InvalidOperationException();
        }
    }
}
