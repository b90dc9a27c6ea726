/*
 * Represents a unary minus applied to an SQL expression as an immutable node with two children,
 * the operator and the operand. Nodes come from the validating constructors, from Copy and Replace
 * through SqlEmit.Instance.CreateNegate, from the nested Builder, or from the Serializer, while
 * NodeFactory makes error nodes. GetSlot, SlotCount, the Serializer and the Builder all keep the
 * same child order: operator first, operand second. The signed-operand members expose that
 * operator and operand, with IsNegation fixed at true.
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
    [GrammarElement("-", true, false)]
    public class SqlNegate : SqlUnaryExpr, Snowflake.SnowConvert.Testbed.Contracts.ISignedLiteralOperand
    {
        public const string NodeName = "Negate";
        static NodeFactory factory = null;
        private const long uniqueKey = 639276723486102747L;

        #region Node Members

        /// <summary>
        /// Returns true or throws, so it can run inside a constructor initializer before the base
        /// constructor. The operator is checked first: if both arguments are null the exception
        /// names "Operator", and only a null operand reports SqlExpr.NodeName.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlOperator @operator, SqlExpr expr)
        {
            string paramName =
                (@operator == null) ? "Operator" :
                (expr == null) ? SqlExpr.NodeName : null;

            if (paramName != null)
                throw new ArgumentNullException(paramName, "SqlNegate must not contain null members.");

            return true;
        }

        #endregion

        #region Constructors

        [ExcludeFromCodeCoverage]
        internal SqlNegate(SqlOperator @operator, SqlExpr expr)
            : this(MemberValidation(@operator, expr) ? @operator : null, expr, 0)
        { }

        /// <summary>
        /// The unused int only tells this unvalidated overload apart from the validating one; the
        /// Serializer calls it directly, so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlNegate(SqlOperator @operator, SqlExpr expr, int __filler)
            : base(@operator, expr, 0)
        { }

        [ExcludeFromCodeCoverage]
        internal SqlNegate(SqlOperator @operator, SqlExpr expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@operator, expr) ? @operator : null, expr)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlNegate(ref LocationInfo locationInfo, SqlOperator @operator, SqlExpr expr)
            : base(ref locationInfo, @operator, expr)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlNegate(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SqlNegate(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Passes isError as true; NodeFactory uses this overload for error nodes that have a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlNegate(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlNegate(PlainAtom node)
            : base(node)
        { }

        #endregion

        #region ICompoundElement Members

        [ExcludeFromCodeCoverage]
        protected override int AstType
        { get { return SqlConstants.Negate; } }
        #endregion

        #region ICompoundElement Members

        /// <summary>
        /// See ICompoundElement.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the operator and slot 1 the operand, matching SlotCount of 2; any other
            // index, negative ones included, throws ArgumentException.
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
        /// Lets code that only knows SqlUnaryExpr swap the operand and still get back a SqlNegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlUnaryExpr CopyUnaryExpr(SqlExpr expr, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(expr, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public SqlNegate Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null expr keeps the current operand, so Copy() with no arguments clones the node;
            // the operator is always taken from this node.
            SqlNegate copy = SqlEmit.Instance.CreateNegate(Operator, expr ?? Expr);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through the context, and the result is a new node built from what
            // the context returns.
            return SqlEmit.Instance.CreateNegate(ctx.Apply<SqlOperator>(Operator), ctx.Apply<SqlExpr>(Expr));
        }

        #endregion

        #region Factories
        /// <summary>
        /// Created on first access and then kept in the static field for later reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlNegate, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// An implementation of a node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlNegate, Builder>
        {
            protected override SqlNegate CreateErrorNode(ref LocationInfo location)
            {
                return new SqlNegate(ref location);
            }

            protected override SqlNegate CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlNegate(text);
            }

            public override Builder CreateBuilder(SqlNegate node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region ChildSerializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlNegate>
        {
            public override long Key
            { get { return uniqueKey; } }

            protected override void WriteChildren(SqlNegate node, SerializerContext ctx)
            {
                // Operator must be written before Expr, because CreateObject reads them in that
                // order through C#'s left-to-right argument evaluation.
                ctx.Write(node.Operator);
                ctx.Write(node.Expr);
            }

            protected override SqlNegate CreateObject(SerializerContext ctx)
            {
                return new SqlNegate((SqlOperator) ctx.Read(), (SqlExpr) ctx.Read(), 0);
            }
        }
        #endregion

        #region Builder
        /// <summary>
        /// Builder class for constructing immutable SqlNegate objects.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlNegate>
        {


            /// <summary>
            /// Only the operand is taken from the origin; the operator is no builder member and
            /// comes back through Origin.Copy in BuildImpl.
            /// </summary>
            public Builder(SqlNegate origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    this.expr.Value = origin.Expr;
                }
            }

            public override int TypeId
            { get { return SqlConstants.Negate; } }

            public SqlExpr Expr
            {
                get { return expr.Value; }
                set { expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); }
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                where TNode : SqlExpr
            { return GetBuilder(factory, ref this.expr); }
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            { this.expr.SetBuilder(builder, this); }
            /// <summary>
            /// The ref-returning lambda hands the proxy the expr field itself rather than a copy of
            /// its value.
            /// </summary>
            public MemberProxy<SqlExpr> GetExprSlot()
            { return CreateMemberProxy(this, x => ref x.expr); }
            private Member<SqlExpr> expr;


            protected override SqlNegate BuildImpl()
            {
                // With an origin, the result keeps the origin's operator and takes the builder's
                // current operand.
                if (Origin != null)
                {
                    return Origin.Copy(expr.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, only the operand and Comments are passed, and an
                        // ArgumentNullException from this call is rethrown as the builder's
                        // missing-member exception.
                        return SqlEmit.Instance.Negate(expr.GetValue(), this.Comments);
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
        /// Returns the same child as Operator; IsNegation below is constant true for this node
        /// type.
        /// </summary>
        public SqlOperator Negative => Operator;
        /// <summary>
        /// Indicates whether the operand has a negation operator.
        /// </summary>
        public bool IsNegation=> true;
        /// <summary>
        /// The operand under the sign is the Expr child.
        /// </summary>
        public Snowflake.SnowConvert.Testbed.Contracts.IPredicateOperand GetSignedOperand()
        {
            return Expr;
        }
    }

}
