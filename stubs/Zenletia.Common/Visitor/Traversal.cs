// Replaces Zenletia.Common.Visitor.Traversal of the maker's framework (not in the first commit): how the
// transformation visitors (TransformationVisitors.GetCollector/GetReplacer/GetTopDownTransformer ...) walk a
// tree. The values are flags (186 asks for Traversal.PreOrder | Traversal.PostOrder).
namespace Zenletia.Common.Visitor;

/// <summary>The order in which a transformation visitor calls its delegates.</summary>
[Flags]
public enum Traversal
{
    /// <summary>The visitor's usual order: search delegates visit before the children, replacements happen after them.</summary>
    Default = 0,

    /// <summary>Search delegates visit a node before its children.</summary>
    PreOrder = 1,

    /// <summary>Search delegates visit a node after its children.</summary>
    PostOrder = 2,

    /// <summary>Replacements happen before the children: the children of the replacement are walked next.</summary>
    TopDown = 4,

    /// <summary>Replacements happen after the children (the node is rebuilt with its new children first).</summary>
    BottomUp = 8,

    /// <summary>Depth-first walk (the order every walk follows).</summary>
    DepthFirst = 16,

    /// <summary>Walks like <see cref="Default"/>: the hooks of a node enclose those of its children, so every walk is depth-first.</summary>
    BreadthFirst = 32,

    /// <summary>Same as <see cref="Default"/>.</summary>
    InOrder = 64,

    /// <summary>Both walks (016's collectors); every walk is depth-first, see <see cref="BreadthFirst"/>.</summary>
    DepthAndBreadth = DepthFirst | BreadthFirst,

    /// <summary>Every node below the root, each match (023's searchers); the walk is that of <see cref="Default"/>.</summary>
    Children = 128,

    /// <summary>A node's children before the node: <see cref="PostOrder"/>.</summary>
    ChildrenFirst = PostOrder,

    // 023's dbt shrinker spells three of them so.
    Dfs = DepthFirst, Preorder = PreOrder, PosOrder = PostOrder,

    // 023's Informatica inventory and mapplet converter spell these so.
    VisitNative = Default, Postorder = PostOrder,

    // 023's Informatica expression translator spells these so (a walk visits each node once).
    AllChildren = Children, NoRepeat = Default,
}
