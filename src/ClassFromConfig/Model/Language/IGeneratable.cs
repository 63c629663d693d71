/*
 * Contract for model parts that write declaration or invocation text.
 */
using System.IO;

namespace TelvoNia.ClassFromConfig.Model.Language
{
	public interface IGeneratable
	{
		void GenerateDeclaration(StringWriter sw);
		void GenerateInvocation(StringWriter sw);
	}
}
