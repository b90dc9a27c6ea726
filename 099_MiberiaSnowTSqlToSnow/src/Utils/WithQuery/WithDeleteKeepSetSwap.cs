/*
 * Rewrites a WITH statement whose single CTE ranks the rows of one table with ROW_NUMBER, RANK or
 * DENSE_RANK, and whose DELETE removes rows from that CTE by comparing the rank alias to a
 * literal. RecognizeKeepSet drives the matching. RecognizeRankingCte and TryGetRankingColumn pull
 * out the table and the ranking call, GetDeleteCondition pulls out the WHERE comparison, and
 * BuildKeepCondition negates that comparison into a condition for the rows to keep.
 * BuildSwapStatements then copies the kept rows into a tmp_keep_ table, empties the target and
 * inserts the copy back inside a transaction, and drops the copy. DeclineUnreadableKeepSet
 * attaches a not-implemented issue and marks the statement invalid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.Common.Tools;

namespace Miberia.Snow.TSqlToSnow.Utils.WithQuery
{
    /// <summary>
    /// Exported through MEF under IWithDeleteKeepSetSwap; the SQL builders are shared singleton
    /// instances, so the issue processor is the only injected dependency.
    /// </summary>
    [Export(typeof(IWithDeleteKeepSetSwap))]
    public class WithDeleteKeepSetSwap : IWithDeleteKeepSetSwap
    {
        /// <summary>
        /// Prepended to the sanitized target name to form the helper table name.
        /// </summary>
        private const string KeepSetTablePrefix = "tmp_keep_";
        /// <summary>
        /// Nullable, so DeclineUnreadableKeepSet skips the issue decoration when no processor is
        /// set, but it still marks the statement invalid.
        /// </summary>
        private readonly IEwiProcessor? ewiProcessor;
        private readonly SqlEmit sql = SqlEmit.Instance;
        private readonly TSqlEmit tsql = TSqlEmit.Instance;
        private readonly SfEmit sf = SfEmit.Instance;

        [ImportingConstructor]
        public WithDeleteKeepSetSwap(IEwiProcessor ewiProcessor)
        {
            this.ewiProcessor = ewiProcessor;
        }

        public bool IsRewritable(SqlWithCte node)
        {
            // The same node serves as both the transformed and the pristine tree, so this checks
            // the shape of one tree only.
            return RecognizeKeepSet(node, node) is not null;
        }

        public bool IsSwappedInPlace(SqlWithCte node, TSqlToSnowContext ctx)
        {
            if (!IsRewritable(node))
            {
                return false;
            }

            // A recognized pattern is swapped in place only under a TSqlsStat parent, or under a
            // TSqlStat parent when the context migrates to a script.
            return ctx.Parent is TSqlsStat || (ctx.Parent is TSqlStat && ctx.ShouldMigrateToSnowScript);
        }

        public ISqlTopLevelStatement[]? BuildSwapStatements(SqlWithCte transformed, SqlWithCte pristine)
        {
            // Null means the pattern did not match in either tree, and no statements are produced.
            var withDelete = RecognizeKeepSet(transformed, pristine);
            if (withDelete is null)
            {
                return null;
            }

            var targetName = withDelete.TargetTable;
            var helper = sql.SimpleName(sql.Ident(BuildKeepSetTableName(targetName)));
            // For target dbo.T and "DELETE FROM x WHERE rn > 1" this yields: CREATE OR REPLACE
            // tmp_keep_dbo_T AS SELECT * FROM dbo.T QUALIFY ROW_NUMBER() OVER(...) <= 1; BEGIN;
            // DELETE FROM dbo.T; INSERT INTO dbo.T SELECT * FROM tmp_keep_dbo_T; COMMIT; DROP. The
            // copy must exist before the DELETE empties the table, and the drop comes after
            // COMMIT.
            return
            [
                BuildKeepSetTable(helper, targetName, withDelete.KeepCondition),
                sql.BeginTransaction(BeginStartKeywords.Begin),
                sql.DeleteStatement(BuildFromClause(targetName), null, null),
                BuildInsertBack(targetName, helper),
                sql.Commit(null, null),
                sql.DropTableStatement(null, [helper], null)
            ];
        }

        public void DeclineUnreadableKeepSet(ICompound statement, TSqlToSnowContext ctx)
        {
            ewiProcessor?.AddEwiDecoration(
                statement,
                ctx,
                IssueName.WithCTENotImplemented,
                CommentPos.Above,
                ["WITH CTE"]);
            // Besides the issue comment, the statement is flagged as an invalid top-level object
            // of the current item.
            Decorations.SetInvalidTopLevelObject(ctx.ItemInstance, statement);
        }

        private static string BuildKeepSetTableName(SqlName targetName)
        {
            // Name parts are joined with '_', and every character other than a letter, digit, '_'
            // or '$' becomes '_'. For example, ["dbo", "My Table"] gives "tmp_keep_dbo_My_Table".
            StringBuilder keepTableName = new(KeepSetTablePrefix);
            var firstPart = true;
            foreach (var namePart in targetName.Names)
            {
                if (!firstPart)
                {
                    keepTableName.Append('_');
                }

                firstPart = false;
                foreach (var character in namePart)
                {
                    if (char.IsLetterOrDigit(character) || character == '_' || character == '$')
                    {
                        keepTableName.Append(character);
                    }
                    else
                    {
                        keepTableName.Append('_');
                    }
                }
            }

            return keepTableName.ToString();
        }

        private static string? GetRankingFunctionName(SqlCompositeFunction composite)
        {
            var nodeName = composite.GetNodeName();
            if (string.IsNullOrEmpty(nodeName))
            {
                return null;
            }

            // The match ignores case, but the returned name is the uppercase spelling, and
            // BuildRankingCall emits that spelling. Any other function yields null.
            if (nodeName.Equals("ROW_NUMBER", StringComparison.OrdinalIgnoreCase))
            {
                return "ROW_NUMBER";
            }

            if (nodeName.Equals("RANK", StringComparison.OrdinalIgnoreCase))
            {
                return "RANK";
            }

            return nodeName.Equals("DENSE_RANK", StringComparison.OrdinalIgnoreCase)
                ? "DENSE_RANK"
                : null;
        }

        private static SqlOverExpression? GetOverExpression(SqlCompositeFunction composite)
        {
            if (!composite.PostFunctions.Any())
            {
                return null;
            }

            // Only the first post-function is inspected; it counts only when it is an OVER
            // expression.
            var post = composite.PostFunctions.First;
            return post as SqlOverExpression;
        }

        private static bool DeletesFromCte(SqlDelete delete, SqlCommonTableExpression cte)
        {
            var cteName = cte.QueryName?.GetName(NameFormat.JustNames);
            if (string.IsNullOrEmpty(cteName))
            {
                return false;
            }

            var fromClause = delete.GetFromClause();
            if (fromClause is null)
            {
                // With no FROM clause, the DELETE names its target directly (the "DELETE x"
                // spelling), so that name is compared with the CTE name.
                var targetName = delete.GetTableName()?.GetName(NameFormat.JustNames);
                return IsSameSimpleName(targetName, cteName);
            }

            // A FROM clause must hold exactly one plain table factor; joins or several tables stop
            // the match.
            if (fromClause.Tables.Count != 1 || fromClause.Tables.First is not SqlTableOrQueryFactor table)
            {
                return false;
            }

            return IsSameSimpleName(table.TableOrQuery?.GetName(NameFormat.JustNames), cteName);
        }

        private static SqlExpr? GetDeleteCondition(SqlWithCte withCte)
        {
            // A DELETE that targets the CTE itself: "WITH x AS (SELECT ...) DELETE FROM x",
            // in either the "DELETE FROM x" or, for T-SQL, the "DELETE x" spelling. Only a
            // plain WHERE clause is handled; TOP/OUTPUT deletes are not rewritten.
            if (withCte is not { Statement: SqlDelete delete })
            {
                return null;
            }

            if (delete is TSqlDelete tSqlDelete && (tSqlDelete.TopClause.HasValue || tSqlDelete.OutputClause.HasValue))
            {
                return null;
            }

            if (withCte.CTEs.First is not SqlCommonTableExpression cte || !DeletesFromCte(delete, cte))
            {
                return null;
            }

            // Only the WHERE condition is returned, run through CommonUtils.GetSingleInnerExpr; a
            // DELETE without WHERE yields null and is not rewritten.
            return delete.Where.HasValue && delete.Where.Value?.Condition != null
                ? CommonUtils.GetSingleInnerExpr(delete.Where.Value.Condition)
                : null;
        }

        private static bool IsRankingColumnReference(SqlExpr expression, string rankingAlias)
        {
            // Only the last name part is compared, so both "rn" and "x.rn" match the alias rn.
            return expression is ISqlName columnName && IsSameSimpleName(columnName.Names?.LastOrDefault(), rankingAlias);
        }

        private static bool IsSameSimpleName(string? left, string? right)
        {
            // Null or empty names never match, even each other; otherwise the comparison ignores
            // case.
            return !string.IsNullOrEmpty(left)
                && !string.IsNullOrEmpty(right)
                && left.Equals(right, StringComparison.OrdinalIgnoreCase);
        }

        private SqlCreateTable BuildKeepSetTable(SqlName helperName, SqlName targetName, SqlExpr keepCondition)
        {
            // QUALIFY filters on the ranking call itself, so the window function is evaluated over
            // the whole target table, not over the CTE.
            Sequence<SqlSelectBodyClause> selectBodyClauses = sql.SelectBodySequence(
                BuildFromClause(targetName),
                sql.Qualify(keepCondition, null));
            SqlSelect rankedSelect = sql.Select(
                sf.SelectBody(null, [tsql.SingleNameExpr("*")], selectBodyClauses));
            SqlCreateTableStart createStart = sql.CreateTableStart(
                sql.OrReplace(null),
                sf.TableScope(null, null),
                null);

            return sql.CreateTable(createStart, helperName, null, sql.AsSubqueryClause(sql.SubQuery(rankedSelect), null, true), null);
        }

        private SqlInsertStatement BuildInsertBack(SqlName targetName, SqlName helperName)
        {
            // Reads every column back from the helper, so the target keeps its own column order
            // and the helper was created from SELECT * of it.
            SqlSelect keepSelect = sql.Select(
                sf.SelectBody(null, [tsql.SingleNameExpr("*")], sql.SelectBodySequence(BuildFromClause(helperName))));
            return sql.InsertStatement(
                sql.InsertStartKeyword(),
                sql.InsertIntoBody(
                    sql.InsertionTargetName(targetName),
                    true,
                    sql.InsertValuesSubQuery(keepSelect, null, null, null)));
        }

        private SqlFromClause BuildFromClause(SqlName tableName)
        {
            return sql.FromClause(
                true,
                [sql.TableOrQueryFactor(tableName, null)]);
        }

        private WithDeleteKeepSet? RecognizeKeepSet(SqlWithCte transformed, SqlWithCte pristine)
        {
            // The ranking CTE is taken from the transformed tree first and the delete condition
            // from the pristine tree first; in each case the other tree is the fallback.
            var rankingCte = RecognizeRankingCte(transformed) ?? RecognizeRankingCte(pristine);
            if (rankingCte is null)
            {
                return null;
            }

            var deleteCondition = GetDeleteCondition(pristine) ?? GetDeleteCondition(transformed);
            if (deleteCondition is null)
            {
                return null;
            }

            var keepCondition = BuildKeepCondition(deleteCondition, rankingCte.RankingFunction, rankingCte.RankingAlias);
            return keepCondition is null
                ? null
                : new WithDeleteKeepSet(rankingCte.TargetTable, keepCondition);
        }

        private RankingCte? RecognizeRankingCte(SqlWithCte withCte)
        {
            // Exactly one CTE, and its query must be a plain SELECT.
            if (withCte is null || withCte.CTEs.Count != 1
                || withCte.CTEs.First is not SqlCommonTableExpression cte
                || cte.Query is not SqlSelect select)
            {
                return null;
            }

            var selectBody = select.SelectBody;
            // Any body clause other than FROM, any start options, ORDER BY or INTO rejects the
            // CTE. The rewrite ranks the full target table, so a filtered or reshaped CTE would
            // keep a different set of rows.
            if (selectBody.FromClause is null || selectBody.SelectBodyClauses is null
                || selectBody.SelectBodyClauses.Any(clause => clause is not SqlFromClause)
                || (selectBody.StartOptions?.Any() ?? false)
                || select.OrderBy.HasValue || selectBody.IntoClause is not null)
            {
                return null;
            }

            // The CTE must read exactly one named table, and that table becomes the rewrite
            // target.
            if (selectBody.FromClause.Tables.Count != 1
                || selectBody.FromClause.Tables.First is not SqlTableOrQueryFactor table
                || table.TableOrQuery is null)
            {
                return null;
            }

            return TryGetRankingColumn(selectBody.Columns, out var rankingFunction, out var rankingAlias)
                ? new RankingCte(table.TableOrQuery, rankingFunction!, rankingAlias!)
                : null;
        }

        private bool TryGetRankingColumn(IEnumerable<SqlExpr> columns, out SqlCompositeFunction? rankingFunction, out string? rankingAlias)
        {
            rankingFunction = null;
            rankingAlias = null;
            SqlCompositeFunction? foundRankingFunction = null;
            string? foundRankingAlias = null;

            foreach (var column in columns)
            {
                // Columns without an alias, or whose expression is not a function call, are
                // skipped, as are calls without OVER.
                if (column is not SqlExprAliasBase alias
                    || alias.Expr is not SqlCompositeFunction composite)
                {
                    continue;
                }

                if (GetOverExpression(composite) is not { } overExpression)
                {
                    continue;
                }

                var functionName = GetRankingFunctionName(composite);
                var aliasName = alias.GetAliasName();
                // An aliased windowed call that is not a ranking function, or that has an empty
                // alias, fails the whole match instead of being skipped.
                if (functionName is null || string.IsNullOrEmpty(aliasName))
                {
                    return false;
                }

                // A second ranking column makes the keep condition ambiguous, so the match fails.
                if (foundRankingFunction is not null)
                {
                    return false;
                }

                foundRankingFunction = BuildRankingCall(functionName, overExpression);
                foundRankingAlias = aliasName;
            }

            if (foundRankingFunction is null || foundRankingAlias is null)
            {
                return false;
            }

            rankingFunction = foundRankingFunction;
            rankingAlias = foundRankingAlias;
            return true;
        }

        private SqlCompositeFunction BuildRankingCall(string functionName, SqlOverExpression overExpression)
        {
            // The ranking call is rebuilt with no arguments, the canonical name and the OVER
            // clause with its comments pruned.
            SqlOverExpression prunedOverExpression = Zenletia.Common.Tools.CommentsManager.PruneComments(overExpression)!;
            return sql.CompositeFunction(
                tsql.SingleNameExpr(functionName),
                sql.ArgumentList(arguments: null),
                [prunedOverExpression]);
        }

        private SqlExpr? BuildKeepCondition(SqlExpr deleteCondition, SqlCompositeFunction rankingFunction, string rankingAlias)
        {
            // Only a single comparison with no alias qualifies; AND or OR conditions yield null.
            if (deleteCondition is not SqlComparisonOperation comparison
                || comparison.Alias.HasValue)
            {
                return null;
            }

            SqlExpr? left = comparison.Left is null ? null : CommonUtils.GetSingleInnerExpr(comparison.Left);
            SqlExpr? right = comparison.Right is null ? null : CommonUtils.GetSingleInnerExpr(comparison.Right);

            if (left is null || right is null)
            {
                return null;
            }

            // The operand order is kept and only the operator is negated. "rn > 1" becomes
            // "ROW_NUMBER() OVER(...) <= 1".
            if (IsRankingColumnReference(left, rankingAlias) && right is SqlLiteralExpr)
            {
                return NegateComparison(comparison, rankingFunction, right);
            }

            // With the literal on the left, "1 < rn" becomes "1 >= ROW_NUMBER() OVER(...)". A
            // comparison with a literal on neither side yields null.
            return IsRankingColumnReference(right, rankingAlias) && left is SqlLiteralExpr
                ? NegateComparison(comparison, left, rankingFunction)
                : null;
        }

        private SqlExpr? NegateComparison(SqlComparisonOperation comparison, SqlExpr left, SqlExpr right)
        {
            // Each operator maps to its logical complement, so the QUALIFY keeps exactly the rows
            // the DELETE would remove from the ranked set. Unlisted comparison types return null.
            return comparison switch
            {
                SqlEql => sql.Different(left, right, default),
                SqlDifferent or SqlNotEq => sql.Eql(left, right, default),
                SqlGt => sql.LtEq(left, right, default),
                SqlGtEq => sql.Lt(left, right, default),
                SqlLt => sql.GtEq(left, right, default),
                SqlLtEq => sql.Gt(left, right, default),
                _ => null
            };
        }

        /// <summary>
        /// Holds the table read by the CTE, the rebuilt ranking call and the alias the DELETE
        /// condition refers to.
        /// </summary>
        private sealed record RankingCte(SqlName TargetTable, SqlCompositeFunction RankingFunction, string RankingAlias);

        /// <summary>
        /// Holds the result of recognition: the table to rewrite and the negated condition used in
        /// QUALIFY.
        /// </summary>
        private sealed record WithDeleteKeepSet(SqlName TargetTable, SqlExpr KeepCondition);
    }
}
