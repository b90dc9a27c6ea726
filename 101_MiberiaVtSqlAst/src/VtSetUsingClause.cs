/*
 * Models a SET USING clause node with two keyword children and one expression child, and supports
 * construction, slot access, copying, replacement, serialization and building. The validating
 * constructors run MemberValidation inside their argument lists, so null members are rejected
 * before the base constructor runs. The serializer uses the protected overloads, which skip that
 * check. GetSlot, Replace and the serializer all handle children in the fixed order Set, Using,
 * Expr. The Builder tracks only Expr: with an origin node it copies that node with the new
 * expression, and otherwise it hands the expression and comments to VtEmit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
  public class VtSetUsingClause : SqlCompound
  {
    public readonly SqlKeyword Set;
    public readonly SqlKeyword Using;
    public readonly SqlExpr Expr;

    public const string NodeName = "SetUsingClause";
    static readonly Nil InitToken = VtLanguageServices.InitToken;
    /// <summary>
    /// Created by the Factory getter on first access and cached here.
    /// </summary>
    static NodeFactory factory = null;
    /// <summary>
    /// Returned as the Serializer's Key to tag this node type in serialized output.
    /// </summary>
    private const long uniqueKey = 639276723730559898L;

    /// <summary>
    /// MemberValidation either throws or returns true, so the ternary always passes set through;
    /// because it sits in the argument list, the null check runs before the base constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal VtSetUsingClause(SqlKeyword set, SqlKeyword @using, SqlExpr expr)
      : this(MemberValidation(set, @using, expr) ? set : default(SqlKeyword), @using, expr, 0) {}

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword set, SqlKeyword @using, SqlExpr expr)
    {
      // Checks Set, Using and Expr in that order and reports only the first null; for example, a
      // non-null set with a null using gives "Using" even when expr is also null.
      string paramName = set == null ? "Set" : @using == null ? "Using" : expr == null ? "Expr" : null;
      if (paramName != null) {
        throw new ArgumentNullException(paramName, "VtSetUsingClause must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// Unvalidated overload reached after validation and by the serializer; the int parameter only
    /// separates its signature from the three-argument one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected VtSetUsingClause(SqlKeyword set, SqlKeyword @using, SqlExpr expr, int __filler)
      : base(0)
    {
      // Reading InitToken ensures this type's static initializer, which reads
      // VtLanguageServices.InitToken, has run before the node is used.
      _ = InitToken;
      Set = set;
      Using = @using;
      Expr = expr;
    }

    [ExcludeFromCodeCoverage]
    internal VtSetUsingClause(SqlKeyword set, SqlKeyword @using, SqlExpr expr, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(set, @using, expr) ? set : default(SqlKeyword), @using, expr) {}

    [ExcludeFromCodeCoverage]
    protected VtSetUsingClause(ref LocationInfo locationInfo, SqlKeyword set, SqlKeyword @using, SqlExpr expr)
      : base(ref locationInfo, false)
    {
      _ = InitToken;
      Set = set;
      Using = @using;
      Expr = expr;
    }

    /// <summary>
    /// The error-node constructors take a location, raw text or an atom and assign no members, so
    /// Set, Using and Expr stay null on such nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected VtSetUsingClause(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) { _ = InitToken; }

    [ExcludeFromCodeCoverage]
    protected internal VtSetUsingClause(Sequence<PlainAtom> text)
      : base(text) { _ = InitToken; }

    /// <summary>
    /// The location-only form always marks the node as an error; NodeFactory uses it for
    /// CreateErrorNode.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal VtSetUsingClause(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) { _ = InitToken; }

    [ExcludeFromCodeCoverage]
    protected VtSetUsingClause(PlainAtom node)
      : base(node) { _ = InitToken; }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return VtConstants.SetUsingClause; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot indexes 0 to 2 map to Set, Using and Expr, matching SlotCount of 3; any other index
      // throws.
      switch (index) {
      case 0:
        return slot.Fill(Set);
      case 1:
        return slot.Fill(Using);
      case 2:
        return slot.Fill(Expr);
      default:
        throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    [ExcludeFromCodeCoverage]
    public static Factory<VtSetUsingClause, Builder> Factory {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<VtSetUsingClause, Builder>
    {
      protected override VtSetUsingClause CreateErrorNode(ref LocationInfo location) { return new VtSetUsingClause(ref location); }
      protected override VtSetUsingClause CreateErrorNode(Sequence<PlainAtom> text) { return new VtSetUsingClause(text); }
      public override Builder CreateBuilder(VtSetUsingClause node) { return new Builder(node); }
    }

    [ExcludeFromCodeCoverage]
    public VtSetUsingClause Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Set and Using are always reused from this node, and a null expr keeps the current Expr, so
      // Copy() with no arguments gives a new node with the same children, which is then registered
      // with the tracker source.
      var node = VtEmit.Instance.CreateSetUsingClause(Set, Using, expr ?? Expr);
      TrackCopy(node, trackerTokenSource);
      return node;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Each child passes through the replacer context in slot order, and a new node is emitted
      // from the results.
      return VtEmit.Instance.CreateSetUsingClause(
        ctx.Apply(Set),
        ctx.Apply(Using),
        ctx.Apply(Expr));
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<VtSetUsingClause>
    {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(VtSetUsingClause node, SerializerContext ctx)
      {
        // The write order must match the read order in CreateObject.
        ctx.Write(node.Set);
        ctx.Write(node.Using);
        ctx.Write(node.Expr);
      }

      protected override VtSetUsingClause CreateObject(SerializerContext ctx)
      {
        // C# evaluates arguments left to right, so the reads come back as Set, Using, Expr; the
        // filler constructor skips null validation.
        return new VtSetUsingClause((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return VtLanguageServices.Instance; } }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<VtSetUsingClause>
    {
      public Builder(VtSetUsingClause origin = null)
        : base(origin)
      {
        // Only Expr is seeded from the origin, since it is the only member this builder exposes.
        if (origin != null) {
          this.expr.Value = origin.Expr;
        }
      }

      public override int TypeId { get { return VtConstants.SetUsingClause; } }
      private BaseBuilder.Member<SqlExpr> expr;

      public SqlExpr Expr {
        get { return expr.Value; }
        // Null is rejected here, so a value set through this property is never null.
        set { this.expr.SetValue(value ?? throw new ArgumentNullException(nameof(value),"Expr value can\'t be null."), this); }
      }

      public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : SqlExpr
          where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.expr);
      }

      public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode : SqlExpr
      {
        this.expr.SetBuilder(builder, this);
      }

      public MemberProxy<SqlExpr> GetExprSlot()
      {
        // The ref-returning lambda lets the proxy read and write the builder's expr member in
        // place.
        return CreateMemberProxy<Builder, SqlExpr>(this, (Builder builder) => ref builder.expr);
      }
      protected override VtSetUsingClause BuildImpl()
      {
        // With an origin, the result keeps the origin's Set and Using and takes the builder's
        // current expression.
        if (Origin != null) {
          return Origin.Copy(
            expr.GetValue(),
            CopyTrackerToken);
        }
        try {
          // Without an origin, VtEmit creates the node from the expression and the collected
          // comments; any ArgumentNullException from it is rethrown as the builder's
          // missing-member exception.
          return VtEmit.Instance.SetUsingClause(
            expr.GetValue(), 
            Comments);
        } catch (ArgumentNullException ane) {
          throw GetMissingMemberException(ane); }
      }
    }
  }
}
