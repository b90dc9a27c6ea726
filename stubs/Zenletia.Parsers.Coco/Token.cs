// Replaces Zenletia.Parsers.Coco.Token of the maker's framework (not in the first commit): the token a
// Coco/R scanner produces (kind, text and where it starts), with the match test the generated rules call.
namespace Zenletia.Parsers.Coco;

/// <summary>
/// What a parser offers to a token that is tested against a kind: the generated rules call
/// <c>token.MλMatch(kind, this)</c>, and the parser decides whether the token stands for that kind
/// (identifiers accept the keywords the parser allows as names).
/// </summary>
public interface ITokenMatcher
{
    /// <summary>True when <paramref name="token"/> matches the token kind <paramref name="kind"/>.</summary>
    bool MatchToken(Token token, int kind);
}

/// <summary>A scanned token.</summary>
public class Token
{
    /// <summary>Token kind (0 is the end of input).</summary>
    public int kind;

    /// <summary>Offset of the first character in the buffer.</summary>
    public int pos;

    /// <summary>Index of the first character, counted in characters read (line ends folded).</summary>
    public int charPos;

    /// <summary>Column of the first character (1-based).</summary>
    public int col;

    /// <summary>Line of the first character (1-based).</summary>
    public int line;

    /// <summary>The token text.</summary>
    public string val;

    /// <summary>The token after this one, when the scanner links them (peeking).</summary>
    public Token next;

    /// <summary>Offset one past the last character in the buffer.</summary>
    public int pos2;

    /// <summary>Line of the last character.</summary>
    public int line2;

    /// <summary>Column one past the last character.</summary>
    public int col2;

    /// <summary>Line ends between the token before and this one (0: on the same line; set by the scanner).</summary>
    public int VSpacing;

    /// <summary>The tabs among the white space right before the token on its line (set by the scanner).</summary>
    public int HSpacingTabs;

    /// <summary>The spaces among the white space right before the token on its line (set by the scanner).</summary>
    public int HSpacingSpaces;

    /// <summary>Whether the scanner recorded <see cref="HSpacingTabs"/> and <see cref="HSpacingSpaces"/>.</summary>
    public bool HSpacingRecorded;

    public int Pos2 => pos2;

    /// <summary>One token of kind <paramref name="kind"/> spanning <paramref name="first"/> to <paramref name="second"/> (088 merges a sign with the literal after it).</summary>
    public static Token Combine(Token first, Token second, int kind) => new Token
    {
        kind = kind, pos = first.pos, charPos = first.charPos, col = first.col, line = first.line, VSpacing = first.VSpacing,
        HSpacingTabs = first.HSpacingTabs, HSpacingSpaces = first.HSpacingSpaces, HSpacingRecorded = first.HSpacingRecorded,
        val = first.val + second.val, next = second.next, pos2 = second.pos2, line2 = second.line2, col2 = second.col2,
    };

    /// <summary>
    /// True when this token matches <paramref name="kind"/> for <paramref name="parser"/>. The type
    /// argument only tells the generated code's matching strategy apart; it does not change the test.
    /// </summary>
    public bool MλMatch<TR>(int kind, ITokenMatcher parser, TR type = default)
        => parser.MatchToken(this, kind);

    public bool MλMatch(int kind, ITokenMatcher parser) => parser.MatchToken(this, kind);

    /// <summary>
    /// As MλMatch(kind, parser, type), with the strategy tag first and the parser named
    /// (<c>MλMatch(kind, curType, parent: this)</c>). A call written <c>MλMatch(kind, this, default)</c>
    /// also lands here (the parser as the tag, no parent): then the tag is the parser.
    /// </summary>
    public bool MλMatch<TR>(int kind, TR curType, ITokenMatcher parent)
        => (parent ?? curType as ITokenMatcher ?? throw new ArgumentNullException(nameof(parent))).MatchToken(this, kind);

    /// <summary>As MλMatch(kind, parser, type) for an untyped tag (<c>default</c>).</summary>
    public bool MλMatch(int kind, ITokenMatcher parser, object type) => parser.MatchToken(this, kind);

    public bool λMatch<TR>(int kind, ITokenMatcher parser, TR type = default)
        => parser.MatchToken(this, kind);

    /// <summary>As λMatch(kind, parser, type) without the tag (<c>c.c.Value?.λMatch(Tokens._IDENT, this)</c>, 221).</summary>
    public bool λMatch(int kind, ITokenMatcher parser) => parser.MatchToken(this, kind);

    public bool Match(int kind, ITokenMatcher parser) => parser.MatchToken(this, kind);

    /// <summary>The token test by kind alone (keywords), without a parser: <c>token?.Match(Tokens._DROP) == true</c>.</summary>
    public bool Match(int kind) => this.kind == kind;

    /// <summary>The token test with the strategy tag last (<c>token.Match(kind, parser, default(RObjectType))</c>).</summary>
    public bool Match<TR>(int kind, ITokenMatcher parser, TR type) => parser.MatchToken(this, kind);

    /// <summary>
    /// The token test of hand-written rules that read the outcome as a pattern
    /// (<c>token?.Match&lt;RObjectType&gt;(kind, parser) is { Success: true }</c>).
    /// </summary>
    public TokenMatch Match<TR>(int kind, ITokenMatcher parser) => new TokenMatch(parser.MatchToken(this, kind));

    public override string ToString() => val;
}

/// <summary>The token test written from the kind's side: <c>Tokens._X.MλMatch(token, parser)</c>.</summary>
public static class TokenKindExtensions
{
    /// <summary>True when <paramref name="token"/> (not null) matches the kind <paramref name="kind"/> for <paramref name="parser"/>.</summary>
    public static bool MλMatch<TR>(this int kind, Token token, ITokenMatcher parser, TR type = default)
        => token != null && parser.MatchToken(token, kind);

    public static bool MλMatch(this int kind, Token token, ITokenMatcher parser)
        => token != null && parser.MatchToken(token, kind);

    public static bool λMatch(this int kind, Token token, ITokenMatcher parser)
        => token != null && parser.MatchToken(token, kind);

    public static bool Match<TR>(this int kind, Token token, ITokenMatcher parser, TR type = default)
        => token != null && parser.MatchToken(token, kind);

    /// <summary>The token test of hand-written rules, read as a count: 1 when <paramref name="token"/> matches the kind, else 0.</summary>
    public static int LiteralMatch(this int kind, ITokenMatcher parser, Token token)
        => token != null && parser.MatchToken(token, kind) ? 1 : 0;
}

/// <summary>The outcome of <see cref="Token.Match{TR}(int, ITokenMatcher)"/>.</summary>
public readonly struct TokenMatch
{
    public TokenMatch(bool success) => Success = success;

    /// <summary>Whether the token matched the kind.</summary>
    public bool Success { get; }
}
