// Added: the first commit uses this node class (PgEmit, the delegate provider, the matchers and the
// parser take it) but does not hold it; written from its callers, in the form of its sibling PgCubeRootOperator.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// A unary expression node with two child members, an operator (slot 0) and an operand
    /// expression (slot 1); Arroba is just another name for the Operator member.
    /// </summary>
    public class PgAbsoluteOperator : PgUnaryExpr
    {
        public const string NodeName = "AbsoluteOperator";
        /// <summary>
        /// Created on the first read of Factory (824) and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Serialized streams are tagged with this key, so changing it makes previously written
        /// absolute nodes unreadable.
        /// </summary>
        private const long uniqueKey = 639276723718098404L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PgAbsoluteOperator>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// The children are written in the same order that CreateObject reads them back
            /// (operator, then expression); changing one order without the other breaks reading.
            /// </summary>
            protected override void WriteChildren(PgAbsoluteOperator node, SerializerContext ctx)
            {
                ctx.Write(node.Operator);
                ctx.Write(node.Expr);
            }
            protected override PgAbsoluteOperator CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized members skip the null check that
                // MemberValidation does.
                return new PgAbsoluteOperator((PgOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgAbsoluteOperator>
        {
            /// <summary>
            /// Only the expression is copied from the origin, because the builder has no operator
            /// member. BuildImpl keeps the origin's operator when there is an origin and otherwise
            /// lets PgEmit supply one.
            /// </summary>
            public Builder(PgAbsoluteOperator origin = null) : base(origin) { if (origin != null)
                { expr.Value = origin.Expr; } }
            public override int TypeId { get { return PgConstants.AbsoluteOperator; } }




            BaseBuilder.Member<SqlExpr> expr;
            public SqlExpr Expr
            {
                get { return expr.Value; }
                // A null expression is rejected here, so it never reaches the emitter.
                set { this.expr.SetValue((value ?? throw new ArgumentNullException("value", "Expr value can't be null.")), this); }
            }
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a builder for the expression slot, which lets callers edit the operand
                // in place before Build.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.expr.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr> GetExprSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, m => ref m.expr);
            }

            /// <summary>
            /// With an origin, builds a copy that keeps the origin's operator but takes the
            /// builder's expression. Without one, it emits a new node; an ArgumentNullException
            /// from an unset expression is rethrown as a missing-member error.
            /// </summary>
            protected override PgAbsoluteOperator BuildImpl()
            {
                if (Origin != null) return Origin.Copy(
                    expr.GetValue(),
                    CopyTrackerToken);
                try { return PgEmit.Instance.AbsoluteOperator(
                    expr.GetValue(),
                    Comments); }
                catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
        public PgOperator Arroba { get { return this.Operator; } }
        [ExcludeFromCodeCoverage]
        internal PgAbsoluteOperator(PgOperator @operator, SqlExpr expr) : this(MemberValidation(@operator, expr) ? @operator : null, expr, 0) { }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PgOperator @operator, SqlExpr expr)
        {
            // Operator is checked before Expr, so if both are null the exception names "Operator".
            var parameterName = @operator == null ? "Operator" : expr == null ? "Expr" : null;
            if (parameterName != null) { throw new ArgumentNullException(parameterName, "PgAbsoluteOperator must not contain null members."); }
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected PgAbsoluteOperator(PgOperator @operator, SqlExpr expr, int __filler) : base(@operator, expr, 0) { }
        [ExcludeFromCodeCoverage]
        internal PgAbsoluteOperator(PgOperator @operator, SqlExpr expr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@operator, expr) ? @operator : null, expr) { }
        [ExcludeFromCodeCoverage]
        protected PgAbsoluteOperator(ref LocationInfo locationInfo, PgOperator @operator, SqlExpr expr) : base(ref locationInfo, @operator, expr) { }
        /// <summary>
        /// The overloads below build error nodes from a location or from raw text; the single
        /// location overload always marks the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAbsoluteOperator(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal PgAbsoluteOperator(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal PgAbsoluteOperator(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PgAbsoluteOperator(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.AbsoluteOperator; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The indexes must stay in step with SlotCount (2) and with the serializer's order;
            // any other index throws.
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
        public static Factory<PgAbsoluteOperator, PgAbsoluteOperator.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        protected override PgUnaryExpr CopyUnaryExpr(SqlExpr expr, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(expr, trackerTokenSource);
        }
        [ExcludeFromCodeCoverage]
        public PgAbsoluteOperator Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null expr means keep the current one, so Copy cannot clear the operand. For
            // example, Copy() gives a node with both the same operator and the same expression.
            var n = PgEmit.Instance.CreateAbsoluteOperator(this.Operator, expr ?? this.Expr);
            TrackCopy(n, trackerTokenSource);
            return n;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through the replacer, and then a new node is built from the
            // results.
            return PgEmit.Instance.CreateAbsoluteOperator(ctx.Apply(this.Operator), ctx.Apply(this.Expr));
        }
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PgAbsoluteOperator, PgAbsoluteOperator.Builder>
        {
            /// <summary>
            /// Error nodes come from a location or from raw text, and CreateBuilder starts a
            /// builder with the given node as its origin.
            /// </summary>
            protected override PgAbsoluteOperator CreateErrorNode(ref LocationInfo location)
            {
                return new PgAbsoluteOperator(ref location);
            }
            protected override PgAbsoluteOperator CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgAbsoluteOperator(text);
            }
            public override PgAbsoluteOperator.Builder CreateBuilder(PgAbsoluteOperator node)
            {
                return new PgAbsoluteOperator.Builder(node);
            }
        }
    }
}
