/*
 * Writes a namespace block with its classes into a StringWriter. When section class groups exist,
 * any class a group reports it contains is left out of the plain class list and is written only
 * through the groups, inside a region after the other classes. Membership is tested per class
 * against every group, so the groups must be filled before GenerateDeclaration runs.
 */
using System;
using System.IO;

using TelvoNia.ClassFromConfig.Model.Language;

namespace TelvoNia.ClassFromConfig.Model
{
	public class ConfigNamespace : Namespace
	{
		private GeneratableList _sectionClassGroups;

		public ConfigNamespace(string name) : base(name)
		{
			_sectionClassGroups = new GeneratableList(Environment.NewLine);
		}

		public GeneratableList SectionClassGroups
		{
			get { return _sectionClassGroups; }
		}

		public override void GenerateDeclaration(StringWriter sw)
		{
			sw.Write("namespace ");
			sw.WriteLine(Name);
			sw.WriteLine("{");

			if (_sectionClassGroups.Count > 0)
			{
				foreach (Class c in Classes)
				{
					// skip section class group classes
					bool generate = true;
					foreach (ConfigSectionClassGroup g in _sectionClassGroups)
					{
						if (g.Contains(c))
						{
							generate = false;
							break;
						}
					}

					if (generate)
					{
						c.GenerateDeclaration(sw);
						sw.WriteLine();
					}
				}

				sw.WriteLine("#region Custom section classes");
				sw.WriteLine();

				_sectionClassGroups.GenerateDeclaration(sw);

				sw.WriteLine();
				sw.WriteLine("#endregion");
			}
			else
			{
				Classes.GenerateDeclaration(sw);
			}

			// The closing brace is written without a newline, so the caller controls what follows
			// it.
			sw.Write("}");
		}
	}
}
