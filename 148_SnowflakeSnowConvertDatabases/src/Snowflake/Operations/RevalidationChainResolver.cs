using Snowflake.SnowConvert.Databases.Abstractions.Models;

namespace Snowflake.SnowConvert.Databases.Snowflake.Operations;

/// <summary>
/// Snowflake-agnostic rules for walking re-validation parent/child chains.
/// </summary>
public static class RevalidationChainResolver
{
    /// <summary>
    /// The cap stops a cyclic parent/child link from looping forever; a chain deeper than this
    /// throws instead.
    /// </summary>
    private const int MaxChainDepth = 256;

    /// <summary>
    /// Walks parent→child links from <paramref name="anchorWorkflowId"/> until a
    /// workflow has no children. When multiple children exist (a branch), the
    /// latest child is chosen by creation time, then workflow id.
    /// </summary>
    /// <param name="anchorWorkflowId">Workflow the user picked, child id, or chain root.</param>
    /// <param name="childrenOf">Returns all direct children of a workflow.</param>
    /// <returns>The workflow at the tip of the revalidation chain.</returns>
    /// <exception cref="RevalidationChainException">
    /// Any reachable child has not reached a terminal status (finished or failed).
    /// </exception>
    public static long ResolveLatestWorkflowInRevalidationChain(
        long anchorWorkflowId,
        Func<long, IReadOnlyList<ChildWorkflowRow>> childrenOf)
    {
        var current = anchorWorkflowId;
        for (var depth = 0; depth < MaxChainDepth; depth++)
        {
            var children = childrenOf(current);
            if (children.Count == 0)
            {
                // A workflow with no children is the tip; with no children at all, the anchor
                // itself is returned.
                return current;
            }

            // Any child at all still running blocks the walk, not only the one that would be
            // picked, and the ids are sorted so the message is stable.
            var inProgressChildIds = children
                .Where(c => !WorkflowStatusValues.IsRevalidationReady(c.Status))
                .Select(c => c.ChildId)
                .OrderBy(id => id)
                .ToList();

            if (inProgressChildIds.Count > 0)
            {
                var ids = string.Join(", ", inProgressChildIds);
                throw new RevalidationChainException(
                    $"Re-validation child workflow(s) still in progress: {ids}. "
                    + "Wait until they reach a terminal status (finished or failed) before creating a new re-validation.");
            }

            // Only the chosen child's branch is followed; the other siblings are never examined.
            current = PickLatestChild(children);
        }

        throw new RevalidationChainException(
            $"Re-validation chain from workflow {anchorWorkflowId} exceeds maximum depth ({MaxChainDepth}).");
    }

    private static long PickLatestChild(IReadOnlyList<ChildWorkflowRow> children)
    {
        // A missing creation time sorts as the oldest, and the child id breaks ties, so the choice
        // is deterministic; for example times t1, t1 with ids 7 and 9 pick 9.
        return children
            .OrderBy(c => c.CreationTimeUtc ?? DateTime.MinValue)
            .ThenBy(c => c.ChildId)
            .Last()
            .ChildId;
    }

    /// <summary>Immediate child of a parent workflow with lifecycle metadata.</summary>
    public readonly record struct ChildWorkflowRow(long ChildId, string Status, DateTime? CreationTimeUtc);
}

/// <summary>
/// Raised when a re-validation chain cannot be walked (e.g. waiting child still running).
/// </summary>
public sealed class RevalidationChainException : Exception
{
    /// <inheritdoc />
    public RevalidationChainException(string message)
        : base(message)
    {
    }
}
