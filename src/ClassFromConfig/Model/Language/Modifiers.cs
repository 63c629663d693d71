/*
 * Combinable modifier flags, each a distinct bit; Static | ReadOnly gives 320, None zero.
 */
using System;

namespace TelvoNia.ClassFromConfig.Model.Language
{
	[Flags]
	public enum Modifiers
	{
		None = 0,
		Abstract = 1,
		Const = 2,
		Event = 4,
		Extern = 8,
		New = 16,
		Override = 32,
		Static = 64,
		Partial = 128,
		ReadOnly = 256,
		Sealed = 512,
		Unsafe = 1024,
		Virtual = 2048,
		Volatile = 4096
	}
}
