// Added: Miberia.RS.Script.Parser.Tokens (the token kinds that 145's Scanner and RSsParser read) is used by
// the first commit but not held by it; its twin, the Tokens of the PostgreSQL script parser (078), is taken
// over: the start-state table of 145's Scanner has the same terminals (maxT 27; 28 line comments, 29 special
// whitespace, 20000/20001 block comment pieces).
#pragma warning disable


namespace Miberia.RS.Script.Parser;

/// <summary>
/// Token kind numbers in two forms with equal values: internal constants, and the
/// underscore-prefixed public static fields read by the scanner and the parser.
/// </summary>
public class Tokens
{
    /// <summary>
    /// The two pieces of a block comment. CommentsFilter treats 20001 as a part still open and
    /// 20000 as the closing piece that completes a comment.
    /// </summary>
    internal const int BLOCKCOMMENT = 20000;
    internal const int BLOCKCOMMENTPART = 20001;
    internal const int EOF = 0;
    internal const int IDENT = 1;
    internal const int DOLLARBRACEIDENTIFIER = 2;
    internal const int NUMBERBRACEIDENTIFIER = 3;
    internal const int INTCON = 4;
    internal const int REALCON = 5;
    internal const int STRINGCON = 6;
    internal const int HEXCON = 7;
    internal const int EQ = 8;
    internal const int GT = 9;
    internal const int GTEQ = 10;
    internal const int LT = 11;
    internal const int LTEQ = 12;
    internal const int NEQ = 13;
    internal const int STAR = 14;
    internal const int POINT = 15;
    internal const int CONCAT = 16;
    internal const int MINUS = 17;
    internal const int PLUS = 18;
    internal const int APOSTROPHE = 19;
    internal const int SEMICOLON = 20;
    internal const int COMMA = 21;
    internal const int LPAR = 22;
    internal const int RPAR = 23;
    internal const int LBRACK = 24;
    internal const int RBRACK = 25;
    internal const int SLASH = 26;
    /// <summary>
    /// These trivia kinds, together with 20000 and 20001, are taken out by CommentsFilter before
    /// the parser sees the stream. No field in this class has the value 27.
    /// </summary>
    internal const int LINECOMMENT = 28;
    internal const int SPECIALWHITESPACECOMMENT = 29;

    public  Tokens()
    {
    }

    #region Tokens
    /// <summary>
    /// Kind 20002 sits above the block comment kinds. NEXT_TOKEN_KIND is 20002 + 1 = 20003, the
    /// first number not yet used.
    /// </summary>
    public static readonly int _PSQLCOMMAND = 20002;
    public static readonly int NEXT_TOKEN_KIND = _PSQLCOMMAND + 1;
    public static readonly int _EOF = 0;
    public static readonly int _IDENT = 1;
    public static readonly int _DOLLARBRACEIDENTIFIER = 2;
    public static readonly int _NUMBERBRACEIDENTIFIER = 3;
    public static readonly int _INTCON = 4;
    public static readonly int _REALCON = 5;
    public static readonly int _STRINGCON = 6;
    public static readonly int _HEXCON = 7;
    public static readonly int _EQ = 8;
    public static readonly int _GT = 9;
    public static readonly int _GTEQ = 10;
    public static readonly int _LT = 11;
    public static readonly int _LTEQ = 12;
    public static readonly int _NEQ = 13;
    public static readonly int _STAR = 14;
    public static readonly int _POINT = 15;
    public static readonly int _CONCAT = 16;
    public static readonly int _MINUS = 17;
    public static readonly int _PLUS = 18;
    public static readonly int _APOSTROPHE = 19;
    public static readonly int _SEMICOLON = 20;
    public static readonly int _COMMA = 21;
    public static readonly int _LPAR = 22;
    public static readonly int _RPAR = 23;
    public static readonly int _LBRACK = 24;
    public static readonly int _RBRACK = 25;
    public static readonly int _SLASH = 26;
    public static readonly int _LINECOMMENT = 28;
    public static readonly int _SPECIALWHITESPACECOMMENT = 29;
    /// <summary>
    /// The highest value among kinds 0 to 29. The 2000x kinds lie outside this range.
    /// </summary>
    public static readonly int Extent = 29;
    #endregion
}
