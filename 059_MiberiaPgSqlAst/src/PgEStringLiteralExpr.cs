/*
 * Wraps an E-string literal atom as an expression node with one child at slot 0. Construction goes
 * through null-checking constructors, PgEmit via Copy and Replace, a Builder that either copies an
 * origin node or emits a fresh one, or the Serializer. Error constructors build location-only or
 * raw-text nodes without a literal. The node has no evaluation step of its own.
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

  public partial class PgEStringLiteralExpr : SqlExpr, IPgAst
  {
    /// <summary>
    /// Null only on nodes made by the error constructors; every other constructor path stores a
    /// non-null literal.
    /// </summary>
    public readonly PgEStringLiteral LiteralValue;
    public const string NodeName = "EStringLiteralExpr";

    protected override Precedence Precedence => Precedence.Atomic;

    #region Node constructors

    [ExcludeFromCodeCoverage]
    internal PgEStringLiteralExpr (PgEStringLiteral literalValue) : this(MemberValidation(literalValue)? literalValue : null, 0) {}
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(PgEStringLiteral literalValue)
    {
      var paramname = literalValue == null?  "LiteralValue" : null;
      if (paramname != null)
        throw new ArgumentNullException(paramname, "PgEStringLiteralExpr must not contain null members.");
      return true;
    }
    [ExcludeFromCodeCoverage]
    protected PgEStringLiteralExpr(PgEStringLiteral literalValue, int __filler) : base(0)
    {
      // Touching the static field forces this type's static initializers to run first.
      _ = InitToken;
      LiteralValue = literalValue;
    }

    [ExcludeFromCodeCoverage]
    internal PgEStringLiteralExpr (PgEStringLiteral literalValue, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(literalValue)? literalValue : null) {}
    [ExcludeFromCodeCoverage]
    protected PgEStringLiteralExpr(ref LocationInfo locationInfo, PgEStringLiteral literalValue) : base (ref locationInfo, false)
    {
      _ = InitToken;
      LiteralValue = literalValue;
    }

    [ExcludeFromCodeCoverage]
    protected PgEStringLiteralExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
    [ExcludeFromCodeCoverage]
    protected internal PgEStringLiteralExpr(
        Sequence<PlainAtom> text
        ) : base(text)
    {
      _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected internal PgEStringLiteralExpr(
        ref LocationInfo locationInfo
        ) : base(ref locationInfo, true)
    {
      _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected PgEStringLiteralExpr(PlainAtom node)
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
        return PgConstants.EStringLiteralExpr;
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
    public static Factory<PgEStringLiteralExpr, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    [ExcludeFromCodeCoverage]
    public PgEStringLiteralExpr Copy(
        PgEStringLiteral literalValue = default(PgEStringLiteral), ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var node = PgEmit.Instance.CreateEStringLiteralExpr(literalValue == null ? this.LiteralValue : literalValue);
      // Ties the new node to this one for copy tracking with the given token source.
      this. TrackCopy(node, trackerTokenSource);
      return node;
    }


    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PgEStringLiteralExpr, Builder>
    {
      protected override PgEStringLiteralExpr CreateErrorNode(ref LocationInfo location)
      { return new PgEStringLiteralExpr(ref location); }
      protected override PgEStringLiteralExpr CreateErrorNode(Sequence<PlainAtom> text)
      { return new PgEStringLiteralExpr(text); }
      public override Builder CreateBuilder(PgEStringLiteralExpr node) { return new Builder(node);}
    }
    #endregion


    #region Implementation of abstract methods

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return PgEmit.Instance.CreateEStringLiteralExpr(ctx.Apply(LiteralValue));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => PgLanguageServices.Instance;
    #endregion

    #region Serializer
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PgEStringLiteralExpr>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }
      /// <summary>
      /// Writes exactly one child; CreateObject below must read it back in the same order.
      /// </summary>
      protected override void WriteChildren(PgEStringLiteralExpr node, SerializerContext ctx)
      {
        ctx.Write(node.LiteralValue);
      }
      protected override PgEStringLiteralExpr CreateObject(SerializerContext ctx)
      {
        // Casts the read child to PgEStringLiteral and builds the node without the null check.
        return new PgEStringLiteralExpr((PgEStringLiteral)ctx.Read(), 0);
      }
    }
    private const long uniqueKey = 639276723732232767L;
    static readonly Nil InitToken = PgLanguageServices.InitToken;
    #endregion

    #region Builder
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PgEStringLiteralExpr>
    {
      PgEStringLiteral literalValue;
      /// <summary>
      /// Copies the origin's literal so an unchanged builder reproduces the origin.
      /// </summary>
      public Builder(PgEStringLiteralExpr origin = null) : base(origin)
      {
        if (origin != null)
        {
          literalValue = origin.LiteralValue;
        }
      }

      public override int TypeId
      {
        get { return PgConstants.EStringLiteralExpr; }
      }

      public PgEStringLiteral LiteralValue
      {
        get { return literalValue; }
        set
        {
          // Without an origin a null literal could never build, so it is refused here. With an
          // origin, null means keep the origin's literal.
          if (Origin == null && value == null)
          {
            throw new ArgumentNullException("value", "LiteralValue value can't be null.");
          }
          literalValue = value;
          SetModified();
        }
      }

      /// <summary>
      /// Builders with an origin go through Copy so the result is tracked with CopyTrackerToken.
      /// Others emit a new node, and a missing literal comes out as a missing-member exception
      /// rather than a bare ArgumentNullException.
      /// </summary>
      protected override PgEStringLiteralExpr BuildImpl()
      {
        if (Origin != null)
        {
          return Origin.Copy(literalValue: literalValue, trackerTokenSource: CopyTrackerToken);
        }
        try
        {
          return PgEmit.Instance.EStringLiteralExpr (literalValue: literalValue);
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
