/*
 * Models a colon-form slice made of an optional first expression, a required colon punctuator, an
 * optional second expression and an optional further colon expression. The internal constructors
 * reject a null colon before storing any field. GetSlot exposes the four members in a fixed order
 * from 0 to 3, and the serializer writes and reads them in that same order. Copy, Replace and the
 * builder all create new nodes through PyEmit. The builder either copies an origin node or emits a
 * fresh one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
  public class PySliceColon : PySlice
  {
    #region Members
    public readonly Option<PyExpr> Expr1;

    public readonly PyPunctuator Colon;

    public readonly Option<PyExpr> Expr2;

    public readonly Option<PyColonExpr> ColonExpr;

    /// <summary>
    /// Returns true only so it can sit in a constructor-chaining conditional. A null colon throws
    /// ArgumentNullException naming Colon before any field is stored. The Option members are not
    /// checked here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyPunctuator colon)
    {
      string argumentNullExceptionMessageArgumentName = colon == null ? "Colon" : null;
      if (argumentNullExceptionMessageArgumentName != null)
      {
        throw new System.ArgumentNullException(argumentNullExceptionMessageArgumentName, "PySliceColon must not contain null members.");
      }
      return true;
    }
    /// <summary>
    /// Validation runs inside the this(...) argument list because no statement can precede a
    /// chained constructor call. The default branch is never taken, since MemberValidation either
    /// throws or returns true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PySliceColon(Option<PyExpr> expr1, PyPunctuator colon, Option<PyExpr> expr2, Option<PyColonExpr> colonExpr) : this(MemberValidation(colon) ? expr1 : default, colon, expr2, colonExpr, 0) { }

    [ExcludeFromCodeCoverage]
    internal PySliceColon(Option<PyExpr> expr1, PyPunctuator colon, Option<PyExpr> expr2, Option<PyColonExpr> colonExpr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(colon) ? expr1 : default, colon, expr2, colonExpr) { }

    /// <summary>
    /// The int parameter only distinguishes this overload from the validating ones. It stores the
    /// members without the null check, and the serializer calls it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PySliceColon(Option<PyExpr> expr1, PyPunctuator colon, Option<PyExpr> expr2, Option<PyColonExpr> colonExpr, int __filler) : base(0)
    {
      this.Expr1 = expr1;
      this.Colon = colon;
      this.Expr2 = expr2;
      this.ColonExpr = colonExpr;
    }
    [ExcludeFromCodeCoverage]
    protected PySliceColon(ref LocationInfo locationInfo, Option<PyExpr> expr1, PyPunctuator colon, Option<PyExpr> expr2, Option<PyColonExpr> colonExpr) : base(ref locationInfo, false)
    {
      this.Expr1 = expr1;
      this.Colon = colon;
      this.Expr2 = expr2;
      this.ColonExpr = colonExpr;
    }
    [ExcludeFromCodeCoverage]
    protected PySliceColon(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }
    [ExcludeFromCodeCoverage]
    protected internal PySliceColon(Sequence<PlainAtom> text) : base(text)
    {
    }
    /// <summary>
    /// The location-only form marks the node as an error. NodeFactory uses it and the raw-text form
    /// to build error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PySliceColon(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }
    [ExcludeFromCodeCoverage]
    protected PySliceColon(PlainAtom node) : base(node)
    {
    }
#endregion

    #region Identity
    public const string NodeName = "SliceColon";
    private static NodeFactory factory;
    private const long uniqueKey = 637783750233034749L;
    
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return PyConstants.SliceColon; }
    }
#endregion


#region Tree properties
    /// <summary>
    /// Slots follow the field order Expr1, Colon, Expr2, ColonExpr. The optional members fill
    /// through Option.Fill and the colon through slot.Fill. Any index outside 0 to 3 throws
    /// ArgumentException, which matches a SlotCount of 4.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Int32 GetSlot(Int32 index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
        {
          return Expr1.Fill(ref slot);
        }
        case 1:
        {
          
            return slot.Fill(Colon);
          
        }
        case 2:
        {
          return Expr2.Fill(ref slot);
        }
        case 3:
        {
          return ColonExpr.Fill(ref slot);
        }
        default : throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 4; }
    }
#endregion
    [ExcludeFromCodeCoverage]
    public static Factory<PySliceColon, Builder> Factory
    {
      // The factory is created lazily on first access and then cached in the static field.
      get { return factory ?? (factory = new NodeFactory()); }
    }
    /// <summary>
    /// A null argument keeps the current member, while a supplied Option replaces it, even one
    /// without a value. The colon is always carried over. For example, Copy(expr2:
    /// Option.New&lt;PyExpr&gt;(e)) keeps Expr1 and ColonExpr and swaps only Expr2, and the result
    /// is then passed to TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PySliceColon Copy(Option<PyExpr>? expr1 = null, Option<PyExpr>? expr2 = null, Option<PyColonExpr>? colonExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var newObj = PyEmit.Instance.CreateSliceColon((expr1 != null ? expr1.Value : this.Expr1), this.Colon, (expr2 != null ? expr2.Value : this.Expr2), (colonExpr != null ? colonExpr.Value : this.ColonExpr));
      TrackCopy(newObj, trackerTokenSource);
      return newObj;
    }

    /// <summary>
    /// Rebuilds the node with ctx.Apply run over each of the four members, in slot order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateSliceColon(ctx.Apply(Expr1), ctx.Apply(Colon), ctx.Apply(Expr2), ctx.Apply(ColonExpr));

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PySliceColon, Builder>
    {
      protected override PySliceColon CreateErrorNode(ref LocationInfo location)
      {
        return new PySliceColon(ref location);
      }

      protected override PySliceColon CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new PySliceColon(text);
      }
      public override Builder CreateBuilder(PySliceColon node)
      {
        return new Builder(node);
      }
    }
    #region Serialization
    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<PySliceColon>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      /// <summary>
      /// The write order must match the read order in CreateObject: Expr1, Colon, Expr2, ColonExpr.
      /// </summary>
      protected override void WriteChildren(PySliceColon node, SerializerContext ctx)
      {
        node.Expr1.Serialize(ctx);
        ctx.Write(node.Colon);
        node.Expr2.Serialize(ctx);
        node.ColonExpr.Serialize(ctx);
      }

      protected override PySliceColon CreateObject(SerializerContext ctx)
      {
        // Reads the members in the same order as WriteChildren, casting the colon from the generic
        // read. The node is then built with the non-validating constructor.
        var expr1 = Option<PyExpr>.Read(ctx); var colon = (PyPunctuator) ctx.Read(); var expr2 = Option<PyExpr>.Read(ctx); var colonExpr = Option<PyColonExpr>.Read(ctx);
{
          var newObj = new PySliceColon(expr1, colon, expr2, colonExpr, 0);
          return newObj;
        }
      }
    }
#endregion
    #region Builder
    /// <summary>
    /// Mutable builder for the three optional members. The colon has no builder member, so only
    /// Origin.Copy carries one over.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PySliceColon>
    {
      private BaseBuilder.Member<PyExpr> expr1;
      private BaseBuilder.Member<PyExpr> expr2;
      private BaseBuilder.Member<PyColonExpr> colonExpr;

      #region Constructor
      /// <summary>
      /// Seeds each member from origin only where the origin's Option has a value, so absent
      /// members stay unset.
      /// </summary>
      public Builder(PySliceColon origin = null) : base(origin)
      {
        if (origin != null)
        {
          { if (origin.Expr1.HasValue) this.expr1.Value = origin.Expr1.Value; }
          { if (origin.Expr2.HasValue) this.expr2.Value = origin.Expr2.Value; }
          { if (origin.ColonExpr.HasValue) this.colonExpr.Value = origin.ColonExpr.Value; }
        }
      }
      #endregion

      #region IAstBuilder
      public override int TypeId
      {
        get => PyConstants.SliceColon;
      }
      #endregion
      #region Accessors
      public PyExpr Expr1
      {
        get { return this.expr1.Value; }
        set { this.expr1.SetValue(value, this); }
      }

      /// <summary>
      /// Passes expr1 by reference to GetBuilder together with the factory. The Expr2 and ColonExpr
      /// accessors below follow the same pattern.
      /// </summary>
      public TBuilder GetExpr1Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: PyExpr where TBuilder : global::Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> =>
        ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyExpr, TNode, TBuilder>(factory, ref this.expr1);

      public void SetExpr1Builder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr =>
        this.expr1.SetBuilder(builder, this);
      /// <summary>
      /// The lambda returns the field by reference, so the proxy can reach expr1 inside this
      /// builder.
      /// </summary>
      public MemberProxy<PyExpr> GetExpr1Slot() => CreateMemberProxy<Builder, PyExpr>(this, (Builder builder) => ref builder.expr1);

      public PyExpr Expr2
      {
        get { return this.expr2.Value; }
        set { this.expr2.SetValue(value, this); }
      }

      public TBuilder GetExpr2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: PyExpr where TBuilder : global::Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> =>
        ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyExpr, TNode, TBuilder>(factory, ref this.expr2);

      public void SetExpr2Builder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr =>
        this.expr2.SetBuilder(builder, this);
      public MemberProxy<PyExpr> GetExpr2Slot() => CreateMemberProxy<Builder, PyExpr>(this, (Builder builder) => ref builder.expr2);

      public PyColonExpr ColonExpr
      {
        get { return this.colonExpr.Value; }
        set { this.colonExpr.SetValue(value, this); }
      }

      public TBuilder GetColonExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: PyColonExpr where TBuilder : global::Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> =>
        ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyColonExpr, TNode, TBuilder>(factory, ref this.colonExpr);

      public void SetColonExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyColonExpr =>
        this.colonExpr.SetBuilder(builder, this);
      public MemberProxy<PyColonExpr> GetColonExprSlot() => CreateMemberProxy<Builder, PyColonExpr>(this, (Builder builder) => ref builder.colonExpr);
      #endregion

      #region Buildability

      /// <summary>
      /// For each member, a child builder's Build result is preferred over the stored value. With
      /// an origin, the values go through Origin.Copy, which keeps the origin's colon and uses the
      /// copy tracker token. Without an origin, the node is emitted from the values and Comments,
      /// and an ArgumentNullException becomes the builder's missing-member exception.
      /// </summary>
      protected override PySliceColon BuildImpl()
      {
        if (Origin != null)
        {var newObj = this.Origin.Copy(Option.New<PyExpr>(expr1.Builder?.Build() ?? expr1.Value), Option.New<PyExpr>(expr2.Builder?.Build() ?? expr2.Value), Option.New<PyColonExpr>(colonExpr.Builder?.Build() ?? colonExpr.Value),
          this.CopyTrackerToken);         return newObj;}
        else
        {
          try
          {return PyEmit.Instance.SliceColon(expr1.Builder?.Build() ?? expr1.Value, expr2.Builder?.Build() ?? expr2.Value, colonExpr.Builder?.Build() ?? colonExpr.Value, this.Comments);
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
