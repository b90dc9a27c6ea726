/*
 * Represents a two-child AST node, a SqlKeyword named For followed by a parenthesized expression,
 * and supplies the factory, serializer, builder and copy support that create, store, rebuild and
 * copy it. The internal constructors run MemberValidation, which throws on a null child. The
 * protected overloads, reached through an extra int or a leading location, assign the children
 * without checking, and the serializer relies on them. Tree walkers see the children through two
 * numbered slots, For at 0 and Expression at 1. The Builder edits only Expression: when
 * rebuilding, For comes from the origin node, and with no origin the node comes from
 * GPEmit.Instance.ForExpr.
 */
#pragma warning disable 1591

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using static Miberia.AnsiSql.AST.SqlEmit;
using static Miberia.Pg.Sql.Ast.PgEmit;
using static Miberia.Pg.Sql.Ast.PgLanguageServices;

namespace Miberia.GP.Sql.Ast
{
    /// <summary>
    /// Encapsulates the AST representation of ForExpr
    /// </summary>
    public class GPForExpr : GPCompound
    {
        /// <summary>
        /// ForExpr For Member
        /// </summary>
        public readonly SqlKeyword For;
        /// <summary>
        /// ForExpr Expression Member
        /// </summary>
        public readonly SqlParenthesizedExpr Expression;

        /// <summary>
        /// Name of the ForExpr node.
        /// </summary>
        public const string NodeName = "ForExpr";

        /// <summary>
        /// The factory used to instantiate this node.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// MemberValidation runs inside the argument list, so the null check happens before the
        /// chained constructor. The ': null' branch is never taken, because the check either
        /// returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPForExpr(SqlKeyword @for, SqlParenthesizedExpr expression) : this(MemberValidation(@for, expression) ? @for : null, expression, 0) { }

        /// <summary>
        /// For is checked before Expression, and only the first null member is reported as the
        /// exception's parameter name. If both are null, the name given is "For". Returning true
        /// lets the call sit inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword @for, SqlParenthesizedExpr expression)
        {
            var invalidMember =
                @for == null ? nameof(For) :
                expression == null ? nameof(Expression) : null;

            if (invalidMember != null)
            {
                throw new ArgumentNullException(invalidMember, $"GPForExpr must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The int parameter only tells this unchecked overload apart from the validating internal
        /// one with the same two node parameters. Both the validating constructor and
        /// Serializer.CreateObject end here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPForExpr(SqlKeyword @for, SqlParenthesizedExpr expression, int __filler) : base(0)
        {
            For = @for;
            Expression = expression;
        }

        /// <summary>
        /// Applies the same null check as the two-argument constructor, then records the source
        /// location through the protected overload below, which passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPForExpr(SqlKeyword @for, SqlParenthesizedExpr expression, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@for, expression) ? @for : null, expression) {}
        [ExcludeFromCodeCoverage]
        protected GPForExpr(ref LocationInfo locationInfo, SqlKeyword @for, SqlParenthesizedExpr expression) : base(ref locationInfo, false)
        {
            For = @for;
            Expression = expression;
        }

        [ExcludeFromCodeCoverage]
        protected GPForExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        /// <summary>
        /// These error-node constructors never assign For or Expression, so both stay null on nodes
        /// made from raw text or from a location alone. Code reading these members must allow for
        /// null on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal GPForExpr(Sequence<PlainAtom> text) : base(text) {}

        [ExcludeFromCodeCoverage]
        protected internal GPForExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected GPForExpr(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType => GPConstants.ForExpr;

        /// <summary>
        /// Slot indexes must agree with SlotCount. Index 0 maps to For and 1 to Expression; any
        /// other index, including a negative one, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill(For),
            1 => slot.Fill(Expression),
            _ => throw new ArgumentException("Index out of bounds"),
        };

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// The public node factory that produces the ForExpr ast node or its builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<GPForExpr, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Factory that produces an instance of ast node: ForExpr or its builder using predefined production rules.
        /// </summary>
        class NodeFactory : Factory<GPForExpr, Builder> {
            /// <summary>
            /// Error nodes come from the location and raw-text constructors. A builder made by
            /// CreateBuilder keeps the given node as its origin, so building it goes through that
            /// node's Copy.
            /// </summary>
            protected override GPForExpr CreateErrorNode(ref LocationInfo location) => new GPForExpr(ref location);
            protected override GPForExpr CreateErrorNode(Sequence<PlainAtom> text) => new GPForExpr(text);
            public override Builder CreateBuilder(GPForExpr node) => new Builder(node);
        }

        /// <summary>
        /// Serializer used by the serializer plugin to write and read this node.
        /// </summary>
        [ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<GPForExpr>
        {
            /// <summary>
            /// Returns the constant uniqueKey declared below as this serializer's identifying key.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// For is written before Expression, and CreateObject reads them back in that same
            /// order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(GPForExpr node, SerializerContext ctx)
            {
                ctx.Write(node.For);
                ctx.Write(node.Expression);
            }

            protected override GPForExpr CreateObject(SerializerContext ctx)
            {
                // Uses the int overload, so deserialized children are assigned without the null
                // check. If the stream holds another node type at either position, the cast throws
                // InvalidCastException.
                return new GPForExpr(
                    (SqlKeyword)ctx.Read(),
                    (SqlParenthesizedExpr)ctx.Read(), 0
                );
            }
        }

        const long uniqueKey = 639276723828071137L;

        /// <summary>
        /// Builder class used to produce forexpr ast nodes under a controlled step by step assembly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<GPForExpr>
        {
            /// <summary>
            /// Holds either a finished Expression node or a child builder for it. For has no member
            /// here, so the builder can't change it.
            /// </summary>
            BaseBuilder.Member<SqlParenthesizedExpr> expression;

            public Builder(GPForExpr origin = null) : base(origin)
            {
                // Only Expression is seeded from the origin; BuildImpl later reuses the origin's
                // For through Copy.
                if (origin != null)
                {
                    expression.Value = origin.Expression;
                }
            }

            public override int TypeId => GPConstants.ForExpr;

            /// <summary>
            /// Gets or sets the value for the Expression child of the ForExpr node under construction.
            /// </summary>
            /// <value>The builder for the Expression child of the ForExpr node under construction.</value>
            public SqlParenthesizedExpr Expression
            {
                get => expression.Value;
                // Null is rejected at assignment with ArgumentNullException instead of surfacing
                // later at build time.
                set => expression.SetValue(value ?? throw new ArgumentNullException("value", "Expression value can't be null."), this);
            }

            /// <summary>
            /// Passes the member by reference so the base class can store the child builder made by
            /// the given factory.
            /// </summary>
            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode:SqlParenthesizedExpr where TBuilder: BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref expression);

            public SqlParenthesizedExpr.Builder GetExpressionBuilder() => GetExpressionBuilder<SqlParenthesizedExpr, SqlParenthesizedExpr.Builder>(SqlParenthesizedExpr.Factory);

            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SqlParenthesizedExpr => expression.SetBuilder(builder, this);

            /// <summary>
            /// The static lambda returns a reference to the field, so the proxy reaches the member
            /// without capturing this builder.
            /// </summary>
            public MemberProxy<SqlParenthesizedExpr> GetExpressionSlot() => CreateMemberProxy(this, static builder => ref builder.expression);

            protected override GPForExpr BuildImpl()
            {
                // With an origin, the node is built through Copy, which keeps For and tracks the
                // copy with this builder's token. Without an origin, GPEmit.Instance.ForExpr
                // creates the node with the collected comments.
                if (Origin != null) return Origin.Copy(expression.GetValue(), CopyTrackerToken);
                try
                {
                    return GPEmit.Instance.ForExpr(expression.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException raised while creating the node is rethrown as the
                    // builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        /// <summary>
        /// Produces a copy with all of the provided replaced children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public GPForExpr Copy(SqlParenthesizedExpr expression = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null expression argument keeps the current Expression, so passing null can't clear
            // it, and For is always carried over. For example, Copy() with no arguments gives a
            // new node holding the same two children.
            var newNode = GPEmit.Instance.CreateForExpr(For, expression ?? Expression);
            // Records the new node against this one through TrackCopy, using the given token
            // source, before returning it.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        /// <summary>
        /// The replacer context processes each child, For first and then Expression, and the
        /// results form the new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => GPEmit.Instance.CreateForExpr(
            ctx.Apply(For),
            ctx.Apply(Expression)
        );
    }
}
#pragma warning restore 1591
