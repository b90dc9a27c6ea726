/*
 * Models a PostgreSQL unary AST node made of a PgOperator and a single SqlExpr operand, both kept
 * by the PgUnaryExpr base. Serialization, slot access and replacement all visit the children in
 * the order Operator, Expr. Construction goes through a Builder whose only member is the operand;
 * the operator is reused from an origin node or supplied by PgEmit.Instance. Copies go back
 * through PgEmit.Instance and are registered with TrackCopy, while NodeFactory produces builders
 * and error placeholders.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    public class PgIsHorizontalOperator : PgUnaryExpr
    {
        public const string NodeName = "IsHorizontalOperator";
        private static NodeFactory factory;
        /// <summary>
        /// The value reported by the Serializer as its Key.
        /// </summary>
        private const long uniqueKey = 639276723731995521L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PgIsHorizontalOperator>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(PgIsHorizontalOperator node, SerializerContext ctx)
            {
                ctx.Write(node.Operator);
                ctx.Write(node.Expr);
            }
            protected override PgIsHorizontalOperator CreateObject(SerializerContext ctx)
            {
                // Reads the operator first and the operand second, mirroring WriteChildren, and
                // uses the filler constructor, which skips the null check.
                return new PgIsHorizontalOperator((PgOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgIsHorizontalOperator>
        {
            public Builder(PgIsHorizontalOperator origin = null) : base(origin) { if (origin != null)
                { expr.Value = origin.Expr; } }
            public override int TypeId { get { return PgConstants.IsHorizontalOperator; } }




            /// <summary>
            /// Holds either the operand value or a nested builder that produces it.
            /// </summary>
            BaseBuilder.Member<SqlExpr> expr;
            public SqlExpr Expr
            {
                get { return expr.Value; }
                set { this.expr.SetValue((value ?? throw new ArgumentNullException("value", "Expr value can't be null.")), this); }
            }
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.expr.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr> GetExprSlot()
            {
                // The ref-returning lambda gives the proxy access to the expr field itself rather
                // than to a copy of its value.
                return CreateMemberProxy<Builder, SqlExpr>(this, m => ref m.expr);
            }

            protected override PgIsHorizontalOperator BuildImpl()
            {
                // With an origin present, the built operand replaces the origin's Expr while its
                // Operator is kept, and CopyTrackerToken links the result to the origin.
                if (Origin != null) return Origin.Copy(
                    expr.GetValue(),
                    CopyTrackerToken);
                // Without an origin, PgEmit supplies the operator; an ArgumentNullException raised
                // here is converted into the builder's missing-member exception.
                try { return PgEmit.Instance.IsHorizontalOperator(
                    expr.GetValue(),
                    Comments); }
                catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
        /// <summary>
        /// Another name for the base Operator, named after this node kind.
        /// </summary>
        public PgOperator IsHorizontal { get { return this.Operator; } }
        [ExcludeFromCodeCoverage]
        internal PgIsHorizontalOperator(PgOperator @operator, SqlExpr expr) : this(MemberValidation(@operator, expr) ? @operator : null, expr, 0) { }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PgOperator @operator, SqlExpr expr)
        {
            var parameterName = @operator == null ? "Operator" : expr == null ? "Expr" : null;
            // Reports only the first null member found, checking Operator before Expr.
            if (parameterName != null) { throw new ArgumentNullException(parameterName, "PgIsHorizontalOperator must not contain null members."); }
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected PgIsHorizontalOperator(PgOperator @operator, SqlExpr expr, int __filler) : base(@operator, expr, 0) { }
        [ExcludeFromCodeCoverage]
        internal PgIsHorizontalOperator(PgOperator @operator, SqlExpr expr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@operator, expr) ? @operator : null, expr) { }
        [ExcludeFromCodeCoverage]
        protected PgIsHorizontalOperator(ref LocationInfo locationInfo, PgOperator @operator, SqlExpr expr) : base(ref locationInfo, @operator, expr) { }
        [ExcludeFromCodeCoverage]
        protected PgIsHorizontalOperator(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal PgIsHorizontalOperator(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Creates an error node at the given location by passing isError true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgIsHorizontalOperator(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PgIsHorizontalOperator(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.IsHorizontalOperator; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 maps to Operator and 1 to Expr; SlotCount must stay at 2 for these indices
            // to remain valid.
            if (index == 0) { return slot.Fill(this.Operator); }
            if (index == 1) { return slot.Fill(this.Expr); }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }


        [ExcludeFromCodeCoverage]
        public static Factory<PgIsHorizontalOperator, PgIsHorizontalOperator.Builder> Factory
        {
            // Created on first access, then the same instance is returned each time.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        protected override PgUnaryExpr CopyUnaryExpr(SqlExpr expr, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Routes the base class's copy request to the typed Copy below.
            return this.Copy(expr, trackerTokenSource);
        }
        [ExcludeFromCodeCoverage]
        public PgIsHorizontalOperator Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passing null keeps this node's Expr, so only a non-null expr changes the operand;
            // the Operator is always reused.
            var n = PgEmit.Instance.CreateIsHorizontalOperator(this.Operator, expr ?? this.Expr);
            // Registers the new node as a copy of this one through the token source, which
            // defaults to null.
            TrackCopy(n, trackerTokenSource);
            return n;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateIsHorizontalOperator(ctx.Apply(this.Operator), ctx.Apply(this.Expr));
        }
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PgIsHorizontalOperator, PgIsHorizontalOperator.Builder>
        {
            protected override PgIsHorizontalOperator CreateErrorNode(ref LocationInfo location)
            {
                return new PgIsHorizontalOperator(ref location);
            }
            protected override PgIsHorizontalOperator CreateErrorNode(Sequence<PlainAtom> text)
            {
                // Used when the faulty input is kept as a sequence of raw text atoms.
                return new PgIsHorizontalOperator(text);
            }
            public override PgIsHorizontalOperator.Builder CreateBuilder(PgIsHorizontalOperator node)
            {
                return new PgIsHorizontalOperator.Builder(node);
            }
        }
    }
}
