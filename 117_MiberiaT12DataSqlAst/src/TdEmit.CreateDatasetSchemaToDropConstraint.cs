/*
 * Builds syntax-tree nodes for dialect-specific CREATE, cursor, date, DELETE, period-column and
 * DROP CONSTRAINT statements through paired factory methods. Each public method takes only the
 * parts that vary, creates the fixed keyword and punctuator tokens itself, and hands everything to
 * an internal CreateX method that calls the node's constructor. Standard keywords come from
 * SqlEmit.Instance, while dialect keywords and some default sub-nodes come from this class's own
 * Instance. Optional pieces are wrapped with Option.New or an empty Option, and nullable bool
 * flags decide whether an optional keyword token is emitted.
 */
using Miberia.T12Data.Sql.Ast;
using Zenletia.Common.AST;
using System;
using Miberia.AnsiSql.AST;
using ChildAttribute = Zenletia.Common.AST.ChildAttribute;
using __Keyword=Miberia.AnsiSql.AST.Keyword;
using __Operator=Miberia.AnsiSql.AST.Operator;
using __Punctuator=Miberia.AnsiSql.AST.Punctuator;

namespace Miberia.T12Data.Sql.Ast
{
    public partial class TdEmit : Emit
    {
        /// <summary>
        /// Pass-through constructor call, excluded from code coverage like every factory here; the
        /// caller must already hold every token, including the storage-format keyword and the
        /// literal schema value after the AS keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCreateDatasetSchema CreateCreateDatasetSchema(SqlKeyword create, TdDatasetStorageFormatKeyword storageFormat, SqlKeyword schema, SqlName schemaName, SqlKeyword aas, SqlLiteral schemaValue)
        {
            return new TdCreateDatasetSchema(create, storageFormat, schema, schemaName, aas, schemaValue);
        }

        /// <summary>
        /// Builds the error-table node; only the data table name is required, and the same comments
        /// value is given to every keyword token created here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdCreateErrorTable CreateErrorTable(SqlName dataTableName, SqlName errorTableName = null, bool? no = null, bool? rls = null, Comments comments = default)
        {
            // Arguments follow this order: CREATE, ERROR, TABLE, the optional error table name,
            // FOR, the data table name, then the optional NO and RLS tokens. A null flag falls
            // back to the matching DefaultValue field, so no: true always emits NO, while no: null
            // emits it only if createErrorTableNoDefaultValue is true; RLS is a dialect keyword,
            // so it comes from Instance rather than SqlEmit.Instance.
            return CreateCreateErrorTable(
                        SqlEmit.Instance.Keyword(__Keyword.Create, comments),
                        SqlEmit.Instance.Keyword(__Keyword.Error, comments),
                        SqlEmit.Instance.Keyword(__Keyword.Table, comments),
                        Option.New(errorTableName),
                        SqlEmit.Instance.Keyword(__Keyword.For, comments),
                        dataTableName,
                        (no ?? createErrorTableNoDefaultValue) ? SqlEmit.Instance.Keyword(__Keyword.No, comments) : Option<SqlKeyword>.Empty,
                        (rls ?? createErrorTableRlsDefaultValue) ? Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Rls, comments) : Option<TdKeyword>.Empty);
        }

        /// <summary>
        /// Keeps the optional parts as Option values, so a caller that builds its own tokens
        /// decides which of them are present.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCreateErrorTable CreateCreateErrorTable(SqlKeyword create, SqlKeyword error, SqlKeyword table, Option<SqlName> errorTableName, SqlKeyword @for, SqlName dataTableName, Option<SqlKeyword> no, Option<TdKeyword> rls)
        {
            return new TdCreateErrorTable(create, error, table, errorTableName, @for, dataTableName, no, rls);
        }

        /// <summary>
        /// Hash-index factory; the index name and table name are required, and options, index
        /// columns, BY columns and ordering are optional.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdCreateHashIndex CreateHashIndex(SqlName hashIndexName, SqlName tableName, TdOptions hashIndexOptions = null, TdMultipleColumns indexColumns = null, TdByMultipleColumns byColumns = null, TdOrdering ordering = null, Comments comments = default)
        {
            // Null index columns are replaced by an empty Instance.MultipleColumns() node rather
            // than an empty Option, so the node always holds a column list; the options, BY
            // columns and ordering stay optional through Option.New.
            return CreateCreateHashIndex(
            SqlEmit.Instance.Keyword(__Keyword.Create, comments),
            SqlEmit.Instance.Keyword(__Keyword.Hash, comments),
            SqlEmit.Instance.Keyword(__Keyword.Index, comments),
            hashIndexName,
            Option.New(hashIndexOptions),
            indexColumns ?? Instance.MultipleColumns(),
            SqlEmit.Instance.Keyword(__Keyword.On, comments),
            tableName,
            Option.New(byColumns),
            Option.New(ordering));
        }

        /// <summary>
        /// Direct constructor call that takes the CREATE, HASH, INDEX and ON tokens as given, in
        /// that order around the name and column arguments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCreateHashIndex CreateCreateHashIndex(SqlKeyword create, SqlKeyword hash, SqlKeyword index, SqlName hashIndexName, Option<TdOptions> hashIndexOptions, TdMultipleColumns indexColumns, SqlKeyword on, SqlName tableName, Option<TdByMultipleColumns> byColumns, Option<TdOrdering> ordering)
        {
            return new TdCreateHashIndex(create, hash, index, hashIndexName, hashIndexOptions, indexColumns, on, tableName, byColumns, ordering);
        }

        /// <summary>
        /// The ON target is required; the index definitions default to an empty comma-separated
        /// sequence.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdCreateIndex CreateIndex(TdTemporary onTemporary, Sequence<TdIndex, SqlComma> indexDefinitions = null, Comments comments = default)
        {
            // Only CREATE and ON are created here, with the definitions sequence between them and
            // the temporary target last.
            return CreateCreateIndex(
                        SqlEmit.Instance.Keyword(__Keyword.Create, comments),
                        indexDefinitions ?? Sequence<TdIndex, SqlComma>.Empty,
                        SqlEmit.Instance.Keyword(__Keyword.On, comments),
                        onTemporary);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCreateIndex CreateCreateIndex(SqlKeyword create, Sequence<TdIndex, SqlComma> indexDefinitions, SqlKeyword on, TdTemporary onTemporary)
        {
            return new TdCreateIndex(create, indexDefinitions, on, onTemporary);
        }

        /// <summary>
        /// Join-index factory with one optional flag and four optional parts; only the join index
        /// name is required.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdCreateJoinIndex CreateJoinIndex(SqlName joinIndexName, bool? system_Defined = null, TdOptions joinIndexOptions = null, TdTimeOptionExpression temporalQualifier = null, SqlSelect selectQuery = null, Sequence<TdIndexDefinitionOrPartition> indexes = null, Comments comments = default)
        {
            // SYSTEM_DEFINED is a dialect keyword emitted only when the flag, or
            // createJoinIndexSystem_DefinedDefaultValue when the flag is null, is true. A null
            // select query becomes a default SqlEmit.Instance.Select() node and null indexes
            // become an empty sequence, so neither part of the node is ever missing.
            return CreateCreateJoinIndex(
                        SqlEmit.Instance.Keyword(__Keyword.Create, comments),
                        (system_Defined ?? createJoinIndexSystem_DefinedDefaultValue) ? Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.System_Defined, comments) : Option<TdKeyword>.Empty,
                        SqlEmit.Instance.Keyword(__Keyword.Join, comments),
                        SqlEmit.Instance.Keyword(__Keyword.Index, comments),
                        joinIndexName,
                        Option.New(joinIndexOptions),
                        SqlEmit.Instance.Keyword(__Keyword.Aas, comments),
                        Option.New(temporalQualifier),
                        selectQuery ?? SqlEmit.Instance.Select(),
                        indexes ?? Sequence<TdIndexDefinitionOrPartition>.Empty);
        }

        /// <summary>
        /// Pass-through that receives the SYSTEM_DEFINED keyword as an Option&lt;TdKeyword&gt;,
        /// unlike the standard keywords, which are plain SqlKeyword values.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCreateJoinIndex CreateCreateJoinIndex(SqlKeyword create, Option<TdKeyword> system_Defined, SqlKeyword join, SqlKeyword index, SqlName joinIndexName, Option<TdOptions> joinIndexOptions, SqlKeyword aas, Option<TdTimeOptionExpression> temporalQualifier, SqlSelect selectQuery, Sequence<TdIndexDefinitionOrPartition> indexes)
        {
            return new TdCreateJoinIndex(create, system_Defined, join, index, joinIndexName, joinIndexOptions, aas, temporalQualifier, selectQuery, indexes);
        }

        /// <summary>
        /// The macro start node is supplied by the caller, usually from CreateMacroStart, so this
        /// method creates only the AS keyword and the two parentheses.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdCreateMacro CreateMacro(TdMacroStart macroStart, SqlName macroName, TdMacroColumns macroColumns = null, TdUsingRequestModifier usingRequestModifier = null, Sequence<ISqlStatement> sqlStatement = null, Comments comments = default)
        {
            // The optional USING modifier and the statement sequence sit between the left and
            // right parentheses, and a null statement list becomes an empty sequence, so an empty
            // pair of parentheses is still emitted.
            return CreateCreateMacro(
                        macroStart,
                        macroName,
                        Option.New(macroColumns),
                        SqlEmit.Instance.Keyword(__Keyword.Aas, comments),
                        SqlEmit.Instance.Punctuator(__Punctuator.Lpar, comments),
                        Option.New(usingRequestModifier),
                        sqlStatement ?? Sequence<ISqlStatement>.Empty,
                        SqlEmit.Instance.Punctuator(__Punctuator.Rpar, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCreateMacro CreateCreateMacro(TdMacroStart macroStart, SqlName macroName, Option<TdMacroColumns> macroColumns, SqlKeyword aas, SqlPunctuator lpar, Option<TdUsingRequestModifier> usingRequestModifier, Sequence<ISqlStatement> sqlStatement, SqlPunctuator rpar)
        {
            return new TdCreateMacro(macroStart, macroName, macroColumns, aas, lpar, usingRequestModifier, sqlStatement, rpar);
        }

        /// <summary>
        /// Produces the CREATE MACRO prefix that CreateMacro expects as its first argument, with
        /// MACRO taken from the dialect keywords.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdCreateMacroStart CreateMacroStart(Comments comments = default)
        {
            return CreateCreateMacroStart(
                        SqlEmit.Instance.Keyword(__Keyword.Create, comments),
                        Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Macro, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCreateMacroStart CreateCreateMacroStart(SqlKeyword create, TdKeyword macro)
        {
            return new TdCreateMacroStart(create, macro);
        }

        /// <summary>
        /// All three arguments are required, because the map node has no optional parts.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdCreateMap CreateMap(SqlName sparseMapName, SqlName contiguousMapName, SqlExpr ampMap, Comments comments = default)
        {
            // After CREATE MAP, the sparse map name, FROM and the contiguous map name come the
            // dialect keywords SPARSE and AMPCOUNT, then an equals operator and the expression;
            // the equals operator is passed into the parameter named assign.
            return CreateCreateMap(
                        SqlEmit.Instance.Keyword(__Keyword.Create, comments),
                        SqlEmit.Instance.Keyword(__Keyword.Map, comments),
                        sparseMapName,
                        SqlEmit.Instance.Keyword(__Keyword.From, comments),
                        contiguousMapName,
                        Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Sparse, comments),
                        Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.AmpCount, comments),
                        SqlEmit.Instance.Operator(__Operator.Equal, comments),
                        ampMap);
        }

        /// <summary>
        /// Takes the equals token as a SqlOperator, so a caller building the node directly could
        /// pass any operator here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCreateMap CreateCreateMap(SqlKeyword create, SqlKeyword map, SqlName sparseMapName, SqlKeyword from, SqlName contiguousMapName, TdKeyword sparse, TdKeyword ampCount, SqlOperator assign, SqlExpr ampMap)
        {
            return new TdCreateMap(create, map, sparseMapName, from, contiguousMapName, sparse, ampCount, assign, ampMap);
        }

        /// <summary>
        /// Builds the AS OF qualifier around a function expression; neither keyword is optional.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdCreateViewAsOf CreateViewAsOf(SqlFunctionExpr expression, Comments comments = default)
        {
            return CreateCreateViewAsOf(
                        SqlEmit.Instance.Keyword(__Keyword.Aas, comments),
                        SqlEmit.Instance.Keyword(__Keyword.Of, comments),
                        expression);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCreateViewAsOf CreateCreateViewAsOf(SqlKeyword aas, SqlKeyword of, SqlFunctionExpr expression)
        {
            return new TdCreateViewAsOf(aas, of, expression);
        }

        /// <summary>
        /// A null zone root turns into an Option, so CREATE ZONE with only a name is a valid
        /// result.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdCreateZone CreateZone(SqlName name, TdZoneRoot zoneRoot = null, Comments comments = default)
        {
            return CreateCreateZone(
                        SqlEmit.Instance.Keyword(__Keyword.Create, comments),
                        SqlEmit.Instance.Keyword(__Keyword.Zone, comments),
                        name,
                        Option.New(zoneRoot));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCreateZone CreateCreateZone(SqlKeyword create, SqlKeyword zone, SqlName name, Option<TdZoneRoot> zoneRoot)
        {
            return new TdCreateZone(create, zone, name, zoneRoot);
        }

        /// <summary>
        /// Builds a destination made of the standard TO keyword followed by the dialect keyword
        /// CLIENT.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdCursorToClientDestination CursorToClientDestination(Comments comments = default)
        {
            return CreateCursorToClientDestination(
                        SqlEmit.Instance.Keyword(__Keyword.To, comments),
                        Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Client, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCursorToClientDestination CreateCursorToClientDestination(SqlKeyword to, TdKeyword client)
        {
            return new TdCursorToClientDestination(to, client);
        }

        /// <summary>
        /// Same shape as CursorToClientDestination, with CALLER in place of CLIENT.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdCursorToCallerDestination CursorToCallerDestination(Comments comments = default)
        {
            return CreateCursorToCallerDestination(
                        SqlEmit.Instance.Keyword(__Keyword.To, comments),
                        Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Caller, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCursorToCallerDestination CreateCursorToCallerDestination(SqlKeyword to, TdKeyword caller)
        {
            return new TdCursorToCallerDestination(to, caller);
        }

        /// <summary>
        /// WITH RETURN always appears, and ONLY and the destination are optional.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdCursorWithReturn CursorWithReturn(bool? only = null, TdCursorReturnDestination destination = null, Comments comments = default)
        {
            // ONLY is emitted when the flag is true, or when it is null and
            // cursorWithReturnOnlyDefaultValue is true; the destination is wrapped with
            // Option.New.
            return CreateCursorWithReturn(
                        SqlEmit.Instance.Keyword(__Keyword.With, comments),
                        SqlEmit.Instance.Keyword(__Keyword.Return, comments),
                        (only ?? cursorWithReturnOnlyDefaultValue) ? SqlEmit.Instance.Keyword(__Keyword.Only, comments) : Option<SqlKeyword>.Empty,
                        Option.New(destination));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCursorWithReturn CreateCursorWithReturn(SqlKeyword @with, SqlKeyword @return, Option<SqlKeyword> only, Option<TdCursorReturnDestination> destination)
        {
            return new TdCursorWithReturn(@with, @return, only, destination);
        }

        /// <summary>
        /// Wraps a date literal in braces with the dialect keyword D: left brace, D, the literal,
        /// right brace.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdDateCastCurlyBraces DateCastCurlyBraces(SqlLiteral dateLiteral, Comments comments = default)
        {
            return CreateDateCastCurlyBraces(
                        SqlEmit.Instance.Punctuator(__Punctuator.Lbrace, comments),
                        Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.D, comments),
                        dateLiteral,
                        SqlEmit.Instance.Punctuator(__Punctuator.Rbrace, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdDateCastCurlyBraces CreateDateCastCurlyBraces(SqlPunctuator lbrace, TdKeyword d, SqlLiteral dateLiteral, SqlPunctuator rbrace)
        {
            return new TdDateCastCurlyBraces(lbrace, d, dateLiteral, rbrace);
        }

        /// <summary>
        /// Pairs the DATE keyword with any expression; the expression type is not restricted to
        /// literals.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdDateExpression DateExpression(SqlExpr expr, Comments comments = default)
        {
            return CreateDateExpression(SqlEmit.Instance.Keyword(__Keyword.Date, comments), expr);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdDateExpression CreateDateExpression(SqlKeyword date, SqlExpr expr)
        {
            return new TdDateExpression(date, expr);
        }

        /// <summary>
        /// DEFERRED is always emitted, and BY and NAME are each controlled by their own flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdDeferredByName DeferredByName(bool? by = null, bool? name = null, Comments comments = default)
        {
            // The two flags are independent, so by: true with name: false yields DEFERRED BY
            // alone; each null flag reads its own DefaultValue field.
            return CreateDeferredByName(
                        SqlEmit.Instance.Keyword(__Keyword.Deferred, comments),
                        (by ?? deferredByNameByDefaultValue) ? SqlEmit.Instance.Keyword(__Keyword.By, comments) : Option<SqlKeyword>.Empty,
                        (name ?? deferredByNameNameDefaultValue) ? SqlEmit.Instance.Keyword(__Keyword.Name, comments) : Option<SqlKeyword>.Empty);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdDeferredByName CreateDeferredByName(SqlKeyword deferred, Option<SqlKeyword> by, Option<SqlKeyword> name)
        {
            return new TdDeferredByName(deferred, by, name);
        }

        /// <summary>
        /// Every parameter is optional, so Delete() with no arguments still returns a node holding
        /// at least the DELETE keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdDelete Delete(TdWithIsolatedLoading withIsolatedLoading = null, bool? database = null, bool? user = null, SqlName tableName = null, SqlFromClause from = null, SqlWhereClause @where = null, SqlUsing @using = null, bool? all = null, Comments comments = default)
        {
            // The DATABASE, USER and ALL keywords each come from a separate flag and default
            // field, and the other parts are wrapped with Option.New in this order: isolated
            // loading, table name, FROM, WHERE, USING. ALL is placed last, after the USING clause.
            return CreateDelete(
                        SqlEmit.Instance.Keyword(__Keyword.Delete, comments),
                        Option.New(withIsolatedLoading),
                        (database ?? deleteDatabaseDefaultValue) ? SqlEmit.Instance.Keyword(__Keyword.Database, comments) : Option<SqlKeyword>.Empty,
                        (user ?? deleteUserDefaultValue) ? SqlEmit.Instance.Keyword(__Keyword.User, comments) : Option<SqlKeyword>.Empty,
                        Option.New(tableName),
                        Option.New(from),
                        Option.New(@where),
                        Option.New(@using),
                        (all ?? deleteAllDefaultValue) ? SqlEmit.Instance.Keyword(__Keyword.All, comments) : Option<SqlKeyword>.Empty);
        }

        /// <summary>
        /// Pass-through that receives every part except DELETE as an Option, matching the order
        /// used by Delete.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdDelete CreateDelete(SqlKeyword delete, Option<TdWithIsolatedLoading> withIsolatedLoading, Option<SqlKeyword> database, Option<SqlKeyword> user, Option<SqlName> tableName, Option<SqlFromClause> from, Option<SqlWhereClause> @where, Option<SqlUsing> @using, Option<SqlKeyword> all)
        {
            return new TdDelete(delete, withIsolatedLoading, database, user, tableName, from, @where, @using, all);
        }

        /// <summary>
        /// The period name and the begin/end column expression are required, while the AS keyword
        /// and the valid-or-transaction-time part are optional.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdDerivedPeriodColumn DerivedPeriodColumn(SqlName periodName, SqlExpr beginEndColumns, bool? aas = null, TdValidOrTransactionTime validOrTransaction = null, Comments comments = default)
        {
            // PERIOD FOR comes first, then the name and column expression; AS is emitted from the
            // flag or derivedPeriodColumnAasDefaultValue, and the valid-or-transaction-time part
            // is wrapped with Option.New.
            return CreateDerivedPeriodColumn(
                        SqlEmit.Instance.Keyword(__Keyword.Period, comments),
                        SqlEmit.Instance.Keyword(__Keyword.For, comments),
                        periodName,
                        beginEndColumns,
                        (aas ?? derivedPeriodColumnAasDefaultValue) ? SqlEmit.Instance.Keyword(__Keyword.Aas, comments) : Option<SqlKeyword>.Empty,
                        Option.New(validOrTransaction));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdDerivedPeriodColumn CreateDerivedPeriodColumn(SqlKeyword period, SqlKeyword @for, SqlName periodName, SqlExpr beginEndColumns, Option<SqlKeyword> aas, Option<TdValidOrTransactionTime> validOrTransaction)
        {
            return new TdDerivedPeriodColumn(period, @for, periodName, beginEndColumns, aas, validOrTransaction);
        }

        /// <summary>
        /// Only the constraint name is supplied, and the same comments value goes to both keyword
        /// tokens.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdDropConstraint DropConstraint(SqlName ident, Comments comments = default)
        {
            // Hands DROP, CONSTRAINT and the name to CreateDropConstraint, in the same
            // public-to-internal pattern as the other factories.
            return CreateDropConstraint(
                        SqlEmit.Instance.Keyword(__Keyword.Drop, comments),
                        SqlEmit.Instance.Keyword(__Keyword.Constraint, comments),
                        ident);
        }
    }
}
