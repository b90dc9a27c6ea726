// Replaces the comment types of the maker's framework Zenletia.Common.AST (not in the first commit):
// IComment, LineComment, BlockComment, CommentPos and Comments (the comments an emitter attaches to a
// generated token). Written from their callers.
namespace Zenletia.Common.AST;

/// <summary>Where a comment stands relative to the token that owns it.</summary>
public enum CommentPos
{
    /// <summary>On its own line(s) above the token.</summary>
    Above,
    /// <summary>On the token's line, before it.</summary>
    Left,
    /// <summary>On the token's line, after it.</summary>
    Right,
    /// <summary>On its own line(s) below the token.</summary>
    Below,
    // The Teradata converter (032) names the same places in other words: aliases of the four above.
    Before = Above, Leading = Above, Front = Above, Prefix = Above, Start = Above, AboveBefore = Above, AnyBefore = Above,
    BeforeStmt = Above, BeforeAst = Above, BeforeLine = Above, Default = Above,
    After = Below, AFTER = Below, AfterNode = Below, AfterStmt = Below, AfterAst = Below, AfterLine = Below,
    NewLineAfter = Below, Behind = Below,
    Trailing = Right, TrailingSameLine = Right, Inline = Right, InLine = Right, INLINE = Right, SameLine = Right,
    InsideLine = Right, Sufix = Right,
    // The DB2 converter (089) names its own line above LineBefore and spells Right as Rigth.
    LineBefore = Above, Rigth = Right,
    // The SMA libraries (050 NodeCommentsNatives) name comments on their own lines above IsolatedBefore.
    IsolatedBefore = Above,
    // The T-SQL converter (099) names the places in still other words (an EWI on its own line by default).
    NodeTop = Above, AtTopOfStatement = Above, Pre = Above, Prior = Above, Header = Above, Head = Above, Begin = Above,
    BeforeWrap = Above, BeforeNode = Above, BeforeMultiple = Above, BeforeAndTerminate = Above, BEFORE = Above,
    CommentBefore = Above, ExpandBefore = Above, LineStart = Above, Prepended = Above, PreC = Above, Previous = Above,
    Line = Above, Undefined = Above, None = Above, Unknown = Above, Empty = Above, AsIs = Above, Here = Above,
    InPlace = Above, Ignore = Above, Anywhere = Above,
    Post = Below, End = Below, AtNextLine = Below, AddAfter = Below, AfterTransform = Below, AfterStatement = Below,
    Append = Below, Back = Below,
    Suffix = Right, Trail = Right, Same = Right, Infix = Right, Cursor = Right,
    // 023's dbt shrinker reads the comments waiting left of a token.
    PendingLeft = Left,
    // 032's not-supported-function rule: DEF is the default place; NOALLINES the place that adds no line and does not
    // come between a call written flush against the token before it and that token (after the call, on its line).
    DEF = Above, NOALLINES = Right,
}

/// <summary>A source comment.</summary>
public interface IComment
{
    /// <summary>The comment as written, markers included.</summary>
    string Text { get; }

    /// <summary>Where it stood in the source.</summary>
    LocationInfo Location { get; }
}

/// <summary>A line or block comment (the common base of <see cref="LineComment"/> and <see cref="BlockComment"/>).</summary>
public abstract class Comment : IComment
{
    public abstract string Text { get; }
    public abstract LocationInfo Location { get; }
}

/// <summary>A comment that runs to the end of its line ("-- ...").</summary>
public class LineComment : Comment
{
    public LineComment(string text, LocationInfo location = default)
    {
        Text = text;
        Location = location;
    }

    public override string Text { get; }
    public override LocationInfo Location { get; }
    public override string ToString() => Text;

    /// <summary>A new line comment of the language of <paramref name="services"/>: its first line-comment mark, then <paramref name="text"/>.</summary>
    public static LineComment Emit(string text, LanguageServices services)
    {
        var marks = services.LineCommentMarks;
        var mark = marks.IsDefaultOrEmpty ? "--" : marks[0];
        var t = text ?? string.Empty;
        return new LineComment(t.StartsWith(mark, StringComparison.Ordinal) ? t : mark + t);
    }
}

/// <summary>A delimited comment ("/* ... */"), possibly over several lines.</summary>
public class BlockComment : Comment
{
    public BlockComment(string text, LocationInfo location = default)
    {
        Text = text;
        Location = location;
    }

    public override string Text { get; }
    public override LocationInfo Location { get; }

    /// <summary>The lines of the comment between its marks (its readers test them for "<<" and hand them to <see cref="Emit(LanguageServices, IEnumerable{string})"/>, which puts the marks back).</summary>
    public IReadOnlyList<string> Lines => (Text is { Length: >= 4 } t && t.StartsWith("/*") && t.EndsWith("*/") ? t[2..^2] : Text ?? string.Empty).Split('\n').Select(l => l.TrimEnd('\r')).ToList();

    /// <summary>The number of lines the comment spans.</summary>
    public int LineCount => Lines.Count;

    public override string ToString() => Text;

    /// <summary>A new block comment of the language of <paramref name="services"/> holding the lines of <paramref name="text"/>.</summary>
    public static BlockComment Emit(LanguageServices services, string text)
        => Emit(services, (text ?? string.Empty).Replace("\r\n", "\n").Split('\n'));

    /// <summary>
    /// A new block comment of the language of <paramref name="services"/> holding <paramref name="lines"/>:
    /// the language's first block-comment marks around the lines, one per line.
    /// </summary>
    public static BlockComment Emit(LanguageServices services, IEnumerable<string> lines)
    {
        var marks = services.BlockCommentMarks;
        var (open, close) = marks.IsDefaultOrEmpty ? ("/*", "*/") : marks[0];
        return new BlockComment(open + string.Join(Environment.NewLine, lines ?? Enumerable.Empty<string>()) + close);
    }
}

/// <summary>
/// The comments attached to one token, by position. Emitters take a <see cref="Comments"/> (null = none)
/// and put it on the first token they create.
/// </summary>
/// <remarks>
/// A class, for the emitters' parameters default to null (Comments comments = null); but the emitters'
/// Comments factories start from the default and add to it (Comments c = default; return c.Add(...)),
/// so the Add methods are extensions (<see cref="CommentsExtensions"/>) that start a new set on a null one
/// and return the set added to.
/// </remarks>
public class Comments
{
    private static readonly IReadOnlyList<IComment> none = Array.Empty<IComment>();
    private List<IComment> above, left, right, below;

    public Comments()
    {
    }

    public Comments(List<IComment> above, List<IComment> left, List<IComment> right, List<IComment> below)
    {
        this.above = above;
        this.left = left;
        this.right = right;
        this.below = below;
    }

    /// <summary>A new empty set of comments.</summary>
    public static Comments Empty() => new Comments();

    public IReadOnlyList<IComment> Above => above ?? none;
    public IReadOnlyList<IComment> Left => left ?? none;
    public IReadOnlyList<IComment> Right => right ?? none;
    public IReadOnlyList<IComment> Below => below ?? none;

    /// <summary>True when no comment is held.</summary>
    public bool IsEmpty => Above.Count == 0 && Left.Count == 0 && Right.Count == 0 && Below.Count == 0;

    /// <summary>The comments at one position.</summary>
    public IReadOnlyList<IComment> this[CommentPos pos] => pos switch
    {
        CommentPos.Above => Above,
        CommentPos.Left => Left,
        CommentPos.Right => Right,
        _ => Below,
    };

    internal Comments Append(IComment comment, CommentPos pos)
    {
        List(pos).Add(comment);
        return this;
    }

    /// <summary>
    /// The text of the token these comments belong to, when an emitter that makes several tokens must put
    /// them on that one (null: on the first token made).
    /// </summary>
    public string AtomText { get; internal set; }

    private bool claimed;

    /// <summary>
    /// This set for a token being emitted with text <paramref name="text"/>, or null: an emitter passes one
    /// set to all the tokens it makes, and only the first token that fits (any token, or the one with
    /// <see cref="AtomText"/>) takes it.
    /// </summary>
    internal Comments ClaimFor(string text)
    {
        if (claimed || (AtomText != null && !string.Equals(AtomText, text, StringComparison.OrdinalIgnoreCase)))
            return null;
        claimed = true;
        return this;
    }

    internal Comments Append(IEnumerable<IComment> above, IEnumerable<IComment> left, IEnumerable<IComment> right, IEnumerable<IComment> below)
    {
        if (above != null) List(CommentPos.Above).AddRange(above);
        if (left != null) List(CommentPos.Left).AddRange(left);
        if (right != null) List(CommentPos.Right).AddRange(right);
        if (below != null) List(CommentPos.Below).AddRange(below);
        return this;
    }

    /// <summary>All comments in print order (above, left, right, below).</summary>
    public IEnumerable<IComment> All() => Above.Concat(Left).Concat(Right).Concat(Below);

    private List<IComment> List(CommentPos pos) => pos switch
    {
        CommentPos.Above => above ??= new List<IComment>(),
        CommentPos.Left => left ??= new List<IComment>(),
        CommentPos.Right => right ??= new List<IComment>(),
        _ => below ??= new List<IComment>(),
    };

    internal static IComment AsComment(string text)
    {
        var t = text ?? string.Empty;
        if (t.StartsWith("--", StringComparison.Ordinal) || t.StartsWith("//", StringComparison.Ordinal))
            return new LineComment(t);
        if (t.StartsWith("/*", StringComparison.Ordinal))
            return new BlockComment(t);
        return new BlockComment("/* " + t + " */");
    }

    internal Comments Clone()
        => new Comments(above?.ToList(), left?.ToList(), right?.ToList(), below?.ToList());
}

/// <summary>
/// Adding to a <see cref="Comments"/>: a null set (the default) gets a new one. Each returns the set added to,
/// which callers starting from the default keep.
/// </summary>
public static class CommentsExtensions
{
    /// <summary>Adds a comment at a position (Above by default).</summary>
    public static Comments Add(this Comments comments, IComment comment, CommentPos pos = CommentPos.Above)
        => (comments ?? new Comments()).Append(comment, pos);

    /// <summary>Adds a comment text above; a text without comment markers is wrapped as a block comment.</summary>
    public static Comments Add(this Comments comments, string text)
        => comments.Add(Comments.AsComment(text), CommentPos.Above);

    /// <summary>Adds comments at the four positions.</summary>
    public static Comments Add(this Comments comments, IEnumerable<IComment> above, IEnumerable<IComment> left, IEnumerable<IComment> right, IEnumerable<IComment> below)
        => (comments ?? new Comments()).Append(above, left, right, below);

    /// <summary>Adds comments at the four positions, for the token whose text is <paramref name="atomText"/>.</summary>
    public static Comments Add(this Comments comments, string atomText, IEnumerable<IComment> above, IEnumerable<IComment> left, IEnumerable<IComment> right, IEnumerable<IComment> below)
    {
        var c = comments ?? new Comments();
        c.AtomText = atomText;
        return c.Append(above, left, right, below);
    }
}
