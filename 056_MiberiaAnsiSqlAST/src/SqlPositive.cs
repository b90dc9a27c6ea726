/*
 * Represents a unary plus applied to an SQL expression as an immutable node with an operator child
 * and an operand child. Nodes are made by validating constructors, by Copy and Replace via
 * SqlEmit.Instance.CreatePositive, by the nested Builder, or by the Serializer, with NodeFactory
 * making error nodes. Besides the shared operator-then-operand child order, this node takes part
 * in evaluation: Eval passes its operand's result, or an unresolvable marker, to context.Positive.
 * As a signed operand it reports IsNegation as false.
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
    [GrammarElement("+", true, false)]
    public class SqlPositive : SqlUnaryExpr, Snowflake.SnowConvert.Testbed.Contracts.ISignedLiteralOperand, ISqlEvaluableExpression
    {
        public const string NodeName = "Positive";
        static NodeFactory factory = null;
        private const long uniqueKey = 639276723486104967L;

        #region Node Members

        /// <summary>
        /// Throws ArgumentNullException naming the first null member, "Operator" before
        /// SqlExpr.NodeName, and otherwise returns true for use inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlOperator @operator, SqlExpr expr)
        {
            string paramName =
                (@operator == null) ? "Operator" :
                (expr == null) ? SqlExpr.NodeName : null;

            if (paramName != null)
                throw new ArgumentNullException(paramName, "SqlPositive must not contain null members.");

            return true;
        }

        #endregion

        #region Constructors

        [ExcludeFromCodeCoverage]
        internal SqlPositive(SqlOperator @operator, SqlExpr expr)
            : this(MemberValidation(@operator, expr) ? @operator : null, expr, 0)
        { }

        /// <summary>
        /// The int parameter only keeps this signature apart from the validating one;
        /// deserialization calls it and so bypasses MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlPositive(SqlOperator @operator, SqlExpr expr, int __filler)
            : base(@operator, expr, 0)
        { }

        /// <summary>
        /// Validates first, then passes on to the location-carrying overload, whose parameters are
        /// ordered differently so that the two signatures stay distinct.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlPositive(SqlOperator @operator, SqlExpr expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@operator, expr) ? @operator : null, expr)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlPositive(ref LocationInfo locationInfo, SqlOperator @operator, SqlExpr expr)
            : base(ref locationInfo, @operator, expr)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlPositive(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SqlPositive(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Always marks the node as an error, for NodeFactory.CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlPositive(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlPositive(PlainAtom node)
            : base(node)
        { }

        #endregion

        #region ICompoundElement Members

        [ExcludeFromCodeCoverage]
        protected override int AstType
        { get { return SqlConstants.Positive; } }
        #endregion

        #region ICompoundElement Members

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Operator sits in slot 0 and Expr in slot 1, two slots in all as SlotCount states,
            // and any other index throws ArgumentException.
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
        /// Keeps the concrete type when a base-class caller replaces the operand.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlUnaryExpr CopyUnaryExpr(SqlExpr expr, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(expr, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public SqlPositive Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null expr means the current operand is kept, while the operator always comes from
            // this node.
            SqlPositive copy = SqlEmit.Instance.CreatePositive(Operator, expr ?? Expr);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the context, and a new node is built from what comes
            // back.
            return SqlEmit.Instance.CreatePositive(ctx.Apply<SqlOperator>(Operator), ctx.Apply<SqlExpr>(Expr));
        }

        #endregion

        #region Factories
        /// <summary>
        /// Created on first access and kept in the static field for later reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlPositive, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// An implementation of a node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlPositive, Builder>
        {
            protected override SqlPositive CreateErrorNode(ref LocationInfo location)
            {
                return new SqlPositive(ref location);
            }

            protected override SqlPositive CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlPositive(text);
            }

            public override Builder CreateBuilder(SqlPositive node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region ChildSerializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlPositive>
        {
            public override long Key
            { get { return uniqueKey; } }

            protected override void WriteChildren(SqlPositive node, SerializerContext ctx)
            {
                // CreateObject reads the children back in this order, operator first and operand
                // second, relying on C#'s left-to-right argument evaluation.
                ctx.Write(node.Operator);
                ctx.Write(node.Expr);
            }

            protected override SqlPositive CreateObject(SerializerContext ctx)
            {
                return new SqlPositive((SqlOperator) ctx.Read(), (SqlExpr) ctx.Read(), 0);
            }
        }
        #endregion

        #region Builder
        /// <summary>
        /// Builder class for constructing immutable SqlPositive objects.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlPositive>
        {


            /// <summary>
            /// The origin's operand is copied into expr, while its operator stays with the origin
            /// and is reused when BuildImpl calls Copy.
            /// </summary>
            public Builder(SqlPositive origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    this.expr.Value = origin.Expr;
                }
            }

            public override int TypeId
            { get { return SqlConstants.Positive; } }

            public SqlExpr Expr
            {
                get { return expr.Value; }
                // A null value throws an ArgumentNullException naming "value".
                set { expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); }
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                where TNode : SqlExpr
            { return GetBuilder(factory, ref this.expr); }
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            { this.expr.SetBuilder(builder, this); }
            /// <summary>
            /// The ref lambda points the proxy at the expr field rather than at a copy.
            /// </summary>
            public MemberProxy<SqlExpr> GetExprSlot()
            { return CreateMemberProxy(this, x => ref x.expr); }
            private Member<SqlExpr> expr;


            protected override SqlPositive BuildImpl()
            {
                // Editing an existing node yields a copy with the origin's operator and the
                // builder's operand.
                if (Origin != null)
                {
                    return Origin.Copy(expr.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Building from scratch passes only the operand and Comments, and an
                        // ArgumentNullException is converted by GetMissingMemberException.
                        return SqlEmit.Instance.Positive(expr.GetValue(), this.Comments);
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
        /// Returns the same child as Operator.
        /// </summary>
        public SqlOperator Positive => Operator;
        /// <inheritdoc />
        public IExpressionEvalResult Eval(IExpressionEvaluationContext context)
        {
            // An operand that implements ISqlEvaluableExpression is evaluated first, and its
            // result goes to context.Positive along with this node. Any other operand is passed as
            // context.Unresolvable(), so context.Positive is still called and decides the outcome.
            if (Expr is ISqlEvaluableExpression evaluableExpr)
                return context.Positive(this, evaluableExpr.Eval(context));
            else
                return context.Positive(this, context.Unresolvable());
        }
        /// <summary>
        /// Indicates whether the operand has a negation operator.
        /// </summary>
        public bool IsNegation=> false;
        /// <summary>
        /// Returns the Expr child as the operand under the sign; IsNegation above stays false for
        /// this node type.
        /// </summary>
        public Snowflake.SnowConvert.Testbed.Contracts.IPredicateOperand GetSignedOperand()
        {
            return Expr;
        }
    }
}
