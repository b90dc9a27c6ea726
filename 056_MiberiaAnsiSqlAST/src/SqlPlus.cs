/*
 * Represents a binary "+" expression node in the SQL syntax tree. The node holds Left, Operator
 * and Right children and can evaluate itself through an evaluation context. The validating
 * constructors check for null children before chaining to the base. The filler and location
 * overloads skip that check and are used by the serializer and the factory. Copy, Replace and the
 * Builder create new nodes through SqlEmit.Instance instead of changing this one, and the
 * Serializer writes and reads the three children in the same slot order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.AST
{
	[GrammarElement("+", true, false)]
	[Category("Operator", true, false)]
	public class SqlPlus : SqlCalculationOperation, ISqlEvaluableExpression
    {
        public const string NodeName = "Plus";

        private static NodeFactory factory;

        private const long uniqueKey = 639276723486076577L;

        /// <summary>
        /// Returns the inherited Operator child under another name; it is the same object as
        /// Operator.
        /// </summary>
        public SqlOperator Plus => Operator;

        protected internal override Precedence Precedence => Precedence.Additive;

        /// <summary>
        /// Each side is evaluated on its own. A child that implements ISqlEvaluableExpression is
        /// evaluated with the same context, and any other child gives context.Unresolvable(). The
        /// two results are passed to context.Concat in left-then-right order, so a side that cannot
        /// be evaluated still reaches Concat.
        /// </summary>
        public IExpressionEvalResult Eval(IExpressionEvaluationContext context)
        {
            IExpressionEvalResult leftResult = Left is ISqlEvaluableExpression leftEvaluable
                ? leftEvaluable.Eval(context)
                : context.Unresolvable();
            IExpressionEvalResult rightResult = Right is ISqlEvaluableExpression rightEvaluable
                ? rightEvaluable.Eval(context)
                : context.Unresolvable();
            return context.Concat(leftResult, rightResult);
        }

        /// <summary>
        /// MemberValidation runs while the this(...) arguments are evaluated, so it throws before
        /// the base constructor sees any child. Its true result only passes left through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlPlus(SqlExpr left, SqlOperator @operator, SqlExpr right)
            : this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr left, SqlOperator @operator, SqlExpr right)
        {
            // Checks Left, then Operator, then Right, and names only the first missing one. With a
            // non-null left and a null operator and right, the exception's parameter name is
            // "Operator".
            string missingMember = left == null ? "Left" : @operator == null ? "Operator" : right == null ? "Right" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlPlus must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Skips MemberValidation entirely. The int argument only selects this overload, and the
        /// Serializer uses it to rebuild nodes from stored children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlPlus(SqlExpr left, SqlOperator @operator, SqlExpr right, int __filler)
            : base(left, @operator, right, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        internal SqlPlus(SqlExpr left, SqlOperator @operator, SqlExpr right, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlPlus(ref LocationInfo locationInfo, SqlExpr left, SqlOperator @operator, SqlExpr right)
            : base(ref locationInfo, left, @operator, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlPlus(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlPlus(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Builds an error node at the given location by passing isError as true to the base;
        /// NodeFactory uses it for location-only error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlPlus(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlPlus(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.Plus;

        /// <summary>
        /// Maps slot indexes to children in fixed order: 0 is Left, 1 is Operator, 2 is Right,
        /// which matches SlotCount of 3. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((ICompound)Left);
                case 1:
                    return slot.Fill((Atom)Operator);
                case 2:
                    return slot.Fill((ICompound)Right);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Created on first access and cached in the static factory field; later reads return that
        /// same instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlPlus, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Both base copy hooks forward to Copy, so copying through a SqlCalculationOperation or
        /// SqlBinaryOperation reference still yields a SqlPlus.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlCalculationOperation CopyCalculationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, right, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, right, trackerTokenSource);
        }

        /// <summary>
        /// A null argument keeps the current child, so Copy() duplicates both sides and Copy(x)
        /// replaces only Left. The Operator is always carried over, and the result is passed to
        /// TrackCopy with the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlPlus Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlPlus copy = SqlEmit.Instance.CreatePlus(left ?? Left, Operator, right ?? Right);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Runs every child, the Operator included, through the replacer context and builds a fresh
        /// node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreatePlus(ctx.Apply<SqlExpr>(Left), ctx.Apply<SqlOperator>(Operator), ctx.Apply<SqlExpr>(Right));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlPlus, Builder>
        {
            protected override SqlPlus CreateErrorNode(ref LocationInfo location)
            {
                return new SqlPlus(ref location);
            }

            protected override SqlPlus CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlPlus(text);
            }

            public override Builder CreateBuilder(SqlPlus node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlPlus>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlPlus node, SerializerContext ctx)
            {
                ctx.Write<SqlExpr>(node.Left);
                ctx.Write<SqlOperator>(node.Operator);
                ctx.Write<SqlExpr>(node.Right);
            }

            /// <summary>
            /// The three Read calls are evaluated left to right as constructor arguments, so they
            /// consume values in the Left, Operator, Right order that WriteChildren wrote. The
            /// filler overload means no null check is applied here.
            /// </summary>
            protected override SqlPlus CreateObject(SerializerContext ctx)
            {
                return new SqlPlus((SqlExpr)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlPlus>
        {
            private BaseBuilder.Member<SqlExpr> left;
            private BaseBuilder.Member<SqlExpr> right;

            /// <summary>
            /// When an existing node is given, both child members start with that node's Left and
            /// Right. The builder stores no operator; with an Origin, BuildImpl takes it from
            /// Origin through Copy.
            /// </summary>
            public Builder(SqlPlus origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    left.Value = origin.Left;
                    right.Value = origin.Right;
                }
            }

            public override int TypeId => SqlConstants.Plus;

            public SqlExpr Left
            {
                get => left.Value;
                // A null value throws ArgumentNullException before anything is stored.
                set => left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this);
            }

            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref left);
            }

            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                left.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetLeftSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.left);
            }

            public SqlExpr Right
            {
                get => right.Value;
                set => right.SetValue(value ?? throw new ArgumentNullException("value", "Right value can't be null."), this);
            }

            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref right);
            }

            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                right.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetRightSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.right);
            }

            /// <summary>
            /// With an Origin, the node is built by copying it, so the origin's Operator is reused
            /// and a null member value falls back to the origin's child through Copy. Without an
            /// Origin, SqlEmit.Instance.Plus creates the node with the builder's Comments. An
            /// ArgumentNullException raised there is rethrown as the exception
            /// GetMissingMemberException builds from it.
            /// </summary>
            protected override SqlPlus BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.Plus(left.GetValue(), right.GetValue(), Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
