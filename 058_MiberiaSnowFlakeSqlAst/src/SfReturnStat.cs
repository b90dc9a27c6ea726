/*
 * Represents a Snowflake SQL RETURN statement as an immutable syntax node that holds a keyword and
 * an expression. The internal constructors check both members, throwing ArgumentNullException with
 * the name of the first null one, and then chain to protected constructors that only assign
 * fields. The error-node constructors leave both members null. The node exposes its children by
 * slot index, Return then Expr, and the serializer writes and reads them in the same order. Edits
 * go through the nested Builder, which changes only the expression and rebuilds by copying its
 * origin or by calling SfEmit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfReturnStat : SqlStat, ISfCompound
    {
        public readonly SqlKeyword Return;
        public readonly SqlExpr Expr;

        [ExcludeFromCodeCoverage]
        internal SfReturnStat(SqlKeyword @return, SqlExpr expr)
            : this(MemberValidation(@return, expr) ? @return : null,
                   expr,
                   0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @return, SqlExpr expr)
        {
            // Return is checked first, so when both members are null the exception names "Return".
            var missing = @return == null ? "Return" :
                          expr == null ? "Expr" :
                          null;

            if (missing != null)
            {
                throw new System.ArgumentNullException(missing, "SfReturnStat" + " must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused int parameter only sets this unchecked overload apart from the internal one
        /// with the same two node parameters. The serializer relies on it to rebuild nodes without
        /// checking them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfReturnStat(SqlKeyword @return, SqlExpr expr, int __filler)
            : base(0)
        {
            // The discarded read refers to the static field that the static constructor sets. Its
            // value is not used here.
            _ = InitToken;

            this.Return = @return;
            this.Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        internal SfReturnStat(SqlKeyword @return, SqlExpr expr, ref LocationInfo locationInfo)
            : this(ref locationInfo,
                  MemberValidation(@return, expr) ? @return : null, expr)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfReturnStat(ref LocationInfo locationInfo, SqlKeyword @return, SqlExpr expr)
            : base(ref locationInfo, false)
        {
            _ = InitToken;

            this.Return = @return;
            this.Expr = expr;
        }

        /// <summary>
        /// Builds an error node whose Return and Expr stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfReturnStat(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds a node from raw text. The factory's CreateErrorNode(text) calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfReturnStat(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always passes isError as true, so this is the location-only error node that the factory
        /// creates.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfReturnStat(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SfReturnStat(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        static SfReturnStat()
        {
            InitToken = SfLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SfConstants.ReturnStat;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Return and slot 1 is Expr. SlotCount must stay at 2 to match, and any
            // other index throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(Return);
                case 1:
                    return slot.Fill(Expr);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SfReturnStat, Builder> Factory
        {
            get
            {
                // The factory is created lazily on first access without a lock, so concurrent
                // first reads may each create one and the last write is kept.
                return factory ?? (factory = new Factory1076());
            }
        }

        static Factory1076 factory;

        [ExcludeFromCodeCoverage]
        public SfReturnStat Copy(SqlExpr expr = null,
                                ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The keyword is always carried over. A null expr argument keeps the current Expr, so
            // Copy() with no arguments duplicates the node, and passing null cannot clear Expr.
            var result = SfEmit.Instance.CreateReturnStat(this.Return, expr ?? Expr);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to both children, including the keyword, and emits a
            // new node from the results.
            return SfEmit.Instance.CreateReturnStat(ctx.Apply(this.Return), ctx.Apply(this.Expr));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return SfLanguageServices.Instance; }
        }

        [ExcludeFromCodeCoverage]
        private class Factory1076 : Factory<SfReturnStat, Builder>
        {
            protected override SfReturnStat CreateErrorNode(ref LocationInfo location)
            {
                return new SfReturnStat(ref location);
            }

            protected override SfReturnStat CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfReturnStat(text);
            }

            public override Builder CreateBuilder(SfReturnStat node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets composition discover this serializer as an
        /// ISerializerDelegate. Its Key is the uniqueKey constant.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SfReturnStat>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SfReturnStat node, SerializerContext ctx)
            {
                // The write order, Return then Expr, must match the two ctx.Read calls in
                // CreateObject.
                ctx.Write((SqlKeyword)node.Return);
                ctx.Write((SqlExpr)node.Expr);
            }

            protected override SfReturnStat CreateObject(SerializerContext ctx)
            {
                // Uses the filler overload, so deserialized nodes skip the null-member check.
                return new SfReturnStat((SqlKeyword)ctx.Read(),
                                (SqlExpr)ctx.Read(), 0);
            }
        }


        public const string NodeName = "ReturnStat";
        static readonly Nil InitToken;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfReturnStat>
        {
            /// <summary>
            /// The builder tracks only the expression. The keyword cannot be edited here: a copy
            /// keeps the origin's keyword, and a new node gets only the expression and comments
            /// passed to SfEmit.ReturnStat.
            /// </summary>
            private Member<SqlExpr> expr;

            public Builder(SfReturnStat origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.expr.Value = origin.Expr;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SfConstants.ReturnStat;
                }
            }

            public SqlExpr Expr
            {
                get
                {
                    return expr.Value;
                }
                set
                {
                    // Null is rejected before SetValue, which also receives this builder.
                    expr.SetValue(value ?? throw new System.ArgumentNullException("value", "Expr value can't be null."), this);
                }
            }


            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the expr member by reference, so the base builder can install or reuse a
                // child builder in it.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr);
            }
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                expr.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr> GetExprSlot()
            {
                // The lambda returns a ref to the expr field, so the proxy can read and replace
                // the member on whichever builder it is given.
                return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.expr);
            }

            protected override SfReturnStat BuildImpl()
            {
                // With an origin, building is a copy. If the expression value is null, Copy falls
                // back to the origin's Expr.
                if (Origin != null)
                {
                    return Origin.Copy(
                        expr: this.expr.GetValue(),
                        trackerTokenSource: this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, an ArgumentNullException, for example one raised when
                    // Expr was never set, is turned into this builder's missing-member exception.
                    return SfEmit.Instance.ReturnStat(expr: this.expr.GetValue(), this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        /// <summary>
        /// The value is returned as the serializer's Key.
        /// </summary>
        const long uniqueKey = 637795730220824686L;
    }
}
