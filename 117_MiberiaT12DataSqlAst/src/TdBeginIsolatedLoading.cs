/*
 * Represents a parsed statement of the form BEGIN [CONCURRENT] ISOLATED LOADING ON tables USING
 * QUERY_BAND value, with an optional in-session clause, as an immutable syntax-tree node. It
 * exposes its ten children as ordered slots for generic traversal and rebuilds itself through the
 * TdEmit emitter for copies and replacements. The nested Builder edits only the variable parts
 * (concurrent flag, tables, query band value, in-session clause). Builds go through Copy when
 * there is an origin node and through the emitter otherwise. The Serializer writes the children in
 * slot order and reads them back in that same order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using AST = Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Children are stored in source order; the slot indexes, the serializer and the constructors
    /// all use this same sequence.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
    public class TdBeginIsolatedLoading : SqlStat, ISqlTopLevelStatement, IT12DataAst
    {
        public readonly SqlKeyword Begin;
        /// <summary>
        /// Empty when CONCURRENT is not written; Copy and the Builder treat it as a yes/no flag.
        /// </summary>
        public readonly Option<TdKeyword> Concurrent;
        public readonly TdKeyword Isolated;
        public readonly TdKeyword Loading;
        public readonly SqlKeyword On;
        /// <summary>
        /// Comma-separated table names; the separators are kept so the node can reproduce its text.
        /// </summary>
        public readonly Sequence<SqlName, SqlComma> Tables;
        public readonly SqlKeyword Using;
        public readonly TdKeyword Query_Band;
        public readonly SqlLiteralExpr QueryBandValue;
        /// <summary>
        /// Optional trailing clause, serialized and copied as an Option.
        /// </summary>
        public readonly Option<TdIsolatedLoadingInSession> InSession;

        public const string NodeName = "BeginIsolatedLoading";
        /// <summary>
        /// The constructors read this field, so this class's static initializer, and with it the
        /// read of TdLanguageServices.InitToken, runs before any node is built.
        /// </summary>
        private static readonly Nil InitToken = TdLanguageServices.InitToken;

        #region Constructors

        /// <summary>
        /// Validating entry point. The member check runs inside the constructor call so it happens
        /// before chaining; its true result just lets begin pass through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        internal TdBeginIsolatedLoading(SqlKeyword begin, Option<TdKeyword> concurrent, TdKeyword isolated, TdKeyword loading, SqlKeyword on, Sequence<SqlName, SqlComma> tables, SqlKeyword @using, TdKeyword query_Band, SqlLiteralExpr queryBandValue, Option<TdIsolatedLoadingInSession> inSession)
            : this(MemberValidation(begin, isolated, loading, on, tables, @using, query_Band, queryBandValue) ? begin : null, concurrent, isolated, loading, on, tables, @using, query_Band, queryBandValue, inSession, 0)
        { }

        /// <summary>
        /// Throws for the first null required member, in source order, or returns true. Concurrent
        /// and InSession are Options and are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        private static bool MemberValidation(SqlKeyword begin, TdKeyword isolated, TdKeyword loading, SqlKeyword on, Sequence<SqlName, SqlComma> tables, SqlKeyword @using, TdKeyword query_Band, SqlLiteralExpr queryBandValue)
        {
            // Example: if begin is set but isolated is null, the parameter name reported is
            // "Isolated", even when later members are also null.
            string __msg = begin == null ? "Begin" : isolated == null ? "Isolated" : loading == null ? "Loading" : on == null ? "On" : tables == null ? "Tables" : @using == null ? "Using" : query_Band == null ? "Query_Band" : queryBandValue == null ? "QueryBandValue" : null;
            if (__msg != null)
                throw new ArgumentNullException(__msg, "TdBeginIsolatedLoading must not contain null members.");
            return true;
        }

        /// <summary>
        /// Non-validating constructor. The trailing int only gives it a signature distinct from the
        /// internal overload; the deserializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "__filler")]
        protected TdBeginIsolatedLoading(SqlKeyword begin, Option<TdKeyword> concurrent, TdKeyword isolated, TdKeyword loading, SqlKeyword on, Sequence<SqlName, SqlComma> tables, SqlKeyword @using, TdKeyword query_Band, SqlLiteralExpr queryBandValue, Option<TdIsolatedLoadingInSession> inSession, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Begin = begin;
            this.Concurrent = concurrent;
            this.Isolated = isolated;
            this.Loading = loading;
            this.On = on;
            this.Tables = tables;
            this.Using = @using;
            this.Query_Band = query_Band;
            this.QueryBandValue = queryBandValue;
            this.InSession = inSession;
        }

        /// <summary>
        /// Same validation as the first constructor, but it also records source location for nodes
        /// produced by a parser.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        internal TdBeginIsolatedLoading(SqlKeyword begin, Option<TdKeyword> concurrent, TdKeyword isolated, TdKeyword loading, SqlKeyword on, Sequence<SqlName, SqlComma> tables, SqlKeyword @using, TdKeyword query_Band, SqlLiteralExpr queryBandValue, Option<TdIsolatedLoadingInSession> inSession, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(begin, isolated, loading, on, tables, @using, query_Band, queryBandValue) ? begin : null, concurrent, isolated, loading, on, tables, @using, query_Band, queryBandValue, inSession)
        { }

        /// <summary>
        /// Stores children as given with isError false; callers are expected to have validated them
        /// already.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        protected TdBeginIsolatedLoading(ref LocationInfo locationInfo, SqlKeyword begin, Option<TdKeyword> concurrent, TdKeyword isolated, TdKeyword loading, SqlKeyword on, Sequence<SqlName, SqlComma> tables, SqlKeyword @using, TdKeyword query_Band, SqlLiteralExpr queryBandValue, Option<TdIsolatedLoadingInSession> inSession)
            : base(ref locationInfo, isError: false)
        {
            _ = InitToken;
            this.Begin = begin;
            this.Concurrent = concurrent;
            this.Isolated = isolated;
            this.Loading = loading;
            this.On = on;
            this.Tables = tables;
            this.Using = @using;
            this.Query_Band = query_Band;
            this.QueryBandValue = queryBandValue;
            this.InSession = inSession;
        }

        /// <summary>
        /// Leaves every child null, so only the error flag and location are meaningful on such a
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        protected TdBeginIsolatedLoading(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw text atoms; the typed child fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        protected internal TdBeginIsolatedLoading(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node with location only, always flagged as an error; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        protected internal TdBeginIsolatedLoading(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdBeginIsolatedLoading(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #endregion

        #region Common builder related things.
        /// <summary>
        /// Must equal the Builder's TypeId so that node and builder are recognised as the same
        /// kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { [SuppressMessage("Microsoft.Usage", "CA1803:ChangeToUseStringIdComparison")]get { return TdConstants.BeginIsolatedLoading; } }

        /// <summary>
        /// Maps index 0 to 9 onto the children in source order. Optional and sequence children fill
        /// the slot themselves, so an empty Concurrent still occupies index 1. Any other index
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Begin);
                case 1: return Concurrent.Fill(ref slot);
                case 2: return slot.Fill(Isolated);
                case 3: return slot.Fill(Loading);
                case 4: return slot.Fill(On);
                case 5: return Tables.Fill(ref slot);
                case 6: return slot.Fill(Using);
                case 7: return slot.Fill(Query_Band);
                case 8: return slot.Fill(QueryBandValue);
                case 9: return InSession.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Has to match the number of cases handled by GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 10; } }

        [ExcludeFromCodeCoverage]
        public static Factory<TdBeginIsolatedLoading, Builder> Factory
        {
            // The factory is created on first access and cached in a static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Only the four variable members can be overridden; a null argument keeps the current
        /// value. For concurrent, null keeps the existing flag, true inserts the CONCURRENT keyword
        /// and false removes it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        public TdBeginIsolatedLoading Copy(bool? concurrent = null, Sequence<SqlName, SqlComma> tables = null, SqlLiteralExpr queryBandValue = null, Option<TdIsolatedLoadingInSession>? inSession = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The fixed keywords (BEGIN, ISOLATED, LOADING, ON, USING, QUERY_BAND) are reused from
            // this node as they are, not recreated.
            var result = TdEmit.Instance.CreateBeginIsolatedLoading(Begin, concurrent.HasValue ? (concurrent.Value ? Keyword.Concurrent : Option.Empty) : Concurrent, Isolated, Loading, On, tables ?? Tables, Using, Query_Band, queryBandValue ?? QueryBandValue, inSession ?? InSession);
            // Registers the new node as a copy of this one with the given tracker token source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Runs the context over every child, including the fixed keywords, and emits a new node
        /// from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateBeginIsolatedLoading(ctx.Apply(Begin), ctx.Apply(Concurrent), ctx.Apply(Isolated), ctx.Apply(Loading), ctx.Apply(On), ctx.Apply(Tables), ctx.Apply(Using), ctx.Apply(Query_Band), ctx.Apply(QueryBandValue), ctx.Apply(InSession));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }

        /// <summary>
        /// Mutable editor for the node. Fixed keywords are not held here; they come from the origin
        /// node or from the emitter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdBeginIsolatedLoading>
        {
            /// <summary>
            /// Null means "not set", which leaves the origin's flag unchanged when building from an
            /// origin.
            /// </summary>
            private bool? concurrent;
            [SuppressMessage("Microsoft.Usage", "CA2235:MarkAllNonSerializableFields")]
            private Sequence<SqlName, SqlComma> tables;
            /// <summary>
            /// When present, this builder takes precedence over the tables field at build time.
            /// </summary>
            private SequenceBuilder<SqlName, SqlComma> tablesBuilder;
            [SuppressMessage("Microsoft.Usage", "CA2235:MarkAllNonSerializableFields")]
            private Member<SqlLiteralExpr> queryBandValue;
            [SuppressMessage("Microsoft.Usage", "CA2235:MarkAllNonSerializableFields")]
            private Member<TdIsolatedLoadingInSession> inSession;

            /// <summary>
            /// Concurrent is copied only when the origin has the keyword, so it becomes true or
            /// stays null and is never false.
            /// </summary>
            public Builder(TdBeginIsolatedLoading origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Concurrent.HasValue)
                        concurrent = origin.Concurrent.HasValue;
                    tables = origin.Tables;
                    queryBandValue.Value = origin.QueryBandValue;
                    if (origin.InSession.HasValue)
                        inSession.Value = origin.InSession.Value;
                }
            }

            /// <summary>
            /// With an origin, the build is a Copy carrying the overrides. Without one, the emitter
            /// builds a fresh node, and a null required member surfaces as a missing-member
            /// exception.
            /// </summary>
            [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "TrackerTokenSource")]
            protected override TdBeginIsolatedLoading BuildImpl()
            {
                // The in-session value is always wrapped in Option.New, so Copy receives a
                // non-null argument here and takes it rather than the origin's InSession.
                if (Origin != null)
                    return Origin.Copy(concurrent, tablesBuilder?.Build() ?? tables, queryBandValue.GetValue(), Option.New(inSession.Builder?.Build() ?? inSession.Value), CopyTrackerToken);

                try
                {
                    // Nested builders win over plain values for tables and the in-session clause;
                    // the builder's Comments are passed to the emitter.
                    return TdEmit.Instance.BeginIsolatedLoading(queryBandValue.GetValue(), concurrent, tablesBuilder?.Build() ?? tables, inSession.Builder?.Build() ?? inSession.Value, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Turns the emitter's ArgumentNullException into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(e);
                }

            }

            public override int TypeId { [SuppressMessage("Microsoft.Usage", "CA1803:ChangeToUseStringIdComparison")]get { return TdConstants.BeginIsolatedLoading; } }

            public bool? Concurrent { get { return concurrent; } set { concurrent = value; SetModified(); } }

            /// <summary>
            /// Created on first access, seeded from the current tables value.
            /// </summary>
            public SequenceBuilder<SqlName, SqlComma> TablesBuilder { get { return tablesBuilder ?? (tablesBuilder = CreateSequenceBuilder(tables)); } }

            /// <summary>
            /// Setting a sequence discards any pending TablesBuilder; otherwise the older builder's
            /// output would override the value at build time.
            /// </summary>
            public Sequence<SqlName, SqlComma> Tables { get { return tables; } set { tables = value; SetModified(); tablesBuilder = null; } }

            /// <summary>
            /// A null value is rejected at once rather than at build time.
            /// </summary>
            public SqlLiteralExpr QueryBandValue { get { return queryBandValue.Value; } set { queryBandValue.SetValue(value ?? throw new ArgumentNullException("value", "QueryBandValue value can't be null."), this); } }

            public TBuilder GetQueryBandValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlLiteralExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref queryBandValue);
            }

            public void SetQueryBandValueBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlLiteralExpr
            {
                queryBandValue.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns a reference to the field, so the proxy reads and writes
            /// this builder's member directly.
            /// </summary>
            public MemberProxy<SqlLiteralExpr> GetQueryBandValueSlot()
            {
                return CreateMemberProxy(this, static target => ref target.queryBandValue);
            }

            /// <summary>
            /// Unlike QueryBandValue, null is accepted here because the clause is optional.
            /// </summary>
            public TdIsolatedLoadingInSession InSession { get { return inSession.Value; } set { inSession.SetValue(value, this); } }

            public TBuilder GetInSessionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdIsolatedLoadingInSession
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref inSession);
            }

            public void SetInSessionBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdIsolatedLoadingInSession
            {
                inSession.SetBuilder(builder, this);
            }

            public MemberProxy<TdIsolatedLoadingInSession> GetInSessionSlot()
            {
                return CreateMemberProxy(this, static target => ref target.inSession);
            }
        }

        /// <summary>
        /// Supplies error nodes and builders for the shared factory machinery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdBeginIsolatedLoading, Builder>
        {
            protected override TdBeginIsolatedLoading CreateErrorNode(ref LocationInfo location)
            {
                return new TdBeginIsolatedLoading(ref location);
            }

            protected override TdBeginIsolatedLoading CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdBeginIsolatedLoading(text);
            }

            public override Builder CreateBuilder(TdBeginIsolatedLoading node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Node serialization.
        /// <summary>
        /// Exported as an ISerializerDelegate so it can be found through composition; Key
        /// identifies this node type in serialized data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
        internal class Serializer : CompoundSerializer<TdBeginIsolatedLoading>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order has to match the read order in CreateObject exactly, because reading
            /// is positional.
            /// </summary>
            protected override void WriteChildren(TdBeginIsolatedLoading node, SerializerContext ctx)
            {
                ctx.Write(node.Begin);
                node.Concurrent.Serialize(ctx);
                ctx.Write(node.Isolated);
                ctx.Write(node.Loading);
                ctx.Write(node.On);
                node.Tables.Serialize(ctx);
                ctx.Write(node.Using);
                ctx.Write(node.Query_Band);
                ctx.Write(node.QueryBandValue);
                node.InSession.Serialize(ctx);
            }

            [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
            protected override TdBeginIsolatedLoading CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so nodes are restored exactly as they were
                // written.
                return new TdBeginIsolatedLoading((SqlKeyword)ctx.Read(), Option<TdKeyword>.Read(ctx), (TdKeyword)ctx.Read(), (TdKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Sequence<SqlName, SqlComma>.Read(ctx), (SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), (SqlLiteralExpr)ctx.Read(), Option<TdIsolatedLoadingInSession>.Read(ctx), 0);
            }
        }
        #endregion
        /// <summary>
        /// Backing field for the Factory property; it stays null until Factory is first read.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// The serializer's Key; changing it would stop previously serialized data from being
        /// matched to this type.
        /// </summary>
        private const long uniqueKey = 639276723623739047L;
    }
}
