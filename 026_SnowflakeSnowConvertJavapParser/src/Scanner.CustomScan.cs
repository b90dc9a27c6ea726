/*
 * Extends the scanner with one helper that moves the read position back to just after the last
 * token t, plus two hooks, CustomScan and OnNextToken, whose bodies are empty and so change
 * nothing when called. Tokens assigns each token kind a fixed integer from 0 to 36, once as an
 * internal constant and once as a public static readonly field with the same value.
 */
#pragma warning disable 162,219

namespace Snowflake.SnowConvert.Javap.Parser
{
  public partial class Scanner : Zenletia.Common.Tools.Parser.Scanner
  {
    /// <summary>
    /// Hides the base charPos; SetScannerBehindT restores this field, not the base one.
    /// </summary>
    /// <summary>
    /// Rewinds the scanner to the character just after token t: reload position, line, column and
    /// char offset from t, then advance tlen characters. tlen must hold the length of t, or the
    /// scanner lands mid-token or past it.
    /// </summary>
    protected void SetScannerBehindT()
    {
      // NextCh runs before line, col and charPos are set, so the values copied from t override any
      // change NextCh makes to them.
      buffer.Pos = t.pos; NextCh(); line = t.line; col = t.col; charPos = t.charPos;
      // Each step calls OnAddChCore before NextCh. With tlen 3 the loop runs three times, so the
      // current character is the first one after t.
      for (int i = 0; i < tlen; i++) { base.OnAddChCore(); NextCh(); }
    }

    /// <summary>
    /// The body is empty, so tstart comes back unchanged and scanning goes on as if the method were
    /// not called.
    /// </summary>
    private void CustomScan(ref int tstart)
    {
    }

    /// <summary>
    /// Empty, so calling it has no effect on scanner state.
    /// </summary>
    private void OnNextToken()
    {
    }
  }

  /// <summary>
  /// Token kinds are dense integers in declaration order, with no gaps, from EOF at 0 to NEWLINE at
  /// 36.
  /// </summary>
  public class Tokens
  {
    /// <summary>
    /// Constants are built into calling code as literal values, while the static readonly copies
    /// below are read when the code runs. Each pair must keep the same number.
    /// </summary>
    internal const int EOF = 0;
    internal const int IDENT = 1;
    internal const int ABSTRACT = 2;
    internal const int CLASS = 3;
    internal const int DEFAULT = 4;
    internal const int EXTENDS = 5;
    internal const int FINAL = 6;
    internal const int IMPLEMENTS = 7;
    internal const int INTERFACE = 8;
    internal const int NATIVE = 9;
    internal const int PRIVATE = 10;
    internal const int PROTECTED = 11;
    internal const int PUBLIC = 12;
    internal const int STATIC = 13;
    internal const int SUPER = 14;
    internal const int SYNCHRONIZED = 15;
    internal const int THREADSAFE = 16;
    internal const int THROWS = 17;
    internal const int TRANSIENT = 18;
    internal const int VOLATILE = 19;
    internal const int WITH = 20;
    internal const int SEMICOLON = 21;
    internal const int LBRACKET = 22;
    internal const int RBRACKET = 23;
    internal const int LPAR = 24;
    internal const int RPAR = 25;
    internal const int LBRACE = 26;
    internal const int RBRACE = 27;
    internal const int COMMA = 28;
    internal const int DOT = 29;
    internal const int ELIPSIS = 30;
    internal const int LANGLEBRACKET = 31;
    internal const int RANGLEBRACKET = 32;
    internal const int QUESTION = 33;
    internal const int SLASH = 34;
    internal const int AMPERSAND = 35;
    internal const int NEWLINE = 36;
    public static readonly int _EOF = 0;
    public static readonly int _IDENT = 1;
    public static readonly int _ABSTRACT = 2;
    public static readonly int _CLASS = 3;
    public static readonly int _DEFAULT = 4;
    public static readonly int _EXTENDS = 5;
    public static readonly int _FINAL = 6;
    public static readonly int _IMPLEMENTS = 7;
    public static readonly int _INTERFACE = 8;
    public static readonly int _NATIVE = 9;
    public static readonly int _PRIVATE = 10;
    public static readonly int _PROTECTED = 11;
    public static readonly int _PUBLIC = 12;
    public static readonly int _STATIC = 13;
    public static readonly int _SUPER = 14;
    public static readonly int _SYNCHRONIZED = 15;
    public static readonly int _THREADSAFE = 16;
    public static readonly int _THROWS = 17;
    public static readonly int _TRANSIENT = 18;
    public static readonly int _VOLATILE = 19;
    public static readonly int _WITH = 20;
    public static readonly int _SEMICOLON = 21;
    public static readonly int _LBRACKET = 22;
    public static readonly int _RBRACKET = 23;
    public static readonly int _LPAR = 24;
    public static readonly int _RPAR = 25;
    public static readonly int _LBRACE = 26;
    public static readonly int _RBRACE = 27;
    public static readonly int _COMMA = 28;
    public static readonly int _DOT = 29;
    public static readonly int _ELIPSIS = 30;
    public static readonly int _LANGLEBRACKET = 31;
    public static readonly int _RANGLEBRACKET = 32;
    public static readonly int _QUESTION = 33;
    public static readonly int _SLASH = 34;
    public static readonly int _AMPERSAND = 35;
    public static readonly int _NEWLINE = 36;
    /// <summary>
    /// Equals the highest kind, NEWLINE at 36, so valid kinds run from 0 to Extent, 37 values in
    /// all.
    /// </summary>
    public static readonly int Extent = 36;
  }
}
