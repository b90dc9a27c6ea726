/*
 * Represents a decorator node made of a required at-sign operator and a required named expression.
 * The validating constructors reject either member when it is null. Slots expose the operator
 * first and then the expression, and the serializer keeps the same order. Copy and the Builder can
 * change only the named expression; the operator is taken from the existing node, and a Builder
 * with no origin passes only the expression and comments to PyEmit.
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
  /// PyDecorator is part of the formal specification of the AST in this language.
  /// </summary>
  public class PyDecorator : PyCompound
  {
    /// <summary>
    /// Required; set by every constructor that takes members and left null on error nodes.
    /// </summary>
    public readonly PyOperator At;
    /// <summary>
    /// Required; set by every constructor that takes members and left null on error nodes.
    /// </summary>
    public readonly PyNamedExpr NamedExpr;

    public const string NodeName = "Decorator";
    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    internal PyDecorator(PyOperator at, PyNamedExpr namedExpr)
      : this(MemberValidation(at, namedExpr) ? at : null, namedExpr, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyOperator at, PyNamedExpr namedExpr)
    {
      // At is checked first, so when both members are null the exception names "At".
      string m = at == null ? "At" : namedExpr == null ? "NamedExpr" : null;
      if (m != null) throw new ArgumentNullException(m, "PyDecorator must not contain null members.");
      return true;
    }

    /// <summary>
    /// The int parameter only separates this signature from the internal one. The serializer uses
    /// it to skip MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyDecorator(
        PyOperator at
      , PyNamedExpr namedExpr
      , int __filler)
      : base(0)
    {
      this.At = at;
      this.NamedExpr = namedExpr;
    }


    [ExcludeFromCodeCoverage]
    internal PyDecorator(PyOperator at, PyNamedExpr namedExpr, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(at, namedExpr) ? at : null, namedExpr)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyDecorator(ref LocationInfo locationInfo
      , PyOperator at
      , PyNamedExpr namedExpr)
      : base(ref locationInfo, isError: false)
    {
      this.At = at;
      this.NamedExpr = namedExpr;
    }

    [ExcludeFromCodeCoverage]
    protected PyDecorator(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PyDecorator(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PyDecorator(ref LocationInfo locationInfo)
      : base(ref locationInfo, isError:true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyDecorator(PlainAtom node)
      : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return PyConstants.Decorator; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot 0 is the operator and slot 1 the named expression; any other index throws, which
        // matches SlotCount of 2.
        if (index == 0) return slot.Fill(At);
        if (index == 1) return slot.Fill(NamedExpr);
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 2; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<PyDecorator, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// The operator is always copied from this node. A null namedExpr, the default, keeps the
    /// current expression, so Copy() with no arguments rebuilds an equivalent node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyDecorator Copy(PyNamedExpr namedExpr = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var builder = PyEmit.Instance.CreateDecorator(At, namedExpr ?? NamedExpr);
      TrackCopy(builder, trackerTokenSource);
      return builder;
    }

    /// <summary>
    /// Unlike Copy, Replace also runs the operator through the context, so a replacement can swap
    /// it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) 
      => PyEmit.Instance.CreateDecorator(ctx.Apply(At), ctx.Apply(NamedExpr));

    const long uniqueKey = 637781216319658047;

    /// <summary>
    /// WriteChildren emits the operator and then the expression, and CreateObject reads them back
    /// in that order through casts. A stream entry of another type makes a cast throw
    /// InvalidCastException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyDecorator>
    {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(PyDecorator node, SerializerContext ctx)
      {
        ctx.Write(node.At);
        ctx.Write(node.NamedExpr);
      }

      protected override PyDecorator CreateObject(SerializerContext ctx)
      {
        var node = new PyDecorator((PyOperator)ctx.Read(),
         (PyNamedExpr)ctx.Read(), 0);
        return node;
      }
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<PyDecorator, Builder>
    {
      protected override PyDecorator CreateErrorNode(ref LocationInfo location) => new PyDecorator(ref location);

      protected override PyDecorator CreateErrorNode(Sequence<PlainAtom> text) => new PyDecorator(text);

      public override Builder CreateBuilder(PyDecorator node) => new Builder(node);
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PyDecorator>
    {
      /// <summary>
      /// Holds only the named expression; this builder has no member for the operator.
      /// </summary>
      Member<PyNamedExpr> namedExpr;

      public Builder(PyDecorator origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          // The builder starts from the origin's expression; the origin's operator is reached
          // later through Origin.Copy.
          namedExpr.Value = origin.NamedExpr;
        }
      }

      public override int TypeId
      {
        get { return PyConstants.Decorator; }
      }

      public PyNamedExpr NamedExpr
      {
        get { return this.namedExpr.Value; }
        // Null is rejected right here with ArgumentNullException instead of surfacing at build
        // time.
        set { namedExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "NamedExpr value can't be null."), this); }
      }

      public TBuilder GetNamedExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : PyNamedExpr
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
        => ((IBaseBuilder)this).GetBuilder<PyNamedExpr, TNode, TBuilder>(factory, ref namedExpr);
      
      public void SetNamedExprBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : PyNamedExpr
        => namedExpr.SetBuilder(builder, this);

      /// <summary>
      /// The static lambda returns a reference to the field, so the proxy works on the builder's
      /// own member rather than on a copy.
      /// </summary>
      public MemberProxy<PyNamedExpr> GetNamedExprSlot()
        => CreateMemberProxy(this, static b => ref b.namedExpr);

      /// <summary>
      /// With an origin, the result is Origin.Copy with the member's current value, so the operator
      /// comes from the origin. Without an origin, only the expression and the collected comments
      /// go to PyEmit. An ArgumentNullException there becomes the builder's missing-member
      /// exception.
      /// </summary>
      protected override PyDecorator BuildImpl()
      {
        if (Origin != null)
          return Origin.Copy(
           namedExpr: namedExpr.GetValue(),
                             trackerTokenSource: CopyTrackerToken);
        try
        {
          return PyEmit.Instance.Decorator(
            namedExpr: namedExpr.GetValue(), comments: Comments);
        }
        catch (ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}
