#region using
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Plainatom = Zenletia.Common.AST.PlainAtom;
using Plainseq = Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom>;
#endregion

namespace Miberia.T12Data.Script.Ast
{
#region


/// <summary>
/// Base class for the status-code keyword nodes. Each subclass exposes the single Keyword child
/// under its own alias and supplies the concrete copy.
/// </summary>
public abstract class TdsStatusCodeKeyWord : TdsExpr
{
    /// <summary>
    /// This is set only by the constructors that take a keyword. The error-node constructors leave
    /// it null, so code reading it must allow for error nodes.
    /// </summary>
    public readonly TdsKeyword Keyword;
    public new const string NodeName = "StatusCodeKeyWord";
    #region Node copy
    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected abstract TdsStatusCodeKeyWord CopyStatusCodeKeyWord(ICopyTrackerTokenSource trackerTokenSource);

    /// <summary>Creates a copy of this node.</summary>
    /// <param name="trackerTokenSource">The source of tracker tokens.</param>
    /// <returns>Copy of the subtree rooted at this node.</returns>
    /// <remarks>Since ASTs are immutable, copies can share common nested subtrees.</remarks>
    [ExcludeFromCodeCoverage]
    public TdsStatusCodeKeyWord Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // This dispatches to the subclass, so the copy keeps its concrete type even when called
        // through the base.
        return CopyStatusCodeKeyWord(trackerTokenSource);
    }
    #endregion

    #region .ctors

#pragma warning disable CS8618
    /// <summary>Initializes a new node of this type.</summary>
    [ExcludeFromCodeCoverage]
    protected TdsStatusCodeKeyWord(TdsKeyword keyword, int __filler)
        : base(0)
    {
        // No null check happens at this level. Validation is left to the subclasses'
        // MemberValidation, and the int overload bypasses it entirely.
        Keyword = keyword;

    }
#pragma warning restore CS8618

    /// <summary>Initializes a new instance of this type. </summary>
    [ExcludeFromCodeCoverage]
    protected TdsStatusCodeKeyWord(ref LocationInfo locationInfo, TdsKeyword keyword)
        : base(ref locationInfo,false)
    {
        // The isError value of false is fixed here, so a node built with a keyword and a location
        // is never an error node.
        Keyword = keyword;
    }

    /// <summary>Initializes a new instance of this type for a generic node type.</summary>
    /// <param name="locationInfo">Location information.</param>
    /// <param name="isError">Is this node an error node. </param>
    [ExcludeFromCodeCoverage]
    protected TdsStatusCodeKeyWord(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    { }

    /// <summary>Initializes a new instance of this type based on an error node.</summary>
    /// <param name="text">Text of the node.</param>
    [ExcludeFromCodeCoverage]
    protected TdsStatusCodeKeyWord(Plainseq text)
        : base(text)
    { }

    /// <summary>Initializes a new instance of this type based on an error node.</summary>
    /// <param name="locationInfo">Location information.</param>
    [ExcludeFromCodeCoverage]
    protected TdsStatusCodeKeyWord(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    { }

    /// <summary>Initializes a new node of this type.</summary>
    /// <param name="node">Head node of a new AST representing the node.</param>
    [ExcludeFromCodeCoverage]
    protected TdsStatusCodeKeyWord(Plainatom node)
        : base(node)
    { }
    #endregion
}
#endregion

} // Miberia.T12Data.Script.Ast
