/*
 * Represents a cast written as an expression, a double-colon operator and an identifier naming the
 * target, all three fixed once constructed. It follows the same scheme as the other cast nodes:
 * validating internal constructors, a shared Factory, a MEF-exported Serializer, and a Builder
 * that copies its origin through Copy or asks SqlEmit to emit a new node. The Builder handles its
 * two members differently. Expr sits in a Member slot that can hold a nested builder and always
 * rejects null. Ident is a plain field that rejects null only when there is no origin. The
 * double-colon operator is never replaced by Copy or the Builder.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Unlike the sibling cast, this class lists IAst, IVisitable&lt;IAst&gt; and ILocatable
    /// directly in its base list.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SqlExplicitLiteralCast
        : SqlCast, IAst, IVisitable<IAst>, ILocatable
    {
        public readonly SqlExpr Expr;
        public readonly SqlOperator DoubleColon;
        public readonly SqlIdent Ident;

        public const string NodeName = "ExplicitLiteralCast";
        private static NodeFactory factory = null;
        private const long uniqueKey = 639276723485729025L;

        protected internal override Precedence Precedence
            => Precedence.Atomic;

        internal SqlExplicitLiteralCast(SqlExpr expr, SqlOperator doubleColon, SqlIdent ident)
            : this(MemberValidation(expr, doubleColon, ident) ? expr : null, doubleColon, ident, 0) { }

        /// <summary>
        /// The first null child in declaration order is reported, and a null expression is named by
        /// SqlExpr.NodeName rather than nameof(Expr).
        /// </summary>
        private static bool MemberValidation(SqlExpr expr, SqlOperator doubleColon, SqlIdent ident)
        {
            var invalidMember = expr == null ? SqlExpr.NodeName : doubleColon == null ? nameof(DoubleColon) : ident == null ? nameof(Ident) : null;
            if (invalidMember != null) throw new ArgumentNullException(invalidMember, nameof(SqlExplicitLiteralCast) + " must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int only selects this unvalidated overload, which the serializer uses; nodes read
        /// from a stream skip MemberValidation.
        /// </summary>
        protected SqlExplicitLiteralCast(SqlExpr expr, SqlOperator doubleColon, SqlIdent ident, int __filler)
            : base(0)
        {
            this.Expr = expr;
            this.DoubleColon = doubleColon;
            this.Ident = ident;
        }

        internal SqlExplicitLiteralCast(SqlExpr expr, SqlOperator doubleColon, SqlIdent ident, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(expr, doubleColon, ident) ? expr : null, doubleColon, ident)
        { }

        protected SqlExplicitLiteralCast(ref LocationInfo locationInfo, SqlExpr expr, SqlOperator doubleColon, SqlIdent ident)
            : base(ref locationInfo, false)
        {
            this.Expr = expr;
            this.DoubleColon = doubleColon;
            this.Ident = ident;
        }

        protected SqlExplicitLiteralCast(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        protected internal SqlExplicitLiteralCast(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node carrying only a location; all three children stay null.
        /// </summary>
        protected internal SqlExplicitLiteralCast(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        protected SqlExplicitLiteralCast(PlainAtom node)
            : base(node)
        { }

        protected override int AstType
        {
            get { return SqlConstants.ExplicitLiteralCast; }
        }

        /// <summary>
        /// Only Expr is filled as a compound; DoubleColon and Ident are both atoms. Indexes 0 to 2
        /// follow declaration order and must match SlotCount.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill((ICompound)this.Expr);
                case 1: return slot.Fill((Atom)this.DoubleColon);
                case 2: return slot.Fill((Atom)this.Ident);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount
        {
            get { return 3; }
        }

        public static Factory<SqlExplicitLiteralCast, SqlExplicitLiteralCast.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #region Copy

        /// <summary>
        /// Null keeps the current child, so Copy(ident: i) keeps Expr and replaces only the
        /// identifier; DoubleColon always comes from this node. Casting to object keeps the null
        /// test a reference comparison.
        /// </summary>
        public SqlExplicitLiteralCast Copy(SqlExpr expr = null, SqlIdent ident = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlExplicitLiteralCast __result = SqlEmit.Instance.CreateExplicitLiteralCast((object)expr == null ? this.Expr : expr, this.DoubleColon, (object)ident == null ? this.Ident : ident);
            this.TrackCopy(__result, trackerTokenSource);
            return __result;
        }

        protected override Compound Replace(ReplacerContext ctx)
        {
            // Here all three children pass through the replacer context, the operator included.
            return SqlEmit.Instance.CreateExplicitLiteralCast(ctx.Apply(this.Expr), ctx.Apply(this.DoubleColon), ctx.Apply(this.Ident));
        }

        #endregion // Copy

        #region Factory

        private class NodeFactory : Factory<SqlExplicitLiteralCast, SqlExplicitLiteralCast.Builder>
        {
            protected override SqlExplicitLiteralCast CreateErrorNode(ref LocationInfo location)
            {
                return new SqlExplicitLiteralCast(ref location);
            }

            protected override SqlExplicitLiteralCast CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlExplicitLiteralCast(text);
            }

            public override SqlExplicitLiteralCast.Builder CreateBuilder(SqlExplicitLiteralCast node)
            {
                return new SqlExplicitLiteralCast.Builder(node);
            }
        }

        /// <summary>
        /// Exported for MEF discovery as an ISerializerDelegate; Key tags this node type in
        /// serialized data.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlExplicitLiteralCast>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlExplicitLiteralCast node, SerializerContext ctx)
            {
                ctx.Write(node.Expr);
                ctx.Write(node.DoubleColon);
                ctx.Write(node.Ident);
            }

            protected override SqlExplicitLiteralCast CreateObject(SerializerContext ctx)
            {
                // Reads the children in the order WriteChildren wrote them, so the two methods
                // must change together.
                return new SqlExplicitLiteralCast((SqlExpr)ctx.Read(), (SqlOperator)ctx.Read(), (SqlIdent)ctx.Read(), 0);
            }
        }

        #endregion // Factory

        #region Builders

        public class Builder : CompoundBuilder<SqlExplicitLiteralCast>
        {
            public Builder(SqlExplicitLiteralCast origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Expr goes into its Member slot, while Ident is copied into a plain field.
                    this.expr.Value = (origin).Expr;
                    this.ident = (origin).Ident;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.ExplicitLiteralCast;
                }
            }

            public SqlExpr Expr
            {
                get { return expr.Value; }
                // Null is refused even when the builder has an origin.
                set { expr.SetValue((value ?? throw new ArgumentNullException("value", "Expr value can't be null.")), this); }
            }
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                expr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetExprSlot()
            {
                // The lambda returns the expr field by reference, so the proxy reads and writes
                // the builder's own slot.
                return CreateMemberProxy(this, (b => ref b.expr));
            }
            public SqlIdent Ident
            {
                get { return this.ident; }

                set
                {
                    // With an origin, null is allowed and reaches Copy, which then keeps the
                    // origin's Ident; a fresh builder must be given a non-null identifier.
                    if (this.Origin == null && value == null) throw new ArgumentNullException("value", "Ident value can't be null.");
                    this.ident = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Only the expression supports nested builders; the identifier is stored directly.
            /// </summary>
            private Member<SqlExpr> expr;
            private SqlIdent ident;

            /// <summary>
            /// With an origin, Copy keeps the origin's DoubleColon and uses the origin's Ident if
            /// ident is null. Without one, SqlEmit emits from Expr, Ident and Comments. An
            /// ArgumentNullException it raises, which a fresh builder left without an Ident can
            /// cause, becomes a missing-member exception.
            /// </summary>
            protected override SqlExplicitLiteralCast BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.expr.GetValue(), this.ident, this.CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.ExplicitLiteralCast(this.expr.GetValue(), this.ident, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }

        #endregion // Builders
    }
}
