/*
 * Abstract base for statement nodes; its constructors only forward to JSCompound, covering the
 * normal, located, error and plain-text forms.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Zenletia.JavaScript.AST;
/// <summary>
/// A statement.
/// </summary>
public abstract class JSStat : JSCompound, IJSProgramElement
{
    public const string NodeName = "Stat";

    [ExcludeFromCodeCoverage]
    protected JSStat(int __filler) : base(0) { }
    [ExcludeFromCodeCoverage]
    protected JSStat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    [ExcludeFromCodeCoverage]
    protected JSStat(Sequence<PlainAtom> text) : base(text) { }
    /// <summary>
    /// Always creates an error node at the given location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected JSStat(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected JSStat(PlainAtom node) : base(node) { }
}
