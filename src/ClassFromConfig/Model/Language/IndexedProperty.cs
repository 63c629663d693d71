using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;

namespace TelvoNia.ClassFromConfig.Model.Language
{
	/// <summary>
	/// Property accessed via indexer instead of plain name 
	/// </summary>
	public class IndexedProperty : Property
	{
		/// <summary>
		/// Indexer parameters are rendered comma-separated, e.g. "[int index, string name]".
		/// </summary>
		private GeneratableList _parameters = new GeneratableList(", ");

		/// <summary>
		/// Creates new instance of indexed property
		/// </summary>
		/// <param name="args">Indexer parameters</param>
		public IndexedProperty(params MethodParameter[] args) : base("this")
		{
			foreach (MethodParameter mp in args)
			{
				_parameters.Add(mp);
			}
		}

		/// <summary>
		/// Creates new instance of indexed property
		/// </summary>
		/// <param name="type">Property value type</param>
		/// <param name="args">Indexer parameters</param>
		public IndexedProperty(Type type, params MethodParameter[] args)
			: base("this", type)
		{
			foreach (MethodParameter mp in args)
			{
				_parameters.Add(mp);
			}
		}

		/// <summary>
		/// Creates new instance of indexed property
		/// </summary>
		/// <param name="type">Property value type</param>
		/// <param name="access">Access modifier</param>
		/// <param name="modifier">Modifiers</param>
		/// <param name="args">Indexer parameters</param>
		public IndexedProperty(Type type, AccessModifiers access, Modifiers modifier, params MethodParameter[] args)
			: base("this", type, access, modifier)
		{
			foreach (MethodParameter mp in args)
			{
				_parameters.Add(mp);
			}
		}

		/// <summary>
		/// List of parameters
		/// </summary>
		public GeneratableList Parameters
		{
			get { return _parameters; }
		}

		///<inheritdoc cref="Member.Name"/>
		public override string Name
		{
			get { return base.Name; }
			// C# declares indexers with the keyword this, so the name is fixed.
			set { throw new NotSupportedException("Indexed property name is always \"this\" and can not be changed"); }
		}

		///<inheritdoc cref="Property.GenerateDeclaration"/>
		public override void GenerateDeclaration(StringWriter sw)
		{
			// Without parameters there is no indexer syntax, so the plain property output is used.
			if (_parameters == null || _parameters.Count == 0)
			{
				base.GenerateDeclaration(sw);
				return;
			}
			if (Comment != null)
			{
				Comment.GenerateDeclaration(sw);
			}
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
			// Generated classes have no System.Type and are written by their model name.
			if (Type is ClassType)
			{
				sw.Write((Type as ClassType).Name);
				sw.Write(' ');
			}
			else
			{
				// System types are written by short name, e.g. Int32. All others are written fully
				// qualified, e.g. System.Configuration.ConfigurationElement.
				if (Type.Namespace == "System")
				{
					sw.Write(Type.Name);
				}
				else
				{
					sw.Write(Type.FullName);
				}
				sw.Write(' ');
			}
			sw.Write(Name);
			sw.Write('[');
			if (_parameters != null)
			{
				_parameters.GenerateDeclaration(sw);
			}
			sw.WriteLine(']');
			sw.WriteLine('{');
			// An accessor is emitted only when its body text is non-empty. A null or empty Getter
			// omits get entirely.
			if (!(string.IsNullOrEmpty(Getter)))
			{
				sw.WriteLine("get");
				sw.WriteLine('{');
				if (Getter != null)
				{
					Helpers.WriteMultiline(Getter, sw);
				}
				sw.WriteLine('}');
			}
			if (!(string.IsNullOrEmpty(Setter)))
			{
				sw.WriteLine("set");
				sw.WriteLine('{');
				if (Setter != null)
				{
					Helpers.WriteMultiline(Setter, sw);
				}
				sw.WriteLine('}');
			}
			sw.WriteLine('}');
		}
	}
}
