/*
 * Wraps a single PyExpr as a PyNamedExpr variant, so an expression can fill a slot typed
 * PyNamedExpr, such as PyGenExp's NamedExpr. The internal constructors reject a null Expr; the
 * filler constructor used by deserialization does not. The nested Builder holds the expression as
 * a value or a child builder, and BuildImpl either copies the origin node or asks PyEmit for a new
 * one. The Serializer and Replace both rebuild the node from its one child.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
  public class PyNamedExprExpr : PyNamedExpr
  {
    public readonly PyExpr Expr;
    public const string NodeName = "NamedExprExpr";
    [ExcludeFromCodeCoverage]
    internal PyNamedExprExpr(PyExpr expr)
    : this(MemberValidation(expr) ? expr : null, 0) { }

    /// <summary>
    /// Throws with parameter name "Expr" on null and otherwise returns true, so the chaining
    /// conditional always forwards expr unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyExpr expr)
    {
      string memberString = expr == null ? "Expr" : null;
      if (memberString != null) throw new ArgumentNullException(memberString, "PyNamedExprExpr must not contain null members.");
      return true;
    }

    /// <summary>
    /// Skips validation; the int argument only separates this overload from the validating one, and
    /// Serializer.CreateObject uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyNamedExprExpr(PyExpr expr,  int __filler)
    : base(0)
    {
      this.Expr = expr;
    }

    /// <summary>
    /// Validates, then records the location and marks the node as not being an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyNamedExprExpr(PyExpr expr, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(expr) ? expr : null) { }

    [ExcludeFromCodeCoverage]
    protected PyNamedExprExpr(ref LocationInfo locationInfo, PyExpr expr)
    : base(ref locationInfo, false)
    {
      this.Expr = expr;
    }

    [ExcludeFromCodeCoverage]
    protected PyNamedExprExpr(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError) {}

    [ExcludeFromCodeCoverage]
    protected internal PyNamedExprExpr(Sequence<PlainAtom> text)
    : base(text) {}

    /// <summary>
    /// Error node at a location: Expr is never assigned and stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PyNamedExprExpr(ref LocationInfo locationInfo)
    : base(ref locationInfo, true) {}

    [ExcludeFromCodeCoverage]
    protected PyNamedExprExpr(PlainAtom node)
    : base(node) {}

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return PyConstants.NamedExprExpr; }
    }

    /// <summary>
    /// Only slot 0 exists, matching SlotCount of 1; any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0) return slot.Fill(Expr);
      else
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 1; }
    }

    private static NodeFactory factory;

    /// <summary>
    /// Created on first access and reused afterward; it can be passed to
    /// PyGenExp.Builder.GetNamedExprBuilder to get a builder for this variant.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<PyNamedExprExpr, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<PyNamedExprExpr, Builder>
    {
      protected override PyNamedExprExpr CreateErrorNode(ref LocationInfo location)
      {
        return new PyNamedExprExpr(ref location);
      }

      protected override PyNamedExprExpr CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new PyNamedExprExpr(text);
      }

      public override Builder CreateBuilder(PyNamedExprExpr node)
      {
        return new Builder(node);
      }
    }

    /// <summary>
    /// A null expr falls back to the current Expr, so Copy cannot clear it; the new node is
    /// registered through TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyNamedExprExpr Copy(
    PyExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var newNode = PyEmit.Instance.CreateNamedExprExpr(
      expr ?? Expr);
      TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }

    private const long uniqueKey = 637780996246572283;

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<PyNamedExprExpr>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      protected override void WriteChildren(PyNamedExprExpr node, SerializerContext ctx)
      {
        ctx.Write(node.Expr);
      }

      /// <summary>
      /// The cast throws InvalidCastException if the stored child is not a PyExpr; the filler
      /// constructor skips the null check.
      /// </summary>
      protected override PyNamedExprExpr CreateObject(SerializerContext ctx)
      {
        var newNode = new PyNamedExprExpr((PyExpr)ctx.Read(), 0);
        return newNode;
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<PyNamedExprExpr>
    {
      private Member<PyExpr> expr;
      
      public Builder(PyNamedExprExpr origin = null)
      : base(origin)
      {
        if (origin != null)
        {
          this.expr.Value = origin.Expr;
        }
      }

      public override int TypeId
      {
        get { return PyConstants.NamedExprExpr; }
      }

      /// <summary>
      /// Null is rejected before SetValue, so once set, Expr cannot be cleared through this
      /// property.
      /// </summary>
      public PyExpr Expr
      {
        get { return expr.Value; }
        set { expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this); }
      }

      public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode: PyExpr
        where TBuilder: BaseBuilder, IAstBuilder<TNode>
        => GetBuilder(factory, ref this.expr);

      public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode: PyExpr
        => this.expr.SetBuilder(builder, this);

      public MemberProxy<PyExpr> GetExprSlot()
        => CreateMemberProxy(this, static builder => ref builder.expr);
      /// <summary>
      /// With an origin, a null value falls back inside Copy to the origin's Expr. Without one,
      /// only the expression goes to PyEmit, and an ArgumentNullException is rethrown as the
      /// builder's missing-member exception.
      /// </summary>
      protected override PyNamedExprExpr BuildImpl()
      {
        if (Origin != null) return Origin.Copy(
        expr.GetValue(), 
         this.CopyTrackerToken);
        try { return PyEmit.Instance.NamedExprExpr(
        expr.GetValue()
        );
        }
        catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
      }
    }

    /// <summary>
    /// Runs the replacer context over the single child and builds a fresh node from it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace (ReplacerContext ctx)
      => PyEmit.Instance.CreateNamedExprExpr(ctx.Apply<PyExpr>(Expr));
  }
}
