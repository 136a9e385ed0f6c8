/*
 * Declares an empty marker attribute with the same allowed targets as SkipAttribute, parameters
 * included, once per target.
 */
using System;

namespace Beebyte.Obfuscator
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter)]
    public class SkipRenameAttribute : Attribute
    {
    }
}
