/*
 * Three exclusive choices, None, Above or Below; zero means None.
 */
namespace TelvoNia.ClassFromConfig
{
	public enum CommentRecognitionOptions
	{
		None = 0,
		Above = 1,
		Below = 2
	}
}
