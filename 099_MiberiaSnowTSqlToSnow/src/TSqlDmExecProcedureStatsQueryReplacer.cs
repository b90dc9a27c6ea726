/*
 * Rewrites a T-SQL SELECT over sys.dm_exec_procedure_stats into a Snowflake query over
 * SNOWFLAKE.ACCOUNT_USAGE.QUERY_HISTORY, using the CALL statements of the last seven days as the
 * source of procedure executions. IsApplicable runs TryClassify, which resolves the FROM tables
 * through the context's symbol resolver and the catalog mapper. It then matches the projection
 * against three fixed shapes and passes the chosen shape to NewNode through localCtx. NewNode
 * discards the original select body and builds a fresh one from the builder helpers. The only
 * input it still reads is a literal TOP count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Exported through MEF under the "TSql-&gt;Snow" contract as an IExtensibleAstDelegate, so the
    /// conversion pipeline discovers it by composition rather than by direct construction.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlDmExecProcedureStatsQueryReplacer : TSqlSingleReplaceAstDelegate<SqlSelectBody, SqlSelectBody, TSqlToSnowContext, TSqlDmExecProcedureStatsShape>
    {
        private const string SysSchema = "sys";
        private const string ProcedureStatsObject = "dm_exec_procedure_stats";
        private const string QueryStatsObject = "dm_exec_query_stats";
        private const string QueryHistoryObject = "SNOWFLAKE.ACCOUNT_USAGE.QUERY_HISTORY";
        private const string ObjectNameFunction = "OBJECT_NAME";
        private const string DbNameFunction = "DB_NAME";
        private const string ObjectSchemaNameFunction = "OBJECT_SCHEMA_NAME";
        private const string ObjectSchemaNameUdf = "OBJECT_SCHEMA_NAME_UDF";
        private const string ExecutionCountColumn = "execution_count";
        private const string TotalElapsedTimeColumn = "total_elapsed_time";
        private const string QueryPlanHashColumn = "query_plan_hash";
        private const string QueryTypeColumn = "QUERY_TYPE";
        private const string QueryTextColumn = "QUERY_TEXT";
        private const string QueryHashColumn = "QUERY_HASH";
        private const string StartTimeColumn = "START_TIME";
        private const string ProcedureNameColumn = "PROCEDURE_NAME";
        private const string CallQueryType = "CALL";
        /// <summary>
        /// Regular expression whose first capture group is the run of characters after CALL and
        /// whitespace, up to the next whitespace or opening parenthesis.
        /// </summary>
        private const string CallTokenPattern = @"CALL[[:space:]]+([^[:space:]\(]+)";
        /// <summary>
        /// Snowflake REGEXP_SUBSTR parameters: i makes the match case-insensitive and e returns a
        /// capture group instead of the whole match.
        /// </summary>
        private const string RegexpParameters = "ie";
        /// <summary>
        /// Negated in LookbackStart, so every generated query only sees history rows whose
        /// START_TIME is at most this many days old.
        /// </summary>
        private const int CallHistoryLookbackDays = 7;

        /// <summary>
        /// Decides whether a resolved symbol is a built-in catalog view or table. Only such symbols
        /// contribute keys to classification.
        /// </summary>
        private readonly ISystemCatalogMapper systemCatalogMapper;

        [ImportingConstructor]
        public TSqlDmExecProcedureStatsQueryReplacer(ISystemCatalogMapper systemCatalogMapper)
        {
            this.systemCatalogMapper = systemCatalogMapper;
        }

        public override PriorityLevel SCPriority
        {
            get { return PriorityLevel.Level10; }
        }

        /// <summary>
        /// The shape found here becomes the localCtx handed to NewNode. A false result leaves the
        /// node untouched.
        /// </summary>
        protected override bool IsApplicable(SqlSelectBody node, TSqlToSnowContext ctx, out TSqlDmExecProcedureStatsShape localCtx)
        {
            return TryClassify(node, ctx, out localCtx);
        }

        /// <summary>
        /// Each rewrite replaces the whole select body, so the original columns, aliases, WHERE and
        /// ORDER BY are not carried over. Only the TOP count of the procedure-name shape survives.
        /// </summary>
        protected override SqlSelectBody NewNode(SqlSelectBody node, TSqlToSnowContext ctx, ref TSqlDmExecProcedureStatsShape localCtx)
        {
            if (localCtx == TSqlDmExecProcedureStatsShape.ExecutionElapsedAggregate)
            {
                return BuildExecutionElapsedAggregate();
            }

            if (localCtx == TSqlDmExecProcedureStatsShape.ProcedureNameAggregate)
            {
                // Example: SELECT TOP 10 OBJECT_NAME(object_id), SUM(execution_count) ... becomes
                // the procedure-name query with LIMIT 10. Without a usable TOP, no LIMIT is added.
                int? topCount = TryGetTopCount(node);
                return BuildProcedureNameAggregate(topCount);
            }

            if (localCtx == TSqlDmExecProcedureStatsShape.PlanHashJoin)
            {
                return BuildPlanHashAggregate();
            }

            // Reached only for a shape that none of the branches above handle, in which case the
            // node is returned as is.
            return node;
        }

        /// <summary>
        /// The checks run in a fixed order and the first match wins: plan-hash count over a join,
        /// then the grouped procedure-name projection, then the plain sum aggregate. A query that
        /// matches none of them, or that does not reference sys.dm_exec_procedure_stats, is left
        /// alone.
        /// </summary>
        private bool TryClassify(SqlSelectBody node, TSqlToSnowContext ctx, out TSqlDmExecProcedureStatsShape shape)
        {
            shape = TSqlDmExecProcedureStatsShape.None;

            // Keys are "schema.object" built from the resolved symbols, not from the text as
            // written. An aliased or differently cased reference still matches, because the set
            // compares ignoring case.
            HashSet<string> builtinObjectKeys = CollectBuiltinObjectKeys(node, ctx);
            bool referencesProcedureStats = builtinObjectKeys.Contains(QualifiedName(SysSchema, ProcedureStatsObject));
            if (!referencesProcedureStats)
            {
                return false;
            }

            bool referencesQueryStats = builtinObjectKeys.Contains(QualifiedName(SysSchema, QueryStatsObject));
            // The last two shapes require that sys.dm_exec_query_stats is absent, so a join of
            // both views can only become the plan-hash shape.
            bool singleFactor = !referencesQueryStats;
            // Matches queries that join the two views, group, and project only COUNT or COUNT_BIG
            // of query_plan_hash columns. Example: SELECT COUNT(qs.query_plan_hash) ... GROUP BY
            // ... becomes one count per QUERY_HASH.
            if (referencesQueryStats && node.GroupByClause != null)
            {
                bool allColumnsCountPlanHash = node.Columns.All(IsCountOfQueryPlanHash);
                if (allColumnsCountPlanHash)
                {
                    shape = TSqlDmExecProcedureStatsShape.PlanHashJoin;
                    return true;
                }
            }

            // Besides a single FROM factor and no WHERE or HAVING, this shape needs a GROUP BY.
            // Every column must be a name function, a literal or SUM(execution_count), and at
            // least one OBJECT_NAME and one SUM(execution_count) must appear.
            if (singleFactor && IsSingleTableFactor(node) && node.WhereClause == null && node.HavingClause == null && node.GroupByClause != null)
            {
                bool allColumnsAreProcedureProjection = node.Columns.All(IsProcedureNameProjection);
                bool referencesObjectName = node.Columns.Any(IsObjectNameProjection);
                bool referencesExecutionCount = node.Columns.Any(IsExecutionCountSum);
                if (allColumnsAreProcedureProjection && referencesObjectName && referencesExecutionCount)
                {
                    shape = TSqlDmExecProcedureStatsShape.ProcedureNameAggregate;
                    return true;
                }
            }

            // The ungrouped-or-grouped sum shape: every column must be a literal or SUM of
            // execution_count or total_elapsed_time, with at least one such sum. A select of only
            // literals does not qualify.
            if (singleFactor && IsSingleTableFactor(node) && node.WhereClause == null && node.HavingClause == null)
            {
                bool allColumnsAreAggregateProjection = node.Columns.All(IsLiteralOrElapsedOrExecutionSum);
                bool referencesElapsedOrExecutionCount = node.Columns.Any(IsElapsedOrExecutionSum);
                if (allColumnsAreAggregateProjection && referencesElapsedOrExecutionCount)
                {
                    shape = TSqlDmExecProcedureStatsShape.ExecutionElapsedAggregate;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True only when the FROM list has exactly one element and it is a plain table or query
        /// factor. A join or a comma list of two tables fails.
        /// </summary>
        private static bool IsSingleTableFactor(SqlSelectBody node)
        {
            Sequence<SqlFromElement, SqlComma> tables = node.FromClause?.Tables;
            return tables != null && tables.Count == 1 && tables[0] is SqlTableOrQueryFactor;
        }

        /// <summary>
        /// An absent FROM clause yields an empty set, which makes TryClassify return false at once.
        /// </summary>
        private HashSet<string> CollectBuiltinObjectKeys(SqlSelectBody node, TSqlToSnowContext ctx)
        {
            HashSet<string> keys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            Sequence<SqlFromElement, SqlComma> tables = node.FromClause?.Tables;
            if (tables == null)
            {
                return keys;
            }

            // Only FROM elements that are table references are walked. Any other element kind
            // contributes no key.
            foreach (SqlTableReference tableReference in tables.OfType<SqlTableReference>())
            {
                Collect(tableReference, ctx, keys);
            }

            return keys;
        }

        /// <summary>
        /// Recurses through parentheses and through both sides of each join, so a built-in view
        /// nested at any depth of a joined table is still found.
        /// </summary>
        private void Collect(SqlTableReference tableReference, TSqlToSnowContext ctx, HashSet<string> keys)
        {
            if (tableReference is SqlTableOrQueryFactor factor)
            {
                AddFactor(factor, ctx, keys);
                return;
            }

            if (tableReference is SqlParenthesizedJoinedTable parenthesized)
            {
                Collect(parenthesized.Element, ctx, keys);
                return;
            }

            // The right-hand side is optional on the join element, so it is visited only when
            // present.
            if (tableReference is SqlJoinedTable joined)
            {
                Collect(joined.TableReference, ctx, keys);
                SqlJoinElement join = joined.Join;
                if (join != null && join.TableReference2.HasValue)
                {
                    Collect(join.TableReference2.Value, ctx, keys);
                }
            }
        }

        /// <summary>
        /// Factors without a name contribute nothing. Symbols that are not built-in catalog views
        /// or tables are skipped, so a user table named like a DMV does not trigger the rewrite.
        /// </summary>
        private void AddFactor(SqlTableOrQueryFactor factor, TSqlToSnowContext ctx, HashSet<string> keys)
        {
            string name = factor.TableOrQuery.GetName(NameFormat.OriginalName);
            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            IDdlSymbol symbol = ctx.SymbolResolver.GetSymbol<IDdlSymbol>(name);
            if (!systemCatalogMapper.IsBuiltinViewOrTable(symbol) || symbol == null)
            {
                return;
            }

            // The key uses the symbol's own schema and object names, giving e.g.
            // "sys.dm_exec_procedure_stats" for the check in TryClassify.
            keys.Add(QualifiedName(symbol.SchemaName, symbol.ObjectName));
        }

        private static bool IsLiteralOrElapsedOrExecutionSum(SqlExpr column)
        {
            return IsLiteral(column) || IsElapsedOrExecutionSum(column);
        }

        private static bool IsElapsedOrExecutionSum(SqlExpr column)
        {
            return IsExecutionCountSum(column) || IsSumOfColumn(column, TotalElapsedTimeColumn);
        }

        private static bool IsExecutionCountSum(SqlExpr column)
        {
            return IsSumOfColumn(column, ExecutionCountColumn);
        }

        /// <summary>
        /// The argument check goes through ColumnName, so a qualified or bracketed column such as
        /// qs.[query_plan_hash] still counts, while COUNT(*) or a missing argument does not.
        /// </summary>
        private static bool IsCountOfQueryPlanHash(SqlExpr column)
        {
            SqlFunctionExpr function = Unwrap(column) as SqlFunctionExpr;
            if (function == null)
            {
                return false;
            }

            if (!TSqlFunctionIdentity.IsCountOrCountBigFunction(function))
            {
                return false;
            }

            return ColumnName(ArgumentExpr(function, 0)).Equals(QueryPlanHashColumn, StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsObjectNameProjection(SqlExpr column)
        {
            return IsCatalogNameFunction(column, ObjectNameFunction);
        }

        /// <summary>
        /// Lists every column form allowed in the procedure-name shape, including CURRENT_DATABASE
        /// and the UDF form, which may appear when an earlier rewrite has already turned the T-SQL
        /// functions into them.
        /// </summary>
        private static bool IsProcedureNameProjection(SqlExpr column)
        {
            return IsObjectNameProjection(column)
                   || IsCatalogNameFunction(column, DbNameFunction)
                   || IsCatalogNameFunction(column, ObjectSchemaNameFunction)
                   || IsCatalogNameFunction(column, "CURRENT_DATABASE")
                   || IsCatalogNameFunction(column, ObjectSchemaNameUdf)
                   || IsLiteral(column)
                   || IsExecutionCountSum(column);
        }

        private static bool IsCatalogNameFunction(SqlExpr column, string functionName)
        {
            SqlFunctionExpr function = Unwrap(column) as SqlFunctionExpr;
            return function != null && function.GetFunctionName().Equals(functionName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Only the first argument is inspected, and it must be a name whose last part equals the
        /// column, compared ignoring case.
        /// </summary>
        private static bool IsSumOfColumn(SqlExpr column, string columnName)
        {
            SqlFunctionExpr function = Unwrap(column) as SqlFunctionExpr;
            if (function == null || !function.GetFunctionName().Equals("SUM", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            return ColumnName(ArgumentExpr(function, 0)).Equals(columnName, StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsLiteral(SqlExpr column)
        {
            return Unwrap(column) is SqlLiteralExpr;
        }

        /// <summary>
        /// Strips a single alias level, so "SUM(x) AS total" is judged by SUM(x). Other wrappers
        /// such as parentheses are not removed.
        /// </summary>
        private static SqlExpr Unwrap(SqlExpr expr)
        {
            if (expr is SqlExprAliasBase aliased)
            {
                return aliased.Expr;
            }

            return expr;
        }

        /// <summary>
        /// Returns null when there is no argument list or too few arguments, and also when the
        /// argument is not a regular one.
        /// </summary>
        private static SqlExpr ArgumentExpr(SqlFunctionExpr function, int index)
        {
            if (function.ArgumentList == null || function.ArgumentList.Arguments.Count <= index)
            {
                return null;
            }

            return function.ArgumentList.Arguments[index].ToRegularArgument()?.Expr;
        }

        /// <summary>
        /// An empty result never equals any of the column constants, so null or non-name
        /// expressions simply fail the comparisons above.
        /// </summary>
        private static string ColumnName(SqlExpr expr)
        {
            if (expr == null)
            {
                return string.Empty;
            }

            SqlExpr inner = Unwrap(expr);
            if (inner is ISqlName sqlName)
            {
                // Uses the last part of a multi-part name without its delimiters: for example,
                // [qs].[execution_count] gives execution_count.
                return sqlName.Names.Last().StripIdentifierDelimiters();
            }

            return string.Empty;
        }

        private static int? TryGetTopCount(SqlSelectBody node)
        {
            TSqlTopClause topClause = node.StartOptions.FirstOrDefault(option => option is TSqlTopClause) as TSqlTopClause;
            if (topClause != null && !topClause.Percent.HasValue && !topClause.WithTies.HasValue
                && topClause.Expression is SqlLiteralExpr literal
                && int.TryParse(literal.Literal.Text, out int count)
                && count > 0)
            {
                return count;
            }

            return null;
        }

        #region Builder helpers

        /// <summary>
        /// Returns QUERY_TYPE, the number of matching CALL rows as execution_count, and the summed
        /// total_elapsed_time. Since the WHERE clause keeps only CALL rows, grouping by QUERY_TYPE
        /// yields at most one row.
        /// </summary>
        private static SqlSelectBody BuildExecutionElapsedAggregate()
        {
            List<SqlExpr> columns =
            [
                Aliased(Sql.SingleNameExpr(QueryTypeColumn), QueryTypeColumn),
                Aliased(CountStar(), ExecutionCountColumn),
                Aliased(SumOf(TotalElapsedTimeColumn), TotalElapsedTimeColumn)
            ];

            List<SqlSelectBodyClause> clauses =
            [
                QueryHistoryFrom(),
                CallHistoryWhere(),
                GroupByColumns(QueryTypeColumn),
                Sql.OrderBy(Sequence.Create<SqlOrderByValue, SqlComma>(Sql.OrderDirection(Sql.SingleNameExpr(QueryTypeColumn), null, null)))
            ];

            return Select(columns, clauses);
        }

        /// <summary>
        /// Groups CALL history by the procedure token pulled from the query text, ordering by call
        /// count descending and then by name, so ties come out in a stable order.
        /// </summary>
        private static SqlSelectBody BuildProcedureNameAggregate(int? topCount)
        {
            // The extracted procedure name serves both as the projected column and, through
            // CallHistoryPredicates, as the IS NOT NULL filter that drops CALL text with no token.
            SqlExpr procedureName = CallTokenExtract();

            List<SqlExpr> columns =
            [
                Aliased(procedureName, ProcedureNameColumn),
                Aliased(Sql.SingleNameExpr(QueryTypeColumn), QueryTypeColumn),
                Aliased(CountStar(), ExecutionCountColumn)
            ];

            // GROUP BY and ORDER BY refer to the output aliases PROCEDURE_NAME and execution_count
            // rather than repeating the expressions.
            List<SqlSelectBodyClause> clauses =
            [
                QueryHistoryFrom(),
                CallHistoryWhere(),
                GroupByColumns(ProcedureNameColumn, QueryTypeColumn),
                Sql.OrderBy(Sequence.Create<SqlOrderByValue, SqlComma>(
                               Sql.OrderDirection(Sql.SingleNameExpr(ExecutionCountColumn), Sql.AscDescDirection(Sql.DirectionKeyword(Direction.Desc))),
                               Sql.OrderDirection(Sql.SingleNameExpr(ProcedureNameColumn))
                           ))
            ];

            // LIMIT is appended after ORDER BY so that it keeps the most-called procedures.
            if (topCount.HasValue)
            {
                clauses.Add(Sf.Limit(Sql.SignedNumericLiteral(topCount.Value)));
            }

            return Select(columns, clauses);
        }

        /// <summary>
        /// Produces one row per QUERY_HASH among recent CALL statements, with the row count in
        /// duplicate_plan_hashes. It stands in for counting query_plan_hash over the joined DMVs.
        /// </summary>
        private static SqlSelectBody BuildPlanHashAggregate()
        {
            List<SqlExpr> columns =
            [
                Aliased(CountStar(), "duplicate_plan_hashes")
            ];

            List<SqlExpr> predicates = CallHistoryPredicates();
            // The list returned by CallHistoryPredicates is built fresh on each call, so appending
            // the QUERY_HASH IS NOT NULL test here does not affect the other shapes.
            predicates.Add(Sql.NullPredicate(Sql.SingleNameExpr(QueryHashColumn), Sql.NullPredicateIsNotNull(Sql.NotKeyword())));

            List<SqlSelectBodyClause> clauses =
            [
                QueryHistoryFrom(),
                Sql.WhereClause(ApplyJoinBuilder.AndChain(predicates)),
                GroupByColumns(QueryHashColumn)
            ];

            return Select(columns, clauses);
        }

        private static SqlSelectBody Select(List<SqlExpr> columns, List<SqlSelectBodyClause> clauses)
        {
            return Sql.SelectBody(null, Sequence.Create<SqlExpr, SqlComma>(columns), Sequence.Create<SqlSelectBodyClause>(clauses));
        }

        private static SqlFromClause QueryHistoryFrom()
        {
            return Sql.FromClause(
                                 true,
                                 Sequence.Create<SqlFromElement, SqlComma>(
                                                                          Sql.TableOrQueryFactor(
                                                                                                Sql.SimpleName(QueryHistoryObject),
                                                                                                null)));
        }

        private static SqlWhereClause CallHistoryWhere()
        {
            return Sql.WhereClause(ApplyJoinBuilder.AndChain(CallHistoryPredicates()));
        }

        /// <summary>
        /// These three predicates are ANDed into every generated WHERE clause: the row is a CALL,
        /// it started within the lookback window, and a procedure token can be extracted from its
        /// text.
        /// </summary>
        private static List<SqlExpr> CallHistoryPredicates()
        {
            return
            [
                Sql.Eql(Sql.SingleNameExpr(QueryTypeColumn), Sql.LiteralExpr(CallQueryType)),
                Sql.GtEq(Sql.SingleNameExpr(StartTimeColumn), LookbackStart()),
                Sql.NullPredicate(CallTokenExtract(), Sql.NullPredicateIsNotNull(Sql.NotKeyword()))
            ];
        }

        /// <summary>
        /// Builds DATEADD(DAY, -7, CURRENT_TIMESTAMP()), the earliest START_TIME accepted.
        /// </summary>
        private static SqlExpr LookbackStart()
        {
            return Sql.FunctionExpr(
                                   Sql.SingleNameExpr("DATEADD"),
                                   Sql.ArgumentList(new List<SqlArgumentBase>
                                   {
                                       Sql.Argument(Sql.SingleNameExpr("DAY")),
                                       Sql.Argument(Sql.SignedNumericLiteral(-CallHistoryLookbackDays)),
                                       Sql.Argument(Sql.FunctionExpr(Sql.SingleNameExpr("CURRENT_TIMESTAMP")))
                                   }));
        }

        /// <summary>
        /// Builds REGEXP_SUBSTR(QUERY_TEXT, pattern, 1, 1, 'ie', 1): it searches from position 1
        /// for the first occurrence and returns capture group 1, or NULL when the text has no
        /// match.
        /// </summary>
        private static SqlExpr CallTokenExtract()
        {
            return Sql.FunctionExpr(
                                   Sql.SingleNameExpr("REGEXP_SUBSTR"),
                                   Sql.ArgumentList(new List<SqlArgumentBase>
                                   {
                                       Sql.Argument(Sql.SingleNameExpr(QueryTextColumn)),
                                       Sql.Argument(Sql.LiteralExpr(CallTokenPattern)),
                                       Sql.Argument(Sql.SignedNumericLiteral(1)),
                                       Sql.Argument(Sql.SignedNumericLiteral(1)),
                                       Sql.Argument(Sql.LiteralExpr(RegexpParameters)),
                                       Sql.Argument(Sql.SignedNumericLiteral(1))
                                   }));
        }

        private static SqlExpr CountStar()
        {
            return Sql.FunctionExpr(
                                   Sql.SingleNameExpr("COUNT"),
                                   Sql.ArgumentList(new List<SqlArgumentBase>
                                   {
                                       Sql.Argument(Sql.SingleNameExpr("*"))
                                   }));
        }

        private static SqlExpr SumOf(string columnName)
        {
            return Sql.FunctionExpr(
                                   Sql.SingleNameExpr("SUM"),
                                   Sql.ArgumentList(new List<SqlArgumentBase>
                                   {
                                       Sql.Argument(Sql.SingleNameExpr(columnName))
                                   }));
        }

        /// <summary>
        /// Each name becomes a bare grouping column in the order given, for example GROUP BY
        /// PROCEDURE_NAME, QUERY_TYPE.
        /// </summary>
        private static SqlGroupBy GroupByColumns(params string[] columns)
        {
            List<SqlGroupingElement> elements = columns
                                                .Select(column => Sql.GroupingExpr(Sql.SingleNameExpr(column)))
                                                .ToList<SqlGroupingElement>();

            return Sql.GroupBy(elements);
        }

        private static SqlExpr Aliased(SqlExpr expr, string alias)
        {
            return Sql.ExprAlias(expr, Sql.AsClause(Sql.SimpleName(alias), true));
        }

        /// <summary>
        /// The dot-joined form must match what AddFactor stores, since TryClassify tests membership
        /// with these strings.
        /// </summary>
        private static string QualifiedName(string schema, string objectName)
        {
            return schema + "." + objectName;
        }

        #endregion
    }
}
