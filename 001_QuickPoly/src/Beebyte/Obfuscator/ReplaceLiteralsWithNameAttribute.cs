/*
 * Declares a marker attribute with no data for types, methods, properties, fields, events and
 * interfaces, but not parameters.
 */
using System;

namespace Beebyte.Obfuscator
{
	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface)]
	public class ReplaceLiteralsWithNameAttribute : Attribute
	{
		public ReplaceLiteralsWithNameAttribute() {}
	}
}
