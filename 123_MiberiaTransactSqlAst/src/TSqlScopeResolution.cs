using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
  /// <summary>
  /// An TSQL scope resolution (::) operation
  /// </summary>
  
  [GrammarElement("::",true,false)]
  [Category("Operator",true,false)]
  public class TSqlScopeResolution: TSqlCalculationOperation
  {
    public const string NodeName = "ScopeResolution";
    static NodeFactory factory;

    /// <summary>
    /// The serializer's Key; it must stay unique among the exported serializers and unchanged, or
    /// data written earlier cannot be matched to this type.
    /// </summary>
    const long uniqueKey = 639276723842361600L;

    /// <summary>
    /// The scope resolution operator
    /// </summary>
    public TSqlOperator ScopeResolution => Operator;

    protected override AnsiSql.AST.Precedence Precedence => Miberia.AnsiSql.AST.Precedence.Primary;

    [ExcludeFromCodeCoverage]
    internal TSqlScopeResolution(SqlExpr left, TSqlOperator @operator, SqlExpr right) : this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0) { }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(AnsiSql.AST.SqlExpr left, TSqlOperator @operator, AnsiSql.AST.SqlExpr right)
    {
      // Members are checked in slot order (Left, Operator, Right), so when several are null the
      // exception names the first of them.
      string paramName =
          left is null ? "Left" :
          @operator is null ? "Operator" :
          right is null ? "Right" :
          null;

      if (paramName != null)
        throw new ArgumentNullException(paramName, "TSqlScopeResolution must not contain null members.");

      // Only returns true, letting the call sit inside a conditional expression in a constructor
      // initializer; the false branch is never taken.
      return true;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlScopeResolution(SqlExpr left, TSqlOperator @operator, SqlExpr right, int __filler) : base(left, @operator, right, 0) { }

    [ExcludeFromCodeCoverage]
    internal TSqlScopeResolution(SqlExpr left, TSqlOperator @operator, SqlExpr right, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right) { }

    [ExcludeFromCodeCoverage]
    protected TSqlScopeResolution(ref LocationInfo locationInfo, SqlExpr left, TSqlOperator @operator, SqlExpr right) : base(ref locationInfo, left, @operator, right) { }

    [ExcludeFromCodeCoverage]
    protected TSqlScopeResolution(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal TSqlScopeResolution(Sequence<PlainAtom> text) : base(text) { }

    [ExcludeFromCodeCoverage]
    protected internal TSqlScopeResolution(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }

    [ExcludeFromCodeCoverage]
    protected TSqlScopeResolution(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TSqlConstants.ScopeResolution;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot order Left, Operator, Right must match SlotCount and the order used by the serializer
      // and Replace.
      switch (index) {
      case 0: return slot.Fill(Left);
      case 1: return slot.Fill(Operator);
      case 2: return slot.Fill(Right);
      default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    /// <summary>
    /// Created lazily without a lock, so concurrent first calls may each build a NodeFactory; any
    /// of them is used afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlScopeResolution, Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    class NodeFactory: Factory<TSqlScopeResolution, Builder>
    {
      protected override TSqlScopeResolution CreateErrorNode(ref LocationInfo location)
      {
        return new TSqlScopeResolution(ref location);
      }

      protected override TSqlScopeResolution CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TSqlScopeResolution(text);
      }

      public override Builder CreateBuilder(TSqlScopeResolution node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlScopeResolution>
    {
      public override long Key => uniqueKey;

      protected override void WriteChildren(TSqlScopeResolution node, SerializerContext ctx)
      {
        // Write order must match the Read order in CreateObject: Left, Operator, Right.
        ctx.Write(node.Left);
        ctx.Write(node.Operator);
        ctx.Write(node.Right);
      }

      protected override TSqlScopeResolution CreateObject(SerializerContext ctx)
      {
        // Arguments are evaluated left to right, so the three reads consume the stream in the
        // order they were written.
        return new TSqlScopeResolution((SqlExpr)ctx.Read(), (TSqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
      }
    }

    /// <summary>
    /// Provides methods to create, copy, and modify <see cref='TSqlScopeResolution'/>
    /// nodes during a parser action routine, a node finder or via pattern-matching
    /// substitution.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlScopeResolution>
    {
      /// <summary>
      /// The builder holds no operator member, so a built or copied node takes its operator from
      /// the origin or from the emitter.
      /// </summary>
      BaseBuilder.Member<SqlExpr> left;
      BaseBuilder.Member<SqlExpr> right;

      public Builder(TSqlScopeResolution origin = null) : base(origin)
      {
        if (origin != null) {
          left.Value = origin.Left;
          right.Value = origin.Right;
        }
      }

      public override int TypeId => TSqlConstants.ScopeResolution;

      /// <summary>The left operand</summary>
      public SqlExpr Left {
        get => left.Value;
        set => left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this);
      }

      /// <summary>
      /// Gets or sets the value of the <c>Left</c>
      /// property for the resulting node, with a specific builder.
      /// </summary>
      /// <typeparam name="TNode">node type to set.</typeparam>
      /// <typeparam name="TBuilder">builder type to set/create.</typeparam>
      /// <param name="factory">Accessor to the specific builder</param>
      /// <returns>The specific builder itself.</returns>
      public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
          GetBuilder(factory, ref left);

      public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr =>
        left.SetBuilder(builder, this);

      /// <summary>
      /// Gets or sets the value of the <c>Left</c>
      /// property for the resulting node, using
      /// generic builders
      /// </summary>
      /// <returns>A builder for the AST node.</returns>
      public MemberProxy<SqlExpr> GetLeftSlot() =>
          CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.left);

      /// <summary>The right operand</summary>
      public SqlExpr Right {
        get => right.Value;
        set => right.SetValue(value ?? throw new ArgumentNullException("value", "Right value can't be null."), this);
      }

      /// <summary>
      /// Gets or sets the value of the <c>Right</c>
      /// property for the resulting node, with a specific builder.
      /// </summary>
      /// <typeparam name="TNode">node type to set.</typeparam>
      /// <typeparam name="TBuilder">builder type to set/create.</typeparam>
      /// <param name="factory">Accessor to the specific builder</param>
      /// <returns>The specific builder itself.</returns>
      public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
          GetBuilder(factory, ref right);

      public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr =>
        right.SetBuilder(builder, this);

      /// <summary>
      /// Gets or sets the value of the <c>Right</c>
      /// property for the resulting node, using
      /// generic builders
      /// </summary>
      /// <returns>A builder for the AST node.</returns>
      public MemberProxy<SqlExpr> GetRightSlot() =>
          CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.right);

      protected override TSqlScopeResolution BuildImpl()
      {
        // With an origin, missing members fall back to the origin's values inside Copy, so no
        // missing-member error is raised here.
        if (Origin != null)
          return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
        try {
          return TSqlEmit.Instance.ScopeResolution(left.GetValue(), right.GetValue(), Comments);
        } catch (ArgumentNullException ex) {
          // Turns the emitter's null-argument exception into the builder's missing-member error.
          throw GetMissingMemberException(ex);
        }
      }
    }

    [ExcludeFromCodeCoverage]
    protected override TSqlCalculationOperation CopyCalculationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

    [ExcludeFromCodeCoverage]
    protected override TSqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

    /// <summary>
    /// Shallow copies the current node with optional parameters to selectively replace its data.
    /// </summary>
    /// <param name='left'>Replaces the node's <see cref='TSqlScopeResolution.Left'/> property.</param>
    /// <param name='right'>Replaces the node's <see cref='TSqlScopeResolution.Right'/> property.</param>
    /// <param name='trackerTokenSource'>A <see cref="ICopyTrackerTokenSource"/>.</param>
    /// <returns>A shallow copy of the node, with requested replacements if desired.</returns>
    [ExcludeFromCodeCoverage]
    public TSqlScopeResolution Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null argument keeps the current value, so Copy cannot be used to clear a member; the
      // operator is always reused.
      var res = TSqlEmit.Instance.CreateScopeResolution(
        left ?? Left, Operator, right ?? Right);
      TrackCopy(res, trackerTokenSource);
      return res;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Unlike Copy, Replace also passes the operator through the replacer context.
      return TSqlEmit.Instance.CreateScopeResolution(ctx.Apply(Left), ctx.Apply(Operator), ctx.Apply(Right));
    }
  }
}
