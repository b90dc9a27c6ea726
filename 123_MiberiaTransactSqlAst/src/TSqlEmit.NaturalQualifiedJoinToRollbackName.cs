/*
 * Builds T-SQL syntax tree nodes, from natural qualified joins to ROLLBACK transaction names, as
 * pairs of methods. Each public builder takes only the variable parts of a node and creates the
 * fixed keywords and punctuators itself. It wraps nullable inputs in Option, swaps null sequences
 * for Empty and turns bool flags into present or absent keyword tokens, then hands everything to
 * an internal Create method. That Create method only calls the node's constructor. Keywords shared
 * with ANSI SQL come from SqlEmit.Instance; T-SQL-only keywords come from Instance.Keyword with
 * the local Keyword enum.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
#pragma warning disable CS0162 // Unreachable code detected

namespace Miberia.Transact.Sql.Ast
{
    public partial class TSqlEmit : Emit
    {
        /// <summary>
        /// Yields the T-SQL form of a qualified join, where the natural flag decides whether a
        /// NATURAL keyword token exists. For example, natural: true gives Option.New(NATURAL),
        /// natural: false gives Option.Empty, and null falls back to
        /// naturalQualifiedJoinNaturalDefaultValue. JOIN is always created. The same comments value
        /// is attached to both the NATURAL and the JOIN tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlNaturalQualifiedJoin NaturalQualifiedJoin(SqlPartitionedJoinTable? partitionBy = null, bool? natural = null, SqlJoinType? type = null, TSqlConcatLoopHashMergeRemoteKeyword? firstKeyword = null, SqlTableReference? tableReference2 = null, SqlPartitionedJoinTable? partitionBy2 = null, SqlJoinSpecification? specification = null, Comments comments = default)
            => CreateNaturalQualifiedJoin(Option.New(partitionBy), (natural ?? naturalQualifiedJoinNaturalDefaultValue) ? Option.New<SqlKeyword>(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Natural, comments)) : Option<SqlKeyword>.Empty, Option.New(type), Option.New(firstKeyword), SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Join, comments), Option.New(tableReference2), Option.New(partitionBy2), Option.New(specification));
        /// <summary>
        /// Takes already-built tokens and options, so callers inside the assembly can supply their
        /// own keyword instances instead of fresh ones.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlNaturalQualifiedJoin CreateNaturalQualifiedJoin(Option<SqlPartitionedJoinTable> partitionBy, Option<SqlKeyword> natural, Option<SqlJoinType> type, Option<TSqlConcatLoopHashMergeRemoteKeyword> firstKeyword, SqlKeyword join, Option<SqlTableReference> tableReference2, Option<SqlPartitionedJoinTable> partitionBy2, Option<SqlJoinSpecification> specification)
            => new(partitionBy, natural, type, firstKeyword, join, tableReference2, partitionBy2, specification);
        /// <summary>
        /// Creates the three fixed keywords NEXT, VALUE and FOR in that order, followed by the
        /// sequence name and an optional OVER clause. All three keywords carry the same comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlNextValueExpr NextValueExpr(SqlName qualifiedName, TSqlOverClause? overClause = null, Comments comments = default)
            => CreateNextValueExpr(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Next, comments), SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Value, comments), SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.For, comments), qualifiedName, Option.New(overClause));
        [ExcludeFromCodeCoverage]
        internal TSqlNextValueExpr CreateNextValueExpr(SqlKeyword next, SqlKeyword value, SqlKeyword @for, SqlName qualifiedName, Option<TSqlOverClause> overClause)
            => new(next, value, @for, qualifiedName, overClause);
        /// <summary>
        /// Wraps the escape expression in braces with an ESCAPE keyword. The Lbrace and Rbrace
        /// punctuators both take the caller's comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlOdbcEscapeSpecifier OdbcEscapeSpecifier(SqlExpr characterValueExpression, Comments comments = default)
            => CreateOdbcEscapeSpecifier(SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lbrace, comments), SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Escape, comments), characterValueExpression, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rbrace, comments));
        [ExcludeFromCodeCoverage]
        internal TSqlOdbcEscapeSpecifier CreateOdbcEscapeSpecifier(SqlPunctuator lbrace, SqlKeyword escape, SqlExpr characterValueExpression, SqlPunctuator rbrace)
            => new(lbrace, escape, characterValueExpression, rbrace);
        /// <summary>
        /// Encloses a name and function expression in braces, without any keyword between the brace
        /// and the name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlOdbcScalarFunction OdbcScalarFunction(SqlName name, SqlExpr function, Comments comments = default)
            => CreateOdbcScalarFunction(SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lbrace, comments), name, function, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rbrace, comments));
        [ExcludeFromCodeCoverage]
        internal TSqlOdbcScalarFunction CreateOdbcScalarFunction(SqlPunctuator lbrace, SqlName name, SqlExpr function, SqlPunctuator rbrace)
            => new(lbrace, name, function, rbrace);
        /// <summary>
        /// ON is an ANSI keyword taken from SqlEmit, while CONTRACT is T-SQL-only and comes from
        /// Instance.Keyword, so the two tokens have different types.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlOnContract OnContract(SqlName contractName, Comments comments = default)
            => CreateOnContract(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.On, comments), Instance.Keyword(Ast.Keyword.Contract, comments), contractName);
        [ExcludeFromCodeCoverage]
        internal TSqlOnContract CreateOnContract(SqlKeyword on, TSqlKeyword contract, SqlName contractName)
            => new(on, contract, contractName);
        /// <summary>
        /// Lays out OPENDATASOURCE ( provider , init ) . objectName. The Dot operator sits between
        /// the closing parenthesis and the object name, and a null options argument becomes an
        /// empty sequence rather than a missing one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlOpenDataSourceTableFactor OpenDataSourceTableFactor(SqlLiteralExpr providerName, SqlLiteralExpr initString, SqlName objectName, Sequence<ISqlTableFactorOption>? options = null, Comments comments = default)
            => CreateOpenDataSourceTableFactor(Instance.Keyword(Ast.Keyword.Opendatasource, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar2, comments), providerName, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments), initString, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar2, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Dot, comments), objectName, options ?? Sequence<ISqlTableFactorOption>.Empty);
        /// <summary>
        /// Parameter order matches token order in the node, so the comma and dot tokens must be
        /// passed in their textual positions.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlOpenDataSourceTableFactor CreateOpenDataSourceTableFactor(TSqlKeyword opendatasource, SqlPunctuator lpar, SqlLiteralExpr providerName, SqlPunctuator comma, SqlLiteralExpr initString, SqlPunctuator rpar, SqlOperator dot, SqlName objectName, Sequence<ISqlTableFactorOption> options)
            => new(opendatasource, lpar, providerName, comma, initString, rpar, dot, objectName, options);
        /// <summary>
        /// The comma flag alone decides whether a comma token follows the path; whether bulkOptions
        /// has items plays no part. Null falls back to openRowsetBulkFunctionCallCommaDefaultValue.
        /// A null bulkOptions or options argument becomes an empty sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlOpenRowsetBulkFunctionCall OpenRowsetBulkFunctionCall(SqlLiteralExpr path, bool? comma = null, Sequence<SqlNameExprValue, SqlComma>? bulkOptions = null, Sequence<ISqlTableFactorOption>? options = null, Comments comments = default)
            => CreateOpenRowsetBulkFunctionCall(Instance.Keyword(Ast.Keyword.Openrowset, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar2, comments), Instance.Keyword(Ast.Keyword.Bulk, comments), path, (comma ?? openRowsetBulkFunctionCallCommaDefaultValue) ? Option.New<SqlPunctuator>(SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments)) : Option<SqlPunctuator>.Empty, bulkOptions ?? Sequence<SqlNameExprValue, SqlComma>.Empty, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar2, comments), options ?? Sequence<ISqlTableFactorOption>.Empty);
        /// <summary>
        /// Receives the optional comma as an Option, so a caller here states presence directly
        /// rather than through the default-value field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlOpenRowsetBulkFunctionCall CreateOpenRowsetBulkFunctionCall(TSqlKeyword openrowset, SqlPunctuator lpar, TSqlKeyword bulk, SqlLiteralExpr path, Option<SqlPunctuator> comma, Sequence<SqlNameExprValue, SqlComma> bulkOptions, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options)
            => new(openrowset, lpar, bulk, path, comma, bulkOptions, rpar, options);
        /// <summary>
        /// Uses the T-SQL keyword Option_ followed by parenthesized query hints. Null hints give an
        /// empty comma-separated sequence, so the parentheses are still emitted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlOptionClause OptionClause(Sequence<TSqlQueryHint, SqlComma>? queryHints = null, Comments comments = default)
            => CreateOptionClause(Instance.Keyword(Ast.Keyword.Option_, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar2, comments), queryHints ?? Sequence<TSqlQueryHint, SqlComma>.Empty, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar2, comments));
        [ExcludeFromCodeCoverage]
        internal TSqlOptionClause CreateOptionClause(TSqlKeyword option_, SqlPunctuator lpar, Sequence<TSqlQueryHint, SqlComma> queryHints, SqlPunctuator rpar)
            => new(option_, lpar, queryHints, rpar);
        /// <summary>
        /// ORDER and BY are always created even when columns is null, which then becomes an empty
        /// sequence. The offset and fetch clauses are wrapped in Option and stay absent when null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlOrderBy OrderBy(Sequence<SqlOrderByValue, SqlComma>? columns = null, SqlResultOffsetClause? resultOffset = null, SqlFetchFirstClause? fetch = null, Comments comments = default)
            => CreateOrderBy(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Order, comments), SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.By, comments), columns ?? Sequence<SqlOrderByValue, SqlComma>.Empty, Option.New(resultOffset), Option.New(fetch));
        [ExcludeFromCodeCoverage]
        internal TSqlOrderBy CreateOrderBy(SqlKeyword order, SqlKeyword by, Sequence<SqlOrderByValue, SqlComma> columns, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetch)
            => new(order, by, columns, resultOffset, fetch);
        /// <summary>
        /// When orderBy is null, a fresh SqlEmit.Instance.OrderBy() is built with its own defaults.
        /// The caller's comments are not passed to it; they go only to the OVER keyword and the
        /// parentheses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlOverClause OverClause(SqlOrderBy? orderBy = null, Comments comments = default)
            => CreateOverClause(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Over, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar2, comments), orderBy ?? SqlEmit.Instance.OrderBy(), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar2, comments));
        [ExcludeFromCodeCoverage]
        internal TSqlOverClause CreateOverClause(SqlKeyword over, SqlPunctuator lpar, SqlOrderBy orderBy, SqlPunctuator rpar)
            => new(over, lpar, orderBy, rpar);
        /// <summary>
        /// Only the set query sits inside the parentheses. The optional ORDER BY, offset and fetch
        /// clauses are stored after the closing parenthesis.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlParenthesizedSelect ParenthesizedSelect(ISqlSetQuery setQuery, SqlOrderBy? orderBy = null, SqlResultOffsetClause? resultOffset = null, SqlFetchFirstClause? fetchFirstClause = null, Comments comments = default)
            => CreateParenthesizedSelect(SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar2, comments), setQuery, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar2, comments), Option.New(orderBy), Option.New(resultOffset), Option.New(fetchFirstClause));
        [ExcludeFromCodeCoverage]
        internal TSqlParenthesizedSelect CreateParenthesizedSelect(SqlPunctuator lpar, ISqlSetQuery setQuery, SqlPunctuator rpar, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause)
            => new(lpar, setQuery, rpar, orderBy, resultOffset, fetchFirstClause);
        /// <summary>
        /// Holds a single ALL keyword and nothing else.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlPartitionAll PartitionAll(Comments comments = default)
            => CreatePartitionAll(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.All, comments));
        [ExcludeFromCodeCoverage]
        internal TSqlPartitionAll CreatePartitionAll(SqlKeyword all)
            => new(all);
        /// <summary>
        /// Pairs the T-SQL PRINT keyword with one expression for the printed string.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlPrint Print(SqlExpr stringExpression, Comments comments = default)
            => CreatePrint(Instance.Keyword(Ast.Keyword.Print, comments), stringExpression);
        [ExcludeFromCodeCoverage]
        internal TSqlPrint CreatePrint(TSqlKeyword print, SqlExpr stringExpression)
            => new(print, stringExpression);
        /// <summary>
        /// Creates no tokens of its own and so takes no comments argument. A null parameter list
        /// becomes an empty Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlProcedureCall ProcedureCall(SqlName name, SqlArgumentList? parameterList = null)
            => CreateProcedureCall(name, Option.New(parameterList));
        [ExcludeFromCodeCoverage]
        internal TSqlProcedureCall CreateProcedureCall(SqlName name, Option<SqlArgumentList> parameterList)
            => new(name, parameterList);
        /// <summary>
        /// The split-or-merge keyword is supplied by the caller, and only RANGE is created here,
        /// placed between it and the boundary expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlRangeOptionStatement RangeOptionStatement(TSqlSplitOrMergeKeyword splitOrMerge, SqlExpr boundary, Comments comments = default)
            => CreateRangeOptionStatement(splitOrMerge, SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Range, comments), boundary);
        [ExcludeFromCodeCoverage]
        internal TSqlRangeOptionStatement CreateRangeOptionStatement(TSqlSplitOrMergeKeyword splitOrMerge, SqlKeyword range, SqlExpr boundary)
            => new(splitOrMerge, range, boundary);
        /// <summary>
        /// Two independent flags each decide whether their keyword exists. A null with falls back
        /// to reconfigureStatementWithDefaultValue, and a null override falls back to
        /// reconfigureStatementOverrideDefaultValue. For example, with: true and override: false
        /// yields RECONFIGURE WITH with no OVERRIDE token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlReconfigureStatement ReconfigureStatement(bool? with = null, bool? @override = null, Comments comments = default)
            => CreateReconfigureStatement(Instance.Keyword(Ast.Keyword.Reconfigure, comments), (with ?? reconfigureStatementWithDefaultValue) ? Option.New<SqlKeyword>(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.With, comments)) : Option<SqlKeyword>.Empty, (@override ?? reconfigureStatementOverrideDefaultValue) ? Option.New<TSqlKeyword>(Instance.Keyword(Ast.Keyword.Override, comments)) : Option<TSqlKeyword>.Empty);
        /// <summary>
        /// with is typed as an ANSI SqlKeyword option while override is a T-SQL keyword option,
        /// mirroring where each keyword is defined.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlReconfigureStatement CreateReconfigureStatement(TSqlKeyword reconfigure, Option<SqlKeyword> with, Option<TSqlKeyword> @override)
            => new(reconfigure, with, @override);
        /// <summary>
        /// Creates RENAME OBJECT oldName TO newName. All three keywords come from the ANSI set and
        /// carry the same comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlRenameObjectStatement RenameObjectStatement(SqlName oldName, SqlName newName, Comments comments = default)
            => CreateRenameObjectStatement(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Rename, comments), SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Object, comments), oldName, SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.To, comments), newName);
        [ExcludeFromCodeCoverage]
        internal TSqlRenameObjectStatement CreateRenameObjectStatement(SqlKeyword rename, SqlKeyword @object, SqlName oldName, SqlKeyword to, SqlName newName)
            => new(rename, @object, oldName, to, newName);
        /// <summary>
        /// TABLE is always present, while the variable name before it and the element list after it
        /// are each optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlReturnsTableType ReturnsTableType(SqlName? variableName = null, SqlTableElementList? tableElementList = null, Comments comments = default)
            => CreateReturnsTableType(Option.New(variableName), SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Table, comments), Option.New(tableElementList));
        [ExcludeFromCodeCoverage]
        internal TSqlReturnsTableType CreateReturnsTableType(Option<SqlName> variableName, SqlKeyword table, Option<SqlTableElementList> tableElementList)
            => new(variableName, table, tableElementList);
        /// <summary>
        /// The with flag, or revertStatementWithDefaultValue when null, controls the WITH token.
        /// The keyword-equals expression is wrapped separately, so WITH can be present without it,
        /// or absent while it is present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlRevertStatement RevertStatement(bool? with = null, TSqlKeywordEqualsExpr? keyowrdEqualsExpr = null, Comments comments = default)
            => CreateRevertStatement(Instance.Keyword(Ast.Keyword.Revert, comments), (with ?? revertStatementWithDefaultValue) ? Option.New<SqlKeyword>(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.With, comments)) : Option<SqlKeyword>.Empty, Option.New(keyowrdEqualsExpr));
        [ExcludeFromCodeCoverage]
        internal TSqlRevertStatement CreateRevertStatement(TSqlKeyword revert, Option<SqlKeyword> with, Option<TSqlKeywordEqualsExpr> keyowrdEqualsExpr)
            => new(revert, with, keyowrdEqualsExpr);
        /// <summary>
        /// Holds only the transaction name and creates no keywords, so it takes no comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlRollbackName RollbackName(SqlName transactionName)
            => CreateRollbackName(transactionName);
        [ExcludeFromCodeCoverage]
        internal TSqlRollbackName CreateRollbackName(SqlName transactionName)
            => new(transactionName);
    }
}
#pragma warning restore CS0162 // Unreachable code detected
