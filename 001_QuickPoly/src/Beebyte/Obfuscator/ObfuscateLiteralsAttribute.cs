/*
 * Declares a marker attribute with no data that may be placed only on methods.
 */
using System;

namespace Beebyte.Obfuscator
{
	[AttributeUsage (AttributeTargets.Method)]
	public class ObfuscateLiteralsAttribute : Attribute
	{
		public ObfuscateLiteralsAttribute() {}
	}
}
