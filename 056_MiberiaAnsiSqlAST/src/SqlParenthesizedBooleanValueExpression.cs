/*
 * Models a parenthesized boolean expression as an AST node with three children: Lpar,
 * BooleanValueExpression and Rpar. The internal constructors check for nulls through
 * MemberValidation and then chain to protected constructors that assign the fields, while the
 * error constructors create nodes without children. GetSlot, SlotCount and the Serializer all use
 * the same child order, index 0 to 2. The Builder edits only the inner expression. With an origin
 * node it copies that node and keeps its parentheses; without one it asks SqlEmit to create the
 * node. Predicate decomposition is forwarded unchanged to the inner expression.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// A boolean value expression enclosed in parentheses. Predicate decomposition is delegated to the
    /// inner boolean expression.
    /// </summary>
    public class SqlParenthesizedBooleanValueExpression : SqlExpr
    {
        /// <summary>
        /// The <see cref="SqlParenthesizedBooleanValueExpression" /> fixed string.
        /// </summary>
        public const string NodeName = "ParenthesizedBooleanValueExpression";
        /// <summary>
        /// The parenthesis opening the expression.
        /// </summary>
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// The boolean expression contained within the parenthesis.
        /// </summary>
        public readonly SqlExpr BooleanValueExpression;
        /// <summary>
        /// The parenthesis closing the expression.
        /// </summary>
        public readonly SqlPunctuator Rpar;

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key, which tags serialized data for this node type.
        /// </summary>
        private const long uniqueKey = 639276723486582656L;

        /// <inheritdoc/>
        protected internal override Precedence Precedence =>
            Precedence.Assignment;

        /// <inheritdoc/>
        protected internal override PredicateNode DecomposePredicateNode(Snowflake.SnowConvert.Testbed.Contracts.PredicateDecompositionContext context) =>
            BooleanValueExpression.DecomposePredicateNode(context);

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes lpar
        /// through. Calling it inside the this(...) argument list makes the null check run before
        /// any field is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlParenthesizedBooleanValueExpression(SqlPunctuator lpar, SqlExpr booleanValueExpression, SqlPunctuator rpar)
            : this(MemberValidation(lpar, booleanValueExpression, rpar) ? lpar : null, booleanValueExpression, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, SqlExpr booleanValueExpression, SqlPunctuator rpar)
        {
            // Members are checked in declaration order, so only the first null is reported. For
            // example, if lpar and rpar are both null, the exception names "Lpar".
            string missingMember = lpar is null ? "Lpar"
                : booleanValueExpression is null ? "BooleanValueExpression"
                : rpar is null ? "Rpar"
                : null;
            if (missingMember != null)
            {
                // The missing member's name is passed as the parameter name, so callers see which
                // child was null.
                throw new ArgumentNullException(missingMember, "SqlParenthesizedBooleanValueExpression must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// __filler only separates this overload from the validating three-argument constructor. It
        /// assigns the fields unchecked, and the Serializer uses it when rebuilding nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlParenthesizedBooleanValueExpression(SqlPunctuator lpar, SqlExpr booleanValueExpression, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            Lpar = lpar;
            BooleanValueExpression = booleanValueExpression;
            Rpar = rpar;
        }

        /// <summary>
        /// Same validation as the three-argument constructor, but it also carries source location
        /// and chains with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlParenthesizedBooleanValueExpression(SqlPunctuator lpar, SqlExpr booleanValueExpression, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, booleanValueExpression, rpar) ? lpar : null, booleanValueExpression, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlParenthesizedBooleanValueExpression(ref LocationInfo locationInfo, SqlPunctuator lpar, SqlExpr booleanValueExpression, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            Lpar = lpar;
            BooleanValueExpression = booleanValueExpression;
            Rpar = rpar;
        }

        /// <summary>
        /// This overload and the ones below leave all three fields null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlParenthesizedBooleanValueExpression(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlParenthesizedBooleanValueExpression(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode, with isError set to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlParenthesizedBooleanValueExpression(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlParenthesizedBooleanValueExpression(PlainAtom node)
            : base(node)
        {
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.ParenthesizedBooleanValueExpression;

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indices 0 to 2 must stay in step with SlotCount (3) and with the order the
            // Serializer writes the children.
            switch (index)
            {
                case 0:
                    return slot.Fill(Lpar);
                case 1:
                    return slot.Fill(BooleanValueExpression);
                case 2:
                    return slot.Fill(Rpar);
                default:
                    // Any index outside 0 to 2 is rejected.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// The factory for <see cref="SqlParenthesizedBooleanValueExpression" /> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlParenthesizedBooleanValueExpression, Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Creates a copy of this node, optionally replacing the boolean expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlParenthesizedBooleanValueExpression Copy(SqlExpr booleanValueExpression = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passing null keeps the current expression, because ?? falls back to it, so Copy can
            // never clear the expression. Lpar and Rpar are always reused from this node.
            SqlParenthesizedBooleanValueExpression copy = SqlEmit.Instance.CreateParenthesizedBooleanValueExpression(Lpar, booleanValueExpression ?? BooleanValueExpression, Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            SqlEmit.Instance.CreateParenthesizedBooleanValueExpression(ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<SqlExpr>(BooleanValueExpression), ctx.Apply<SqlPunctuator>(Rpar));

        /// <summary>
        /// Gives the generic factory its error-node and builder constructors for this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlParenthesizedBooleanValueExpression, Builder>
        {
            protected override SqlParenthesizedBooleanValueExpression CreateErrorNode(ref LocationInfo location) =>
                new SqlParenthesizedBooleanValueExpression(ref location);

            protected override SqlParenthesizedBooleanValueExpression CreateErrorNode(Sequence<PlainAtom> text) =>
                new SqlParenthesizedBooleanValueExpression(text);

            public override Builder CreateBuilder(SqlParenthesizedBooleanValueExpression node) =>
                new Builder(node);
        }

        /// <summary>
        /// The Export attribute makes this class available to System.ComponentModel.Composition as
        /// an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlParenthesizedBooleanValueExpression>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(SqlParenthesizedBooleanValueExpression node, SerializerContext ctx)
            {
                ctx.Write<SqlPunctuator>(node.Lpar);
                ctx.Write<SqlExpr>(node.BooleanValueExpression);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the three reads happen in write order. The
            /// filler constructor means no null check runs while deserializing.
            /// </summary>
            protected override SqlParenthesizedBooleanValueExpression CreateObject(SerializerContext ctx) =>
                new SqlParenthesizedBooleanValueExpression((SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
        }

        /// <summary>
        /// Builder for <see cref="SqlParenthesizedBooleanValueExpression" /> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlParenthesizedBooleanValueExpression>
        {
            /// <summary>
            /// The expression is the only member the builder can change; the parentheses cannot be
            /// edited here.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> booleanValueExpression;

            /// <summary>
            /// With an origin, the builder starts from that node's expression; without one, the
            /// member starts unset.
            /// </summary>
            public Builder(SqlParenthesizedBooleanValueExpression origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    booleanValueExpression.Value = origin.BooleanValueExpression;
                }
            }

            public override int TypeId => SqlConstants.ParenthesizedBooleanValueExpression;

            public SqlExpr BooleanValueExpression
            {
                get => booleanValueExpression.Value;
                // Null is rejected straight away rather than at build time.
                set => booleanValueExpression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "BooleanValueExpression value can't be null."), this);
            }

            /// <summary>
            /// Gets or creates a nested builder for the expression through the given factory,
            /// working on the member field by reference.
            /// </summary>
            public TBuilder GetBooleanValueExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref booleanValueExpression);

            public void SetBooleanValueExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr =>
                booleanValueExpression.SetBuilder((IAstBuilder<SqlExpr>)builder, this);

            /// <summary>
            /// The accessor returns the field by reference, so the proxy reads and writes the
            /// builder's own member.
            /// </summary>
            public MemberProxy<SqlExpr> GetBooleanValueExpressionSlot() =>
                BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, new BaseBuilder.MemberAccessor<SqlExpr, Builder>(builder => ref builder.booleanValueExpression));

            protected override SqlParenthesizedBooleanValueExpression BuildImpl()
            {
                // If GetValue yields null, Copy falls back to the origin's expression, so the
                // result always has an expression.
                if (Origin is not null)
                {
                    return Origin.Copy(booleanValueExpression.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Only the expression and the comments are passed on.
                    return SqlEmit.Instance.ParenthesizedBooleanValueExpression(booleanValueExpression.GetValue(), Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // A null-argument failure is turned into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
