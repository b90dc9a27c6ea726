// Replaces Zenletia.Common.Tools.CommentsManager, ExtractOptions and ForcedCommentOptions of the maker's
// framework (not in the first commit): reads, changes and removes the comments a tree carries on its tokens
// (see Comments: each token holds comments above, left, right and below it). Written from the callers in
// 125 (NodeCommentsNatives, CommentUtils, CommonUtils, MarkerCommentFilter) and the wrappers in 021/109/201
// (CommentsManagerExt). The comments of a node are those of its tokens: its leading comments are the ones
// above and left of its first token, its trailing comments the ones right of and below its last token.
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
    /// <summary>The comments of the node's tokens other than its leading and trailing ones.</summary>
    Inner = 64,
    /// <summary>Only the node's first token (all its comments).</summary>
    Only = 128,
    Above = Pre,
    /// <summary>Every comment of every token of the node.</summary>
    All = One | Post | Inner,
    TokenComments = All,
    Default = One,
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
        var atoms = node is Compound c ? c.DescendentAtoms().ToList() : new List<Atom>();
        if (atoms.Count == 0)
            return;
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
                    ((options & ExtractOptions.Inner) != 0 && !leading && !trailing);
                if (take)
                    Append(result, atom.Comments[pos], options);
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
                        ((options & ExtractOptions.Post) != 0 && (pos == CommentPos.Right || pos == CommentPos.Below));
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

    /// <summary>The comment lists of <paramref name="atom"/> (null where it has none).</summary>
    public static void GetComments(this Atom atom, out Sequence<IComment> above, out Sequence<IComment> left, out Sequence<IComment> right, out Sequence<IComment> below)
    {
        above = OrNull(atom.Comments.Above);
        left = OrNull(atom.Comments.Left);
        right = OrNull(atom.Comments.Right);
        below = OrNull(atom.Comments.Below);
    }

    /// <summary>Gives <paramref name="atom"/> these comment lists (null: none at that position). Returns the atom.</summary>
    public static T SetComments<T>(this T atom, Sequence<IComment> above, Sequence<IComment> left, Sequence<IComment> right, Sequence<IComment> below)
        where T : Atom
    {
        atom.SetComments(new Comments(above?.ToList(), left?.ToList(), right?.ToList(), below?.ToList()));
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
