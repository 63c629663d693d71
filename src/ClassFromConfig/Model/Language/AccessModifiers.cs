/*
 * Combinable access-level flags; Protected | Internal gives 12, None zero.
 */
using System;

namespace TelvoNia.ClassFromConfig.Model.Language
{
	[Flags]
	public enum AccessModifiers
	{
		None = 0,
		Private = 1,
		Public = 2,
		Protected = 4,
		Internal = 8
	}
}
