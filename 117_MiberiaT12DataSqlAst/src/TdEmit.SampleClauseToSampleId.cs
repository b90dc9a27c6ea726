/*
 * Builds syntax-tree nodes for dialect-specific SQL clauses and statements: SAMPLE clauses, schema
 * WITH lists, select bodies, SELECT AND CONSUME, SHOW, DROP and HELP STATISTICS, and related
 * parts. Each node has a public method and an internal Create method. The public one fills in
 * optional arguments, makes the fixed keyword, operator and punctuator tokens, and passes
 * everything to its Create partner. The Create method only calls the node constructor. Dialect
 * keywords come from this emitter's own Instance, and ANSI keywords, operators and punctuators
 * come from SqlEmit.Instance. Within one public call, the same comments value is passed to every
 * token that call creates.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public partial class TdEmit : Emit
    {
        [ExcludeFromCodeCoverage]
        public TdSampleClause SampleClause(Choice<TdSampleSequence, TdWhenElse> sampleValue, bool? @with = null, bool? replacement = null, bool? randomized = null, bool? allocation = null, Comments comments = default) => CreateSampleClause(Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Sample, comments), @with ?? sampleClauseWithDefaultValue ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments) : Option<SqlKeyword>.Empty, replacement ?? sampleClauseReplacementDefaultValue ? Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Replacement, comments) : Option<TdKeyword>.Empty, randomized ?? sampleClauseRandomizedDefaultValue ? Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Randomized, comments) : Option<TdKeyword>.Empty, allocation ?? sampleClauseAllocationDefaultValue ? Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Allocation, comments) : Option<TdKeyword>.Empty, sampleValue);
        /// <summary>
        /// Arguments arrive in token order and are stored as given; optional keywords already come
        /// as Option values from SampleClause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdSampleClause CreateSampleClause(TdKeyword sample, Option<SqlKeyword> with, Option<TdKeyword> replacement, Option<TdKeyword> randomized, Option<TdKeyword> allocation, Choice<TdSampleSequence, TdWhenElse> sampleValue) => new TdSampleClause(sample, with, replacement, randomized, allocation, sampleValue);
        /// <summary>
        /// A null list becomes Sequence.Empty, so CreateSampleSequence never receives null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSampleSequence SampleSequence(Sequence<SqlExpr, SqlComma>? expr = null) => CreateSampleSequence(expr ?? Sequence<SqlExpr, SqlComma>.Empty);
        /// <summary>
        /// Picks the constructor overload according to whether the expression list is empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdSampleSequence CreateSampleSequence(Sequence<SqlExpr, SqlComma> expr)
        {
            // An empty list goes through the overload that takes a LocationInfo by reference,
            // supplying a default location. A non-empty list uses the overload without one.
            if (expr.IsEmpty && expr.IsEmpty)
            {
                LocationInfo location = default;
                return new TdSampleSequence(expr, ref location);
            }
            return new TdSampleSequence(expr);
        }
        /// <summary>
        /// Builds WHEN condition THEN list. A null then-list becomes an empty sequence, and both
        /// keywords share the comments argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSampleWhen SampleWhen(SqlExpr condition, Sequence<SqlExpr, SqlComma>? thenList = null, Comments comments = default) => CreateSampleWhen(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.When, comments), condition, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Then, comments), thenList ?? Sequence<SqlExpr, SqlComma>.Empty);
        [ExcludeFromCodeCoverage]
        internal TdSampleWhen CreateSampleWhen(SqlKeyword when, SqlExpr condition, SqlKeyword then, Sequence<SqlExpr, SqlComma> thenList) => new TdSampleWhen(when, condition, then, thenList);
        /// <summary>
        /// Produces name = value, with an ANSI Equal operator token placed between the two names.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSchemaProperty SchemaProperty(SqlName propertyName, SqlName propertyValue, Comments comments = default) => CreateSchemaProperty(propertyName, SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), propertyValue);
        [ExcludeFromCodeCoverage]
        internal TdSchemaProperty CreateSchemaProperty(SqlName propertyName, SqlOperator equal, SqlName propertyValue) => new TdSchemaProperty(propertyName, equal, propertyValue);
        /// <summary>
        /// Produces WITH ( properties ). When properties is null, the parentheses are still emitted
        /// around an empty sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSchemaWith SchemaWith(Sequence<TdSchemaProperty, SqlComma>? properties = null, Comments comments = default) => CreateSchemaWith(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), properties ?? Sequence<TdSchemaProperty, SqlComma>.Empty, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        [ExcludeFromCodeCoverage]
        internal TdSchemaWith CreateSchemaWith(SqlKeyword with, SqlPunctuator lpar, Sequence<TdSchemaProperty, SqlComma> properties, SqlPunctuator rpar) => new TdSchemaWith(with, lpar, properties, rpar);
        /// <summary>
        /// Each of the three null sequences is replaced by its Empty value before CreateSelectBody
        /// is called.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSelectBody SelectBody(Sequence<ISqlSelectBodyStartOption>? startOptions = null, Sequence<SqlExpr, SqlComma>? columns = null, Sequence<SqlSelectBodyClause>? selectBodyClauses = null) => CreateSelectBody(startOptions ?? Sequence<ISqlSelectBodyStartOption>.Empty, columns ?? Sequence<SqlExpr, SqlComma>.Empty, selectBodyClauses ?? Sequence<SqlSelectBodyClause>.Empty);
        /// <summary>
        /// As with sample sequences, the constructor overload depends on emptiness.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdSelectBody CreateSelectBody(Sequence<ISqlSelectBodyStartOption> startOptions, Sequence<SqlExpr, SqlComma> columns, Sequence<SqlSelectBodyClause> selectBodyClauses)
        {
            // Only when start options, columns and clauses are all empty does the body get the
            // overload with a default LocationInfo; if any one has items, the plain overload is
            // used.
            if (startOptions.IsEmpty && columns.IsEmpty && columns.IsEmpty && selectBodyClauses.IsEmpty)
            {
                LocationInfo location = default;
                return new TdSelectBody(startOptions, columns, selectBodyClauses, ref location);
            }
            return new TdSelectBody(startOptions, columns, selectBodyClauses);
        }
        /// <summary>
        /// Emits SELECT AND CONSUME TOP one, followed by the select body and the optional ORDER BY,
        /// offset and fetch-first clauses. SELECT and AND are ANSI keywords, while CONSUME and TOP
        /// are dialect keywords. A null selectBody is replaced by the ANSI
        /// SqlEmit.Instance.SelectBody(), not by this emitter's SelectBody. The three trailing
        /// clauses are wrapped with Option.New.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSelectConsume SelectConsume(SqlExpr one, SqlSelectBody? selectBody = null, SqlOrderBy? orderBy = null, SqlResultOffsetClause? resultOffset = null, SqlFetchFirstClause? fetchFirstClause = null, Comments comments = default) => CreateSelectConsume(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Select, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.And, comments), Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Consume, comments), Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Top, comments), one, selectBody ?? SqlEmit.Instance.SelectBody(), Option.New(orderBy), Option.New(resultOffset), Option.New(fetchFirstClause));
        [ExcludeFromCodeCoverage]
        internal TdSelectConsume CreateSelectConsume(SqlKeyword select, SqlKeyword @and, TdKeyword consume, TdKeyword top, SqlExpr one, SqlSelectBody selectBody, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause) => new TdSelectConsume(select, @and, consume, top, one, selectBody, orderBy, resultOffset, fetchFirstClause);
        /// <summary>
        /// No tokens are added here; the given keyword node is passed straight through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdServerCharacterSet ServerCharacterSet(TdServerCharacterSetKeyword alias) => CreateServerCharacterSet(alias);
        [ExcludeFromCodeCoverage]
        internal TdServerCharacterSet CreateServerCharacterSet(TdServerCharacterSetKeyword alias) => new TdServerCharacterSet(alias);
        /// <summary>
        /// Wraps a single ANSI UNIQUE keyword as a set quantifier.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSetQuantifierUnique SetQuantifierUnique(Comments comments = default) => CreateSetQuantifierUnique(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Unique, comments));
        [ExcludeFromCodeCoverage]
        internal TdSetQuantifierUnique CreateSetQuantifierUnique(SqlKeyword unique) => new TdSetQuantifierUnique(unique);
        /// <summary>
        /// Joins two names with the Dot member of DotDoubleDotOperator, giving left.right.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSetVariablesDotName SetVariablesDotName(SqlName left, SqlName right, Comments comments = default) => CreateSetVariablesDotName(left, Instance.DotDoubleDotOperator(Miberia.T12Data.Sql.Ast.DotDoubleDotOperator.Dot, comments), right);
        [ExcludeFromCodeCoverage]
        internal TdSetVariablesDotName CreateSetVariablesDotName(SqlName left, TdDotDoubleDotOperator dot, SqlName right) => new TdSetVariablesDotName(left, dot, right);
        /// <summary>
        /// Token order is SHOW, optional in-XML option, MAP, name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdShowMap ShowMap(SqlName name, TdInXmlOption? inXml = null, Comments comments = default) => CreateShowMap(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Show, comments), Option.New(inXml), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Map, comments), name);
        [ExcludeFromCodeCoverage]
        internal TdShowMap CreateShowMap(SqlKeyword show, Option<TdInXmlOption> inXml, SqlKeyword map, SqlName name) => new TdShowMap(show, inXml, map, name);
        /// <summary>
        /// The ShowObjectKeyword enum value is turned into a token by Instance.ShowObjectKeyword,
        /// using the same comments as the SHOW keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdShowStatement ShowStatement(ShowObjectKeyword @object, SqlName name, Comments comments = default) => CreateShowStatement(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Show, comments), Instance.ShowObjectKeyword(@object, comments), name);
        [ExcludeFromCodeCoverage]
        internal TdShowStatement CreateShowStatement(SqlKeyword show, TdShowObjectKeyword @object, SqlName name) => new TdShowStatement(show, @object, name);
        /// <summary>
        /// Token order is SHOW [in-XML] [TEMPORARY] TABLE name. Passing temporary: null leaves the
        /// choice to showTableTemporaryDefaultValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdShowTable ShowTable(SqlName name, TdInXmlOption? inXml = null, bool? temporary = null, Comments comments = default) => CreateShowTable(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Show, comments), Option.New(inXml), temporary ?? showTableTemporaryDefaultValue ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Temporary, comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments), name);
        [ExcludeFromCodeCoverage]
        internal TdShowTable CreateShowTable(SqlKeyword show, Option<TdInXmlOption> inXml, Option<SqlKeyword> temporary, SqlKeyword table, SqlName name) => new TdShowTable(show, inXml, temporary, table, name);
        /// <summary>
        /// Holds one column name as the whole partitioning.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSingleColumnPartitioning SingleColumnPartitioning(SqlName name) => CreateSingleColumnPartitioning(name);
        [ExcludeFromCodeCoverage]
        internal TdSingleColumnPartitioning CreateSingleColumnPartitioning(SqlName name) => new TdSingleColumnPartitioning(name);
        /// <summary>
        /// Emits SIZE, an ANSI Assign operator token, and then the size expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSizeAssign SizeAssign(SqlExpr sizeValue, Comments comments = default) => CreateSizeAssign(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Size, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Assign, comments), sizeValue);
        [ExcludeFromCodeCoverage]
        internal TdSizeAssign CreateSizeAssign(SqlKeyword size, SqlOperator assign, SqlExpr sizeValue) => new TdSizeAssign(size, assign, sizeValue);
        /// <summary>
        /// The indexAll sequence sits between the statistics part and the optional ON, and a null
        /// list becomes empty. Compare DropStatisticsIndexAtEnd, which takes a single optional
        /// collect expression after the temporary part.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdDropStatistics DropStatistics(TdStatisticsStat statistics, TdTemporary collectOnTemporary, Sequence<TdCollectExpr, SqlComma>? indexAll = null, bool? on = null, Comments comments = default) => CreateDropStatistics(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments), statistics, indexAll ?? Sequence<TdCollectExpr, SqlComma>.Empty, on ?? dropStatisticsOnDefaultValue ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments) : Option<SqlKeyword>.Empty, collectOnTemporary);
        [ExcludeFromCodeCoverage]
        internal TdDropStatistics CreateDropStatistics(SqlKeyword drop, TdStatisticsStat statistics, Sequence<TdCollectExpr, SqlComma> indexAll, Option<SqlKeyword> on, TdTemporary collectOnTemporary) => new TdDropStatistics(drop, statistics, indexAll, on, collectOnTemporary);
        /// <summary>
        /// Differs from DropStatistics in where the index part goes and in its shape. Here at most
        /// one collect expression is allowed, wrapped with Option.New, and it is passed last, after
        /// collectOnTemporary.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdDropStatisticsIndexAtEnd DropStatisticsIndexAtEnd(TdStatisticsStat statistics, TdTemporary collectOnTemporary, bool? on = null, TdCollectExpr? indexAll = null, Comments comments = default) => CreateDropStatisticsIndexAtEnd(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments), statistics, on ?? dropStatisticsIndexAtEndOnDefaultValue ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments) : Option<SqlKeyword>.Empty, collectOnTemporary, Option.New(indexAll));
        [ExcludeFromCodeCoverage]
        internal TdDropStatisticsIndexAtEnd CreateDropStatisticsIndexAtEnd(SqlKeyword drop, TdStatisticsStat statistics, Option<SqlKeyword> on, TdTemporary collectOnTemporary, Option<TdCollectExpr> indexAll) => new TdDropStatisticsIndexAtEnd(drop, statistics, on, collectOnTemporary, indexAll);
        /// <summary>
        /// Emits FOR QUERY queryId, which HelpStatisticsQcd accepts as its optional forQuery part.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdForQuery ForQuery(SqlName queryId, Comments comments = default) => CreateForQuery(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Query, comments), queryId);
        [ExcludeFromCodeCoverage]
        internal TdForQuery CreateForQuery(SqlKeyword @for, SqlKeyword query, SqlName queryId) => new TdForQuery(@for, query, queryId);
        /// <summary>
        /// Token order is HELP [CURRENT] STATISTICS [ON] and then the temporary part. HELP and
        /// STATISTICS are dialect keywords, while CURRENT and ON come from the ANSI set. Each
        /// optional keyword has its own DefaultValue field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdHelpStatistics HelpStatistics(TdTemporary collectOnTemporary, bool? current = null, bool? on = null, Comments comments = default) => CreateHelpStatistics(Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Help, comments), current ?? helpStatisticsCurrentDefaultValue ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Current, comments) : Option<SqlKeyword>.Empty, Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Statistics, comments), on ?? helpStatisticsOnDefaultValue ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments) : Option<SqlKeyword>.Empty, collectOnTemporary);
        [ExcludeFromCodeCoverage]
        internal TdHelpStatistics CreateHelpStatistics(TdKeyword help, Option<SqlKeyword> current, TdKeyword statistics, Option<SqlKeyword> on, TdTemporary collectOnTemporary) => new TdHelpStatistics(help, current, statistics, on, collectOnTemporary);
        /// <summary>
        /// Token order is HELP [CURRENT] STATISTICS [ON] [name] FROM id [FOR QUERY] [sample id]
        /// [using modified]. The CURRENT and ON flags use separate Qcd default fields, so they can
        /// differ from HelpStatistics. The nullable name and trailing parts are wrapped with
        /// Option.New, and FROM is always emitted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdHelpStatisticsQcd HelpStatisticsQcd(SqlName id, bool? current = null, bool? on = null, SqlName? name = null, TdForQuery? forQuery = null, TdSampleId? sampleId = null, TdUsingModified? usingModified = null, Comments comments = default) => CreateHelpStatisticsQcd(Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Help, comments), current ?? helpStatisticsQcdCurrentDefaultValue ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Current, comments) : Option<SqlKeyword>.Empty, Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Statistics, comments), on ?? helpStatisticsQcdOnDefaultValue ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments) : Option<SqlKeyword>.Empty, Option.New(name), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.From, comments), id, Option.New(forQuery), Option.New(sampleId), Option.New(usingModified));
        [ExcludeFromCodeCoverage]
        internal TdHelpStatisticsQcd CreateHelpStatisticsQcd(TdKeyword help, Option<SqlKeyword> current, TdKeyword statistics, Option<SqlKeyword> on, Option<SqlName> name, SqlKeyword from, SqlName id, Option<TdForQuery> forQuery, Option<TdSampleId> sampleId, Option<TdUsingModified> usingModified) => new TdHelpStatisticsQcd(help, current, statistics, on, name, from, id, forQuery, sampleId, usingModified);
        /// <summary>
        /// Sets the SampleId keyword before statisticsId. It is present when sampleId is true, or
        /// when sampleId is null and sampleIdSampleIdDefaultValue is true. Otherwise only the
        /// statistics name remains, with an empty keyword Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSampleId SampleId(SqlName statisticsId, bool? sampleId = null, Comments comments = default) => CreateSampleId(sampleId ?? sampleIdSampleIdDefaultValue ? Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.SampleId, comments) : Option<TdKeyword>.Empty, statisticsId);
        [ExcludeFromCodeCoverage]
        internal TdSampleId CreateSampleId(Option<TdKeyword> sampleId, SqlName statisticsId) => new TdSampleId(sampleId, statisticsId);
    }
}
