/*
 * Models the PRIOR unary operator as a SqlUnaryExpr, storing the operator token and the operand in
 * the base class and exposing the token again as Prior. Its constructors mirror the base: the
 * internal ones null-check both parts before chaining, and the protected ones only store them.
 * Slots, serialization and Replace carry both the operator and the operand. Copy and Builder
 * change only the operand: Copy reuses the existing operator, and a Builder without an origin asks
 * SqlEmit.Prior to build the node from the operand and the comments.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.Collections.Immutable;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    [Category("Operator")]
    [GrammarElement("PRIOR", true)]
    public class SqlPrior : SqlUnaryExpr
    {
        public const string NodeName = "Prior";

        /// <summary>
        /// Same token as the inherited Operator, under this node's own name.
        /// </summary>
        public SqlOperator Prior => Operator;

        [ExcludeFromCodeCoverage]
        internal SqlPrior(SqlOperator @operator, SqlExpr expr)
            : this(MemberValidation(@operator,expr) ? @operator : null, expr, 0)
        {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlOperator @operator, SqlExpr expr)
        {
            // The operator is checked first. When only expr is null, the reported name is
            // SqlExpr.NodeName, not a parameter name.
            var nullParameter = @operator is null ? nameof(Operator) : expr is null ? SqlExpr.NodeName : null;
            if (nullParameter != null)
                throw new ArgumentNullException(nullParameter, $"{nameof(SqlPrior)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int only tells this overload apart from the validating one. The serializer uses it,
        /// so deserialized parts are not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlPrior(SqlOperator @operator, SqlExpr expr, int __filler) 
            : base(@operator, expr, 0) {}
        [ExcludeFromCodeCoverage]
        internal SqlPrior(SqlOperator @operator, SqlExpr expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@operator, expr) ? @operator : null, expr) {}
        /// <summary>
        /// Passes the location and both parts to the base with no validation. Callers are expected
        /// to have checked them first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlPrior(ref LocationInfo locationInfo, SqlOperator @operator, SqlExpr expr)
            : base(ref locationInfo, @operator, expr) {}
        [ExcludeFromCodeCoverage]
        protected SqlPrior(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {}
        [ExcludeFromCodeCoverage]
        protected internal SqlPrior(Sequence<PlainAtom> text)
            : base(text) {}
        [ExcludeFromCodeCoverage]
        protected internal SqlPrior(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SqlPrior(PlainAtom node)
            : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.Prior;

        /// <summary>
        /// Index 0 is the operator token and index 1 is the operand, matching SlotCount of 2. Any
        /// other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Operator);
                case 1: return slot.Fill(Expr);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #region Builder
        [ExcludeFromCodeCoverage]
        private class NodeFactory:Factory<SqlPrior, SqlPrior.Builder>
        {
            protected override SqlPrior CreateErrorNode(ref LocationInfo location)
                => new SqlPrior(ref location);
            protected override SqlPrior CreateErrorNode(Sequence<PlainAtom> text)
                => new SqlPrior(text);
            public override SqlPrior.Builder CreateBuilder(SqlPrior node)
                => new SqlPrior.Builder(node);
        }

        /// <summary>
        /// Created lazily on the first read of Factory and then reused.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SqlPrior,SqlPrior.Builder> Factory
            => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Connects the base class's Copy to this type's Copy, so a copy made through a
        /// SqlUnaryExpr reference is still a SqlPrior.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlUnaryExpr CopyUnaryExpr(SqlExpr expr,ICopyTrackerTokenSource trackerTokenSource)
            => Copy(expr ,trackerTokenSource);

        private const long uniqueKey = 639276723486106078L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlPrior>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the operator before the operand. CreateObject must read them in this same
            /// order.
            /// </summary>
            protected override void WriteChildren(SqlPrior node, SerializerContext ctx)
            {
                ctx.Write(node.Operator);
                ctx.Write(node.Expr);
            }

            /// <summary>
            /// Arguments are evaluated left to right, so the first Read is cast to the operator and
            /// the second to the operand.
            /// </summary>
            protected override SqlPrior CreateObject(SerializerContext ctx)
                => new SqlPrior((SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
        }
        /// <summary>
        /// The operator is always taken from this node. A null expr keeps the current operand, and
        /// TrackCopy links the result to this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlPrior Copy(SqlExpr expr = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var result = SqlEmit.Instance.CreatePrior(Operator, expr ?? Expr);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<SqlPrior>
        {
            /// <summary>
            /// The builder tracks only the operand. The operator comes from the origin or from
            /// SqlEmit.Prior.
            /// </summary>
            private Member<SqlExpr> expr;
            public Builder(SqlPrior origin = default)
                :base(origin)
            {
                if (origin != null)
                {
                    this.expr.Value = origin.Expr;
                }
            }

            public override int TypeId => SqlConstants.Prior;
            public SqlExpr Expr
            { 
                get => this.expr.Value;
                // Rejects null right away, so a missing operand is reported when it is set.
                set => this.expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Expr)} value can't be null."), this);
            }
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref expr);
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
                => this.expr.SetBuilder(builder, this);
            /// <summary>
            /// The static lambda returns the field by reference, so the proxy works on this
            /// builder's member without capturing state.
            /// </summary>
            public MemberProxy<SqlExpr> GetExprSlot()
                => CreateMemberProxy(this, static builder => ref builder.expr);
            /// <summary>
            /// With an origin, the node is a Copy that keeps the origin's operator. Without one,
            /// only the operand and the builder's Comments are passed to SqlEmit.Prior. A missing
            /// operand raises ArgumentNullException, which is turned into a missing-member
            /// exception.
            /// </summary>
            protected override SqlPrior BuildImpl()
            {
                if (Origin != default)
                {
                    return Origin.Copy(this.expr.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.Prior(expr.GetValue(),
                    Comments);
                }
                catch (ArgumentNullException ane)
                {
                    throw GetMissingMemberException(ane);
                }
            }
        }
        /// <summary>
        /// Unlike Copy, Replace applies the context to the operator token as well as to the
        /// operand.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            SqlEmit.Instance.CreatePrior(
				 ctx.Apply(this.Operator)
				,ctx.Apply(this.Expr)
                );
        #endregion
    }
}
