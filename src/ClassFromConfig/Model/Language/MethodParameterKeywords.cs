/*
 * Sequential, not flags: one keyword per parameter, None being zero.
 */
namespace TelvoNia.ClassFromConfig.Model.Language
{
	public enum MethodParameterKeywords
	{
		None = 0,
		Params = 1,
		Ref = 2,
		Out = 3
	}
}
