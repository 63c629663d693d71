/*
 * Model of a generated ConfigurationElement subclass that also records the XML node name it reads,
 * separately from the class name.
 */
using TelvoNia.ClassFromConfig.Model.Language;

namespace TelvoNia.ClassFromConfig.Model
{
	public class ConfigElementClass : Class
	{
		private string _nodeName;

		public ConfigElementClass(string name, string nodeName, Namespace ns) : base(name, ns, typeof(System.Configuration.ConfigurationElement))
		{
			this.NodeName = nodeName;
		}

		public string NodeName
		{
			get { return _nodeName; }
			set { _nodeName = value; }
		}
	}
}
