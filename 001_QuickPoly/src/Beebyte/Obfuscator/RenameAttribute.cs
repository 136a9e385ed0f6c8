/*
 * Declares an attribute holding one string, given when applied and read back through GetTarget,
 * for types, methods, properties, fields and interfaces.
 */
using System;

namespace Beebyte.Obfuscator
{
	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Interface)]
	public class RenameAttribute : Attribute
	{
		private readonly string target;

		/// <summary>
		/// Private, so every use of the attribute must supply the target string.
		/// </summary>
		private RenameAttribute ()
		{
		}

		public RenameAttribute (string target)
		{
			this.target = target;
		}

		public string GetTarget ()
		{
			return target;
		}
	}
}
