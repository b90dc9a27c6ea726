using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode.Interfaces;

namespace Miberia.Snow.Common;

/// <summary>
/// Utility extension for automatically preserving original comments during AST replacement operations.
/// </summary>
/// <remarks>
/// Provides methods to capture comments from the original AST node being replaced and the new AST node,
/// then transfer missing comments to the result. This keeps the SQL output readable by preventing 
/// comment loss during transformations.
/// </remarks>
public static class AutoPreserveCommentUtils
{
    /// <summary>
    /// Preserves comments from the original node and the context's current node in the result node.
    /// </summary>
    /// <typeparam name="TDelegator">The delegator node type holding the original list with comments to preserve.</typeparam>
    /// <typeparam name="TContext">The replace context type.</typeparam>
    /// <typeparam name="TResult">The result node type where comments will be preserved.</typeparam>
    /// <param name="node">The original node being replaced (delegator).</param>
    /// <param name="result">The new node that will replace the original. Modified in-place if comments are added.</param>
    /// <param name="ctx">The replace context containing the current AST state.</param>
    /// <param name="preserveInnerComments">
    /// If <c>true</c>, verifies and preserves comments that originated directly from the original node (inner comments).
    /// If <c>false</c>, only preserves comments from the context's current node.
    /// </param>
    /// <remarks>
    /// <para>
    /// Use this method when the replacement is between different node types and comments need to be manually transferred.
    /// </para>
    /// <para>
    /// Use <c>preserveInnerComments = true</c> when the result node does not hold comments from its original node
    /// (when instancing new objects without deep copying comments).
    /// </para>
    /// </remarks>
    public static void PreserveOriginalComments<TDelegator, TContext, TResult>(this TDelegator? node, ref TResult? result, TContext ctx, bool preserveInnerComments = false)
        where TDelegator : class, IAst
        where TContext : ReplaceState, IReplaceContext, IExtensibleAstDelegateContext, ILocationContext, ICopyTrackerTokenSource
        where TResult : class, IAst
    {
        // A null result has nowhere to receive comments, so there is nothing to preserve.
        if (result is null)
        {
            return;
        }

        // Get comments 
        var innerCommentsPos = preserveInnerComments ? CommentPos.Above : default(CommentPos?);

        // SourceBuilder is only read when the current item has an instance, so items without one
        // skip the dynamic SQL check.
        var sourceBuilder = ctx.CurrentItem.HasInstance ? ctx.CurrentItem.SourceBuilder : null;

        var sourceRoot = sourceBuilder?.Origin?.Root;
        // Source-level comments are searched only when the source root was analyzed for dynamic
        // SQL; otherwise sourceDecorable stays null and only node comments are collected.
        IDecorable? sourceDecorable = sourceRoot is not null && Decorations.WasAnalyzedForDynamicSql(sourceRoot, sourceBuilder!) ? sourceBuilder : null;

        // Three comment snapshots are taken: the context's original node, the new result and the
        // delegator before conversion. Anything in the first or last that is absent from the
        // result is treated as missing.
        var originalComments = CommentUtils.CopyNodeComments(ctx.OriginalNode, EmbeddedCommentsBehavior.All, innerCommentsPos, sourceDecorable);
        var newComments = CommentUtils.CopyNodeComments(result, EmbeddedCommentsBehavior.All, CommentPos.Above);
        var preConversionComments = CommentUtils.CopyNodeComments(node, EmbeddedCommentsBehavior.All);

        var missingComments = GetMissingComments(originalComments, newComments, preConversionComments);

        // Preserve missing comments in new node
        var temp = result;
        // AddOriginalComments may return a different instance than it received, which is why the
        // old reference is kept in temp for the check below.
        result = NodeCommentsUtils.AddOriginalComments(result, missingComments, ctx);

        // preserve comments on the root, when instance regenerates
        if (!ReferenceEquals(temp, result)
            && result is ICompound newResult && temp is ICompound oldResult
            && ctx.CurrentItem.HasInstance)
        {
            // When the result node was replaced, decorations of the old root are copied onto the
            // new one so markings on the regenerated root survive.
            ctx.CurrentItem.SourceBuilder.CopyDecorations(newResult, oldResult, true);
        }
    }

    /// <summary>
    /// Preserves comments from the original node and the context's current node in the result node.
    /// </summary>
    /// <typeparam name="TDelegator">The delegator node type holding the original list with comments to preserve.</typeparam>
    /// <typeparam name="TContext">The replace context type.</typeparam>
    /// <typeparam name="TResult">The result node type where comments will be preserved.</typeparam>
    /// <param name="node">The original node being replaced (delegator).</param>
    /// <param name="ctx">The replace context containing the current AST state.</param>
    /// <param name="result">The array of new nodes. Comments are preserved on the element at the specified index.</param>
    /// <param name="nodeToPreserveCommentsIndex">The index of the node in the result array where comments will be preserved.</param>
    /// <param name="preserveInnerComments">
    /// If <c>true</c>, verifies and preserves comments that originated directly from the original node.
    /// If <c>false</c>, only preserves comments from the context's current node.
    /// </param>
    public static void PreserveOriginalComments<TDelegator, TContext, TResult>(this TDelegator? node, TContext ctx, TResult?[] result, int nodeToPreserveCommentsIndex, bool preserveInnerComments = false)
        where TDelegator : class, IAst
        where TContext : ReplaceState, IReplaceContext, IExtensibleAstDelegateContext, ILocationContext
        where TResult : class, IAst
    {
        // An empty array has no element to receive comments.
        if (result is null || result.Length <= 0)
        {
            return;
        }

        // An out-of-range index falls back to the first element, so comments are never dropped
        // just because the array is shorter than expected. For example, index 3 on a 2-element
        // array uses element 0.
        var resultNodeIndex = result.Length > nodeToPreserveCommentsIndex ? nodeToPreserveCommentsIndex : 0;
        PreserveOriginalComments(node, ref result[resultNodeIndex], ctx, preserveInnerComments);
    }

    /// <summary>
    /// Gets the comments present in the original dictionary but not in the new dictionary,
    /// merging them with preconversion comments.
    /// </summary>
    /// <param name="originalComments">Comments from the original AST node being replaced.</param>
    /// <param name="newComments">Comments from the newly created AST node.</param>
    /// <param name="preConversionComments">Comments captured from the delegator node before conversion.</param>
    /// <returns>A dictionary of comments that exist in original but not in new, or null if the original and preconversion dictionaries are null.</returns>
    /// <remarks>
    /// <para>
    /// The method returns early in these cases:
    /// <list type="bullet">
    /// <item><description>If both <paramref name="preConversionComments"/> and <paramref name="originalComments"/> are null, returns null.</description></item>
    /// <item><description>If <paramref name="newComments"/> and <paramref name="originalComments"/> are null, returns <paramref name="preConversionComments"/>.</description></item>
    /// <item><description>If <paramref name="newComments"/> and <paramref name="preConversionComments"/> are null, returns <paramref name="originalComments"/>.</description></item>
    /// </list>
    /// </para>
    /// </remarks>
    public static Dictionary<CommentPos, List<IComment>>? GetMissingComments(Dictionary<CommentPos, List<IComment>>? originalComments, Dictionary<CommentPos, List<IComment>>? newComments, Dictionary<CommentPos, List<IComment>>? preConversionComments)
    {
        if (preConversionComments is null && originalComments is null)
        {
            return null;
        }

        // With no new comments and only one source present, that source is returned as-is instead
        // of a copy. Callers then get a reference to the caller's own dictionary.
        if (newComments is null)
        {
            if (originalComments is null)
            {
                return preConversionComments;
            }

            if (preConversionComments is null)
            {
                return originalComments;
            }
        }

        // Only these four positions are ever checked; comments stored under any other position in
        // the inputs are dropped.
        var result = new Dictionary<CommentPos, List<IComment>>
        {
            { CommentPos.Above, new() },
            { CommentPos.Below, new() },
            { CommentPos.Right, new() },
            { CommentPos.Left, new() }
        };

        // Seeding the set with the result's existing comments keeps comments already on the new
        // node from being added a second time.
        var preservedComments = PreservedCommentsToSet(newComments);

        foreach (var pos in result.Keys)
        {
            // Original comments are checked before pre-conversion ones, so when both hold the same
            // comment it is recorded once, in the original's position.
            CheckCommentsToBePreserved(originalComments, result, preservedComments, pos);
            CheckCommentsToBePreserved(preConversionComments, result, preservedComments, pos);
        }

        return result;
    }

    /// <summary>
    /// Converts a comment dictionary into a <see cref="ISet{TItem}"/> of all comments.
    /// </summary>
    /// <param name="newComments">Comments to convert.</param>
    /// <returns>A set containing all comments in the dictionary.</returns>
    private static ISet<IComment> PreservedCommentsToSet(Dictionary<CommentPos, List<IComment>>? newComments)
    {
        ISet<IComment> preservedComments = new HashSet<IComment>();

        if (newComments is not null)
        {
            foreach (var commentPos in newComments.Values)
            {
                foreach (var comment in commentPos)
                {
                    preservedComments.Add(comment);
                }
            }
        }

        return preservedComments;
    }

    /// <summary>
    /// Checks which comments from the source dictionary are missing in the result dictionary
    /// and adds them if not already preserved.
    /// </summary>
    /// <param name="commentsToBeChecked">Source comments to check for missing entries.</param>
    /// <param name="result">The dictionary where missing comments will be added.</param>
    /// <param name="preservedComments">Set of comments that have already been preserved.</param>
    /// <param name="commentPos">The position of comments to check.</param>
    private static void CheckCommentsToBePreserved(Dictionary<CommentPos, List<IComment>>? commentsToBeChecked, Dictionary<CommentPos, List<IComment>> result, ISet<IComment> preservedComments, CommentPos commentPos)
    {
        if (commentsToBeChecked is null)
        {
            return;
        }

        // The indexer throws KeyNotFoundException if a non-null source dictionary lacks this
        // position, so the source dictionaries are expected to contain every checked position.
        foreach (var comment in commentsToBeChecked[commentPos])
        {
            if (preservedComments.Contains(comment))
            {
                continue;
            }
            result[commentPos].Add(comment);
            // Adding to the set here deduplicates across sources and positions as well, so each
            // comment is emitted at most once.
            preservedComments.Add(comment);
        }
    }
}
