/*
 * Models the initializer part of a declarator: an assignment operator token Assign followed by an
 * expression Expr, both required. Construction checks both children for null. The exported
 * Serializer writes and reads Assign, then Expr, and Copy and Replace create new nodes through
 * JSEmit.Instance. Builder tracks only Expr. When it starts from an existing node, BuildImpl
 * copies that node and keeps its Assign; otherwise BuildImpl calls JSEmit.Instance.VarInit with
 * the expression and the builder's Comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Zenletia.JavaScript.AST {
  /// <summary>
  /// Represents the non-terminal as a node in the syntax tree.
  /// </summary>
  /// <remarks>JSVarInit : JSCompound</remarks>
  public class JSVarInit : JSCompound {
    /// <summary>The name of this node type.</summary>
    public const string NodeName = "VarInit";

    /// <summary>
    /// Created on the first read of the Factory property and reused afterwards.
    /// </summary>
    private static NodeFactory factory;
    #region NodeFactory
    /// <summary>
    /// Describes the node's creation.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    private class NodeFactory : Factory<JSVarInit, Builder> {
      /// <summary>Called when an error node is needed.</summary>
      protected override JSVarInit CreateErrorNode(ref LocationInfo location) {
        return new JSVarInit(ref location);
      }
      /// <summary>Called when an error node is needed.</summary>
      protected override JSVarInit CreateErrorNode(Sequence<PlainAtom> text) {
        return new JSVarInit(text);
      }
      /// <summary>Called to create a different builder for a given node.</summary>
      public override Builder CreateBuilder(JSVarInit node) {
        return new Builder(node);
      }
    }

    /// <summary>
    /// Returned by Serializer.Key as a fixed compile-time constant.
    /// </summary>
    private const long uniqueKey = 635931956088852752L;
    #region Serializer
    [ExcludeFromCodeCoverage()]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<JSVarInit> {
      public override long Key { get { return uniqueKey; } }
      /// <summary>
      /// Assign is written before Expr, and CreateObject casts the values it reads back in that
      /// same order.
      /// </summary>
      protected override void WriteChildren(JSVarInit node, SerializerContext ctx) {
        ctx.Write(node.Assign);
        ctx.Write(node.Expr);
      }
      /// <summary>
      /// Uses the filler constructor, so the two read values are not checked for null.
      /// </summary>
      protected override JSVarInit CreateObject(SerializerContext ctx) {
        return new JSVarInit(
          (JSOperator) ctx.Read()
          , (JSExpr) ctx.Read()
          , 0
        );
      }
    }
    #endregion
    #endregion

    #region Children
    public readonly JSOperator Assign;
    public readonly JSExpr Expr;
    #endregion

    #region Constructors
    /// <summary>
    /// Both children are checked before delegation; when both are null, the exception names
    /// "Assign" because that test comes first.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    internal JSVarInit(JSOperator assign, JSExpr expr)
      : this(MemberValidation(assign, expr) && true ? assign : null, expr, 0) {
    }
    [ExcludeFromCodeCoverage()]
    private static bool MemberValidation(JSOperator assign, JSExpr expr) {
      string name0 = assign == null ? "Assign" : expr == null ? "Expr" : null;
      if(name0 != null) throw new ArgumentNullException(name0, "JSVarInit must not contain null members.");
      return true;
    }
    /// <summary>
    /// The extra int only distinguishes this overload; it stores both children without validation.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected JSVarInit(JSOperator assign, JSExpr expr, int __filler)
      : base(0) {
      Assign = assign;
      Expr = expr;
    }

    [ExcludeFromCodeCoverage()]
    internal JSVarInit(JSOperator assign, JSExpr expr, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(assign, expr) && true ? assign : null, expr) {
    }
    [ExcludeFromCodeCoverage()]
    protected JSVarInit(ref LocationInfo locationInfo, JSOperator assign, JSExpr expr)
      : base(ref locationInfo, false) {
      Assign = assign;
      Expr = expr;
    }
    /// <summary>
    /// Leaves both children unassigned and only forwards the location and error flag to the base.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected JSVarInit(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) {
    }
    [ExcludeFromCodeCoverage()]
    protected internal JSVarInit(Sequence<PlainAtom> text)
      : base(text) { }
    /// <summary>
    /// Location-only error node with the error flag set to true, created by NodeFactory.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected internal JSVarInit(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage()]
    protected JSVarInit(PlainAtom node)
      : base(node) { }
    #endregion

    #region Overrides
    [ExcludeFromCodeCoverage()]
    protected override int AstType { get { return JSConstants.VarInit; } }
    /// <summary>
    /// Slot 0 is Assign and slot 1 is Expr, matching SlotCount of 2; any other index throws
    /// ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Slot slot) {
      if(index == 0) return slot.Fill(Assign);
      else if(index == 1) return slot.Fill(Expr);
      else throw new ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage()]
    protected override int SlotCount { get { return 2; } }
    #endregion

    #region Extensions
    [ExcludeFromCodeCoverage()]
    public static Factory<JSVarInit, Builder> Factory {
      get { return factory ?? (factory = new NodeFactory()); }
    }
    /// <summary>
    /// Only Expr can be replaced and Assign is taken from this node, so a copy never changes the
    /// operator; a null expr keeps the current Expr.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public JSVarInit Copy(JSExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      var node = JSEmit.Instance.CreateVarInit(Assign, expr ?? Expr);
      TrackCopy(node, trackerTokenSource);
      return node;
    }
    #endregion

    /// <summary>
    /// Unlike Copy, Replace passes both children through the context, so the operator may change
    /// here.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override Compound Replace(ReplacerContext ctx) =>
        JSEmit.Instance.CreateVarInit(ctx.Apply(Assign), ctx.Apply(Expr));
    /// <summary>Builder class to create and modify abstract syntax trees.</summary>
    [ExcludeFromCodeCoverage()]
    public class Builder : CompoundBuilder<JSVarInit> {
      #region Members
      private Member<JSExpr> expr;
      #endregion

      #region Constructors
      /// <summary>
      /// Only Expr is taken from the origin; the operator stays on the origin and reaches the
      /// result through Copy.
      /// </summary>
      public Builder(JSVarInit origin = null)
        : base(origin) {
        if(origin != null) {
          this.expr.Value = origin.Expr;
        }
      }
      #endregion

      #region Overrides
      public override int TypeId { get { return JSConstants.VarInit; } }
      #endregion

      #region Properties
      public JSExpr Expr {
        get { return expr.Value; }
        // Null is refused whether or not the builder has an origin, unlike the Name setter in
        // JSVarDeclarator.Builder.
        set { this.expr.SetValue(value ?? throw new System.ArgumentNullException("value", "Expr value can't be null."), this); }
      }
      public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : JSExpr
        where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref this.expr);
      }
      public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : JSExpr {
        this.expr.SetBuilder(builder, this);
      }
      public MemberProxy<JSExpr> GetExprSlot() {
        return CreateMemberProxy(this, (builder) => ref builder.expr);
      }
      #endregion

      #region Methods
      /// <summary>
      /// With an origin, only expr.GetValue() is passed to Copy, which reuses the origin's Assign.
      /// Without one, JSEmit.Instance.VarInit receives the expression and Comments but no operator.
      /// </summary>
      protected override JSVarInit BuildImpl() {
        if(Origin != null)
          return Origin.Copy(
            expr.GetValue()
            , trackerTokenSource:CopyTrackerToken
          );
        else {
          try {
            return JSEmit.Instance.VarInit(
              expr.GetValue( )
              , Comments
            );
          }
          catch(ArgumentNullException e) {
            // Converts a null-member failure into the builder's missing-member exception.
            throw GetMissingMemberException(e);
          }
        }
      }
      #endregion
    }
  }
  #pragma warning restore
}
#pragma warning restore
