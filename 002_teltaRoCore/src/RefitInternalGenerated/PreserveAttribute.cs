/*
 * Declares an internal sealed marker attribute that can be placed on most kinds of type and
 * member; it carries two boolean fields and has no behaviour of its own.
 */
namespace RefitInternalGenerated
{
    using System;
    /// <summary>
    /// AttributeUsage Preserve.
    /// </summary>
    [global::System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Struct | System.AttributeTargets.Enum | System.AttributeTargets.Constructor | System.AttributeTargets.Method | System.AttributeTargets.Property | System.AttributeTargets.Field | System.AttributeTargets.Event | System.AttributeTargets.Interface | System.AttributeTargets.Delegate)]
    internal sealed class PreserveAttribute : System.Attribute
    {
        /// <summary>
        /// Both fields default to false and can be set as named arguments where the attribute is
        /// applied.
        /// </summary>
        public bool AllMembers;
        public bool Conditional;
    }
}
