/*
 * Represents a logical NOT applied to an SQL expression as an immutable node whose two children
 * are the operator keyword and the operand. Construction runs through validating constructors,
 * Copy and Replace via SqlEmit.Instance.CreateNot, the nested Builder, or the Serializer, and
 * NodeFactory supplies error nodes. Slot access, serialization and building all share one child
 * order: operator, then operand.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    [Category("Operator", true, false)]
    [GrammarElement("NOT", true, false)]
    public class SqlNot : SqlUnaryExpr
    {
        public const string NodeName = "Not";
        static NodeFactory factory = null;
        private const long uniqueKey = 639276723486103857L;

        #region Node Members

        /// <summary>
        /// Both members are required. With both of them null, only "Operator" is reported, because
        /// it is tested first; the method returns true so that it can be used in constructor
        /// chaining.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlOperator @operator, SqlExpr expr)
        {
            string paramName =
                (@operator == null) ? "Operator" :
                (expr == null) ? SqlExpr.NodeName : null;

            if (paramName != null)
                throw new ArgumentNullException(paramName, "SqlNot must not contain null members.");

            return true;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Validation happens while the arguments for the chained call are being evaluated, so a
        /// null member throws before any base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlNot(SqlOperator @operator, SqlExpr expr)
            : this(MemberValidation(@operator, expr) ? @operator : null, expr, 0)
        { }

        /// <summary>
        /// Skips validation; the int argument exists only to give this overload a distinct
        /// signature, and the Serializer builds nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlNot(SqlOperator @operator, SqlExpr expr, int __filler)
            : base(@operator, expr, 0)
        { }

        [ExcludeFromCodeCoverage]
        internal SqlNot(SqlOperator @operator, SqlExpr expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@operator, expr) ? @operator : null, expr)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlNot(ref LocationInfo locationInfo, SqlOperator @operator, SqlExpr expr)
            : base(ref locationInfo, @operator, expr)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlNot(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SqlNot(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error-node constructor used by NodeFactory; it always passes isError as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlNot(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlNot(PlainAtom node)
            : base(node)
        { }

        #endregion

        #region ICompoundElement Members

        [ExcludeFromCodeCoverage]
        protected override int AstType
        { get { return SqlConstants.Not; } }
        #endregion

        #region ICompoundElement Members

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 gives Operator and index 1 gives Expr. These must stay in step with
            // SlotCount and with the Serializer's write order.
            switch (index)
            {
                case 0:
                    return slot.Fill(Operator);
                case 1:
                    return slot.Fill(Expr);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        #endregion

        #region Factory Methods

        /// <summary>
        /// Lets base-class code copy this node with a new operand without knowing its concrete
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlUnaryExpr CopyUnaryExpr(SqlExpr expr, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(expr, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public SqlNot Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // When expr is null the existing operand is reused; for example, Copy(null, token)
            // yields a NOT over the same Expr.
            SqlNot copy = SqlEmit.Instance.CreateNot(Operator, expr ?? Expr);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the context to each child and builds a new SqlNot from the results.
            return SqlEmit.Instance.CreateNot(ctx.Apply<SqlOperator>(Operator), ctx.Apply<SqlExpr>(Expr));
        }

        #endregion

        #region Factories
        /// <summary>
        /// Lazily created on the first read and kept in the static field afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlNot, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// An implementation of a node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlNot, Builder>
        {
            /// <summary>
            /// Produces error nodes from either a location or raw text, and CreateBuilder wraps an
            /// existing node for editing.
            /// </summary>
            protected override SqlNot CreateErrorNode(ref LocationInfo location)
            {
                return new SqlNot(ref location);
            }

            protected override SqlNot CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlNot(text);
            }

            public override Builder CreateBuilder(SqlNot node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region ChildSerializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlNot>
        {
            public override long Key
            { get { return uniqueKey; } }

            protected override void WriteChildren(SqlNot node, SerializerContext ctx)
            {
                // The write order must match CreateObject, whose first Read is cast to SqlOperator
                // and second to SqlExpr.
                ctx.Write(node.Operator);
                ctx.Write(node.Expr);
            }

            protected override SqlNot CreateObject(SerializerContext ctx)
            {
                return new SqlNot((SqlOperator) ctx.Read(), (SqlExpr) ctx.Read(), 0);
            }
        }
        #endregion

        #region Builder
        /// <summary>
        /// Builder class for constructing immutable SqlNot objects.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlNot>
        {


            /// <summary>
            /// Only Expr is carried over from the origin, since the builder has no operator member.
            /// </summary>
            public Builder(SqlNot origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    this.expr.Value = origin.Expr;
                }
            }

            public override int TypeId
            { get { return SqlConstants.Not; } }

            public SqlExpr Expr
            {
                get { return expr.Value; }
                // Assigning null throws at once, so a missing operand surfaces here rather than at
                // build time.
                set { expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); }
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                where TNode : SqlExpr
            { return GetBuilder(factory, ref this.expr); }
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            { this.expr.SetBuilder(builder, this); }
            /// <summary>
            /// Exposes the expr field itself through the ref lambda, not a snapshot of its value.
            /// </summary>
            public MemberProxy<SqlExpr> GetExprSlot()
            { return CreateMemberProxy(this, x => ref x.expr); }
            private Member<SqlExpr> expr;


            protected override SqlNot BuildImpl()
            {
                // An origin means editing: Copy keeps the origin's operator and uses the new
                // operand.
                if (Origin != null)
                {
                    return Origin.Copy(expr.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Any ArgumentNullException from SqlEmit is rethrown through
                        // GetMissingMemberException.
                        return SqlEmit.Instance.Not(expr.GetValue(), this.Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Another name for the Operator child.
        /// </summary>
        public SqlOperator Not => Operator;
    }
}
