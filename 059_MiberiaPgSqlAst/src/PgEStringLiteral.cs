/*
 * Defines the E-string literal atom, which stores its text and a LiteralKind, and the LiteralValue
 * struct that checks raw text before an atom is made from it. A string converts implicitly to
 * LiteralValue, which runs the delimiter check, and LiteralValue converts implicitly to
 * PgEStringLiteral through PgEmit, so a malformed string fails with ArgumentException before any
 * atom exists. Atom equality compares kind and text.
 */
namespace Miberia.Pg.Sql.Ast
{
  using System;
  using System.Diagnostics.CodeAnalysis;
  using System.ComponentModel.Composition;
  using Zenletia.Common;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Miberia.AnsiSql.AST;

  public partial class PgEStringLiteral : SqlAtom, ISqlSynAtom, IUnfixedAtom, IAtomWithKind<LiteralKind>
  {
    #region Node constructors

    /// <summary>
    /// Used by the Serializer to create an empty instance.
    /// </summary>
    protected PgEStringLiteral() { }

    internal PgEStringLiteral(
        string value
      , LiteralKind kind
      , ref AtomMetadata md)
      : base(value, (int)kind, ref md)
    {
    }
    internal PgEStringLiteral(
        LiteralValue value
      , ref EmitMetadata md)
      : base(value.Text, (int)value.Kind, ref md)
    {
    }

    public static implicit operator PgEStringLiteral(LiteralValue value)
    {
      return PgEmit.Instance.EStringLiteral(value);
    }
    #endregion

    protected override Flag Flags { get { return Flag.Unfixed; } }

    #region Node implementation

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return PgConstants.EStringLiteral;
      }
    }
    

    static readonly int nodeIndex = Atom.GetNodeIndex();
    [ExcludeFromCodeCoverage]
    protected override int NodeIndex { get { return nodeIndex; }}

    /// <summary>
    /// Stored as ushort, so SetKind keeps only the low 16 bits of the value it is given.
    /// </summary>
    ushort kind;
    [ExcludeFromCodeCoverage]
    public LiteralKind Kind { get { return (LiteralKind)kind; }}

    [ExcludeFromCodeCoverage]
    protected override int IntKind { get {return kind;} }
    [ExcludeFromCodeCoverage]
    protected override string SetKind(int value, bool getText)
    {
      // Returns null, which gives the caller no replacement text.
      this.kind = (ushort)value;
      return null;
    }

    [ExcludeFromCodeCoverage]
    public override bool SEquals(IAst other)
    {
      var that = other as PgEStringLiteral;
      return that != null && that.kind == this.kind && that.Text == Text;
    }
    #endregion

    #region Serializer
    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : Atom.Serializer<PgEStringLiteral>
    {
      protected override PgEStringLiteral CreateObject(SerializerContext ctx)
      {
        return new PgEStringLiteral();
      }
      public override long Key
      {
        get { return uniqueKey; }
      }
    }
    private const long uniqueKey = 639276723732269853L;
    static readonly Nil InitToken = PgLanguageServices.InitToken;
    #endregion
  }

  public struct LiteralValue
  {
    public readonly string Text;
    readonly internal LiteralKind Kind;
    LiteralValue(string text, LiteralKind kind)
    {
      Text = text;
      Kind = kind;
    }
    public static implicit operator LiteralValue(string value)
    {
      return EStringLiteral(value);
    }

    internal static LiteralValue EStringLiteral(string value)
    {
      // The character right after the first single quote is the opening delimiter. With no quote,
      // IndexOf gives -1 and value[0] is used; a quote at the very end makes the index out of
      // range.
      var quoteChar = value[value.IndexOf('\'') + 1];
      char endQuoteChar = default(char);
      // Bracket openers map to their closing partners, and any other character closes itself: for
      // "E'<abc>'" the delimiter pair is '<' and '>'.
      switch (quoteChar)
      {
        case '<':
        endQuoteChar = '>';
        break;
        case '{':
        endQuoteChar = '}';
        break;
        case '(':
        endQuoteChar = ')';
        break;
        case '[':
        endQuoteChar = ']';
        break;
        default:
        endQuoteChar = quoteChar;
        break;
      }
      var newText = value.TrimEnd();
      // The first occurrence of the closing delimiter followed by a quote must be the last two
      // characters: "E'<abc>'" has ">'" at index 6 = 8 - 2 and passes, while "E'<a>'b>'" finds it
      // early and throws.
      bool quoteNotClosed = value.IndexOf( endQuoteChar + "'") != value.Length - 2;
      var properEnd = newText.EndsWith(endQuoteChar + "'");
      if (quoteNotClosed || !properEnd)
      {
        throw new ArgumentException("The Literal is not properly ended");
      }

      // The stored text is the untrimmed input, not newText.
      return new LiteralValue(value, LiteralKind.EStringLiteral);
    }
  }
}
