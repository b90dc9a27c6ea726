/*
 * Abstract base for import expression nodes that start with a stable-id prefix followed by a dot
 * punctuator. It holds those two children and leaves the rest to subclasses: the name list, the
 * remaining children and copying. Copy lets callers that only hold the base type get a copy
 * through the subclass's CopyImportExpr. The constructor overloads mirror those of each subclass,
 * so every subclass constructor can chain to a matching one here.
 */
namespace Snowflake.SnowConvert.Scala.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

public abstract class SclImportExpr : SclCompound
{
    /// <summary>
    /// The name of this node's class (<see cref="SclImportExpr"/>).
    /// </summary>
    public const string NodeName = "ImportExpr";
    [First]
    public readonly SclStableId StableId;
    [After(nameof(StableId))]
    public readonly SclPunctuator Dot;
    public abstract string[] GetNames();
    #region SclEmit call-backs
    
    #endregion

    #region Constructors
    

    /// <summary>
	/// Initializes a new instance of <see cref="SclImportExpr"/> class.
	/// </summary>
    [ExcludeFromCodeCoverage]
    protected SclImportExpr(@SclStableId stableId, SclPunctuator dot, int __filler)
    : base(0)
    {
        // No null check here; each subclass runs its own validation before chaining into this
        // overload.
        this.StableId = stableId;
        this.Dot = dot;
    }
    #endregion

    #region Serializable Constructors

    
    /// <summary>
	/// Initializes a new instance of <see cref="SclImportExpr"/> class.
	/// </summary>
    [ExcludeFromCodeCoverage]
    protected SclImportExpr(ref LocationInfo locationInfo, @SclStableId stableId, SclPunctuator dot)
    : base(ref locationInfo, false)
    {
        this.StableId = stableId;
        this.Dot = dot;
    }
    #endregion

    #region Error Constructors
    
    /// <summary>
    /// Passes the caller's error flag through, so an error node can still carry a location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclImportExpr(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError) {}
    
    #endregion

    #region Generic Constructors
    
    [ExcludeFromCodeCoverage]
    protected SclImportExpr(Sequence<PlainAtom> text) : base(text) {}

    /// <summary>
    /// This overload always marks the node as an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclImportExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

    [ExcludeFromCodeCoverage]
    protected SclImportExpr(PlainAtom node)  : base(node) {}
    
    #endregion

    #region Simple properties
    
    #endregion

    #region Children management
    #endregion

    #region SclEmit call-back
    #endregion

    #region Tree builder
    #endregion

    #region Serialization
    #endregion

    #region Copy Utility
    [ExcludeFromCodeCoverage]
    protected abstract SclImportExpr CopyImportExpr(@SclStableId stableId, ICopyTrackerTokenSource trackerTokenSource);
    
    /// <summary>
    /// Dispatches to the subclass override, so a caller with only an SclImportExpr still gets a
    /// copy of the concrete subclass type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclImportExpr Copy(@SclStableId stableId = null, ICopyTrackerTokenSource trackerTokenSource = null)
        => CopyImportExpr(stableId, trackerTokenSource);

	#endregion
}
