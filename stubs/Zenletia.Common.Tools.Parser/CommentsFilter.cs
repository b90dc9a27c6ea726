// Replaces Zenletia.Common.Tools.Parser.CommentsFilter (and the helpers its subclasses use:
// TokenTextStore, SpecialWhitespace, OutputBuffer) of the maker's framework (not in the first commit).
// A comments filter sits between the scanner and the parser: ScanAll reads every token, lets the
// language's FilterTokens turn comment and whitespace tokens into comment nodes, and gives the other
// tokens to the parser; SetTokenComments hands the comments collected before a token over to it, and
// the parser puts them in the metadata of the node it builds from that token.
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;

namespace Zenletia.Common.Tools.Parser;

/// <summary>The sides of a token a comment can be attached to (SetComments' position argument).</summary>
public static class OutputBuffer
{
    /// <summary>Before the token.</summary>
    public const int LEFT_SIDE = 0;

    /// <summary>After the token.</summary>
    public const int RIGHT_SIDE = 1;
}

/// <summary>Text store a filter may append comments to (kept for the filters that override AppendComment).</summary>
public class TokenTextStore
{
    private readonly System.Text.StringBuilder text = new();

    public void Append(string value) => text.Append(value);

    public override string ToString() => text.ToString();
}

/// <summary>Whitespace characters other than space, tab and line ends.</summary>
public static class SpecialWhitespace
{
    /// <summary>True for a whitespace character a scanner reports as a token of its own (no-break space, em space ...).</summary>
    public static bool IsSpecial(int ch)
        => ch != ' ' && ch != '\t' && ch != '\n' && ch != '\r' && ch >= 0 && ch <= char.MaxValue && char.IsWhiteSpace((char)ch);

    /// <summary>The text with every whitespace character replaced by a plain space (tabs and line ends kept).</summary>
    public static string NormalizeToAscii(string text)
    {
        if (string.IsNullOrEmpty(text))
            return text;
        var chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            if (IsSpecial(chars[i]))
                chars[i] = ' ';
        }
        return new string(chars);
    }
}

public abstract class CommentsFilter
{
    private readonly BaseParser parser;
    private readonly Dictionary<Token, Comments> tokenComments = new(ReferenceEqualityComparer.Instance);
    private readonly Dictionary<object, int> handedOver = new(ReferenceEqualityComparer.Instance);
    private Scanner scanner;

    /// <summary>Where the current comment started (for filters that build multi-part comments).</summary>
    protected LocationInfo commentLoc;

    protected CommentsFilter(BaseParser parser)
        : this(parser, false)
    {
    }

    /// <param name="keepWhitespace">Whether whitespace tokens are kept as comments (the filter decides in FilterTokens).</param>
    protected CommentsFilter(BaseParser parser, bool keepWhitespace)
    {
        this.parser = parser;
        KeepWhitespace = keepWhitespace;
    }

    protected bool KeepWhitespace { get; }

    /// <summary>The parser the filter feeds.</summary>
    protected BaseParser Parser => parser;

    internal void Attach(Scanner scanner)
    {
        this.scanner = scanner;
        tokenComments.Clear();
        handedOver.Clear();
        Init();
    }

    /// <summary>Called before a scan starts.</summary>
    protected virtual void Init()
    {
    }

    /// <summary>
    /// Consumes comment and whitespace tokens, starting at <paramref name="tk"/>, until a token for the
    /// parser is found (left in <paramref name="tk"/>; true) or the input ends (false).
    /// </summary>
    protected abstract bool FilterTokens(ref Token tk, Scanner scanner);

    /// <summary>Hands the comments collected before <paramref name="tk"/> over to it; true when it got any.</summary>
    protected abstract bool SetTokenComments(Token tk, bool isLast);

    /// <summary>All the comments of the source (the comments of an empty source's root).</summary>
    public abstract Sequence<IComment>[] GetAllComments();

    protected virtual void AppendComment(TokenTextStore store, IComment comment)
        => store.Append(comment.Text);

    /// <summary>Drops the comments at or after offset <paramref name="offset"/> (for a rescan from there).</summary>
    protected virtual void ResetComments(int offset)
    {
    }

    /// <summary>Scans the whole input: the tokens for the parser, without the end-of-input token.</summary>
    public IList<Token> ScanAll()
    {
        var tokens = new List<Token>();
        if (scanner == null)
            return tokens;
        while (true)
        {
            parser.CancellationToken.ThrowIfCancellationRequested();
            Token tk = scanner.Scan();
            bool found = FilterTokens(ref tk, scanner);
            bool isLast = !found || tk == null || tk.kind == 0;
            if (isLast)
            {
                // The comments after the last token go below it (or, in a text without tokens, to the
                // end token: the root's comments then come from GetAllComments).
                var eof = tk != null && tk.kind == 0 ? tk : Scanner.NewToken();
                SetTokenComments(tokens.Count > 0 ? tokens[^1] : eof, true);
                break;
            }
            SetTokenComments(tk, false);
            tokens.Add(tk);
        }
        return tokens;
    }

    /// <summary>The comments handed over to <paramref name="tk"/>, or null.</summary>
    public Comments GetTokenComments(Token tk)
        => tk != null && tokenComments.TryGetValue(tk, out var comments) ? comments : null;

    /// <summary>
    /// Hands the comments of <paramref name="comments"/> from index <paramref name="start"/> on that were
    /// not yet handed over (and for which <paramref name="exclude"/> is false) to <paramref name="tk"/>:
    /// above it, or, for the last token of the text (<paramref name="isLast"/>: the comments after it),
    /// below it. True when it got any.
    /// </summary>
    protected bool SetComments(Token tk, IList<IComment> comments, int start, bool isLast, Func<IComment, bool> exclude)
    {
        if (tk == null || comments == null)
            return false;
        handedOver.TryGetValue(comments, out int from);
        if (from > comments.Count)
            from = 0;
        from = Math.Max(from, Math.Max(start, 0));
        if (from == comments.Count)
            return false;
        var target = tokenComments.TryGetValue(tk, out var existing) ? existing : new Comments();
        int added = 0;
        for (int i = from; i < comments.Count; i++)
        {
            var comment = comments[i];
            if (comment == null || (exclude != null && exclude(comment)))
                continue;
            target.Add(comment, isLast ? CommentPos.Below : CommentPos.Above);
            added++;
        }
        handedOver[comments] = comments.Count;
        if (added > 0)
            tokenComments[tk] = target;
        return added > 0;
    }

    /// <summary>
    /// The line-end token a grammar where a line break ends a construct inserts after <paramref name="prevTk"/>
    /// (the scanner skips line ends): text "\n", just past the end of <paramref name="prevTk"/>, of kind
    /// <see cref="EolKind"/>.
    /// </summary>
    protected Token CreateEol(Token prevTk)
    {
        if (prevTk == null)
            return null;
        int length = prevTk.val?.Length ?? 0;
        return new Token
        {
            kind = EolKind,
            pos = prevTk.pos + length,
            charPos = prevTk.charPos + length,
            line = prevTk.line,
            col = prevTk.col + length,
            val = "\n",
            pos2 = prevTk.pos + length + 1,
            line2 = prevTk.line,
            col2 = prevTk.col + length + 1,
        };
    }

    /// <summary>The kind of the tokens <see cref="CreateEol"/> makes (the language's filter gives its own; -1: none).</summary>
    protected virtual int EolKind => -1;

    /// <summary>The source location of <paramref name="tk"/>.</summary>
    protected LocationInfo CreateLocationInfo(Token tk) => BaseParser.LocationOf(tk);

    protected LocationInfo CreateLocationInfo(Token tk, bool _) => BaseParser.LocationOf(tk);

    protected LocationInfo CreateLocationInfo(Token tk, out LocationInfo location) => location = BaseParser.LocationOf(tk);

    protected ref LocationInfo CreateLocationInfo(Token tk, ref LocationInfo location, bool _)
    {
        location = BaseParser.LocationOf(tk);
        return ref location;
    }

    /// <summary>Where the comments the filter skipped last (before the token it stopped at) end.</summary>
    protected LocationInfo SkippedCommentLocation { get; private set; }

    /// <summary>Records <paramref name="location"/> as <see cref="SkippedCommentLocation"/>.</summary>
    protected void SetActualSkippedCommentId(LocationInfo location) => SkippedCommentLocation = location;

    /// <summary>
    /// A line comment ("-- ..."): the text as scanned; when the scanner dropped its marker, the marker as written
    /// before it in the source (a Python "#"), else "--".
    /// </summary>
    protected IComment CreateLineComment(string text, LocationInfo location)
    {
        if (text != null && (text.StartsWith("--", StringComparison.Ordinal) || text.StartsWith("//", StringComparison.Ordinal)))
            return new LineComment(text, location);
        var buffer = parser.Buffer;
        for (int k = 1; k <= 2 && buffer != null && location.EndOffset + k <= buffer.Length; k++)
        {
            var written = buffer.GetString(location.StartOffset, location.EndOffset + k);
            if (written.EndsWith(text ?? string.Empty, StringComparison.Ordinal) && !written.Take(k).Any(char.IsWhiteSpace))
                return new LineComment(written, location);
        }
        return new LineComment("--" + text, location);
    }

    protected IComment CreateLineComment(string text, ref LocationInfo location) => CreateLineComment(text, location);

    /// <summary>
    /// A line comment of kind <paramref name="kind"/>: 0 is the "--" form (as <see cref="CreateLineComment(string, LocationInfo)"/>);
    /// another kind is a comment line of the script language's own form (a BTEQ line starting with "*"),
    /// kept as scanned.
    /// </summary>
    protected IComment CreateLineComment(string text, ref LocationInfo location, int kind)
        => kind == 0 ? CreateLineComment(text, location) : new LineComment(text, location);

    /// <summary>A block comment ("/* ... */") from its pieces (one per line when the scanner splits it).</summary>
    protected IComment CreateBlockComment((string text, LocationInfo location)[] parts)
    {
        if (parts == null || parts.Length == 0)
            return new BlockComment("/**/");
        var text = string.Join("\n", parts.Select(p => p.text));
        if (!text.StartsWith("/*", StringComparison.Ordinal))
            text = "/*" + text + "*/";
        var location = parts[0].location;
        for (int i = 1; i < parts.Length; i++)
            location = LocationInfo.Union(location, parts[i].location);
        return new BlockComment(text, location);
    }

    protected IComment CreateBlockComment(string text, LocationInfo location) => CreateBlockComment(new[] { (text, location) });

    /// <summary>
    /// A block comment of kind <paramref name="kind"/>: 0 is the "/* ... */" form (as
    /// <see cref="CreateBlockComment((string text, LocationInfo location)[])"/>); another kind is a block of the
    /// language's own form, kept as scanned.
    /// </summary>
    protected IComment CreateBlockComment((string text, LocationInfo location)[] parts, uint kind)
    {
        if (kind == 0 || parts == null || parts.Length == 0)
            return CreateBlockComment(parts);
        var location = parts[0].location;
        for (int i = 1; i < parts.Length; i++)
            location = LocationInfo.Union(location, parts[i].location);
        return new BlockComment(string.Join("\n", parts.Select(p => p.text)), location);
    }

    /// <summary>As <see cref="CreateLineComment(string, ref LocationInfo, int)"/>, the location passed by value.</summary>
    protected IComment CreateLineComment(string text, LocationInfo location, uint kind)
        => kind == 0 ? CreateLineComment(text, location) : new LineComment(text, location);

    /// <summary>The token that names the source for comment locations.</summary>
    protected AstLocatorToken GetLocatorToken() => new AstLocatorToken(parser.Filename);

    /// <summary>
    /// One token made of <paramref name="tokens"/> (e.g. a bracketed identifier "[", "name", "]", or a colon
    /// and the identifier after it): the text of each in turn, at the first one's position, of kind
    /// <paramref name="kind"/> (0: the kind of the first token).
    /// </summary>
    public static Token Concat(IList<Token> tokens, int kind = 0)
    {
        if (tokens == null || tokens.Count == 0)
            return null;
        Token first = tokens[0], last = tokens[tokens.Count - 1];
        return new Token
        {
            kind = kind != 0 ? kind : first.kind,
            pos = first.pos,
            charPos = first.charPos,
            col = first.col,
            line = first.line,
            val = string.Concat(tokens.Select(t => t.val)),
            next = last.next,
            pos2 = last.pos2,
        };
    }
}
