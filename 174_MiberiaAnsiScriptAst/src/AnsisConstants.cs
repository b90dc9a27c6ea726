// Added: AnsisConstants of the Ansi script AST is used by the first commit (124 AnsisParser, 174's own
// language services, matcher processor and template reader, 187 AnsiToSnow) but not held by it; written
// from those callers on the pattern of the generated twin CalsConstants of 103_MiberiaCalScriptAst.
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ansi.Script.Ast;

[ExcludeFromCodeCoverage]
public class AnsisConstants {
  internal const int _EmptyStat = 0;
  internal const int _StatWithTermination = 1;
  internal const int _Unit = 2;
  internal const int LastCompoundValue = 2;
  internal const int _Comma = 3;
  internal const int _Ident = 4;
  internal const int _Keyword = 5;
  internal const int _Literal = 6;
  internal const int _Operator = 7;
  internal const int _Punctuator = 8;
  internal const int _Whitespace = 9;
  internal const int _LastLeafValue = 9;
  internal const int _Stat = 10;
  internal const int _TextComment = 11;
  internal const int _Atom = 12;
  internal const int _Comment = 13;
  internal const int _Compound = 14;
  internal const int _LastValue = 14;

  /// <summary>
  /// Public readonly copies of the internal constants.
  /// </summary>
  public static readonly int EmptyStat = _EmptyStat;
  public static readonly int StatWithTermination = _StatWithTermination;
  public static readonly int Unit = _Unit;
  public static readonly int Comma = _Comma;
  public static readonly int Ident = _Ident;
  public static readonly int Keyword = _Keyword;
  public static readonly int Literal = _Literal;
  public static readonly int Operator = _Operator;
  public static readonly int Punctuator = _Punctuator;
  public static readonly int Whitespace = _Whitespace;
  public static readonly int Stat = _Stat;
  public static readonly int TextComment = _TextComment;
  public static readonly int Atom = _Atom;
  public static readonly int Comment = _Comment;
  public static readonly int Compound = _Compound;
}
