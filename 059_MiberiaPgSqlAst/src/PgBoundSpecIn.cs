// Added: the first commit uses this node class (PgEmit, the delegate provider, the parser and the
// matchers take it) but does not hold it; written from its callers, in the form of the other
// node classes of this part.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.Compound;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// FOR VALUES IN (...) partition bound.
    /// </summary>
    public class PgBoundSpecIn : PgPartitionBoundySpec
    {
        /// <summary>
        /// Set only by the member constructors; the error-node constructors never assign it, so on
        /// a node built for unparsed source both In and Exprs stay null.
        /// </summary>
        public readonly SqlKeyword In;
        public readonly SqlParenthesizedExpr Exprs;

        public const string NodeName = "BoundSpecIn";

        /// <summary>
        /// Each constructor reads this field, and the explicit static constructor fills it from
        /// PgLanguageServices.InitToken, so that type's static initialization has run before any
        /// PgBoundSpecIn is finished.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Returned as Key by the nested Serializer, which MEF finds through its Export attribute,
        /// so this value tags this node kind in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723710093591L;
        private static NodeFactory factory;

        static PgBoundSpecIn()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        internal PgBoundSpecIn(SqlKeyword @in, SqlParenthesizedExpr exprs)
            : this(MemberValidation(@in, exprs) ? @in : default, exprs, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @in, SqlParenthesizedExpr exprs)
        {
            // Checked in field order: with both null the exception names "In", and a null Exprs
            // alone names "Exprs".
            string fieldName =
                @in == null ? "In" :
                exprs == null ? "Exprs" :
                null;
            if (fieldName != null)
            {
                throw new ArgumentNullException(fieldName, "PgBoundSpecIn must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int only sets this signature apart from the validating one; the Serializer
        /// calls it directly, so deserialized members are stored without the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgBoundSpecIn(SqlKeyword @in, SqlParenthesizedExpr exprs, int __filler)
            : base(0)
        {
            _ = InitToken;
            In = @in;
            Exprs = exprs;
        }

        /// <summary>
        /// Validates like the two-argument constructor, then records locationInfo and passes
        /// isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgBoundSpecIn(SqlKeyword @in, SqlParenthesizedExpr exprs, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@in, exprs) ? @in : default, exprs)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgBoundSpecIn(ref LocationInfo locationInfo, SqlKeyword @in, SqlParenthesizedExpr exprs)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            In = @in;
            Exprs = exprs;
        }

        /// <summary>
        /// Keeps the location and the given error flag but sets neither member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgBoundSpecIn(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory to make an error node from raw text, leaving In and Exprs null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgBoundSpecIn(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Location-only error node: isError is passed as true, and NodeFactory uses it for located
        /// errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgBoundSpecIn(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgBoundSpecIn(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.BoundSpecIn;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is In and 1 is Exprs, matching SlotCount of 2 and the serializer's write
            // order; any other index throws.
            switch (index)
            {
                case 0: return slot.Fill(In);
                case 1: return slot.Fill(Exprs);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Created on first access without a lock, so concurrent first calls may each build a
        /// NodeFactory and the last assignment is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgBoundSpecIn, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public PgBoundSpecIn Copy(SqlParenthesizedExpr exprs = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null exprs keeps the current list and In is always carried over, so Copy() gives a
            // node with the same children, tracked through the given token source.
            var copy = PgEmit.Instance.CreateBoundSpecIn(In, exprs ?? Exprs);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through the replacer, so unlike Copy a rewrite can also substitute
            // the IN keyword.
            return PgEmit.Instance.CreateBoundSpecIn(ctx.Apply(In), ctx.Apply(Exprs));
        }

        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<PgBoundSpecIn, Builder>
        {
            protected override PgBoundSpecIn CreateErrorNode(ref LocationInfo location) => new PgBoundSpecIn(ref location);

            protected override PgBoundSpecIn CreateErrorNode(Sequence<PlainAtom> text) => new PgBoundSpecIn(text);

            public override Builder CreateBuilder(PgBoundSpecIn node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgBoundSpecIn>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PgBoundSpecIn node, SerializerContext ctx)
            {
                // Written as In then Exprs; CreateObject reads them back in that order, so the two
                // must change together.
                ctx.Write(node.In);
                ctx.Write(node.Exprs);
            }

            protected override PgBoundSpecIn CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the first Read is cast to the keyword
                // and the second to the parenthesized list; a stream holding other node types
                // fails at the cast.
                return new PgBoundSpecIn((SqlKeyword)ctx.Read(), (SqlParenthesizedExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgBoundSpecIn>
        {
            /// <summary>
            /// Only Exprs is held; the builder has no In member, so with an origin the keyword
            /// comes from Origin through Copy, and without one only Exprs and Comments reach the
            /// emitter.
            /// </summary>
            private Member<SqlParenthesizedExpr> exprs;

            public Builder(PgBoundSpecIn origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    exprs.Value = origin.Exprs;
                }
            }

            public override int TypeId => PgConstants.BoundSpecIn;

            public SqlParenthesizedExpr Exprs
            {
                get => this.exprs.Value;
                // A null list is rejected at assignment instead of at Build.
                set => this.exprs.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Exprs value can't be null."), this);
            }

            public TBuilder GetExprsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlParenthesizedExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.exprs);
            }

            public void SetExprsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParenthesizedExpr
            {
                this.exprs.SetBuilder(builder, this);
            }

            public MemberProxy<SqlParenthesizedExpr> GetExprsSlot()
            {
                // The static lambda returns a reference to the builder's own field, so the proxy
                // reads and writes exprs in place without capturing anything.
                return CreateMemberProxy(this, static builder => ref builder.exprs);
            }

            protected override PgBoundSpecIn BuildImpl()
            {
                if (Origin != null)
                {
                    // Passing CopyTrackerToken lets the new node be traced back to Origin.
                    return Origin.Copy(exprs.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // A missing Exprs makes the emitter throw ArgumentNullException, which the
                    // catch turns into the builder's missing-member error.
                    return PgEmit.Instance.BoundSpecIn(exprs.GetValue(), Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
