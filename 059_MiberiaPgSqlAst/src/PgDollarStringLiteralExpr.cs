/*
 * Wraps a dollar-quoted string literal atom as an expression node with one child, and evaluates it
 * by removing the matching $tag$ delimiters before handing the text to the evaluation context.
 * Nodes come from the validating constructors, the Builder, Copy or Replace (both go through
 * PgEmit), or the Serializer, which writes the single child and reads it back. GetSlot and
 * SlotCount expose that child as slot 0. The error constructors leave LiteralValue null.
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

  public partial class PgDollarStringLiteralExpr : SqlExpr, IPgAst, ISqlEvaluableExpression
  {
    /// <summary>
    /// Set only by the non-error constructors, so it is null on nodes built through the error
    /// constructors.
    /// </summary>
    public readonly PgDollarStringLiteral LiteralValue;
    public const string NodeName = "DollarStringLiteralExpr";

    protected override Precedence Precedence => Precedence.Atomic;

    /// <summary>
    /// The evaluated value is the literal's text without its delimiters, so "$x$abc$x$" reaches
    /// FromLiteral as "abc".
    /// </summary>
    public IExpressionEvalResult Eval(IExpressionEvaluationContext context)
      => context.FromLiteral(UnquoteDollarString(LiteralValue.Text));

    /// <summary>
    /// Returns the text unchanged whenever it does not parse as a delimited literal, so evaluation
    /// never fails here on malformed text.
    /// </summary>
    private static string UnquoteDollarString(string text)
    {
      // Null and empty text fall into this branch and are returned as they are.
      if (string.IsNullOrEmpty(text) || text[0] != '$')
      {
        return text;
      }

      // The search starts at index 1 so the opening '$' is not found again; the tag is everything
      // up to and including the second '$'.
      var tagEndIndex = text.IndexOf('$', 1);
      if (tagEndIndex < 0)
      {
        return text;
      }

      // For "$tag$abc$tag$", tagEndIndex is 4 and start is "$tag$" (5 characters).
      var start = text.Substring(0, tagEndIndex + 1);
      // The length check stops an opening and closing tag that overlap from counting: "$a$" ends
      // with "$a$" but is only 3 characters, fewer than 6, so it is returned unchanged. "$$$$"
      // passes and yields "".
      if (!text.EndsWith(start, StringComparison.Ordinal) ||
          text.Length < start.Length * 2)
      {
        return text;
      }

      // For "$tag$abc$tag$" (length 13) this takes Substring(5, 13 - 10) = "abc".
      return text.Substring(start.Length, text.Length - start.Length * 2);
    }


    #region Node constructors

    [ExcludeFromCodeCoverage]
    internal PgDollarStringLiteralExpr (PgDollarStringLiteral literalValue) : this(MemberValidation(literalValue)? literalValue : null, 0) {}
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(PgDollarStringLiteral literalValue)
    {
      var paramname = literalValue == null?  "LiteralValue" : null;
      if (paramname != null)
        throw new ArgumentNullException(paramname, "PgDollarStringLiteralExpr must not contain null members.");
      return true;
    }
    [ExcludeFromCodeCoverage]
    protected PgDollarStringLiteralExpr(PgDollarStringLiteral literalValue, int __filler) : base(0)
    {
      // Reading the static field makes sure the class's static initializers, including InitToken
      // from PgLanguageServices, have run before the node is used.
      _ = InitToken;
      LiteralValue = literalValue;
    }

    [ExcludeFromCodeCoverage]
    internal PgDollarStringLiteralExpr (PgDollarStringLiteral literalValue, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(literalValue)? literalValue : null) {}
    [ExcludeFromCodeCoverage]
    protected PgDollarStringLiteralExpr(ref LocationInfo locationInfo, PgDollarStringLiteral literalValue) : base (ref locationInfo, false)
    {
      _ = InitToken;
      LiteralValue = literalValue;
    }

    [ExcludeFromCodeCoverage]
    protected PgDollarStringLiteralExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
    [ExcludeFromCodeCoverage]
    protected internal PgDollarStringLiteralExpr(
        Sequence<PlainAtom> text
        ) : base(text)
    {
      _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected internal PgDollarStringLiteralExpr(
        ref LocationInfo locationInfo
        ) : base(ref locationInfo, true)
    {
      _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected PgDollarStringLiteralExpr(PlainAtom node)
      : base(node)
    {
      _ = InitToken;
    }
    #endregion

    #region Node implementation

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return PgConstants.DollarStringLiteralExpr;
      }
    }
    

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch(index)
      {
        case 0: return slot.Fill(LiteralValue);
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }
    #endregion

    #region Constructing and Updating
    [ExcludeFromCodeCoverage]
    public static Factory<PgDollarStringLiteralExpr, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    [ExcludeFromCodeCoverage]
    public PgDollarStringLiteralExpr Copy(
        PgDollarStringLiteral literalValue = default(PgDollarStringLiteral), ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var node = PgEmit.Instance.CreateDollarStringLiteralExpr(literalValue == null ? this.LiteralValue : literalValue);
      // Records the link from this node to the copy, using trackerTokenSource.
      this. TrackCopy(node, trackerTokenSource);
      return node;
    }


    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PgDollarStringLiteralExpr, Builder>
    {
      protected override PgDollarStringLiteralExpr CreateErrorNode(ref LocationInfo location)
      { return new PgDollarStringLiteralExpr(ref location); }
      protected override PgDollarStringLiteralExpr CreateErrorNode(Sequence<PlainAtom> text)
      { return new PgDollarStringLiteralExpr(text); }
      public override Builder CreateBuilder(PgDollarStringLiteralExpr node) { return new Builder(node);}
    }
    #endregion


    #region Implementation of abstract methods

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return PgEmit.Instance.CreateDollarStringLiteralExpr(ctx.Apply(LiteralValue));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => PgLanguageServices.Instance;
    #endregion

    #region Serializer
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PgDollarStringLiteralExpr>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }
      protected override void WriteChildren(PgDollarStringLiteralExpr node, SerializerContext ctx)
      {
        ctx.Write(node.LiteralValue);
      }
      protected override PgDollarStringLiteralExpr CreateObject(SerializerContext ctx)
      {
        // Reads the one child written by WriteChildren, in the same order, and uses the
        // non-validating constructor.
        return new PgDollarStringLiteralExpr((PgDollarStringLiteral)ctx.Read(), 0);
      }
    }
    private const long uniqueKey = 639276723732231268L;
    static readonly Nil InitToken = PgLanguageServices.InitToken;
    #endregion

    #region Builder
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PgDollarStringLiteralExpr>
    {
      PgDollarStringLiteral literalValue;
      /// <summary>
      /// Starting from an origin preloads its literal, so the built node matches the origin until
      /// LiteralValue is set.
      /// </summary>
      public Builder(PgDollarStringLiteralExpr origin = null) : base(origin)
      {
        if (origin != null)
        {
          literalValue = origin.LiteralValue;
        }
      }

      public override int TypeId
      {
        get { return PgConstants.DollarStringLiteralExpr; }
      }

      public PgDollarStringLiteral LiteralValue
      {
        get { return literalValue; }
        // Null is rejected only when there is no origin. With an origin, null makes BuildImpl's
        // Copy fall back to the origin's literal.
        set
        {
          if (Origin == null && value == null)
          {
            throw new ArgumentNullException("value", "LiteralValue value can't be null.");
          }
          literalValue = value;
          SetModified();
        }
      }

      /// <summary>
      /// With an origin the result is a tracked Copy. Without one, PgEmit's null check surfaces as
      /// a missing-member exception when LiteralValue was never set.
      /// </summary>
      protected override PgDollarStringLiteralExpr BuildImpl()
      {
        if (Origin != null)
        {
          return Origin.Copy(literalValue: literalValue, trackerTokenSource: CopyTrackerToken);
        }
        try
        {
          return PgEmit.Instance.DollarStringLiteralExpr (literalValue: literalValue);
        }
        catch (ArgumentNullException ex)
        {
          throw GetMissingMemberException(ex);
        }
      }
    }
    static NodeFactory factory;
    #endregion
  }
}
