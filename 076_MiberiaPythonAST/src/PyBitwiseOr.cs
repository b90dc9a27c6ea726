/*
 * Abstract base for bitwise-or nodes; it holds the leading PyBitwiseXor operand that every
 * subclass shares. Copy is non-virtual and hands off to the abstract CopyBitwiseOr, so each
 * subclass decides which of its own children to keep.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST {
/// <summary>
/// AST node representing the Python BitwiseOr.
/// </summary>
public abstract class PyBitwiseOr : PyCompound {
    /// <summary>
    /// Carries Compound.FirstAttribute. It is assigned only by the two non-error constructors and
    /// stays null in error nodes.
    /// </summary>
    [Compound.FirstAttribute]
    public readonly PyBitwiseXor BitwiseXor;

    public const string NodeName = "BitwiseOr";

    [ExcludeFromCodeCoverage]
    protected abstract PyBitwiseOr CopyBitwiseOr(PyBitwiseXor bitwiseXor, ICopyTrackerTokenSource trackerTokenSource);

    [ExcludeFromCodeCoverage]
    protected PyBitwiseOr(PyBitwiseXor bitwiseXor, int __filler)
        : base(0) {
        BitwiseXor = bitwiseXor;
    }

    [ExcludeFromCodeCoverage]
    protected PyBitwiseOr(ref LocationInfo locationInfo, PyBitwiseXor bitwiseXor)
        : base(ref locationInfo, false) {
        BitwiseXor = bitwiseXor;
    }

    [ExcludeFromCodeCoverage]
    protected PyBitwiseOr(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) {
    }

    [ExcludeFromCodeCoverage]
    protected PyBitwiseOr(Sequence<PlainAtom> text) : base(text) { }

    [ExcludeFromCodeCoverage]
    protected PyBitwiseOr(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected PyBitwiseOr(PlainAtom node) : base(node) { }

    /// <summary>
    /// A null bitwiseXor is passed on to CopyBitwiseOr unchanged; how it is handled is up to the
    /// subclass.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyBitwiseOr Copy(PyBitwiseXor bitwiseXor = null, ICopyTrackerTokenSource trackerTokenSource = null) => CopyBitwiseOr(bitwiseXor, trackerTokenSource);
}

}
