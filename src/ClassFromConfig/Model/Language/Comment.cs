/*
 * Renders XML documentation comment lines for a generated member: a wrapped summary block, a
 * wrapped remarks block and one seealso element per listed type. Null or empty text produces no
 * block, so a fresh Comment writes nothing at all. The wrapping width comes from MaxLength and is
 * handed to Helpers.WrapLines for both text blocks.
 */
using System;	// Type
using System.Collections.Generic;
using System.Text;		// StringBuilder
using System.IO;		// StringWriter


namespace TelvoNia.ClassFromConfig.Model.Language
{
    public class Comment : IGeneratable
    {
        #region Fields

        private string _summary;
        private string _remarks;
        /// <summary>
        /// Width passed to Helpers.WrapLines. It stays zero unless it is set.
        /// </summary>
        private int _maxLength;
        private List<Type> _seeAlso = new List<Type>();

        #endregion

        #region Properties

        public string Summary
        {
            get { return _summary; }
            set { _summary = value; }
        }

        public string Remarks
        {
            get { return _remarks; }
            set { _remarks = value; }
        }

        public List<Type> SeeAlso
        {
            get { return _seeAlso; }
        }

        public int MaxLength
        {
            get { return _maxLength; }
            set { _maxLength = value; }
        }

        #endregion

        #region Methods

        public void GenerateDeclaration(StringWriter sw)
        {

            if (!String.IsNullOrEmpty(_summary))
            {
                // Each wrapped line gets its own /// prefix inside the tag pair.
                string[] lines = Helpers.WrapLines(_summary, MaxLength);

                sw.WriteLine("/// <summary>");
                foreach (string line in lines)
                {
                    sw.Write("/// ");
                    sw.WriteLine(line);
                }
                sw.WriteLine("/// </summary>");
            }

            if (!String.IsNullOrEmpty(_remarks))
            {
                string[] lines = Helpers.WrapLines(_remarks, MaxLength);
                sw.WriteLine("/// <remarks>");
                foreach (string line in lines)
                {
                    sw.Write("/// ");
                    sw.WriteLine(line);
                }
                sw.WriteLine("/// </remarks>");
            }

            if (_seeAlso.Count > 0)
                foreach (Type t in _seeAlso)
                {
                    // Types are referenced by FullName; System.String gives <seealso
                    // cref="System.String"/>.
                    sw.Write("/// <seealso cref=\"");
                    sw.Write(t.FullName);
                    sw.WriteLine("\"/>");
                }

        }

        /// <summary>
        /// A comment is only declared, never invoked.
        /// </summary>
        public void GenerateInvocation(StringWriter sw)
        {
            throw new InvalidOperationException();
        }

        #endregion
    }
}
