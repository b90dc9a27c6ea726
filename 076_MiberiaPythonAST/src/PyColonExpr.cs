/*
 * Represents an AST node made of a required colon punctuator followed by an optional expression.
 * Constructors reject a null colon, while the expression is carried as an Option and is never
 * checked. Slots expose the colon and then the expression, and the serializer writes and reads
 * them in that same order. Copy keeps the colon and can swap only the expression. Builder tracks
 * only the expression, taking the colon from its origin when it copies.
 */
namespace Miberia.Python.AST
{
  using System;
  using System.ComponentModel.Composition;
  using System.Diagnostics.CodeAnalysis;

  using Zenletia.Common.Visitor;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;

  /// <summary>
  /// PyColonExpr is part of the formal specification of the AST in this language.
  /// </summary>
  public class PyColonExpr : PyCompound
  {
    /// <summary>
    /// Required: both validating constructors throw ArgumentNullException naming "Colon" when it is
    /// null.
    /// </summary>
    public readonly PyPunctuator Colon;
    /// <summary>
    /// Optional: absence is expressed through the Option, and no constructor checks it.
    /// </summary>
    public readonly Option<PyExpr> Expr;

    public const string NodeName = "ColonExpr";
    private static NodeFactory factory;

    /// <summary>
    /// Only the colon is checked. The ternary always yields colon, because MemberValidation throws
    /// instead of returning false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyColonExpr(PyPunctuator colon, Option<PyExpr> expr)
      : this(MemberValidation(colon) ? colon : null, expr, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyPunctuator colon)
    {
      string m = colon == null ? "Colon" : null;
      if (m != null) throw new ArgumentNullException(m, "PyColonExpr must not contain null members.");
      return true;
    }

    /// <summary>
    /// The int parameter only separates this signature from the internal one. The serializer uses
    /// it so that no check runs on read data.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyColonExpr(
        PyPunctuator colon
      , Option<PyExpr> expr
      , int __filler)
      : base(0)
    {
      this.Colon = colon;
      this.Expr = expr;
    }


    [ExcludeFromCodeCoverage]
    internal PyColonExpr(PyPunctuator colon, Option<PyExpr> expr, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(colon) ? colon : null, expr)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyColonExpr(ref LocationInfo locationInfo
      , PyPunctuator colon
      , Option<PyExpr> expr)
      : base(ref locationInfo, isError: false)
    {
      this.Colon = colon;
      this.Expr = expr;
    }

    [ExcludeFromCodeCoverage]
    protected PyColonExpr(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PyColonExpr(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PyColonExpr(ref LocationInfo locationInfo)
      : base(ref locationInfo, isError:true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyColonExpr(PlainAtom node)
      : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return PyConstants.ColonExpr; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot 0 is the colon and slot 1 the optional expression; any other index throws, which
        // matches SlotCount of 2.
        if (index == 0) return slot.Fill(Colon);
        if (index == 1) return Expr.Fill(ref slot);// :: ArgumentType.Option
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 2; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<PyColonExpr, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Copy cannot change the colon, which is always taken from this node. A null expr keeps the
    /// current Option, while any non-null Option is passed on as given, even one without a value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyColonExpr Copy(Option<PyExpr>? expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var builder = PyEmit.Instance.CreateColonExpr(Colon, expr ?? Expr);
      TrackCopy(builder, trackerTokenSource);
      return builder;
    }

    /// <summary>
    /// Unlike Copy, Replace also runs the colon through the context, so a replacement can swap it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) 
      => PyEmit.Instance.CreateColonExpr(ctx.Apply(Colon), ctx.Apply(Expr));

    const long uniqueKey = 637771749485755201;

    /// <summary>
    /// WriteChildren emits the colon and then the expression, and CreateObject reads them back in
    /// that order. Changing either side alone breaks round-tripping, and a stream entry of another
    /// type makes the PyPunctuator cast throw.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyColonExpr>
    {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(PyColonExpr node, SerializerContext ctx)
      {
        ctx.Write(node.Colon);
        node.Expr.Serialize(ctx);
      }

      protected override PyColonExpr CreateObject(SerializerContext ctx)
      {
        var node = new PyColonExpr((PyPunctuator)ctx.Read(),
         Option<PyExpr>.Read(ctx), 0);
        return node;
      }
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<PyColonExpr, Builder>
    {
      protected override PyColonExpr CreateErrorNode(ref LocationInfo location) => new PyColonExpr(ref location);

      protected override PyColonExpr CreateErrorNode(Sequence<PlainAtom> text) => new PyColonExpr(text);

      public override Builder CreateBuilder(PyColonExpr node) => new Builder(node);
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PyColonExpr>
    {
      /// <summary>
      /// Holds only the expression; this builder has no colon member.
      /// </summary>
      Member<PyExpr> expr;

      public Builder(PyColonExpr origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          // An origin without an expression leaves the member unset.
          if (origin.Expr.HasValue)
			expr.Value = origin.Expr.Value;

        }
      }

      public override int TypeId
      {
        get { return PyConstants.ColonExpr; }
      }

      public PyExpr Expr
      {
        get { return this.expr.Value; }
        set { expr.SetValue(value, this); }
      }

      public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : PyExpr
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
        => ((IBaseBuilder)this).GetBuilder<PyExpr, TNode, TBuilder>(factory, ref expr);
      
      public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : PyExpr
        => expr.SetBuilder(builder, this);

      /// <summary>
      /// The static lambda returns a reference to the field, so the proxy works on the builder's
      /// own member rather than on a copy.
      /// </summary>
      public MemberProxy<PyExpr> GetExprSlot()
        => CreateMemberProxy(this, static b => ref b.expr);

      /// <summary>
      /// With an origin, the expression is taken from the member's builder if one is set, otherwise
      /// from its value; it is wrapped with Option.New, and the colon comes from the origin through
      /// Copy. Without an origin, only the expression and the collected comments go to PyEmit. An
      /// ArgumentNullException there becomes the builder's missing-member exception.
      /// </summary>
      protected override PyColonExpr BuildImpl()
      {
        if (Origin != null)
          return Origin.Copy(
           expr: Option.New((expr.Builder?.Build() ?? expr.Value)),
                             trackerTokenSource: CopyTrackerToken);
        try
        {
          return PyEmit.Instance.ColonExpr(
            expr: (expr.Builder?.Build() ?? expr.Value),// :: ArgumentType.Option
 comments: Comments);
        }
        catch (ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}
