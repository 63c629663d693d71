/*
 * Groups the classes generated for one root section, with the section class first. They are
 * written separated by newlines inside a #region named after that section, and an empty group
 * writes nothing.
 */
using System.IO;

namespace TelvoNia.ClassFromConfig.Model
{
	public class ConfigSectionClassGroup : Language.GeneratableList
	{
		ConfigSectionClass _mainSection;

		public ConfigSectionClassGroup(ConfigSectionClass mainSection) : base(System.Environment.NewLine)
		{
			_mainSection = mainSection;
			base.Add(mainSection);
		}

		public ConfigSectionClass MainSection
		{
			get{return _mainSection;}
		}

		public override void GenerateDeclaration(StringWriter sw)
		{
			if(this.Count > 0)
			{
				sw.WriteLine(string.Format("#region {0} classes", _mainSection.Name) );
				sw.WriteLine();
				base.GenerateDeclaration (sw);
				sw.WriteLine();
				sw.WriteLine("#endregion");
			}
		}
	}
}
