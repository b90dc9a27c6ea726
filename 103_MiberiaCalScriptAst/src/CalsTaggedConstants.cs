/*
 * Gives each syntax node kind an integer tag by OR-ing ExtentMask with the matching CalsConstants
 * value.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Cal.Script.Ast
{
  [ExcludeFromCodeCoverage]
  public class CalsTaggedConstants
  {
    /// <summary>
    /// Because the mask is zero, each tag equals its CalsConstants value; for example, 0 | 7 is 7.
    /// </summary>
    const int ExtentMask = 0;

    /// <summary>
    /// The constructor is public even though every tag is a static member, so an instance holds no
    /// data of its own.
    /// </summary>
    public CalsTaggedConstants() { }

    /// <summary>
    /// These are static readonly rather than const, so the values are computed from CalsConstants
    /// when the type is initialized.
    /// </summary>
    public static readonly int EmptyStat = ExtentMask | CalsConstants.EmptyStat;
    public static readonly int StatWithTermination = ExtentMask | CalsConstants.StatWithTermination;
    public static readonly int Unit = ExtentMask | CalsConstants.Unit;
    public static readonly int Comma = ExtentMask | CalsConstants.Comma;
    public static readonly int Ident = ExtentMask | CalsConstants.Ident;
    public static readonly int Keyword = ExtentMask | CalsConstants.Keyword;
    public static readonly int Literal = ExtentMask | CalsConstants.Literal;
    public static readonly int Operator = ExtentMask | CalsConstants.Operator;
    public static readonly int Punctuator = ExtentMask | CalsConstants.Punctuator;
    public static readonly int Whitespace = ExtentMask | CalsConstants.Whitespace;
    public static readonly int Stat = ExtentMask | CalsConstants.Stat;
    public static readonly int TextComment = ExtentMask | CalsConstants.TextComment;
    public static readonly int Atom = ExtentMask | CalsConstants.Atom;
    public static readonly int Comment = ExtentMask | CalsConstants.Comment;
    public static readonly int Compound = ExtentMask | CalsConstants.Compound;
  }
}
