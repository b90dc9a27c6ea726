// Added: AnsisTaggedConstants of the Ansi script AST is used by the first commit (124 AnsisParser, 174's own
// language services, matcher processor and template reader, 187 AnsiToSnow) but not held by it; written
// from those callers on the pattern of the generated twin CalsTaggedConstants of 103_MiberiaCalScriptAst.
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ansi.Script.Ast
{
  [ExcludeFromCodeCoverage]
  public class AnsisTaggedConstants
  {
    /// <summary>
    /// ExtentMask is zero, so every tag below equals the matching AnsisConstants value unchanged.
    /// </summary>
    const int ExtentMask = 0;

    public AnsisTaggedConstants() { }

    /// <summary>
    /// These are static readonly rather than const, so they are computed when the type initializes.
    /// </summary>
    public static readonly int EmptyStat = ExtentMask | AnsisConstants.EmptyStat;
    public static readonly int StatWithTermination = ExtentMask | AnsisConstants.StatWithTermination;
    public static readonly int Unit = ExtentMask | AnsisConstants.Unit;
    public static readonly int Comma = ExtentMask | AnsisConstants.Comma;
    public static readonly int Ident = ExtentMask | AnsisConstants.Ident;
    public static readonly int Keyword = ExtentMask | AnsisConstants.Keyword;
    public static readonly int Literal = ExtentMask | AnsisConstants.Literal;
    public static readonly int Operator = ExtentMask | AnsisConstants.Operator;
    public static readonly int Punctuator = ExtentMask | AnsisConstants.Punctuator;
    public static readonly int Whitespace = ExtentMask | AnsisConstants.Whitespace;
    public static readonly int Stat = ExtentMask | AnsisConstants.Stat;
    public static readonly int TextComment = ExtentMask | AnsisConstants.TextComment;
    public static readonly int Atom = ExtentMask | AnsisConstants.Atom;
    public static readonly int Comment = ExtentMask | AnsisConstants.Comment;
    public static readonly int Compound = ExtentMask | AnsisConstants.Compound;
  }
}
