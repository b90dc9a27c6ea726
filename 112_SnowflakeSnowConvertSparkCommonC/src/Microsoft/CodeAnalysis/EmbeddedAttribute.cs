#nullable enable

namespace Microsoft.CodeAnalysis
{
    using System;

    /// <summary>
    /// Used to mark the compiler emitted symbol to not be exposed to consumers (like IntelliSense)
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    internal sealed class EmbeddedAttribute : Attribute
    {

    }
}
