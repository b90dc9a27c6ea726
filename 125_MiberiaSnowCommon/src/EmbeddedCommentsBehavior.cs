namespace Miberia.Snow.Common;

/// <summary>
/// Controls how EWI comments are placed on embedded items.
/// </summary>
public enum EmbeddedCommentsBehavior
{
    /// <summary>
    /// Maintains item as is and adds comments at the start for each EWI.
    /// </summary>
    Starting,

    /// <summary>
    /// Maintains item as is and adds adds inline comment for each EWI along with message comment for each.
    /// </summary>
    All,

    /// <summary>
    /// Remaps an item that can be potentially commented at root level as unmanaged code which is then
    /// shown as usual when any embedded statement is enclosed by it.
    /// </summary>
    Unmanaged,

    /// <summary>
    /// Embedded comments are left in place; only the comments above the item are cut (see
    /// CommentUtils.CutNodeComments). Added: CommentUtils uses it and the enum lacked it.
    /// </summary>
    None,

    /// <summary>
    /// The item is a token dropped after the item before it (a list's closing separator): its comments become
    /// trailing comments of that previous item (see CommentUtils.CopyNodeComments). Added: 199 uses it.
    /// </summary>
    LastToPrevious,

    // The modes the Oracle converter's transformers (186) copy comments with (see CommentUtils.CopyNodeComments):
    /// <summary>As All, but the copy is never null (four empty lists when the node has no comments).</summary>
    SafeLeft,
    /// <summary>As All; the caller prints the comments in block style (inside an interpolated SQL string).</summary>
    BlockCommentStyle,
    /// <summary>As All, with the Above and Left comments of the node's first child added above.</summary>
    AddToFirstTokenChild,
    /// <summary>As All, with the node's Right and Below comments kept in their places too.</summary>
    PreserveAndEmitAllComments,
    /// <summary>The Above comments of the node given (the original parent); its inner comments go with its children.</summary>
    ApostilleWithOriginalParent,
    /// <summary>The Above comments only; the inner comments stay where they are.</summary>
    LeaveInOriginal,
    /// <summary>Cut as All (CommentUtils.CutNodeComments), to attach to the node that replaces it.</summary>
    AttachNode,
    /// <summary>As All, with the Above and Left comments of the node's direct children added to the inner (Left) list.</summary>
    SearchOnChildren,
    /// <summary>As All: the comments go to the node that replaces the one they are read from (099 TSqlLinkedServerMigrationUnitReplacer).</summary>
    Move,
    /// <summary>As All: the node's comments whatever their place in the tree (099 TSqlExpressionTransformer).</summary>
    IgnoreTreeCommentPosition,
    /// <summary>As All: the first comment stays above the node, with the Above list (099 TSqlProcedureASTTransform).</summary>
    LeaveFirstCommentAbove,
    /// <summary>Cut as All (CommentUtils.CutNodeComments): the comments go to the emitted statement (099 TSqlSetLockTimeoutReplacer).</summary>
    AlwaysCut,
    /// <summary>As All: the comments are added to the node built in its place (099 TSqlCreateProcedureTransformer, TSqlCompoundStatementTransformer).</summary>
    ADD,
    /// <summary>The Above comments only (099 TSqlExecuteTransformer).</summary>
    Above,
    /// <summary>Cut as All: the comments are swapped onto the node that replaces it (099 WithUpdateReplacer).</summary>
    SwapTrivia
}
