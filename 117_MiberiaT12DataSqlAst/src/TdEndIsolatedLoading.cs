/*
 * Represents a T12Data END ISOLATED LOADING statement as an immutable syntax-tree node, and
 * provides the factory, serializer and builder that create it. The statement's members travel
 * through every path in one order: END, optional CONCURRENT, ISOLATED, LOADING, FOR, QUERY_BAND,
 * the query-band literal, then the optional override-session clause. GetSlot, the serializer's
 * WriteChildren and CreateObject, and Replace all use this order, so it must stay the same in
 * each. New instances come from TdEmit.Instance, either directly or through Copy. The Builder
 * holds only the members that can change, and BuildImpl either copies an origin node or builds a
 * fresh one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Adds a leading END keyword and an optional override-session clause to the members inherited
    /// from TdBaseIsolatedLoading; in GetSlot, End_ is slot 0 and OverrideSession is slot 7, around
    /// the six inherited members.
    /// </summary>
    public class TdEndIsolatedLoading : TdBaseIsolatedLoading
    {
        [First]
        public readonly SqlKeyword End_;

        [After("QueryBandValue")]
        public readonly Option<TdOverrideSession> OverrideSession;

        public const string NodeName = "EndIsolatedLoading";

        #region Factory

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdEndIsolatedLoading, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdEndIsolatedLoading, Builder>
        {
            /// <summary>
            /// Error nodes built here carry only a location or raw text, so their member fields
            /// stay null or default.
            /// </summary>
            protected override TdEndIsolatedLoading CreateErrorNode(ref LocationInfo location)
            {
                return new TdEndIsolatedLoading(ref location);
            }

            protected override TdEndIsolatedLoading CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdEndIsolatedLoading(text);
            }

            public override Builder CreateBuilder(TdEndIsolatedLoading node)
            {
                return new Builder(node);
            }
        }

        #endregion Factory

        #region Constructors

        /// <summary>
        /// MemberValidation runs inside the chained constructor call, so a null required member
        /// throws before any field is set; the trailing 0 selects the unvalidated protected
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdEndIsolatedLoading(SqlKeyword end_, Option<TdKeyword> concurrent, TdKeyword isolated, TdKeyword loading, SqlKeyword @for, TdKeyword query_Band, SqlLiteralExpr queryBandValue, Option<TdOverrideSession> overrideSession) : this(MemberValidation(end_, isolated, loading, @for, query_Band, queryBandValue) ?  end_ : default(SqlKeyword), concurrent, isolated, loading, @for, query_Band, queryBandValue, overrideSession, 0)
        {
        }

        /// <summary>
        /// Checks only the required members; Concurrent and OverrideSession are Option values and
        /// may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword end_, TdKeyword isolated, TdKeyword loading, SqlKeyword @for, TdKeyword query_Band, SqlLiteralExpr queryBandValue)
        {
             // Only the first null member in this order is reported; for example, if both Isolated
             // and For are null, the exception names "Isolated".
             string memberNameWhichIsNull = end_ == null ? "End_" : isolated == null ? "Isolated" : loading == null ? "Loading" : @for == null ? "For" : query_Band == null ? "Query_Band" : queryBandValue == null ? "QueryBandValue" : default(string);

             if (memberNameWhichIsNull != null)
                    throw new ArgumentNullException(memberNameWhichIsNull, $"{nameof(TdEndIsolatedLoading)} must not contain null members.");

			 return true;
        }

        /// <summary>
        /// The unused __filler argument gives this overload its own signature, so it can take the
        /// same members as the validating internal constructor without running MemberValidation;
        /// the serializer's CreateObject calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdEndIsolatedLoading(SqlKeyword end_, Option<TdKeyword> concurrent, TdKeyword isolated, TdKeyword loading, SqlKeyword @for, TdKeyword query_Band, SqlLiteralExpr queryBandValue, Option<TdOverrideSession> overrideSession, int __filler) : base(concurrent, isolated, loading, @for, query_Band, queryBandValue, default)
        {
            this.End_ = end_;

            this.OverrideSession = overrideSession;
        }

        /// <summary>
        /// Works like the validating constructor above, but also records a source location;
        /// validation again runs as an argument expression, before the protected constructor
        /// assigns anything.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdEndIsolatedLoading(SqlKeyword end_, Option<TdKeyword> concurrent, TdKeyword isolated, TdKeyword loading, SqlKeyword @for, TdKeyword query_Band, SqlLiteralExpr queryBandValue, Option<TdOverrideSession> overrideSession, ref LocationInfo locationInfo) : this(ref locationInfo,
        MemberValidation(end_, isolated, loading, @for, query_Band, queryBandValue) ? end_ : default, concurrent, isolated, loading, @for, query_Band, queryBandValue, overrideSession)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdEndIsolatedLoading(ref LocationInfo locationInfo, SqlKeyword end_, Option<TdKeyword> concurrent, TdKeyword isolated, TdKeyword loading, SqlKeyword @for, TdKeyword query_Band, SqlLiteralExpr queryBandValue, Option<TdOverrideSession> overrideSession) : base(ref locationInfo, concurrent, isolated, loading, @for, query_Band, queryBandValue)
        {
            End_ = end_;

            OverrideSession = overrideSession;
        }

        [ExcludeFromCodeCoverage]
        protected TdEndIsolatedLoading(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdEndIsolatedLoading(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes isError true, marking the node as an error node that has a location but no
        /// members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdEndIsolatedLoading(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdEndIsolatedLoading(PlainAtom node) : base(node)
        {
        }

        #endregion Constructors

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.EndIsolatedLoading; }
        }

        /// <summary>
        /// Maps each child index to a member; Option members fill the slot through their own Fill,
        /// so an empty CONCURRENT or override session is handled by the Option rather than by a
        /// null check here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            return index switch
            {
                0 => slot.Fill(End_),
                1 => Concurrent.Fill(ref slot),
                2 => slot.Fill(Isolated),
                3 => slot.Fill(Loading),
                4 => slot.Fill(For),
                5 => slot.Fill(Query_Band),
                6 => slot.Fill(QueryBandValue),
                7 => OverrideSession.Fill(ref slot),
                _ => throw new ArgumentException("Index out of bounds"),
            };
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot; adding a member needs both changed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 8; }
        }

        /// <summary>
        /// Serves copy requests made through the base type, which cannot name an override session;
        /// passing default, a null nullable Option, makes Copy keep this node's OverrideSession.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdBaseIsolatedLoading CopyBaseIsolatedLoading(bool? concurrent, SqlLiteralExpr queryBandValue, ICopyTrackerTokenSource trackerTokenSource)
        {
            var concurrent_1 = concurrent;
            var queryBandValue_2 = queryBandValue;

            var trackerTokenSource_3 = trackerTokenSource;

            return Copy(concurrent_1, queryBandValue_2, default, trackerTokenSource_3);
        }

        /// <summary>
        /// Each null argument means "keep the current value"; End_, Isolated, Loading, For and
        /// Query_Band are always carried over unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdEndIsolatedLoading Copy(bool? concurrent = default(bool?), SqlLiteralExpr queryBandValue = default(SqlLiteralExpr), Option<TdOverrideSession>? overrideSession = default(Option<TdOverrideSession>?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // concurrent maps three ways: null keeps Concurrent, true creates a CONCURRENT
            // keyword, false gives an empty Option; for example, Copy(concurrent: false) removes
            // CONCURRENT from a node that had it.
            TdEndIsolatedLoading copy = TdEmit.Instance.CreateEndIsolatedLoading(End_, concurrent == default(bool?) ? Concurrent : concurrent == true ? (Option<TdKeyword>)(TdKeyword)Keyword.Concurrent : Option.Empty, Isolated, Loading, For, Query_Band, queryBandValue == default(SqlLiteralExpr) ? QueryBandValue : queryBandValue, overrideSession == null ? OverrideSession : overrideSession.Value);

            // Records the new node against the source so the token source can link copies back to
            // their originals.
            TrackCopy(copy, trackerTokenSource);

            return copy;
        }

        /// <summary>
        /// Runs the replacer context over every child in slot order and builds a new node from the
        /// results through TdEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateEndIsolatedLoading(ctx.Apply(End_), ctx.Apply(Concurrent), ctx.Apply(Isolated), ctx.Apply(Loading), ctx.Apply(For), ctx.Apply(Query_Band), ctx.Apply(QueryBandValue), ctx.Apply(OverrideSession));
        }

        #region Serializer

        /// <summary>
        /// The MEF Export attribute lets the serializer be discovered as an ISerializerDelegate;
        /// Key identifies this node type in serialized data, so it must not change once data has
        /// been written.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdEndIsolatedLoading>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Write order must match the read order in CreateObject exactly; Option members
            /// serialize themselves so that their empty state is kept.
            /// </summary>
            protected override void WriteChildren(TdEndIsolatedLoading node, SerializerContext ctx)
            {
                ctx.Write(node.End_);
                node.Concurrent.Serialize(ctx);
                ctx.Write(node.Isolated);
                ctx.Write(node.Loading);
                ctx.Write(node.For);
                ctx.Write(node.Query_Band);
                ctx.Write(node.QueryBandValue);
                node.OverrideSession.Serialize(ctx);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the reads occur in the order WriteChildren
            /// wrote them; the __filler overload is used, so no null check runs on deserialized
            /// members.
            /// </summary>
            protected override TdEndIsolatedLoading CreateObject(SerializerContext ctx)
            {
                return new TdEndIsolatedLoading((SqlKeyword)ctx.Read(), Option<TdKeyword>.Read(ctx), (TdKeyword)ctx.Read(), (TdKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), (SqlLiteralExpr)ctx.Read(), Option<TdOverrideSession>.Read(ctx), 0);
            }
        }

        const long uniqueKey = 639276723623742251;

        #endregion Serializer

        #region Builder

        /// <summary>
        /// Only CONCURRENT, the query-band literal and the override session can be edited; the
        /// keyword members come from the origin or from TdEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdEndIsolatedLoading>
        {
            private bool? concurrent;
            private Member<SqlLiteralExpr> queryBandValue;
            private Member<TdOverrideSession> overrideSession;

            /// <summary>
            /// With no origin, every field stays unset, and BuildImpl then builds a fresh node.
            /// </summary>
            public Builder(TdEndIsolatedLoading origin = default(TdEndIsolatedLoading)) : base(origin)
            {
                if (origin != null)
                {
                    // concurrent is set to true only when the origin has CONCURRENT; otherwise it
                    // stays null, which Copy treats as "keep", so an unchanged builder keeps the
                    // origin's empty Option.
                    if (origin.Concurrent.HasValue)
                    {
                        this.concurrent = origin.Concurrent.HasValue;
                    }
                    this.queryBandValue.Value = origin.QueryBandValue;
                    if (origin.OverrideSession.HasValue)
                    {
                        this.overrideSession.Value = origin.OverrideSession.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return TdConstants.EndIsolatedLoading; }
            }

            public bool? Concurrent
            {
                get
                {
                    return concurrent;
                }
                set
                {
                    this.concurrent = value;
                    SetModified();
                }
            }

            public SqlLiteralExpr QueryBandValue
            {
                get
                {
                    return queryBandValue.Value;
                }
                set
                {
                    // Null is rejected here because QueryBandValue is a required member of the
                    // node.
                    this.queryBandValue.SetValue(value ?? throw new ArgumentNullException(nameof(value), "QueryBandValue value can't be null."), this);
                }
            }

            /// <summary>
            /// Lets a child builder supply the query-band literal; BuildImpl reads it through
            /// queryBandValue.GetValue().
            /// </summary>
            public TBuilder GetQueryBandValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.queryBandValue);
            }

            public void SetQueryBandValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
            {
                queryBandValue.SetBuilder(builder, this);
            }

            /// <summary>
            /// Exposes the queryBandValue field by reference, so changes through the proxy act on
            /// this builder's member.
            /// </summary>
            public MemberProxy<SqlLiteralExpr> GetQueryBandValueSlot()
            {
                return CreateMemberProxy(this, b => ref b.queryBandValue);
            }

            public TdOverrideSession OverrideSession
            {
                get
                {
                    return overrideSession.Value;
                }
                set
                {
                    this.overrideSession.SetValue(value, this);
                }
            }

            public TBuilder GetOverrideSessionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdOverrideSession where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.overrideSession);
            }

            public void SetOverrideSessionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdOverrideSession
            {
                overrideSession.SetBuilder(builder, this);
            }

            public MemberProxy<TdOverrideSession> GetOverrideSessionSlot()
            {
                return CreateMemberProxy(this, b => ref b.overrideSession);
            }

            /// <summary>
            /// A child builder, if set, takes priority over a plain override-session value.
            /// </summary>
            protected override TdEndIsolatedLoading BuildImpl()
            {
                if (Origin != null)
                {
                    // The override session is always wrapped in Option.New, so Copy never takes
                    // its null "keep" path; the result always takes the builder's override session
                    // in place of the origin's.
                    return Origin.Copy(concurrent, this.queryBandValue.GetValue(), Option.New(((IBuilder<TdOverrideSession>)this.overrideSession.Builder)?.Build() ?? this.overrideSession.Value), this.CopyTrackerToken);
                }
                else
                {
                    // Without an origin, missing required members surface from TdEmit as
                    // ArgumentNullException, which is rethrown in the builder's missing-member
                    // form.
                    try
                    {
                        return TdEmit.Instance.EndIsolatedLoading(this.queryBandValue.GetValue(), concurrent, ((IBuilder<TdOverrideSession>)this.overrideSession.Builder)?.Build() ?? this.overrideSession.Value, Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }

        #endregion Builder
    }
}
