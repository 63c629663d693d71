/*
 * Models one generated source file. It writes a using directive per listed namespace, then a blank
 * line if any were written, then the namespace declaration that holds the code. The namespace is
 * fixed at construction, either built from a name or passed in. FileName is only carried along and
 * plays no part in generation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Namespace = TelvoNia.ClassFromConfig.Model.Language.Namespace;

namespace TelvoNia.ClassFromConfig.Model
{
    public class SourceFile : TelvoNia.ClassFromConfig.Model.Language.IGeneratable
    {
        #region Fields

        private List<string> _using = new List<string>();
        private Namespace _namespace;
        private string _filename;

        #endregion

        #region Constructors

        public SourceFile(string ns)
        {
            _namespace = new Namespace(ns);
        }

        public SourceFile(Namespace ns)
        {
            _namespace = ns;
        }

        #endregion

        #region Properties

        public List<string> Using
        {
            get { return _using; }
        }

        public Namespace Namespace
        {
            get { return _namespace; }
        }

        public string FileName
        {
            get { return _filename; }
            set { _filename = value; }
        }

        #endregion

        public void GenerateDeclaration(StringWriter sw)
        {
            // Entries are written exactly as given; System.IO becomes using System.IO;.
            foreach (string ns in _using)
            {
                sw.Write("using ");
                sw.Write(ns);
                sw.WriteLine(";");
            }
            if (_using.Count > 0)
                sw.WriteLine();

            // The namespace renders everything after the using block.
            _namespace.GenerateDeclaration(sw);
        }

        public void GenerateInvocation(StringWriter sw)
        {
            throw new InvalidOperationException();
        }
    }
}
