/*
 * Declares the numeric token kinds that SfsParser uses, including the semicolon (9) and slash (10)
 * that it matches and maps to punctuators.
 */
namespace Miberia.SnowFlake.Script.Parser
{
  public class Tokens
  {
    /// <summary>
    /// The public static readonly fields expose kinds outside the assembly. The internal const
    /// copies below hold the same numbers and can be used where a constant is required, such as
    /// switch cases.
    /// </summary>
    public static readonly int _EOF = 0;
    public static readonly int _IDENT = 1;
    public static readonly int _INTCON = 2;
    public static readonly int _REALCON = 3;
    public static readonly int _STRINGCON = 4;
    public static readonly int _HEXCON = 5;
    public static readonly int _COMMA = 6;
    public static readonly int _LPAR = 7;
    public static readonly int _RPAR = 8;
    public static readonly int _SEMICOLON = 9;
    public static readonly int _SLASH = 10;
    public static readonly int _DOLLARDOLLAR = 11;
    /// <summary>
    /// The block-comment kinds lie well above the ordinary kinds, outside the range that Extent
    /// bounds.
    /// </summary>
    internal const int _BLOCKCOMMENT = 20000;
    internal const int _BLOCKCOMMENTPART = 20001;
    internal const int EOF = 0;
    internal const int IDENT = 1;
    internal const int INTCON = 2;
    internal const int REALCON = 3;
    internal const int STRINGCON = 4;
    internal const int HEXCON = 5;
    internal const int COMMA = 6;
    internal const int LPAR = 7;
    internal const int RPAR = 8;
    internal const int SEMICOLON = 9;
    internal const int SLASH = 10;
    internal const int DOLLARDOLLAR = 11;
    internal const int LINECOMMENT = 13;
    internal const int SPECIALWHITESPACECOMMENT = 14;
    public static readonly int _LINECOMMENT = 13;
    public static readonly int _SPECIALWHITESPACECOMMENT = 14;
    /// <summary>
    /// Extent equals the highest ordinary kind, 14. The block-comment kinds 20000 and 20001 exceed
    /// it.
    /// </summary>
    public static readonly int Extent = 14;
  }
}
