/*
 * Defines the syntax tree node for the GT comparison, which has four members: Left, Operator, an
 * optional quantifier Alias, and Right. The constructors that take members check them for nulls.
 * The factory makes error nodes from a location or from raw text. Copy and Replace build new nodes
 * through TdEmit rather than changing the existing one. The Builder holds members that can be
 * changed, and turns them into a node either by copying its origin or by emitting a fresh node.
 * The Serializer writes the four members in slot order, and CreateObject reads them back in that
 * same order.
 */
using Miberia.Assessment.AssessmentMode.Model;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast;

[Category("Operator", true, false)]
public class TdGt : TdComparisonOperation, IDynamicGrammarElement
{
    public const string NodeName = "Gt";

    public TdOperator GTExt => Operator;

    public string GetGrammarElement(IElementsContext elementsContext)
    {
        // Alias is optional: when it has a value, its grammar element is added after a space, and
        // without one the result is just "GT".
        var aliasElement = Alias.HasValue ? $" {Alias.Value.GetGrammarElement(elementsContext)}" : string.Empty;
        return $"GT{aliasElement}";
    }

   
    [ExcludeFromCodeCoverage]
    internal TdGt(SqlExpr left, TdOperator @operator, Zenletia.Common.AST.Option<SqlQuantifierAlias> @alias, SqlExpr right) : this(MemberValidation(left, @operator, right) ? left : default, @operator, @alias, right, 0) { }

    [ExcludeFromCodeCoverage]
    static private bool MemberValidation(SqlExpr left, TdOperator @operator, SqlExpr right)
    {
        
        // Only the first null among Left, Operator and Right is reported, checked in that order.
        // Alias is not checked because it is an Option.
        string? nullParameterName = default;
        if (left is null) nullParameterName = nameof(Left);
        else if (@operator is null) nullParameterName = nameof(Operator);
        else if (right is null) nullParameterName = nameof(Right);
        if (nullParameterName is not null) throw new ArgumentNullException(nullParameterName, "TdGt must not contain null members.");
        
        return true;
        
    }

    [ExcludeFromCodeCoverage]
    protected TdGt(SqlExpr left, TdOperator @operator, Zenletia.Common.AST.Option<SqlQuantifierAlias> @alias, SqlExpr right, int __filler) : base(left, @operator, @alias, right, 0) { }

    [ExcludeFromCodeCoverage]
    internal TdGt(SqlExpr left, TdOperator @operator, Zenletia.Common.AST.Option<SqlQuantifierAlias> @alias, SqlExpr right, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : default, @operator, @alias, right) { }

    [ExcludeFromCodeCoverage]
    protected TdGt(ref LocationInfo locationInfo, SqlExpr left, TdOperator @operator, Zenletia.Common.AST.Option<SqlQuantifierAlias> @alias, SqlExpr right) : base(ref locationInfo, left, @operator, @alias, right) { }

    [ExcludeFromCodeCoverage]
    protected TdGt(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal TdGt(Sequence<PlainAtom> text) : base(text) { }

    /// <summary>
    /// This always makes an error node, since it passes true as isError to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdGt(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected TdGt(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.Gt;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Indices 0 to 3 follow the order Left, Operator, Alias, Right, which matches SlotCount
        // and the order the Serializer writes. Alias fills the slot itself because it is wrapped
        // in an Option.
        switch (index)
        {
            case 0: return slot.Fill(Left);
            case 1: return slot.Fill(Operator);
            case 2: return Alias.Fill(ref slot);
            case 3: return slot.Fill(Right);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 4; } }

    [ExcludeFromCodeCoverage]
    public new static Zenletia.Common.AST.Factory<TdGt, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<TdGt, Builder>
    {
        /// <summary>
        /// The factory makes error nodes through the constructors that mark the node as an error,
        /// from either a location or text atoms.
        /// </summary>
        protected override TdGt CreateErrorNode(ref LocationInfo location) { return new TdGt(ref location); }

        protected override TdGt CreateErrorNode(Sequence<PlainAtom> text) { return new TdGt(text); }

        public override Builder CreateBuilder(TdGt node) { return new Builder(node); }
    }

    [ExcludeFromCodeCoverage]
    protected override TdComparisonOperation CopyComparisonOperation(SqlExpr left, Zenletia.Common.AST.Option<SqlQuantifierAlias>? @alias, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) { return Copy(left, @alias, right, trackerTokenSource); }

    [ExcludeFromCodeCoverage]
    protected override TdEvaluationOperation CopyEvaluationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) { return Copy(left, null, right, trackerTokenSource); }

    [ExcludeFromCodeCoverage]
    protected override TdBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) { return Copy(left, null, right, trackerTokenSource); }

    [ExcludeFromCodeCoverage]
    public new TdGt Copy(SqlExpr left = default, Option<SqlQuantifierAlias>? alias = default, SqlExpr right = default, ICopyTrackerTokenSource trackerTokenSource = default)
    {
        // Null arguments fall back to this node's own members, so Copy() with no arguments
        // reproduces the node. Operator cannot be overridden and is always reused.
        var result = TdEmit.Instance.CreateGt(left ?? Left, Operator, alias ?? Alias, right ?? Right);
        // The new node is passed to TrackCopy with the optional token source, after it has been
        // emitted.
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
    {
        // Unlike Copy, Replace passes every member, Operator included, through the replacer
        // context.
        return TdEmit.Instance.CreateGt(ctx.Apply(Left), ctx.Apply(Operator), ctx.Apply(Alias), ctx.Apply(Right));
    }

    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<TdGt>
    {
        public Builder(TdGt origin = null) : base(origin)
        {
            // A builder made from an existing node starts with that node's members. Alias is only
            // taken when present, and otherwise stays default.
            if (origin != null)
            {
                left.Value = origin.Left;
                if (origin.Alias.HasValue) alias = origin.Alias.Value;
                right.Value = origin.Right;
            }
        }

        public override int TypeId { get { return TdConstants.Gt; } }

        
        private Member<SqlExpr> left = default;
        public SqlExpr Left
        {
            get { return left.Value; }
            // Left must never be null, so the setter throws at once instead of failing later at
            // build time.
            set { left.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Left)} value can't be null."), this); }
        }

        public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref left); }

        public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr { left.SetBuilder(builder, this); }

        public MemberProxy<SqlExpr> GetLeftSlot() { return CreateMemberProxy(this, b => ref b.left); }

        
        private SqlQuantifierAlias alias = default;
        public SqlQuantifierAlias Alias
        {
            get { return alias; }
            // Alias has no null check. Changing it marks the builder as modified.
            set { alias = value; SetModified(); }
        }

        
        private Member<SqlExpr> right = default;
        public SqlExpr Right
        {
            get { return right.Value; }
            set { right.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Right)} value can't be null."), this); }
        }

        public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref right); }

        public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr { right.SetBuilder(builder, this); }

        public MemberProxy<SqlExpr> GetRightSlot() { return CreateMemberProxy(this, b => ref b.right); }

        protected override TdGt BuildImpl()
        {
            // With an origin, building goes through Origin.Copy, so the origin's Operator is kept
            // and the copy is tracked. Without one, TdEmit.Gt builds a fresh node with the
            // builder's Comments, and an ArgumentNullException from a missing Left or Right is
            // rethrown as a missing-member exception.
            if (Origin != null) return Origin.Copy(left.GetValue(), alias, right.GetValue(), CopyTrackerToken);
            else
            {
                try { return TdEmit.Instance.Gt(left.GetValue(), right.GetValue(), alias, Comments); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }

    /// <summary>
    /// Serializer class. Handles the serialization of the TdGt node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdGt>
    {
        /// <summary>
        /// Key returns the uniqueKey constant declared at the end of the node class.
        /// </summary>
        public override long Key
        {
            get { return uniqueKey; }
        }

        protected override void WriteChildren(TdGt node, SerializerContext ctx)
        {
            // Left, Operator, Alias and Right must be written in the same order that CreateObject
            // reads them back. If one order changes without the other, the read casts will fail or
            // fill the wrong members.
            ctx.Write(node.Left);
            ctx.Write(node.Operator);
            node.Alias.Serialize(ctx);
            ctx.Write(node.Right);
        }

        protected override TdGt CreateObject(SerializerContext ctx)
        {
            // The constructor with the filler argument skips null validation during
            // deserialization. Option.Read reads back the alias state that Alias.Serialize wrote.
            return new TdGt((SqlExpr)ctx.Read(), (TdOperator)ctx.Read(), Zenletia.Common.AST.Option<SqlQuantifierAlias>.Read(ctx), (SqlExpr)ctx.Read(), 0);
        }
    }

    



    /// <summary>
    /// This is the fixed key that the nested Serializer reports through its Key property.
    /// </summary>
    private const long uniqueKey = 639276723623820405;

}
