/*
 * Models an expression that is the target of a PL assignment statement, holding one required child
 * expression, Expr. The internal constructors validate that child and then chain to protected
 * constructors that only assign it. The other constructors produce error nodes that leave Expr
 * unset. Copy, Replace, the serializer and the builder all rebuild nodes from Expr.
 * GetAssignedVariableNames reports Expr as an assigned name when it is an ISqlName.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
  public class OraPlExpressionTarget : OraPlAssignStatementTarget
  {
    /// <summary>
    /// Set by the member constructors; the error-node constructors never assign it, so it stays
    /// null on error nodes.
    /// </summary>
    public readonly SqlExpr Expr;
    public const string NodeName = "PlExpressionTarget";

    /// <summary>
    /// MemberValidation runs inside the constructor initializer, so a null expr throws before any
    /// base constructor runs. The ternary always yields expr, because validation either returns
    /// true or throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraPlExpressionTarget(SqlExpr expr) : this(MemberValidation(expr) ? expr : null, 0) { }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlExpr expr)
    {
      var throwMessage = expr == null ? "Expr" : null;
      if (throwMessage != null) throw new ArgumentNullException(throwMessage, "OraPlExpressionTarget must not contain null members.");
      return true;
    }
    [ExcludeFromCodeCoverage]
    protected OraPlExpressionTarget(SqlExpr expr, int __filler) : base(0)
    {
      Expr = expr;
    }

    [ExcludeFromCodeCoverage]
    internal OraPlExpressionTarget(SqlExpr expr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(expr) ? expr : null) { }
    [ExcludeFromCodeCoverage]
    protected OraPlExpressionTarget(ref LocationInfo locationInfo, SqlExpr expr) : base(ref locationInfo, false)
    {
      Expr = expr;
    }
    [ExcludeFromCodeCoverage]
    protected OraPlExpressionTarget(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    /// <summary>
    /// Builds an error node from raw text, and Expr stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraPlExpressionTarget(Sequence<PlainAtom> text) : base(text) { }
    /// <summary>
    /// Always marks the node as an error (isError true).
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraPlExpressionTarget(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected OraPlExpressionTarget(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OraConstants.PlExpressionTarget; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch(index)
      {
        case 0: return slot.Fill((ICompound)Expr);
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }

    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<OraPlExpressionTarget, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraPlExpressionTarget, Builder>
    {
      protected override OraPlExpressionTarget CreateErrorNode(ref LocationInfo location) { return new OraPlExpressionTarget(ref location); }
      protected override OraPlExpressionTarget CreateErrorNode(Sequence<PlainAtom> text) { return new OraPlExpressionTarget(text); }
      public override Builder CreateBuilder(OraPlExpressionTarget node) { return new Builder(node); }
    }

    [ExcludeFromCodeCoverage]
    public   OraPlExpressionTarget Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var newNode = OraEmit.Instance.CreatePlExpressionTarget(expr ?? Expr);

      TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return OraEmit.Instance.CreatePlExpressionTarget(ctx.Apply(Expr));
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraPlExpressionTarget>
    {
      public override long Key { get { return OraPlExpressionTarget.uniqueKey; } }
      protected override void WriteChildren(OraPlExpressionTarget node, SerializerContext ctx)
      {
        ctx.Write(node.Expr);
      }
      protected override OraPlExpressionTarget CreateObject(SerializerContext ctx) { return new OraPlExpressionTarget((SqlExpr)ctx.Read(), 0); }
    }
    /// <summary>
    /// Returned by Serializer.Key to identify this node type's serialized form.
    /// </summary>
    private const long uniqueKey = 639276723780391391L;

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraPlExpressionTarget>
    {
      private Member<SqlExpr> expr;
      public Builder(OraPlExpressionTarget origin = null) : base(origin)
      {
        if (origin != null)
        {
          this.expr.Value = origin.Expr;
        }
      }

      /// <summary>
      /// The setter rejects null, so a builder can only lose its expression by never having one
      /// set.
      /// </summary>
      public SqlExpr Expr { get { return expr.Value; } set { expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); } }
      public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref expr); }
      public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr { expr.SetBuilder((IAstBuilder<SqlExpr>)builder, this); }
      /// <summary>
      /// The ref accessor lets the proxy read and write this builder's own expr field.
      /// </summary>
      public MemberProxy<SqlExpr> GetExprSlot() { return CreateMemberProxy(this, new MemberAccessor<SqlExpr, Builder>(s => ref s.expr)); }
      public override int TypeId { get { return OraConstants.PlExpressionTarget; } }

      protected override OraPlExpressionTarget BuildImpl()
      {
        if (Origin != null) return Origin.Copy(this.expr.GetValue(), CopyTrackerToken);
        // If expr was never set, the resulting ArgumentNullException is rethrown as the builder's
        // missing-member exception.
        try { return OraEmit.Instance.PlExpressionTarget(this.expr.GetValue()); }
        catch(ArgumentNullException exception) { throw GetMissingMemberException(exception); }
      }
    }
    /// <summary>
    /// Yields at most one name: Expr itself, only when it implements ISqlName. Otherwise the
    /// sequence is empty.
    /// </summary>
    public override IEnumerable<ISqlName> GetAssignedVariableNames() { if(Expr is ISqlName) yield return (ISqlName)Expr; }
  }
}
