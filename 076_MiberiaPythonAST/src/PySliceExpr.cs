/*
 * Models a slice made of a single expression, which must not be null. The internal constructors
 * check it through MemberValidation, GetSlot exposes it as the only slot, and the serializer
 * writes and reads just that expression. Copy, Replace and the builder create new nodes through
 * PyEmit, and NodeFactory supplies error nodes from a location or from raw text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
  public class PySliceExpr : PySlice
  {
    #region Members
    public readonly PyExpr Expr;

    /// <summary>
    /// MemberValidation sits in the this(...) arguments, so a null expr throws
    /// ArgumentNullException naming Expr before any field is set. The null branch is never reached.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PySliceExpr(PyExpr expr) : this (MemberValidation(expr) ? expr : null, 0)
    {
    }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyExpr expr)
    {
      string argumentNullExceptionMessageArgumentName = expr == null ? "Expr" : null;
      if (argumentNullExceptionMessageArgumentName != null)
      {
        throw new System.ArgumentNullException(argumentNullExceptionMessageArgumentName, "PySliceExpr must not contain null members.");
      }
      return true;
    }
    /// <summary>
    /// Stores expr without a check. The int parameter only separates this overload, and the
    /// serializer calls it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PySliceExpr(PyExpr expr, int __filler) : base(0)
    {
      this.Expr = expr;
    }
    [ExcludeFromCodeCoverage]
    internal PySliceExpr(PyExpr expr, ref LocationInfo locationInfo) : this (ref locationInfo, MemberValidation(expr) ? expr : null)
    {
    }
    [ExcludeFromCodeCoverage]
    protected PySliceExpr(ref LocationInfo locationInfo, PyExpr expr) : base(ref locationInfo, false)
    {
      this.Expr = expr;
    }
    [ExcludeFromCodeCoverage]
    protected PySliceExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }
    [ExcludeFromCodeCoverage]
    protected internal PySliceExpr(Sequence<PlainAtom> text) : base(text)
    {
    }
    /// <summary>
    /// A location alone produces an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PySliceExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }
    [ExcludeFromCodeCoverage]
    protected PySliceExpr(PlainAtom node) : base(node)
    {
    }
#endregion

    #region Identity
    public const string NodeName = "SliceExpr";
    private static NodeFactory factory;
    private const long uniqueKey = 637783749327159247L;
    
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return PyConstants.SliceExpr; }
    }
#endregion


#region Tree properties
    /// <summary>
    /// Index 0 is the expression. Any other index throws ArgumentException, matching a SlotCount of
    /// 1.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Int32 GetSlot(Int32 index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
        {
          
            return slot.Fill(Expr);
          
        }
        default : throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 1; }
    }
#endregion
    [ExcludeFromCodeCoverage]
    public static Factory<PySliceExpr, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }
    /// <summary>
    /// A null expr keeps the current Expr, so a copy can never clear it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PySliceExpr Copy(PyExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var newObj = PyEmit.Instance.CreateSliceExpr((expr ?? this.Expr));
      TrackCopy(newObj, trackerTokenSource);
      return newObj;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateSliceExpr(ctx.Apply(Expr));

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PySliceExpr, Builder>
    {
      protected override PySliceExpr CreateErrorNode(ref LocationInfo location)
      {
        return new PySliceExpr(ref location);
      }

      protected override PySliceExpr CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new PySliceExpr(text);
      }
      public override Builder CreateBuilder(PySliceExpr node)
      {
        return new Builder(node);
      }
    }
    #region Serialization
    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<PySliceExpr>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      /// <summary>
      /// The single child is written here and read back by CreateObject in the same position.
      /// </summary>
      protected override void WriteChildren(PySliceExpr node, SerializerContext ctx)
      {
        ctx.Write(node.Expr);
      }

      protected override PySliceExpr CreateObject(SerializerContext ctx)
      {
        // The generic read result is cast to PyExpr and passed to the unchecked constructor.
        var expr = (PyExpr) ctx.Read();
{
          var newObj = new PySliceExpr(expr, 0);
          return newObj;
        }
      }
    }
#endregion
    #region Builder
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PySliceExpr>
    {
      private BaseBuilder.Member<PyExpr> expr;

      #region Constructor
      public Builder(PySliceExpr origin = null) : base(origin)
      {
        if (origin != null)
        {
          // Origin's Expr is copied without a HasValue check, since this member is not an Option.
          this.expr.Value = origin.Expr;
        }
      }
      #endregion

      #region IAstBuilder
      public override int TypeId
      {
        get => PyConstants.SliceExpr;
      }
      #endregion
      #region Accessors
      public PyExpr Expr
      {
        get { return this.expr.Value; }
        // Null is rejected before SetValue, unlike the optional members in PySliceColon's builder.
        set { this.expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this); }
      }

      public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: PyExpr where TBuilder : global::Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> =>
        ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyExpr, TNode, TBuilder>(factory, ref this.expr);

      public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr =>
        this.expr.SetBuilder(builder, this);
      /// <summary>
      /// The ref-returning lambda lets the proxy reach the expr field inside this builder.
      /// </summary>
      public MemberProxy<PyExpr> GetExprSlot() => CreateMemberProxy<Builder, PyExpr>(this, (Builder builder) => ref builder.expr);
      #endregion

      #region Buildability

      /// <summary>
      /// Both branches read the member through expr.GetValue(). With an origin, the result goes
      /// through Origin.Copy with the builder's tracker token. Otherwise it goes through PyEmit,
      /// where an ArgumentNullException is rethrown as the builder's missing-member exception.
      /// </summary>
      protected override PySliceExpr BuildImpl()
      {
        if (Origin != null)
        {var newObj = this.Origin.Copy(expr.GetValue(),
          this.CopyTrackerToken);         return newObj;}
        else
        {
          try
          {return PyEmit.Instance.SliceExpr(expr.GetValue());
          }
          catch (ArgumentNullException ex)
          {
            throw this.GetMissingMemberException(ex);
          }
        }
      }
      
      #endregion
    }
#endregion
  }
}
