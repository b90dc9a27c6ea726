// Replaces Zenletia.Common.Visitor.VisitorRequest of the maker's framework (not in the first commit):
// the hooks a visitor calls on each node. The values are bits (callers write them as numbers too).
namespace Zenletia.Common.Visitor;

/// <summary>
/// The hooks of a node visit. A walk calls them in this order for every node:
/// EnterNode, BeforeChildren, Visit, (the children, each the same way), AfterChildren, ExitNode.
/// </summary>
[Flags]
public enum VisitorRequest
{
    None = 0,
    /// <summary>Before any child is visited.</summary>
    BeforeChildren = 1,
    /// <summary>The node's own visit: after BeforeChildren, before the children.</summary>
    Visit = 2,
    /// <summary>After all children were visited.</summary>
    AfterChildren = 4,
    /// <summary>First hook of the node; paired with ExitNode.</summary>
    EnterNode = 8,
    /// <summary>Last hook of the node.</summary>
    ExitNode = 16,
    All = BeforeChildren | Visit | AfterChildren | EnterNode | ExitNode,
}
