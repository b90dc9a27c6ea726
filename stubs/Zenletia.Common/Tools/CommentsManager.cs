// Replaces Zenletia.Common.Tools.CommentsManager, ExtractOptions and ForcedCommentOptions of the maker's
// framework (not in the first commit): reads, changes and removes the comments a tree carries on its tokens
// (see Comments: each token holds comments above, left, right and below it). Written from the callers in
// 125 (NodeCommentsNatives, CommentUtils, CommonUtils, MarkerCommentFilter), the bool use of GetComments in
// 022/023/035/111, and the wrappers (CommentsManagerExt) in 021/034/041/097/109/174/183/201/213/215.
// The comments of a node are those of its tokens: its leading comments are the ones above and left of
// its first token, its trailing comments the ones right of and below its last token.
// Changing comments sets new comment lists on the tokens concerned (no node is copied, so no copy is
// reported to a copy tracker).
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

namespace Zenletia.Common.Tools;

/// <summary>Which comments of a node <see cref="CommentsManager.ExtractComments(ICompound, ExtractOptions, ref List{IComment})"/> reads.</summary>
[Flags]
public enum ExtractOptions
{
    None = 0,
    /// <summary>The leading comments: above and left of the node's first token.</summary>
    One = 1,
    /// <summary>The comments above the node's first token.</summary>
    Pre = 2,
    /// <summary>The trailing comments: right of and below the node's last token.</summary>
    Post = 4,
    /// <summary>Skip comments the result list already holds.</summary>
    NoDuplicates = 8,
    /// <summary>The comments below the node's last token.</summary>
    Below = 16,
    /// <summary>The comments right of the node's last token.</summary>
    Right = 32,
    /// <summary>The comments of the node's tokens other than its leading and trailing ones.</summary>
    Inner = 64,
    /// <summary>Only the node's first token (all its comments).</summary>
    Only = 128,
    Above = Pre,
    /// <summary>The trailing comments (103's CommentsManagerExt default).</summary>
    AllAfter = Post,
    /// <summary>Every comment of every token of the node.</summary>
    All = One | Post | Inner,
    /// <summary>The leading and the trailing comments (150's CommentsManagerExt default).</summary>
    BothSides = One | Post,
    TokenComments = All,
    Default = One,
    // The names 050 (NodeCommentsNatives) gives the leading, the trailing and all comments of a node.
    Before = One,
    During = Post,
    Custom = All,
}

/// <summary>
/// How changes treat comments the printer must keep (forced comments). This framework replacement keeps no
/// forced comments apart from the others, so every option changes comments the same way.
/// </summary>
public enum ForcedCommentOptions
{
    None,
    Off,
    Keep,
    Copy,
    NoForce,
    NoSpecial,
}

/// <summary>Reads, changes and removes the comments of nodes and tokens.</summary>
public static class CommentsManager
{
    private static readonly CommentPos[] positions = { CommentPos.Above, CommentPos.Left, CommentPos.Right, CommentPos.Below };

    /// <summary>Appends to <paramref name="result"/> the comments of <paramref name="node"/> that <paramref name="options"/> selects.</summary>
    public static void ExtractComments(this ICompound node, ExtractOptions options, ref List<IComment> result)
    {
        result ??= new List<IComment>();
        foreach (var (atom, pos, _, _) in Selected(node, options))
            Append(result, atom.Comments[pos], options);
    }

    /// <summary>
    /// The token positions of <paramref name="node"/> whose comments <paramref name="options"/> selects, in print order,
    /// each marked when it is a leading one (above or left of the first token) or a trailing one (right of or below
    /// the last token).
    /// </summary>
    private static IEnumerable<(Atom Atom, CommentPos Pos, bool Leading, bool Trailing)> Selected(ICompound node, ExtractOptions options)
    {
        var atoms = node is Compound c ? c.DescendentAtoms().ToList() : new List<Atom>();
        if (atoms.Count == 0)
            yield break;
        var first = atoms[0];
        var last = atoms[^1];
        foreach (var atom in atoms)
        {
            foreach (var pos in positions)
            {
                bool leading = ReferenceEquals(atom, first) && (pos == CommentPos.Above || pos == CommentPos.Left);
                bool trailing = ReferenceEquals(atom, last) && (pos == CommentPos.Right || pos == CommentPos.Below);
                bool take =
                    ((options & ExtractOptions.Only) != 0 && ReferenceEquals(atom, first)) ||
                    ((options & ExtractOptions.One) != 0 && leading) ||
                    ((options & ExtractOptions.Pre) != 0 && ReferenceEquals(atom, first) && pos == CommentPos.Above) ||
                    ((options & ExtractOptions.Post) != 0 && trailing) ||
                    ((options & ExtractOptions.Below) != 0 && trailing && pos == CommentPos.Below) ||
                    ((options & ExtractOptions.Right) != 0 && trailing && pos == CommentPos.Right) ||
                    ((options & ExtractOptions.Inner) != 0 && !leading && !trailing);
                if (take)
                    yield return (atom, pos, leading, trailing);
            }
        }
    }

    /// <summary>Appends to <paramref name="result"/> the comments of <paramref name="atom"/> that <paramref name="options"/> selects.</summary>
    public static void ExtractComments(this Atom atom, ref List<IComment> result, ExtractOptions options)
    {
        result ??= new List<IComment>();
        foreach (var pos in positions)
        {
            bool take = (options & (ExtractOptions.Only | ExtractOptions.Inner)) != 0 ||
                        ((options & ExtractOptions.One) != 0 && (pos == CommentPos.Above || pos == CommentPos.Left)) ||
                        ((options & ExtractOptions.Pre) != 0 && pos == CommentPos.Above) ||
                        ((options & ExtractOptions.Post) != 0 && (pos == CommentPos.Right || pos == CommentPos.Below)) ||
                        ((options & ExtractOptions.Below) != 0 && pos == CommentPos.Below) ||
                        ((options & ExtractOptions.Right) != 0 && pos == CommentPos.Right);
            if (take)
                Append(result, atom.Comments[pos], options);
        }
    }

    /// <summary>All the comments of <paramref name="atom"/>, in print order.</summary>
    public static void ExtractComments(this Atom atom, out List<IComment> result)
        => result = atom.Comments.All().ToList();

    /// <summary>
    /// Changes the comments of <paramref name="node"/>: <paramref name="above"/> and <paramref name="left"/> get the
    /// comments above and left of its first token, <paramref name="right"/> and <paramref name="below"/> those right
    /// of and below its last token, to change as they like (null: unchanged). Returns the node.
    /// </summary>
    public static T ApplyToComments<T>(this T node,
        Action<Sequence.Builder<IComment>> above = null,
        Action<Sequence.Builder<IComment>> left = null,
        Action<Sequence.Builder<IComment>> right = null,
        Action<Sequence.Builder<IComment>> below = null,
        ForcedCommentOptions forcedCommentOptions = ForcedCommentOptions.None,
        ICopyTrackerTokenSource context = null) where T : class, IAst
    {
        var (first, last) = Ends(node);
        if (first == null)
            return node;
        Change(first, CommentPos.Above, above);
        Change(first, CommentPos.Left, left);
        Change(last, CommentPos.Right, right);
        Change(last, CommentPos.Below, below);
        return node;
    }

    /// <summary>Hands the comments of every token of <paramref name="node"/>, position by position, to <paramref name="action"/> to change. Returns the node.</summary>
    public static T ApplyToComments<T>(this T node, Action<Compound, Atom, Sequence.Builder<IComment>, CommentPos> action, ICopyTrackerTokenSource copyTracker = null)
        where T : Compound
        => ApplyToComments(node, action, Traversal.Default, copyTracker);

    /// <summary>
    /// Hands the comments of every token of <paramref name="node"/>, position by position, to <paramref name="action"/>
    /// with the compound that holds the token; <paramref name="traversal"/> BottomUp or PostOrder visits the tokens
    /// last to first. Returns the node.
    /// </summary>
    public static T ApplyToComments<T>(this T node, Action<Compound, Atom, Sequence.Builder<IComment>, CommentPos> action, Traversal traversal, ICopyTrackerTokenSource copyTracker = null)
        where T : Compound
    {
        if (node == null || action == null)
            return node;
        var owned = OwnedAtoms(node).ToList();
        if ((traversal & (Traversal.BottomUp | Traversal.PostOrder)) != 0)
            owned.Reverse();
        foreach (var (owner, atom) in owned)
            foreach (var pos in positions)
                Change(atom, pos, b => action(owner, atom, b, pos));
        return node;
    }

    /// <summary>Removes from the tokens of <paramref name="node"/> the comments <paramref name="condition"/> holds true for (null: all comments). Returns the node.</summary>
    public static T PruneComments<T>(this T node, Func<Compound, Atom, IComment, CommentPos, bool> condition = null, ICopyTrackerTokenSource copyTracker = null)
        where T : Compound
    {
        if (node == null)
            return node;
        foreach (var (owner, atom) in OwnedAtoms(node).ToList())
            foreach (var pos in positions)
                Change(atom, pos, b => b.RemoveAll(comment => condition == null || condition(owner, atom, comment, pos)));
        return node;
    }

    /// <summary>The comment lists of <paramref name="atom"/> (null where it has none); true when it has any.</summary>
    public static bool GetComments(this Atom atom, out Sequence<IComment> above, out Sequence<IComment> left, out Sequence<IComment> right, out Sequence<IComment> below)
    {
        above = OrNull(atom.Comments.Above);
        left = OrNull(atom.Comments.Left);
        right = OrNull(atom.Comments.Right);
        below = OrNull(atom.Comments.Below);
        return above != null || left != null || right != null || below != null;
    }

    /// <summary>Gives <paramref name="atom"/> these comment lists (null: none at that position). Returns the atom.</summary>
    public static T SetComments<T>(this T atom, Sequence<IComment> aboveComments, Sequence<IComment> leftComments, Sequence<IComment> rightComments, Sequence<IComment> belowComments)
        where T : Atom
    {
        atom.SetComments(new Comments(aboveComments?.ToList(), leftComments?.ToList(), rightComments?.ToList(), belowComments?.ToList()));
        return atom;
    }

    /// <summary>
    /// Copies onto <paramref name="receivingNode"/> the comments of <paramref name="searchedNode"/> that
    /// <paramref name="options"/> selects (as <see cref="ExtractComments(ICompound, ExtractOptions, ref List{IComment})"/>):
    /// the ones above and left of the searched node's first token go to the same positions of the receiving node's
    /// first token, the ones right of and below its last token to the same positions of the receiving node's last
    /// token, the others (inner ones) above the receiving node's first token. A comment already at its place is not
    /// added again. The comments keep their places relative to the tokens, so <paramref name="locator"/> (the source
    /// of the nodes) is not needed to place them. Returns the receiving node.
    /// </summary>
    public static T SetComments<T>(T receivingNode, Compound searchedNode, AstLocatorToken locator,
        ExtractOptions options = ExtractOptions.Default, ICopyTrackerTokenSource copyTracker = null)
        where T : class, ICompound
    {
        var (first, last) = Ends(receivingNode);
        if (first == null || searchedNode == null)
            return receivingNode;
        foreach (var (atom, pos, leading, trailing) in Selected(searchedNode, options).ToList())
        {
            var (target, targetPos) =
                leading && (pos == CommentPos.Above || pos == CommentPos.Left) ? (first, pos) :
                trailing && (pos == CommentPos.Right || pos == CommentPos.Below) ? (last, pos) :
                (first, CommentPos.Above);
            foreach (var comment in atom.Comments[pos].ToList())
                if (!target.Comments[targetPos].Contains(comment))
                    Change(target, targetPos, b => b.Add(comment));
        }
        return receivingNode;
    }

    /// <summary>
    /// Replaces the comments above the first token of <paramref name="node"/> with <paramref name="aboveComments"/> and
    /// those below its last token with <paramref name="belowComments"/> (null: none there). Returns the node.
    /// </summary>
    public static T SetComments<T>(T node, AstLocatorToken locator, List<IComment> aboveComments, List<IComment> belowComments,
        ICopyTrackerTokenSource copyTracker)
        where T : class, ICompound
    {
        var (first, last) = Ends(node);
        if (first == null)
            return node;
        Change(first, CommentPos.Above, b => { b.Clear(); b.Add(aboveComments); });
        Change(last, CommentPos.Below, b => { b.Clear(); b.Add(belowComments); });
        return node;
    }

    /// <summary>
    /// Binds the comments of <paramref name="lst"/> to <paramref name="atom"/>, as a comments filter binds the comments
    /// met between tokens: walking the tokens first to last (<paramref name="traversal"/> neither BottomUp nor PostOrder)
    /// the comments stand before the atom and go above it, except after the last token (<paramref name="isLast"/>),
    /// where they go below it; walking them last to first, the other way round. A comment that ends on the line where
    /// the atom starts (a comment before it) goes left of it, one that starts on the line where the atom ends (after
    /// it) right of it; the lines are read through <paramref name="locator"/>. Returns the atom.
    /// </summary>
    public static T BindComments<T>(T atom, List<IComment> lst, Traversal traversal, bool isLast, AstLocatorToken locator)
        where T : Atom
    {
        if (atom == null || lst == null)
            return atom;
        bool reverse = (traversal & (Traversal.BottomUp | Traversal.PostOrder)) != 0;
        bool before = reverse ? isLast : !isLast;
        Location start = null;
        atom.GetLocation(locator, ref start);
        int endLine = atom.GetFullLocation().Line2;
        foreach (var comment in lst)
        {
            if (comment == null)
                continue;
            var pos = before ? CommentPos.Above : CommentPos.Below;
            if (before && start.IsValid && comment.Location.EndLine == start.Line)
                pos = CommentPos.Left;
            else if (!before && endLine > 0 && comment.Location.StartLine == endLine)
                pos = CommentPos.Right;
            Change(atom, pos, b => b.Add(comment));
        }
        return atom;
    }

    private static Sequence<IComment> OrNull(IReadOnlyList<IComment> list)
        => list.Count == 0 ? null : new Sequence<IComment>(list);

    private static void Append(List<IComment> result, IReadOnlyList<IComment> comments, ExtractOptions options)
    {
        foreach (var comment in comments)
        {
            if ((options & ExtractOptions.NoDuplicates) != 0 && result.Contains(comment))
                continue;
            result.Add(comment);
        }
    }

    private static (Atom First, Atom Last) Ends(IAst node) => node switch
    {
        Atom atom => (atom, atom),
        Compound compound => (compound.GetStart(), compound.GetEnd()),
        _ => (null, null),
    };

    /// <summary>Each token of <paramref name="node"/> with the innermost compound that holds it, in document order.</summary>
    private static IEnumerable<(Compound Owner, Atom Atom)> OwnedAtoms(Compound node)
    {
        foreach (var child in node.ChildNodes())
        {
            if (child is Atom atom)
                yield return (node, atom);
            else if (child is Compound compound)
                foreach (var item in OwnedAtoms(compound))
                    yield return item;
        }
    }

    /// <summary>Runs <paramref name="change"/> on a copy of the comments of <paramref name="atom"/> at <paramref name="pos"/> and stores the result.</summary>
    private static void Change(Atom atom, CommentPos pos, Action<Sequence.Builder<IComment>> change)
    {
        if (atom == null || change == null)
            return;
        var builder = new Sequence.Builder<IComment>(atom.Comments[pos]);
        change(builder);
        var c = atom.Comments;
        atom.SetComments(new Comments(
            pos == CommentPos.Above ? builder : c.Above.ToList(),
            pos == CommentPos.Left ? builder : c.Left.ToList(),
            pos == CommentPos.Right ? builder : c.Right.ToList(),
            pos == CommentPos.Below ? builder : c.Below.ToList()));
    }
}
