/*
 * List of generatable items that writes each item's declaration or invocation in order, with the
 * separator between items but not after the last. A null or empty separator writes the items back
 * to back. For example, items a, b, c with separator ", " produce "a, b, c".
 */
using System.Collections.Generic;

using TelvoNia.ClassFromConfig.Model.Language;
using System.IO;

namespace TelvoNia.ClassFromConfig.Model.Language
{
	public class GeneratableList : List<IGeneratable>, IGeneratable
	{
		private string _separator;

		public GeneratableList()
		{}

		public GeneratableList(int capacity) : base(capacity)
		{}

		public GeneratableList(string separator)
		{
			_separator = separator;
		}

		public string Separator
		{
			get { return _separator; }
			set { _separator = value; }
		}

		#region IDeclarable Members

		public virtual void GenerateDeclaration(System.IO.StringWriter sw)
		{
			for (int i = 0; i < this.Count; i++)
			{
				this[i].GenerateDeclaration(sw);
				if (!string.IsNullOrEmpty(_separator) && i < (this.Count-1) )
				{
					sw.Write(_separator);
				}
			}
		}

		public virtual void GenerateInvocation(StringWriter sw)
		{
			for (int i = 0; i < this.Count; i++)
			{
				this[i].GenerateInvocation(sw);
				if (!string.IsNullOrEmpty(_separator) && i < (this.Count-1) )
				{
					sw.Write(_separator);
				}
			}
		}
		#endregion
	}
}
