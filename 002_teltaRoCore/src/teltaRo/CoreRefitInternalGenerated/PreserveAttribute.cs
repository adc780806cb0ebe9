/*
 * Declares an internal, sealed marker attribute that can be placed on most member and type kinds
 * and carries two public flags, AllMembers and Conditional. It is hidden from editor browsing and
 * excluded from code coverage.
 */
using System;
using System.Net.Http;
using Refit;
using Newtonsoft.Json;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace teltaRo.CoreRefitInternalGenerated {
    [ExcludeFromCodeCoverage]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [System.AttributeUsage (System.AttributeTargets.Class | System.AttributeTargets.Struct | System.AttributeTargets.Enum | System.AttributeTargets.Constructor | System.AttributeTargets.Method | System.AttributeTargets.Property | System.AttributeTargets.Field | System.AttributeTargets.Event | System.AttributeTargets.Interface | System.AttributeTargets.Delegate)]
    sealed class PreserveAttribute : System.Attribute
    {
    	public bool AllMembers;
    	public bool Conditional;
    }
}
