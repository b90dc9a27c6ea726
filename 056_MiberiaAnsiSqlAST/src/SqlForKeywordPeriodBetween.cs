/*
 * Models a SQL temporal clause as a compound node with readonly members: For, a system or business
 * time keyword, Between, an optional asymmetric or symmetric keyword, and an expression. Only
 * Keyword may be absent; it is held in an Option and is therefore left out of null validation.
 * Slots, serialization writes and deserialization reads all follow the same five-position order,
 * and the optional keyword at position 3 is handled by the Option itself. Changed versions come
 * from Copy or from the nested Builder, which edits SystemTime, Keyword and Expression and
 * re-emits the node through SqlEmit.Instance.
 */
using System.Diagnostics.CodeAnalysis;
using System;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Serialization = Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
    public class SqlForKeywordPeriodBetween : SqlForKeywordTime
    {
        public readonly SqlKeyword Between;
        public readonly Option<SqlAsymmetricSymmetricKeyword> Keyword;
        public readonly SqlExpr Expression;

        public const string NodeName = "ForKeywordPeriodBetween";

        /// <summary>
        /// Validation runs in the initializer, so a null required member throws before the base
        /// constructor runs. keyword is not checked because the Option represents its absence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlForKeywordPeriodBetween(SqlKeyword @for, SqlSystemBusinessTimeKeyword systemTime, SqlKeyword between, Option<SqlAsymmetricSymmetricKeyword> keyword, SqlExpr expression)
            : this((MemberValidation(@for, systemTime, between, expression) ? @for : default(SqlKeyword)), systemTime, between, keyword, expression, 0)
        {}

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword @for, SqlSystemBusinessTimeKeyword systemTime, SqlKeyword between, SqlExpr expression)
        {
            // Reports the first null in the order For, SystemTime, Between, Expression. For
            // example, if only Between and Expression are null, paramName is "Between".
            string paramName = @for == null ? "For" : systemTime == null ? "SystemTime" : between == null ? "Between" : expression == null ? "Expression" : default(string);

            if (paramName != null) throw new ArgumentNullException(paramName, "SqlForKeywordPeriodBetween must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int filler only separates this unchecked overload from the validating one. The
        /// serializer's CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlForKeywordPeriodBetween(SqlKeyword @for, SqlSystemBusinessTimeKeyword systemTime, SqlKeyword between, Option<SqlAsymmetricSymmetricKeyword> keyword, SqlExpr expression, int __filler)
            : base(@for, systemTime, (int) 0)
        {
            this.Between = between;
            this.Keyword = keyword;
            this.Expression = expression;
        }

        /// <summary>
        /// Applies the same validation as the other internal constructor and also keeps source
        /// location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlForKeywordPeriodBetween(SqlKeyword @for, SqlSystemBusinessTimeKeyword systemTime, SqlKeyword between, Option<SqlAsymmetricSymmetricKeyword> keyword, SqlExpr expression, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(@for, systemTime, between, expression) ? @for : default(SqlKeyword)), systemTime, between, keyword, expression)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlForKeywordPeriodBetween(ref LocationInfo locationInfo, SqlKeyword @for, SqlSystemBusinessTimeKeyword systemTime, SqlKeyword between, Option<SqlAsymmetricSymmetricKeyword> keyword, SqlExpr expression)
            : base(ref locationInfo, @for, systemTime)
        {
            this.Between = between;
            this.Keyword = keyword;
            this.Expression = expression;
        }

        /// <summary>
        /// isError is forwarded so the base can mark the node as an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlForKeywordPeriodBetween(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {}

        [ExcludeFromCodeCoverage]
        protected internal SqlForKeywordPeriodBetween(Sequence<PlainAtom> text) : base(text){}

        // Use it to create a ForKeywordPeriodBetween partial node with just locations
        [ExcludeFromCodeCoverage]
        protected internal SqlForKeywordPeriodBetween(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {}

		[ExcludeFromCodeCoverage]
        protected SqlForKeywordPeriodBetween(PlainAtom node) : base( node) {}
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.ForKeywordPeriodBetween; } }

        /// <summary>Gets a slot for a given index.</summary>
        /// <remarks>See <see cref="Compound.GetSlot"/> method.</remarks>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // At index 3 the Option fills the slot itself instead of slot.Fill, since the keyword
            // may be absent. Indices outside 0 to 4 throw, which matches SlotCount.
            switch (index)
            {
                case 0: return slot.Fill(For);
                case 1: return slot.Fill(SystemTime);
                case 2: return slot.Fill(Between);
                case 3: return Keyword.Fill(ref slot);
                case 4: return slot.Fill(Expression);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        /// <summary>
        /// Created on the first access to Factory and cached here for later reads.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlForKeywordPeriodBetween, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        const long uniqueKey = 639276723485819942L;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlForKeywordPeriodBetween, Builder>
        {
            /// <summary>
            /// Error nodes use the location-only or text-only constructors, which assign none of
            /// Between, Keyword or Expression.
            /// </summary>
            protected override SqlForKeywordPeriodBetween CreateErrorNode(ref LocationInfo location) { return new SqlForKeywordPeriodBetween(ref location); }
            protected override SqlForKeywordPeriodBetween CreateErrorNode(Sequence<PlainAtom> text) { return new SqlForKeywordPeriodBetween(text); }
            public override Builder CreateBuilder(SqlForKeywordPeriodBetween node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        protected override SqlForKeywordTime CopyForKeywordTime(SystemBusinessTimeKeyword? systemTime, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Bridges the base-class copy hook to Copy, changing only SystemTime.
            return this.Copy(systemTime: systemTime, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// A null argument keeps the current member, so Copy can replace the optional keyword but
        /// cannot remove it. A given kind becomes a new keyword node through SqlEmit.Instance. For
        /// and Between are always reused, and TrackCopy records the copy against the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlForKeywordPeriodBetween Copy(SystemBusinessTimeKeyword? systemTime = null/*SystemTime*/, AsymmetricSymmetricKeyword? keyword = null/*Keyword*/, SqlExpr expression = null/*Expression*/, ICopyTrackerTokenSource trackerTokenSource = null)
        {            SqlForKeywordPeriodBetween copy = SqlEmit.Instance.CreateForKeywordPeriodBetween(this.For, systemTime == null ? this.SystemTime : SqlEmit.Instance.SystemBusinessTimeKeyword(systemTime.Value), this.Between, keyword == null ? this.Keyword : SqlEmit.Instance.AsymmetricSymmetricKeyword(keyword.Value), expression ?? this.Expression);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every member, including the Option, is passed through ctx.Apply, and a new node is
            // emitted from the results.
            return SqlEmit.Instance.CreateForKeywordPeriodBetween(ctx.Apply(this.For), ctx.Apply(this.SystemTime), ctx.Apply(this.Between), ctx.Apply(this.Keyword), ctx.Apply(this.Expression));
        }

        [System.ComponentModel.Composition.Export(typeof(Serialization.ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<SqlForKeywordPeriodBetween>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlForKeywordPeriodBetween node, Serialization.SerializerContext ctx)
            {
                // This order must match CreateObject and GetSlot. The optional keyword writes
                // itself through Option.Serialize so that Option.Read can read it back at the same
                // position.
                ctx.Write(node.For);
                ctx.Write(node.SystemTime);
                ctx.Write(node.Between);
                node.Keyword.Serialize(ctx);
                ctx.Write(node.Expression);
            }

            protected override SqlForKeywordPeriodBetween CreateObject(Serialization.SerializerContext ctx)
            {
                // Reads the children back in write order and uses the unchecked constructor, which
                // skips null validation.
                return new SqlForKeywordPeriodBetween((SqlKeyword)ctx.Read(), (SqlSystemBusinessTimeKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlAsymmetricSymmetricKeyword>.Read(ctx), (SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlForKeywordPeriodBetween>
        {
            /// <summary>
            /// An origin seeds the SystemTime kind and the Expression node. It seeds the keyword
            /// kind only when the origin has one.
            /// </summary>
            public Builder(SqlForKeywordPeriodBetween origin = null) : base(origin) {
                if (origin != null) {
                    systemTime = (SystemBusinessTimeKeyword) origin.SystemTime.Kind;
                    if (origin.Keyword.HasValue)
                    {
                        keyword = (AsymmetricSymmetricKeyword) origin.Keyword.Value.Kind;
                    }
                    expression.Value = origin.Expression;
                }
            }

            public override int TypeId { get { return SqlConstants.ForKeywordPeriodBetween; } }

                        /// <summary>Sets or gets the SystemTime member of this builder.</summary>
            public SystemBusinessTimeKeyword SystemTime
            {
                get { return systemTime; }
                set { if (this.Origin != null); systemTime = value; SetModified(); }
            }
            SystemBusinessTimeKeyword systemTime;

            /// <summary>Sets or gets the Keyword member of this builder.</summary>
            public AsymmetricSymmetricKeyword? Keyword
            {
                get { return keyword; }
                // Keyword accepts null, unlike Expression. With an origin, null makes Copy keep
                // the origin's keyword: an origin that has a keyword and a builder set to null
                // still builds a node with that keyword.
                set { keyword = value; SetModified(); }
            }
            AsymmetricSymmetricKeyword? keyword;

            BaseBuilder.Member<SqlExpr> expression;

            /// <summary>Sets or gets the Expression node of this builder.</summary>
            public SqlExpr Expression
            {
                get { return expression.Value; }
                // Null is rejected at assignment. An Expression that is never set is left to the
                // ArgumentNullException handling in BuildImpl.
                set { expression.SetValue(value ?? throw new ArgumentNullException("value", "Expression value can't be null."), this); }
            }

                        /// <summary>Gets a specific builder for the Expression node of this builder.</summary>
            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref expression);
            }

            /// <summary>Sets a builder for the Expression member of this builder.</summary>
            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                expression.SetBuilder(builder, this);
            }

            /// <summary>Gets a member proxy to the Expression</summary>
            public MemberProxy<SqlExpr> GetExpressionSlot()
            {
                 // The proxy refers to the expression field by reference, so edits land on this
                 // builder's own member.
                 return CreateMemberProxy(this, builder => ref builder.expression);
            }

            protected override SqlForKeywordPeriodBetween BuildImpl()
            {
                // Because systemTime is non-nullable, it always reaches Copy as a value, so the
                // copy gets a newly emitted SystemTime keyword. A null keyword or expression keeps
                // the origin's member.
                if (this.Origin != null) {
                    return this.Origin.Copy(systemTime, keyword, expression.GetValue(), this.CopyTrackerToken);
                }
                // Without an origin, the node is emitted from the builder's values and comments.
                // An ArgumentNullException for a missing member is rethrown via
                // GetMissingMemberException.
                try {
                    return SqlEmit.Instance.ForKeywordPeriodBetween(
                            systemTime: systemTime,
                            expression: expression.GetValue(),
                            keyword: keyword,
                            comments: this.Comments);
                }
                catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
