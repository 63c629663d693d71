using System;
using System.IO;

namespace TelvoNia.ClassFromConfig.Model.Language
{ 
    /// <summary>
    /// A method paramater
    /// </summary>
    public class MethodParameter : BaseEntity
    {
        private MethodParameterKeywords _keywords;

        public MethodParameter(string name) : base(name)
        { }

        public MethodParameter(string name, Type type) : base(name, type)
        { }

        public MethodParameterKeywords Keywords
        {
            get { return _keywords; }
            set { _keywords = value; }
        }

        public override void GenerateDeclaration(StringWriter sw)
        {
            // None writes nothing. Any other value is written as its enum name in lower case,
            // followed by a space.
            if (_keywords != MethodParameterKeywords.None)
            {
                sw.Write(_keywords.ToString().ToLower());
                sw.Write(' ');
            }

            // Custom classes are written by their short Name, so the Class's namespace is not
            // emitted.
            if (Type is ClassType)
            {
                // HACK: We're not sure how to decide between custom types and .NET
                // types here.
                sw.Write(((ClassType)Type).Name);
                sw.Write(' ');;
            }
            else
            {
                // Only types directly in "System" use the short name, e.g. "String". Types in
                // sub-namespaces such as System.IO get FullName.
                if (Type.Namespace == "System")
                {
                    sw.Write(Type.Name);
                }
                else
                {
                    // We use FullName because this is the single way of declaring
                    // a type that is in the same assembly.
                    sw.Write(Type.FullName);
                }
                sw.Write(' ');
            }

            sw.Write(Name);
        }

        /// <summary>
        /// Inside generated code a parameter is referenced by its name alone.
        /// </summary>
        public override void GenerateInvocation(StringWriter sw)
        {
            sw.Write(Name);
        }
    }
}
