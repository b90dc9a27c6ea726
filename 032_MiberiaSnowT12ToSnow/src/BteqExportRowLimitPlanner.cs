/*
 * Rewrites a query so it returns at most a given number of rows. It either adds or tightens a
 * Snowflake LIMIT on the select itself, or wraps the whole query as a derived table under SELECT *
 * ... LIMIT. CanApply accepts a plain select (only DISTINCT, ALL or a literal TOP without PERCENT)
 * when TdOrderByNullPlacer can handle its ORDER BY. It refuses a TOP PERCENT select, and accepts
 * any other query only when nothing in it may be ordered. Apply tries the inline rewrite first and
 * falls back to the derived-table wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    public static class BteqExportRowLimitPlanner
    {
        private static readonly SqlEmit Sql = SqlEmit.Instance;
        private static readonly SfEmit Sf = SfEmit.Instance;

        private const string Asterisk = "*";

        public static bool CanApply(ISqlSelect sourceQuery)
        {
            // A plain select is accepted even with an ORDER BY; the answer then rests entirely on
            // whether null placement is possible for that clause.
            if (sourceQuery is SqlSelect sourceSelect && IsPlainSourceSelect(sourceSelect))
            {
                return TdOrderByNullPlacer.CanPlace(sourceSelect.SelectBody?.OrderByClause);
            }

            // Only reached for non-plain selects, so a TOP n PERCENT select is refused before the
            // ordering check is made.
            if (sourceQuery is SqlSelect selectWithPercent && HasTopPercent(selectWithPercent))
            {
                return false;
            }

            // Everything left, such as selects with a non-literal TOP, set operations and other
            // query kinds, passes only when MayBeOrdered finds no possible ORDER BY.
            return !MayBeOrdered(sourceQuery);
        }

        public static ISqlSelect Apply(ISqlSelect query, int rowLimit)
        {
            // On failure the out value is just the unchanged select, and it is discarded in favour
            // of wrapping.
            if (query is SqlSelect select && TryLimitInline(select, rowLimit, out SqlSelect limitedSelect))
            {
                return limitedSelect;
            }

            return SelectFromDerivedTable(query, rowLimit);
        }

        private static bool IsPlainSourceSelect(SqlSelect select)
            => StartOptionsOf(select).All(IsPlainSourceStartOption);

        /// <summary>
        /// A TOP with a literal value and no PERCENT counts as plain, so TOP 10 passes while TOP 10
        /// PERCENT or a TOP with a non-literal value does not.
        /// </summary>
        private static bool IsPlainSourceStartOption(ISqlSelectBodyStartOption startOption)
            => startOption is SqlSetQuantifierDistinct or
                SqlSetQuantifierAll or
                TdTopSetQuantifier
                {
                    Value: TdTopSetValueLiteralExpr,
                    Percent: { HasValue: false }
                };

        private static bool HasTopPercent(SqlSelect select)
            => StartOptionsOf(select).Any(startOption =>
                startOption is TdTopSetQuantifier { Percent.HasValue: true });

        /// <summary>
        /// Conservative on purpose: a set-operation branch that is not a SqlSelect, or any query
        /// that is neither a select nor a set operation, is treated as ordered.
        /// </summary>
        private static bool MayBeOrdered(ISqlSelect query)
        {
            return query switch
            {
                SqlSelect select => HasOrderBy(select),
                SqlSetOperation setOperation => SetOperationBranches(setOperation)
                    .Any(branch => branch is not SqlSelect select || HasOrderBy(select)),
                _ => true
            };
        }

        /// <summary>
        /// Yields Left and then each part's query; a part that is not a SqlSetOperationPart is
        /// yielded as itself, so MayBeOrdered sees a non-select and counts it as ordered.
        /// </summary>
        private static IEnumerable<object> SetOperationBranches(SqlSetOperation setOperation)
        {
            yield return setOperation.Left;

            if (setOperation.Parts is null)
            {
                yield break;
            }

            foreach (ISqlQuery setOperator in setOperation.Parts)
            {
                if (setOperator is SqlSetOperationPart setOperationPart)
                {
                    yield return setOperationPart.Query;
                    continue;
                }

                yield return setOperator;
            }
        }

        private static bool HasOrderBy(SqlSelect select)
            => ClausesOf(select).Any(clause => clause is SqlOrderBy);

        /// <summary>
        /// Fails whenever any start option other than DISTINCT or ALL is present (for example any
        /// TOP), or when an existing LIMIT cannot be merged. On success it rebuilds the body with
        /// the same start options and columns and the edited clause list.
        /// </summary>
        private static bool TryLimitInline(SqlSelect select, int rowLimit, out SqlSelect limitedSelect)
        {
            limitedSelect = select;

            if (!StartOptionsOf(select).All(startOption =>
                startOption is SqlSetQuantifierDistinct or SqlSetQuantifierAll))
            {
                return false;
            }

            List<SqlSelectBodyClause> clauses = ClausesOf(select).ToList();
            // When null placement returns a new ORDER BY, it replaces the old one at the same
            // position, so the clause order is preserved.
            if (TdOrderByNullPlacer.TryPlace(
                    select.SelectBody?.OrderByClause,
                    null,
                    out SqlOrderBy? placedOrderBy) &&
                placedOrderBy is not null)
            {
                clauses[clauses.FindIndex(clause => clause is SqlOrderBy)] = placedOrderBy;
            }

            int existingLimitIndex = clauses.FindIndex(clause => clause is SfLimit);
            // With no LIMIT present, the new one is appended after all other clauses.
            if (existingLimitIndex < 0)
            {
                clauses.Add(LimitClause(rowLimit));
            }
            else
            {
                // Merging needs no OFFSET and an integer literal count; for example, LIMIT 50 with
                // rowLimit 20 becomes LIMIT 20, and LIMIT 5 stays LIMIT 5. Any other LIMIT makes
                // the inline path fail, so Apply wraps the query instead.
                if (clauses[existingLimitIndex] is not SfLimit { Offset.HasValue: false, Count: SqlLiteralExpr literalExpr } ||
                    !int.TryParse(literalExpr.Literal?.Text, out int existingRowLimit))
                {
                    return false;
                }

                clauses[existingLimitIndex] = LimitClause(Math.Min(existingRowLimit, rowLimit));
            }

            limitedSelect = Sql.Select(
                Sql.SelectBody(
                    StartOptionsOf(select).ToArray(),
                    select.SelectBody.Columns.AsEnumerable().ToArray(),
                    clauses.ToArray()));

            return true;
        }

        /// <summary>
        /// Builds SELECT * FROM (query) LIMIT n, leaving the inner query, including its own
        /// ordering and TOP, untouched.
        /// </summary>
        private static SqlSelect SelectFromDerivedTable(ISqlSelect query, int rowLimit)
        {
            SqlDerivedTableFactor derivedTable = Sql.DerivedTableFactor(
                Sql.SubQuery((ISqlQuery)query, true, true));
            SqlFromClause fromClause = Sql.FromClause(
                true,
                Sequence.Create<SqlFromElement, SqlComma>(derivedTable));

            Sequence<SqlExpr, SqlComma> columns = Sequence.Create<SqlExpr, SqlComma>(
                Sql.SingleNameExpr(Asterisk));

            return Sql.Select(
                Sql.SelectBody(
                    null,
                    columns,
                    Sql.SelectBodySequence(fromClause, LimitClause(rowLimit))));
        }

        /// <summary>
        /// The count is written as the numeric literal text of rowLimit, with no OFFSET.
        /// </summary>
        private static SfLimit LimitClause(int rowLimit)
            => Sf.Limit(Sql.LiteralExpr(Sql.Literal(rowLimit.ToString(), Miberia.AnsiSql.AST.LiteralKind.Number)));

        /// <summary>
        /// A select without a body yields an empty sequence, so All checks on it succeed and Any
        /// checks fail.
        /// </summary>
        private static IEnumerable<ISqlSelectBodyStartOption> StartOptionsOf(SqlSelect select)
            => select.SelectBody?.StartOptions.AsEnumerable()
                ?? Array.Empty<ISqlSelectBodyStartOption>();

        private static IEnumerable<SqlSelectBodyClause> ClausesOf(SqlSelect select)
            => select.SelectBody?.SelectBodyClauses.AsEnumerable()
                ?? Array.Empty<SqlSelectBodyClause>();
    }
}
