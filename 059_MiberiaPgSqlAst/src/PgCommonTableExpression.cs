/*
 * Models a PostgreSQL common table expression as an immutable syntax node that extends the ANSI
 * SQL one with an optional materialized clause. It exposes its ten children through slots,
 * copying, replacement and binary serialization. The internal constructors first check the four
 * required members and then hand off to protected constructors, which call the base and set
 * Materialized. Copy, Replace and the nested Builder all create new nodes through PgEmit.Instance
 * rather than changing one. GetSlot, WriteChildren and CreateObject all use the same child order,
 * so any change to one of them must be made to all three.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// Adds the Materialized member on top of the inherited members: Recursive, QueryName,
    /// WithColumnNameList, Aas, Lpar, Query, Rpar, Search and Cycle.
    /// </summary>
    public class PgCommonTableExpression : SqlCommonTableExpression
    {
        /// <summary>
        /// Optional, so an empty Option means the clause is absent. The slot and serialization
        /// order in this class also place it directly after Aas.
        /// </summary>
        [After("Aas")]
        public readonly Option<PgMaterializedStatement> Materialized;

        public const string NodeName = "CommonTableExpression";

        /// <summary>
        /// Set once in the static constructor from PgLanguageServices.InitToken; each instance
        /// constructor reads it, so the type initializer has run before any node is built.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Cached instance behind the Factory property, created on first access.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Serialization key returned by Serializer.Key to identify this node type in serialized
        /// data.
        /// </summary>
        private const long uniqueKey = 639276723732021515L;
    
        /// <summary>
        /// Throws ArgumentNullException naming the first null required member, checked in the order
        /// QueryName, Lpar, Query, Rpar; otherwise returns true so it can sit inside a
        /// constructor-chaining expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName queryName, SqlPunctuator lpar, ISqlDml query, SqlPunctuator rpar)
        {
            // Only the first null is reported: if both lpar and query are null, the exception
            // names "Lpar".
            string name = queryName == null ? "QueryName"
                : lpar == null ? "Lpar"
                : query == null ? "Query"
                : rpar == null ? "Rpar"
                : null;
            if (name != null)
            {
                throw new ArgumentNullException(name, "PgCommonTableExpression must not contain null members.");
            }
            return true;
        }
        

        /// <summary>
        /// Because MemberValidation either returns true or throws, the conditional always passes
        /// recursive through unchanged, and validation runs before the chained constructor touches
        /// the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCommonTableExpression(Option<SqlKeyword> recursive, SqlName queryName, Option<SqlColumnNameList> withColumnNameList, Option<SqlKeyword> aas, Option<PgMaterializedStatement> materialized, SqlPunctuator lpar, ISqlDml query, SqlPunctuator rpar, Option<SqlSearchClause> search, Option<SqlCycleClause> cycle) : this(MemberValidation(queryName, lpar, query, rpar) ? recursive : default, queryName, withColumnNameList, aas, materialized, lpar, query, rpar, search, cycle, 0) { }

        /// <summary>
        /// Same validation as the constructor above, but the source location is passed by reference
        /// to the location-aware protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCommonTableExpression(Option<SqlKeyword> recursive, SqlName queryName, Option<SqlColumnNameList> withColumnNameList, Option<SqlKeyword> aas, Option<PgMaterializedStatement> materialized, SqlPunctuator lpar, ISqlDml query, SqlPunctuator rpar, Option<SqlSearchClause> search, Option<SqlCycleClause> cycle, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(queryName, lpar, query, rpar) ? recursive : default, queryName, withColumnNameList, aas, materialized, lpar, query, rpar, search, cycle) { }

        /// <summary>
        /// The trailing int only separates this signature from the internal one with the same
        /// members; it does no null checks, and the base receives 0 in the same position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCommonTableExpression(Option<SqlKeyword> recursive, SqlName queryName, Option<SqlColumnNameList> withColumnNameList, Option<SqlKeyword> aas, Option<PgMaterializedStatement> materialized, SqlPunctuator lpar, ISqlDml query, SqlPunctuator rpar, Option<SqlSearchClause> search, Option<SqlCycleClause> cycle, int __filler)
            : base(recursive, queryName, withColumnNameList, aas, lpar, query, rpar, search, cycle, 0)
        {
            _ = InitToken;
            // Materialized is the only member stored here; the base constructor stores the other
            // nine.
            Materialized = materialized;
        }

        /// <summary>
        /// Location-aware counterpart of the previous constructor; like it, it does not validate
        /// the required members itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCommonTableExpression(ref LocationInfo locationInfo, Option<SqlKeyword> recursive, SqlName queryName, Option<SqlColumnNameList> withColumnNameList, Option<SqlKeyword> aas, Option<PgMaterializedStatement> materialized, SqlPunctuator lpar, ISqlDml query, SqlPunctuator rpar, Option<SqlSearchClause> search, Option<SqlCycleClause> cycle)
            : base(ref locationInfo, recursive, queryName, withColumnNameList, aas, lpar, query, rpar, search, cycle)
        {
            _ = InitToken;
            Materialized = materialized;
        }

        /// <summary>
        /// Builds a node flagged by isError with no members set, so Materialized keeps its default,
        /// empty Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCommonTableExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Builds a node from raw text atoms; the factory uses it for error nodes created from
        /// text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgCommonTableExpression(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always passes true as the error flag to the base, so any node built this way is an error
        /// node for the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgCommonTableExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Wraps a single plain atom through the base constructor; Materialized stays empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCommonTableExpression(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        static PgCommonTableExpression()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        /// <summary>
        /// Type identifier shared with Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.CommonTableExpression;

        /// <summary>
        /// Maps child index 0 to 9 to its member in source order; optional members fill the slot
        /// through Option.Fill and required ones through slot.Fill.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Recursive.Fill(ref slot);
                case 1: return slot.Fill(QueryName);
                case 2: return WithColumnNameList.Fill(ref slot);
                case 3: return Aas.Fill(ref slot);
                // Materialized takes index 4, between Aas and Lpar, so every index from 5 up
                // differs from a layout without it.
                case 4: return Materialized.Fill(ref slot);
                case 5: return slot.Fill(Lpar);
                case 6: return slot.Fill(Query);
                case 7: return slot.Fill(Rpar);
                case 8: return Search.Fill(ref slot);
                case 9: return Cycle.Fill(ref slot);
                // Any index outside 0 to 9 throws, which matches SlotCount.
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 10;

        [ExcludeFromCodeCoverage]
        public static Factory<PgCommonTableExpression, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Returns a new node in which any argument left null keeps the current value. For
        /// recursive and aas, true yields the keyword and false yields an empty Option, so
        /// Copy(aas: false) drops the AS keyword and keeps everything else.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCommonTableExpression Copy(bool? recursive = null,
                SqlName queryName = null,
                Option<SqlColumnNameList>? withColumnNameList = null,
                bool? aas = null,
                Option<PgMaterializedStatement>? materialized = null,
                ISqlDml query = null,
                Option<SqlSearchClause>? search = null,
                Option<SqlCycleClause>? cycle = null,
                ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Lpar and Rpar cannot be overridden and are always reused from this node.
            var ret = PgEmit.Instance.CreateCommonTableExpression(
                recursive.HasValue ? (recursive.Value ? (Option<SqlKeyword>)AnsiSql.AST.Keyword.Recursive : Option.Empty) : Recursive,
                queryName ?? QueryName,
                withColumnNameList.HasValue ? withColumnNameList.Value : WithColumnNameList,
                aas.HasValue ? (aas.Value ? (Option<SqlKeyword>)AnsiSql.AST.Keyword.Aas : Option.Empty) : Aas,
                materialized.HasValue ? materialized.Value : Materialized,
                Lpar,
                query ?? Query,
                Rpar,
                search.HasValue ? search.Value : Search,
                cycle.HasValue ? cycle.Value : Cycle
            );
            // Registers the new node with the optional tracker token source before it is returned.
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        /// <summary>
        /// Rebuilds the node with every child passed through ctx.Apply, in the same order as the
        /// constructor arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PgEmit.Instance.CreateCommonTableExpression(
                ctx.Apply(Recursive),
                ctx.Apply(QueryName),
                ctx.Apply(WithColumnNameList),
                ctx.Apply(Aas),
                ctx.Apply(Materialized),
                ctx.Apply(Lpar),
                ctx.Apply(Query),
                ctx.Apply(Rpar),
                ctx.Apply(Search),
                ctx.Apply(Cycle)
        );

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        /// <summary>
        /// Supplies error nodes and builders for the public Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgCommonTableExpression, Builder>
        {
            protected override PgCommonTableExpression CreateErrorNode(ref LocationInfo location)
            {
                // Goes to the location-only constructor, which always marks the node as an error.
                return new PgCommonTableExpression(ref location);
            }

            protected override PgCommonTableExpression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgCommonTableExpression(text);
            }

            public override Builder CreateBuilder(PgCommonTableExpression node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate through MEF composition, so it is found by discovery
        /// rather than by direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgCommonTableExpression>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the ten children in slot order; CreateObject has to read them back in exactly
            /// this sequence.
            /// </summary>
            protected override void WriteChildren(PgCommonTableExpression node, SerializerContext ctx)
            {
                node.Recursive.Serialize(ctx);
                ctx.Write(node.QueryName);
                node.WithColumnNameList.Serialize(ctx);
                node.Aas.Serialize(ctx);
                // The Materialized option is written between Aas and Lpar, matching GetSlot.
                node.Materialized.Serialize(ctx);
                ctx.Write(node.Lpar);
                ctx.Write(node.Query);
                ctx.Write(node.Rpar);
                node.Search.Serialize(ctx);
                node.Cycle.Serialize(ctx);
            }

            /// <summary>
            /// Reads the children in the order WriteChildren wrote them and passes them to the
            /// int-taking constructor, so the required-member check is not run here.
            /// </summary>
            protected override PgCommonTableExpression CreateObject(SerializerContext ctx)
            {
                return new PgCommonTableExpression(Option<SqlKeyword>.Read(ctx), (SqlName)ctx.Read(), Option<SqlColumnNameList>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<PgMaterializedStatement>.Read(ctx), (SqlPunctuator)ctx.Read(), (ISqlDml)ctx.Read(), (SqlPunctuator)ctx.Read(), Option<SqlSearchClause>.Read(ctx), Option<SqlCycleClause>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Mutable builder that holds plain values, child builders or both for each member.
        /// Recursive and Aas are kept as bool? flags instead of keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgCommonTableExpression>
        {
            /// <summary>
            /// Null means "not set"; with an origin node, BuildImpl then keeps the origin's own
            /// value.
            /// </summary>
            bool? recursive = null;
            public bool? Recursive
            {
                get => recursive;
                set
                {
                    recursive = value;
                    SetModified();
                }
            }
            BaseBuilder.Member<SqlName> queryName = default;
            public SqlName QueryName
            {
                get => queryName.Value;
                // Setting null throws at once, because QueryName is required.
                set => queryName.SetValue(value ?? throw new ArgumentNullException("value", "QueryName value can't be null."), this);
            }

            public TBuilder GetQueryNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref queryName);

            public void SetQueryNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
                => queryName.SetBuilder(builder, this);
                
            /// <summary>
            /// Returns a proxy over the queryName member field, accessed by reference through a
            /// static lambda, so the proxy reads and writes the builder's own storage.
            /// </summary>
            public MemberProxy<SqlName> GetQueryNameSlot()
                => CreateMemberProxy(this, static (Builder builder) => ref builder.queryName);

            BaseBuilder.Member<SqlColumnNameList> withColumnNameList = default;
            public SqlColumnNameList WithColumnNameList
            {
                get => withColumnNameList.Value;
                set => withColumnNameList.SetValue(value, this);
            }

            public TBuilder GetWithColumnNameListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlColumnNameList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref withColumnNameList);

            /// <summary>
            /// Shorthand that uses the standard SqlColumnNameList factory.
            /// </summary>
            public SqlColumnNameList.Builder GetWithColumnNameListBuilder()
                => GetWithColumnNameListBuilder(SqlColumnNameList.Factory);

            public void SetWithColumnNameListBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlColumnNameList
                => withColumnNameList.SetBuilder(builder, this);
                
            public MemberProxy<SqlColumnNameList> GetWithColumnNameListSlot()
                => CreateMemberProxy(this, static (Builder builder) => ref builder.withColumnNameList);
            
            bool? aas = null;
            public bool? Aas
            {
                get => aas;
                set
                {
                    aas = value;
                    SetModified();
                }
            }
            /// <summary>
            /// The only member this Pg builder adds over the base language's set; it may be null,
            /// meaning no materialized clause.
            /// </summary>
            BaseBuilder.Member<PgMaterializedStatement> materialized = default;
            public PgMaterializedStatement Materialized
            {
                get => materialized.Value;
                set => materialized.SetValue(value, this);
            }

            public TBuilder GetMaterializedBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PgMaterializedStatement
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref materialized);

            public void SetMaterializedBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PgMaterializedStatement
                => materialized.SetBuilder(builder, this);

            public MemberProxy<PgMaterializedStatement> GetMaterializedSlot()
                => CreateMemberProxy(this, static (Builder builder) => ref builder.materialized);

            BaseBuilder.Member<ISqlDml> query = default;
            public ISqlDml Query
            {
                get => query.Value;
                // Query is required, so null is rejected here just as it is for QueryName.
                set => query.SetValue(value ?? throw new ArgumentNullException("value", "Query value can't be null."), this);
            }

            public TBuilder GetQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlDml
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref query);

            public void SetQueryBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, ISqlDml
                => query.SetBuilder(builder, this);
                
            public MemberProxy<ISqlDml> GetQuerySlot()
                => CreateMemberProxy(this, static (Builder builder) => ref builder.query);

            BaseBuilder.Member<SqlSearchClause> search = default;
            public SqlSearchClause Search
            {
                get => search.Value;
                set => search.SetValue(value, this);
            }

            public TBuilder GetSearchBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlSearchClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref search);

            public SqlSearchClause.Builder GetSearchBuilder()
                => GetSearchBuilder(SqlSearchClause.Factory);

            public void SetSearchBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlSearchClause
                => search.SetBuilder(builder, this);
                
            public MemberProxy<SqlSearchClause> GetSearchSlot()
                => CreateMemberProxy(this, static (Builder builder) => ref builder.search);
            
            BaseBuilder.Member<SqlCycleClause> cycle = default;
            public SqlCycleClause Cycle
            {
                get => cycle.Value;
                set => cycle.SetValue(value, this);
            }

            public TBuilder GetCycleBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlCycleClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref cycle);

            public SqlCycleClause.Builder GetCycleBuilder()
                => GetCycleBuilder(SqlCycleClause.Factory);

            public void SetCycleBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlCycleClause
                => cycle.SetBuilder(builder, this);
                
            public MemberProxy<SqlCycleClause> GetCycleSlot()
                => CreateMemberProxy(this, static (Builder builder) => ref builder.cycle);
            
            /// <summary>
            /// Starts from an optional origin node, copying only the options that are present;
            /// absent options stay unset.
            /// </summary>
            public Builder(PgCommonTableExpression origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Recursive.HasValue)
                    {
                        // Assigns HasValue, which is true inside this branch, so a present
                        // RECURSIVE keyword becomes the flag true.
                        this.recursive = origin.Recursive.HasValue;
                    }
                    // Required members are copied without checks because the origin already holds
                    // them.
                    queryName.Value = origin.QueryName;
                    if (origin.WithColumnNameList.HasValue)
                    {
                        withColumnNameList.Value = origin.WithColumnNameList.Value;
                    }
                    if (origin.Aas.HasValue)
                    {
                        // Sets the flag to true when the origin has the AS keyword, in the same
                        // way as recursive above.
                        this.aas = origin.Aas.HasValue;
                    }
                    if (origin.Materialized.HasValue)
                    {
                        materialized.Value = origin.Materialized.Value;
                    }
                    query.Value = origin.Query;
                    if (origin.Search.HasValue)
                    {
                        search.Value = origin.Search.Value;
                    }
                    if (origin.Cycle.HasValue)
                    {
                        cycle.Value = origin.Cycle.Value;
                    }
                }
            }

            public override int TypeId => PgConstants.CommonTableExpression;

            /// <summary>
            /// With an origin node, builds through Copy so that unchanged members and tracking
            /// carry over. Without one, builds a fresh node through PgEmit.
            /// </summary>
            protected override PgCommonTableExpression BuildImpl()
            {
                if (Origin != null)
                {
                    // Each optional member prefers a child builder's result over the stored value;
                    // Option.New then wraps that into the Option? argument of Copy.
                    return Origin.Copy(
                        recursive: recursive,
                        queryName: queryName.GetValue(),
                        withColumnNameList: Option.New(withColumnNameList.Builder?.Build() ?? withColumnNameList.Value),
                        aas: aas,
                        materialized: Option.New(materialized.Builder?.Build() ?? materialized.Value),
                        query: query.GetValue(),
                        search: Option.New(search.Builder?.Build() ?? search.Value),
                        cycle: Option.New(cycle.Builder?.Build() ?? cycle.Value),
                        trackerTokenSource: CopyTrackerToken
                    );
                }
                try
                {
                    // The two required members are passed first; optional ones are named, and the
                    // builder's Comments are attached to the new node.
                    return PgEmit.Instance.CommonTableExpression(
                        queryName.GetValue(),
                        query.GetValue(),
                        recursive: recursive,
                        withColumnNameList: withColumnNameList.Builder?.Build() ?? withColumnNameList.Value,
                        aas: aas,
                        materialized: materialized.Builder?.Build() ?? materialized.Value,
                        search: search.Builder?.Build() ?? search.Value,
                        cycle: cycle.Builder?.Build() ?? cycle.Value,
                        comments: Comments
                    );
                }
                catch (ArgumentNullException ex)
                {
                    // A null required member surfaces from PgEmit as ArgumentNullException, which
                    // is converted into the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
