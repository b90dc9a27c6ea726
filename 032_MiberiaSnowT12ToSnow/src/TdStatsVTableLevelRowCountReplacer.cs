/*
 * Turns a select body that reads the table-level row count from DBC.StatsV into a read of
 * ROW_COUNT from the DBC and TABLES names in T12ReservedWordsMapping.DbcWordsDictionary, and
 * records that the rewrite happened. Apply passes the body to TryRewrite, which checks its shape
 * in Matches, then rewrites the projection, then reduces the WHERE clause, and finally builds the
 * new body in TryAssemble. TryAssemble rewrites the clauses that are left, and when a sample sits
 * beside a filter it moves the sample into an outer query. If any step declines, the original body
 * is returned unchanged and nothing is reported. On success an EWI decoration goes onto the
 * rewritten body, and MoveDifferenceAboveStatement can later move that decoration onto the
 * enclosing statement. The only shared state is a static SQL emitter and a column set that is
 * built once from the mapping.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Assessment.Models;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using CommonUtils = Miberia.Snow.Common.CommonUtils;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Rewrites Teradata's table-level row-count read from <c>DBC.StatsV</c> — the statistics row
    /// distinguished by its <c>statsid = 0</c> — into a <c>ROW_COUNT</c> read from the mapped
    /// <c>DBC.TABLES</c> relation. Other clauses are carried over around the rewritten
    /// projection and filter.
    /// </summary>
    public static class TdStatsVTableLevelRowCountReplacer
    {
        /// <summary>
        /// Every name below is compared with SameText, so case never matters. DbcName, TablesName
        /// and the three column names also serve as keys into the reserved-word mapping.
        /// </summary>
        private const string DbcName = "DBC";
        private const string StatsVName = "StatsV";
        private const string RowCountName = "RowCount";
        private const string StatsIdName = "StatsId";
        private const string TablesName = "TABLES";
        private const string DatabaseName = "DatabaseName";
        private const string TableName = "TableName";
        private const string LastAlterTimeStampName = "LastAlterTimeStamp";
        /// <summary>
        /// Every place that splits a name on dots asks GetName for this format: TryNameParts,
        /// TryPresentedName and RowCountReference. Using the same format keeps their part counts in
        /// agreement.
        /// </summary>
        private const NameFormat PartsNameFormat = (NameFormat)15;

        /// <summary>
        /// Shared emitter that builds every new node: names, FROM clauses, ANDs, parentheses and
        /// select bodies.
        /// </summary>
        private static readonly SqlEmit Sql = SqlEmit.Instance;
        /// <summary>
        /// Built once when the type is initialized. It holds only the mapped names that the
        /// dictionary contains at that moment.
        /// </summary>
        private static readonly HashSet<string> TablesColumns = CreateTablesColumns();

        /// <summary>Rewrites and decorates one select body, and reports it once when rewritten.</summary>
        public static SqlSelectBody Apply(SqlSelectBody body, T12ToSnowReplacerContext ctx, IEwiProcessor ewiProcessor)
        {
            // Declining at any stage leaves the caller's body untouched. The null check also
            // covers a successful result that produced no body.
            if (!TryRewrite(body, ctx, out var rewritten) || rewritten is null)
            {
                return body;
            }

            // Only a body that was actually rewritten gets the row-count issue, so unmatched
            // selects are never reported.
            AddDifference(rewritten, ctx, ewiProcessor);
            return rewritten;
        }

        /// <summary>
        /// Runs the stages in a fixed order: shape match, name mapping, projection, filter, then
        /// assembly. The first stage that declines stops the rest and leaves rewritten null. Apply
        /// passes its context as the copy tracker.
        /// </summary>
        private static bool TryRewrite(SqlSelectBody node, ICopyTrackerTokenSource tracker, out SqlSelectBody? rewritten)
        {
            rewritten = null;
            if (!Matches(node, out var factor, out var alias, out var projection) || factor is null)
            {
                return false;
            }

            // Both DBC and TABLES must have mapped names, because without them there is no target
            // relation to name. A missing entry declines the rewrite rather than emitting a
            // half-mapped name.
            if (!T12ReservedWordsMapping.DbcWordsDictionary.TryGetValue(DbcName, out var mappedDbcName) ||
                !T12ReservedWordsMapping.DbcWordsDictionary.TryGetValue(TablesName, out var mappedTablesName))
            {
                return false;
            }

            // Matches already accepted this projection. This call builds its ROW_COUNT
            // replacement.
            if (!TryRewriteProjection(projection, alias, out var column))
            {
                return false;
            }

            // A null whereClause on success means every conjunct was a statsid = 0 test, so the
            // new body gets no filter.
            if (!TryDropStatsIdEqualsZero(node.WhereClause, alias, tracker, out var whereClause))
            {
                return false;
            }

            var tablesName = Sql.DotName(Sql.SimpleName(mappedDbcName), Sql.SimpleName(mappedTablesName));
            // Reuses the options of the original DBC.StatsV factor, so whatever was attached to
            // that factor stays on the new relation.
            var tablesFactor = Sql.TableOrQueryFactor(tablesName, factor.Options);
            var fromElements = new List<SqlFromElement> { tablesFactor };
            var fromClause = Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(fromElements, null, false));
            return TryAssemble(node, alias, fromClause, whereClause, column, tracker, out rewritten);
        }

        private static void AddDifference(SqlSelectBody body, T12ToSnowReplacerContext ctx, IEwiProcessor ewiProcessor)
        {
            // Placed before the body under T12TdStatsVRowCount. This is the issue that
            // MoveDifferenceAboveStatement looks for later.
            ewiProcessor.AddEwiDecoration(
                body,
                ctx,
                IssueName.T12TdStatsVRowCount,
                CommentPos.Before);
        }

        /// <summary>
        /// Moves the body's row-count difference onto the statement, so it stays reported once the
        /// rewritten body is no longer linked to it.
        /// </summary>
        public static void MoveDifferenceAboveStatement(ICompound statement, SqlSelectBody? body, T12ToSnowReplacerContext ctx)
        {
            if (body is null)
            {
                return;
            }

            // The decorations are looked up per item instance from ctx. Without any, there is
            // nothing to move.
            var bodyEwis = AssessmentDecorations.GetDecorationEwis(body, ctx.ItemInstance);
            if (bodyEwis is null || bodyEwis.Count == 0)
            {
                return;
            }

            // Matching entries are collected before anything is removed, so the loop never changes
            // the list it is reading. Entries with other issue names stay where they are.
            var moved = new List<Ewi>();
            foreach (var ewi in bodyEwis)
            {
                if (ewi.IssueName == IssueName.T12TdStatsVRowCount)
                {
                    moved.Add(ewi);
                }
            }

            if (moved.Count == 0)
            {
                return;
            }

            // The matching entries are taken out of the returned list first, and then each one is
            // set on the statement in turn, in the order it was found.
            bodyEwis.RemoveAll(ewi => ewi.IssueName == IssueName.T12TdStatsVRowCount);
            foreach (var ewi in moved)
            {
                AssessmentDecorations.SetDecorationEwi(statement, ctx.ItemInstance, ewi);
            }
        }

        /// <summary>
        /// Matches <c>SELECT rowcount … FROM DBC.StatsV [AS alias] WHERE … statsid = 0 …</c> —
        /// rowcount the only projection (bare or aliased). The alias, when present, qualifies the
        /// relation in the projection and filter.
        /// </summary>
        private static bool Matches(SqlSelectBody body, out SqlTableOrQueryFactor factor, out string? alias, out SqlExpr projection)
        {
            // The out values are placeholders. Callers read them only after a true result.
            factor = null!;
            alias = null;
            projection = null!;

            // The single table source must be a plain table factor with a name of exactly two
            // parts, DBC and StatsV, compared case-insensitively after delimiters are stripped. A
            // three-part name or a join declines.
            if (body?.FromClause?.SingleTableSource is not SqlTableOrQueryFactor tableReference ||
                tableReference.TableOrQuery is null || !IsDbcStatsV(tableReference.TableOrQuery))
            {
                return false;
            }

            // Exactly one projection is allowed. SELECT RowCount, TableName declines here.
            if (body.Columns.Count != 1)
            {
                return false;
            }

            var column = body.Columns.First;
            // The alias is resolved once. The same value then qualifies the projection, the filter
            // and every later clause rewrite.
            var tableAlias = AliasOf(tableReference);
            if (column is null || !IsRowCountProjection(column, tableAlias))
            {
                return false;
            }

            // At least one top-level conjunct must be statsid = 0. A filter such as statsid = 0 OR
            // x = 1 does not count.
            if (!HasStatsIdEqualsZero(body.WhereClause, tableAlias))
            {
                return false;
            }

            factor = tableReference;
            alias = tableAlias;
            projection = column;
            return true;
        }

        /// <summary>
        /// Rewrites the projection over DBC.TABLES — the row-count column becomes ROW_COUNT while
        /// an explicit alias is preserved. Other projections are declined.
        /// </summary>
        private static bool TryRewriteProjection(SqlExpr projection, string? alias, out SqlExpr rewritten)
        {
            // The replacement column is always unqualified. For example, s.RowCount AS rc becomes
            // ROW_COUNT AS rc, and a bare StatsV.RowCount becomes ROW_COUNT.
            var rowCount = Sql.SingleNameExpr("ROW_COUNT");
            if (projection is SqlExprAlias projectionAlias)
            {
                if (!IsColumnOf(projectionAlias.Expr, RowCountName, alias))
                {
                    rewritten = projection;
                    return false;
                }

                // Only the inner expression is checked against RowCount. The alias the user chose
                // is copied over unchanged.
                rewritten = Sql.ExprAlias(rowCount, projectionAlias.Alias.GetValueOrDefault());
                return true;
            }

            if (!IsColumnOf(projection, RowCountName, alias))
            {
                rewritten = projection;
                return false;
            }

            rewritten = rowCount;
            return true;
        }

        /// <summary>
        /// Reduces the <c>WHERE</c> clause for DBC.TABLES: ANDs are split at any nesting,
        /// conjuncts pinning <c>statsid = 0</c> are dropped, every other conjunct is kept in order
        /// with its row-count references rewritten, and anything that cannot be kept declines the
        /// clause. A clause without a <c>statsid = 0</c> conjunct declines too.
        /// </summary>
        private static bool TryDropStatsIdEqualsZero(SqlWhereClause whereClause, string? alias, ICopyTrackerTokenSource tracker, out SqlWhereClause? rewritten)
        {
            rewritten = null;
            // A body without a WHERE condition has no statsid = 0 test to drop, so it declines.
            if (whereClause?.Condition is not { } condition)
            {
                return false;
            }

            var kept = new List<SqlExpr>();
            var droppedAny = false;
            // Conjuncts arrive left to right. For example, statsid = 0 AND DatabaseName = 'x'
            // drops the first conjunct and keeps the second.
            foreach (var conjunct in Conjuncts(condition))
            {
                if (IsStatsIdEqualsZero(conjunct, alias))
                {
                    droppedAny = true;
                    continue;
                }

                // A single conjunct that cannot be carried over declines the whole rewrite.
                // Dropping it silently would widen the result set.
                if (!TryKeepConjunct(conjunct, alias, tracker, out var result))
                {
                    return false;
                }
                kept.Add(result);
            }

            if (!droppedAny)
            {
                return false;
            }

            // Every conjunct pinned statsid = 0, so success comes with a null clause. TryAssemble
            // then leaves out WHERE entirely.
            if (kept.Count == 0)
            {
                rewritten = null;
                return true;
            }

            // Kept conjuncts are rejoined as a left-deep chain. Kept [a, b, c] becomes (a AND b)
            // AND c, which preserves their order.
            var result2 = kept[0];
            for (var i = 1; i < kept.Count; i++)
            {
                result2 = Sql.And(result2, kept[i]);
            }

            // The original WHERE clause is copied with the new condition, so its other parts carry
            // over.
            rewritten = whereClause.Copy(result2, tracker);
            return true;
        }

        /// <summary>
        /// Looks for a <c>statsid = 0</c> conjunct — ANDs split at any nesting, whichever side the
        /// literal and the column sit on.
        /// </summary>
        private static bool HasStatsIdEqualsZero(SqlWhereClause? whereClause, string? alias)
        {
            if (whereClause?.Condition is not { } condition)
            {
                return false;
            }

            foreach (var conjunct in Conjuncts(condition))
            {
                if (IsStatsIdEqualsZero(conjunct, alias))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool IsStatsIdEqualsZero(SqlExpr expr, string? alias)
        {
            // Only an equality that remains after removing redundant parentheses qualifies. Tests
            // such as statsid <> 0, statsid IN (0) or statsid = 1 - 1 are not matched.
            if (Unwrap(expr) is not SqlEql comparison)
            {
                return false;
            }

            // The column may sit on either side. Both statsid = 0 and 0 = s.statsid match when s
            // is the table alias.
            if (IsColumnOf(comparison.Left, StatsIdName, alias) && IsIntegerZero(comparison.Right))
            {
                return true;
            }

            return IsColumnOf(comparison.Right, StatsIdName, alias) && IsIntegerZero(comparison.Left);
        }

        /// <summary>A projection operand is the row count itself, optionally aliased.</summary>
        private static bool IsRowCountProjection(SqlExpr column, string? alias)
        {
            if (column is SqlExprAlias aliased)
            {
                return IsColumnOf(aliased.Expr, RowCountName, alias);
            }

            return IsColumnOf(column, RowCountName, alias);
        }

        /// <summary>
        /// Matches a projection or filter operand against a DBC.StatsV column by leaf, keeping
        /// references whose qualifier is the relation itself or the body's alias for it.
        /// </summary>
        private static bool IsColumnOf(SqlExpr expr, string column, string? alias)
        {
            // Parentheses are removed first, so (s.RowCount) still counts as a column reference.
            // Any non-name expression fails.
            if (Unwrap(expr) is not ISqlName named)
            {
                return false;
            }

            // This checks against StatsV as the relation and DBC as the catalog. RowCount,
            // StatsV.RowCount, alias.RowCount and DBC.StatsV.RowCount all match, while
            // other.RowCount does not.
            return IsQualifiedColumn(named, leaf => SameText(leaf, column), StatsVName, alias, DbcName);
        }

        private static bool IsDbcStatsV(ISqlName name)
        {
            return TryNameParts(name, out var parts) &&
                parts.Length == 2 && SameText(parts[0], DbcName) && SameText(parts[1], StatsVName);
        }

        private static bool IsIntegerZero(SqlExpr expr)
        {
            // Only literals of integer kind are considered. A string '0' or a decimal 0.0 never
            // matches.
            if (Unwrap(expr) is not SqlLiteralExpr { Literal.Kind: LiteralKind.IntegerLiteral } literal)
            {
                return false;
            }

            var text = literal.Literal.Text;
            // Hexadecimal text is refused before parsing, so 0x0 does not count as zero.
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // Parsed as a long, so text such as 00 counts as zero. Text that is too large for a
            // long fails to parse and does not match.
            return long.TryParse(text, out var value) && value == 0;
        }

        /// <summary>The factor alias the qualifier binds to, or null for `DBC.StatsV` with none.</summary>
        private static string? AliasOf(SqlTableOrQueryFactor factor)
        {
            // A factor with no alias yields null. Qualifiers then bind only to the relation or
            // catalog names.
            if (factor.GetTableAlias() is not { } tableAlias)
            {
                return null;
            }

            var name = Strip(tableAlias.GetName(NameFormat.WithoutDecorations));
            // An alias that is empty after stripping is reported as null, so no empty qualifier
            // ever matches in IsQualifiedColumn.
            return name.Length == 0 ? null : name;
        }

        private static List<SqlExpr> Conjuncts(SqlExpr condition)
        {
            var conjuncts = new List<SqlExpr>();
            // Used as a stack, not a queue. Nodes are taken from the end, and parenthesized ANDs
            // flatten at any depth.
            var queue = new List<SqlExpr> { condition };
            while (queue.Count > 0)
            {
                var current = queue[^1];
                queue.RemoveAt(queue.Count - 1);

                var unwrapped = Unwrap(current);
                if (unwrapped is SqlAnd and)
                {
                    // Right is pushed before Left, so Left is popped first. (a AND b) AND c yields
                    // a, b, c in source order.
                    queue.Add(and.Right);
                    queue.Add(and.Left);
                }
                else
                {
                    // Anything that is not an AND is a conjunct. GroupedConjunct decides which
                    // form of it to keep.
                    conjuncts.Add(GroupedConjunct(current, unwrapped));
                }
            }

            return conjuncts;
        }

        /// <summary>Strips redundant parentheses; a wrap that encloses nothing is returned as-is.</summary>
        private static SqlExpr Unwrap(SqlExpr expr)
        {
            // Only a single-element parenthesized expression is opened. A row value such as (a, b)
            // is left as it is.
            while (expr is SqlParenthesizedExpr parenthesized && parenthesized.Expr.Count == 1)
            {
                var child = parenthesized.Expr.First;
                if (child is null)
                {
                    // A single element that is null ends the loop at the current wrap.
                    break;
                }

                expr = child;
            }

            return expr;
        }

        /// <summary>
        /// Rebuilds the body over the new FROM clause: the WHERE clause is replaced by the reduced
        /// filter (or dropped), sample clauses follow the FROM clause and every other clause is
        /// rewritten in turn. A sample over qualified rows is moved to an outer query.
        /// </summary>
        private static bool TryAssemble(SqlSelectBody body, string? alias, SqlFromClause fromClause, SqlWhereClause? whereClause, SqlExpr column, ICopyTrackerTokenSource tracker, out SqlSelectBody? rewritten)
        {
            rewritten = null;
            var samples = new List<SqlSelectBodyClause>();
            var trailing = new List<SqlSelectBodyClause>();
            var hasFrom = false;
            // Clauses are visited in their original order, so the relative order of the trailing
            // clauses is preserved.
            foreach (var clause in body.SelectBodyClauses)
            {
                // The original FROM is dropped. The new FROM is always placed first when the
                // clauses are reassembled.
                if (clause is SqlFromClause)
                {
                    hasFrom = true;
                }
                else if (clause is SqlWhereClause)
                {
                    // The reduced filter takes the old WHERE position among the trailing clauses.
                    // When every conjunct was dropped, no WHERE is added.
                    if (whereClause is not null)
                    {
                        trailing.Add(whereClause);
                    }
                }
                else
                {
                    // Every other clause must pass TryRewriteClause. One refusal declines the
                    // whole body.
                    if (!TryRewriteClause(clause, alias, tracker, out var rewrittenClause))
                    {
                        return false;
                    }

                    // Sample clauses are kept apart so they can be placed directly after FROM,
                    // ahead of the other clauses.
                    if (rewrittenClause is ISqlSampleClause)
                    {
                        samples.Add(rewrittenClause);
                    }
                    else
                    {
                        trailing.Add(rewrittenClause);
                    }
                }
            }

            // A clause list without a FROM clause declines.
            if (!hasFrom)
            {
                return false;
            }

            // A sample next to a filter or QUALIFY needs its own outer query, so that sampling is
            // applied to rows that the filter and QUALIFY have already kept.
            if (SampleReadsQualifiedRows(samples, trailing))
            {
                return TrySampleQualifiedRows(body.StartOptions, fromClause, column, samples, trailing, tracker, out rewritten);
            }

            // Simple case: the new FROM, then samples, then the remaining clauses, with the single
            // rewritten column as the projection.
            var clauses = new List<SqlSelectBodyClause> { fromClause };
            clauses.AddRange(samples);
            clauses.AddRange(trailing);
            var columns = new List<SqlExpr> { column };
            rewritten = body.Copy(default(Sequence<ISqlSelectBodyStartOption>), Sequence.Create<SqlExpr, SqlComma>(columns, null, false), clauses.ToSeq(), tracker);
            return true;
        }

        private static bool SampleReadsQualifiedRows(List<SqlSelectBodyClause> samples, List<SqlSelectBodyClause> trailing)
        {
            // With no sample there is nothing to move out, whatever filters are present.
            if (samples.Count == 0)
            {
                return false;
            }

            foreach (var clause in trailing)
            {
                // The reduced WHERE appears here only when conjuncts remained, so a filter made
                // only of statsid = 0 tests keeps the flat form.
                if (clause is SqlQualify or SqlWhereClause)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds <c>SELECT name FROM (SELECT … FROM tables WHERE … QUALIFY …) SAMPLE … ORDER BY …</c>
        /// so the sample reads the qualified rows; order columns are presented through the derived
        /// table, adding them to its projection when needed.
        /// </summary>
        private static bool TrySampleQualifiedRows(Sequence<ISqlSelectBodyStartOption> startOptions, SqlFromClause fromClause, SqlExpr column, List<SqlSelectBodyClause> samples, List<SqlSelectBodyClause> trailing, ICopyTrackerTokenSource tracker, out SqlSelectBody? rewritten)
        {
            rewritten = null;
            // The outer query selects the column by name: the alias if there is one, otherwise
            // ROW_COUNT.
            if (!TryPresentedName(column, out var presentedName))
            {
                return false;
            }

            var innerClauses = new List<SqlSelectBodyClause>();
            var orderBys = new List<SqlOrderBy>();
            // ORDER BY moves to the outer query. WHERE, QUALIFY and any other trailing clause stay
            // inside the derived table.
            foreach (var clause in trailing)
            {
                if (clause is SqlOrderBy orderBy)
                {
                    orderBys.Add(orderBy);
                }
                else
                {
                    innerClauses.Add(clause);
                }
            }

            var innerColumns = new List<SqlExpr> { column };
            // Tracks the names already projected by the inner query, case-insensitively, so an
            // order key is added to the projection at most once.
            var projected = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { presentedName };
            var outerOrders = new List<SqlSelectBodyClause>();
            foreach (var orderBy in orderBys)
            {
                // This may append columns to innerColumns. It has to run before the inner body is
                // built from that list.
                if (!TryPresentOrder(orderBy, presentedName, projected, innerColumns, tracker, out var presented))
                {
                    return false;
                }

                outerOrders.Add(presented);
            }

            var innerBodyClauses = new List<SqlSelectBodyClause> { fromClause };
            innerBodyClauses.AddRange(innerClauses);
            // The inner body starts with the new FROM, followed by the kept filters.
            var innerBody = Sql.SelectBody(default(Sequence<ISqlSelectBodyStartOption>), Sequence.Create<SqlExpr, SqlComma>(innerColumns, null, false), innerBodyClauses.ToSeq());
            var innerSelect = Sql.Select(innerBody, default(SqlOrderBy), default(SqlResultOffsetClause), default(SqlFetchFirstClause));
            var derivedTable = Sql.DerivedTableFactor(Sql.SubQuery(innerSelect, true, true), default(Sequence<ISqlTableFactorOption>));
            var outerElements = new List<SqlFromElement> { derivedTable };
            var outerFrom = Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(outerElements, null, false));
            // For example, SELECT RowCount AS rc … WHERE … SAMPLE 5 becomes SELECT rc FROM (SELECT
            // ROW_COUNT AS rc FROM tables WHERE …) SAMPLE 5.
            var outerColumns = new List<SqlExpr> { Sql.SingleNameExpr(presentedName) };
            var outerClauses = new List<SqlSelectBodyClause> { outerFrom };
            outerClauses.AddRange(samples);
            outerClauses.AddRange(outerOrders);
            // The outer body keeps the original start options, followed by the samples and the
            // presented orders.
            rewritten = Sql.SelectBody(startOptions, (Sequence<SqlExpr, SqlComma>)outerColumns, (Sequence<SqlSelectBodyClause>)outerClauses);
            return true;
        }

        private static bool TryPresentOrder(SqlOrderBy orderBy, string projectedName, HashSet<string> projected, List<SqlExpr> innerColumns, ICopyTrackerTokenSource tracker, out SqlOrderBy presented)
        {
            var values = new List<SqlOrderByValue>();
            foreach (var value in orderBy.Columns)
            {
                // Each item must be a plain direction over an expression that has a presentable
                // name. Anything else declines the whole presentation.
                if (value is not SqlOrderDirection direction || !TryPresentedName(direction.Expr, out var name))
                {
                    presented = orderBy;
                    return false;
                }

                // A key that names the projected column or ROW_COUNT orders by the presented name.
                // With ROW_COUNT AS rc, ORDER BY ROW_COUNT becomes ORDER BY rc.
                var outerName = projectedName;
                if (!name.Equals(projectedName, StringComparison.OrdinalIgnoreCase) &&
                    !name.Equals("ROW_COUNT", StringComparison.OrdinalIgnoreCase))
                {
                    // Any other key is added once to the inner projection, and the outer query
                    // orders by its leaf name.
                    outerName = name;
                    if (!projected.Contains(name))
                    {
                        innerColumns.Add(direction.Expr);
                        projected.Add(name);
                    }
                }

                // The outer order item refers only to the name exposed by the derived table, never
                // to the inner expression.
                values.Add(RebuildOrderDirection(direction, Sql.SingleNameExpr(outerName), tracker));
            }

            // An ORDER BY with no items yields nothing to present and declines.
            if (values.Count == 0)
            {
                presented = orderBy;
                return false;
            }

            presented = orderBy.Copy(Sequence.Create<SqlOrderByValue, SqlComma>(values, null, false), tracker);
            return true;
        }

        /// <summary>The name a column is presented under: its alias, or the leaf of its name.</summary>
        private static bool TryPresentedName(SqlExpr expr, out string name)
        {
            name = string.Empty;
            var unwrapped = Unwrap(expr);
            if (unwrapped is SqlExprAlias aliased)
            {
                // An aliased expression is presented under its stripped alias. An empty alias
                // fails.
                name = Strip(aliased.GetAliasName());
                return name.Length > 0;
            }

            if (unwrapped is not ISqlName named)
            {
                return false;
            }

            // A dotted name is presented by its last part. s.DatabaseName presents as
            // DatabaseName.
            var parts = named.GetName(PartsNameFormat).Split('.');
            if (parts.Length == 0)
            {
                return false;
            }

            name = Strip(parts[^1]);
            return name.Length > 0;
        }

        private static bool TryKeepConjunct(SqlExpr conjunct, string? alias, ICopyTrackerTokenSource tracker, out SqlExpr kept)
        {
            kept = conjunct;
            // The conjunct may refer only to TABLES columns or the row count. A subquery or any
            // other column declines it.
            if (!ColumnReferencesAreAdmitted(conjunct, alias, out var hasRowCount))
            {
                return false;
            }

            // With no row-count reference the conjunct is kept as the same node, since nothing in
            // it needs mapping.
            if (!hasRowCount)
            {
                return true;
            }

            return TryRewriteExpr(conjunct, alias, tracker, out kept);
        }

        private static bool TryRewriteClause(SqlSelectBodyClause clause, string? alias, ICopyTrackerTokenSource tracker, out SqlSelectBodyClause rewritten)
        {
            rewritten = clause;
            // Clauses are checked with the same column rules as filter conjuncts.
            if (!ColumnReferencesAreAdmitted(clause, alias, out var hasRowCount))
            {
                return false;
            }

            if (!hasRowCount)
            {
                // With no row-count reference, only ORDER BY, QUALIFY, sample and fetch-limit
                // clauses are kept. Any other clause type declines.
                return ProjectionStaysLegalBeside(clause);
            }

            // Of the clauses that mention the row count, only ORDER BY can be rewritten. A QUALIFY
            // that reads RowCount declines.
            if (clause is not SqlOrderBy orderBy)
            {
                return false;
            }

            return TryRewriteOrderBy(orderBy, alias, tracker, out rewritten);
        }

        /// <summary>Clauses that stay valid beside the single ROW_COUNT projection.</summary>
        private static bool ProjectionStaysLegalBeside(SqlSelectBodyClause clause)
        {
            return clause is SqlOrderBy or SqlQualify or ISqlSampleClause or Miberia.SnowFlake.Sql.Ast.SfFetchLimit;
        }

        private static bool TryRewriteOrderBy(SqlOrderBy orderBy, string? alias, ICopyTrackerTokenSource tracker, out SqlSelectBodyClause rewritten)
        {
            var values = new List<SqlOrderByValue>();
            foreach (var value in orderBy.Columns)
            {
                // Every item must be a plain direction over an expression. Otherwise the whole
                // ORDER BY declines.
                if (value is not SqlOrderDirection direction)
                {
                    rewritten = orderBy;
                    return false;
                }

                if (!TryRewriteExpr(direction.Expr, alias, tracker, out var expr))
                {
                    rewritten = orderBy;
                    return false;
                }

                // An item that did not change is reused as it is. Only items with a rewritten
                // expression are rebuilt.
                if (ReferenceEquals(expr, direction.Expr))
                {
                    values.Add(direction);
                }
                else
                {
                    values.Add(RebuildOrderDirection(direction, expr, tracker));
                }
            }

            rewritten = orderBy.Copy(Sequence.Create<SqlOrderByValue, SqlComma>(values, null, false), tracker);
            return true;
        }

        private static SqlOrderDirection RebuildOrderDirection(SqlOrderDirection direction, SqlExpr expr, ICopyTrackerTokenSource tracker)
        {
            // Builds a copy of the direction over the new expression, with default direction and
            // nulls-ordering arguments.
            return direction.Copy(expr, default(Option<SqlDirection>?), default(Option<SqlNullsFirstLast>?), tracker);
        }

        /// <summary>
        /// <see cref="Unwrap"/> discards a conjunct's own grouping parentheses, so a regrouped
        /// <c>OR</c> conjunct is re-wrapped to keep its original grouping.
        /// </summary>
        private static SqlExpr GroupedConjunct(SqlExpr current, SqlExpr unwrapped)
        {
            // A conjunct that arrived in its own parentheses is kept with them.
            if (current is SqlParenthesizedExpr)
            {
                return current;
            }

            if (unwrapped is SqlOr)
            {
                // A bare OR is wrapped because the chain rebuilt with Sql.And would otherwise let
                // the OR bind looser than the surrounding AND.
                return Parenthesize(unwrapped);
            }

            return unwrapped;
        }

        private static bool TryRewriteExpr(SqlExpr expr, string? alias, ICopyTrackerTokenSource tracker, out SqlExpr rewritten)
        {
            // The wraps are counted so they can be restored. ((s.RowCount > 10)) is peeled twice
            // down to s.RowCount > 10.
            var inner = Peel(expr, out var wraps);
            if (!TryRewritePeeled(inner, alias, tracker, out var rewrittenInner))
            {
                rewritten = expr;
                return false;
            }

            // An inner expression that did not change returns the original node with its
            // parentheses intact.
            if (rewrittenInner == inner)
            {
                rewritten = expr;
                return true;
            }

            if (wraps == 0)
            {
                rewritten = rewrittenInner;
                return true;
            }

            // The same number of wraps is restored, so the example becomes ((ROW_COUNT > 10)).
            rewritten = WrapTimes(rewrittenInner, wraps);
            return true;
        }

        /// <summary>
        /// Rewrites a row-count reference, a binary operation or a null predicate over its operands;
        /// any other expression is declined.
        /// </summary>
        private static bool TryRewritePeeled(SqlExpr expr, string? alias, ICopyTrackerTokenSource tracker, out SqlExpr rewritten)
        {
            // A direct reference is rewritten through RowCountReference, which keeps an alias
            // qualifier.
            if (IsColumnOf(expr, RowCountName, alias))
            {
                rewritten = RowCountReference(expr);
                return true;
            }

            // Only one level deep: each operand must be a direct reference or free of row counts.
            // RowCount + 1 > 5 declines, because its left operand contains the row count without
            // being the row count.
            if (expr is SqlBinaryOperation binary)
            {
                if (!TryMapOperand(binary.Left, alias, out var left) ||
                    !TryMapOperand(binary.Right, alias, out var right))
                {
                    rewritten = expr;
                    return false;
                }

                // When both operands are unchanged, the original node is kept instead of a copy.
                if (left == binary.Left && right == binary.Right)
                {
                    rewritten = expr;
                    return true;
                }

                return TryRebuildBinary(binary, left, right, tracker, out rewritten);
            }

            // RowCount IS NULL becomes ROW_COUNT IS NULL. Other predicate forms decline.
            if (expr is SqlNullPredicate nullPredicate)
            {
                if (!TryMapOperand(nullPredicate.RowValuePredicand, alias, out var operand))
                {
                    rewritten = expr;
                    return false;
                }

                if (operand == nullPredicate.RowValuePredicand)
                {
                    rewritten = expr;
                    return true;
                }

                rewritten = nullPredicate.Copy(operand, default(SqlNullPredicateOption), tracker);
                return true;
            }

            rewritten = expr;
            return false;
        }

        private static bool TryMapOperand(SqlExpr expr, string? alias, out SqlExpr rewritten)
        {
            // A parenthesized reference such as (RowCount) is mapped and rewrapped the same number
            // of times.
            var peeled = Peel(expr, out var wraps);
            if (IsColumnOf(peeled, RowCountName, alias))
            {
                var reference = RowCountReference(peeled);
                rewritten = wraps == 0 ? reference : WrapTimes(reference, wraps);
                return true;
            }

            // Any other operand must contain no row count and only admitted columns. Such an
            // operand, for example a literal 5 or a TABLES column, stays unchanged.
            if (!ColumnReferencesAreAdmitted(expr, alias, out var hasRowCount) || hasRowCount)
            {
                rewritten = expr;
                return false;
            }

            rewritten = expr;
            return true;
        }

        private static bool TryRebuildBinary(SqlBinaryOperation binary, SqlExpr left, SqlExpr right, ICopyTrackerTokenSource tracker, out SqlExpr rewritten)
        {
            // A comparison that carries an alias value is declined rather than copied.
            if (binary is SqlComparisonOperation { Alias.HasValue: true })
            {
                rewritten = binary;
                return false;
            }

            rewritten = binary.Copy(left, right, tracker);
            return true;
        }

        /// <summary>
        /// Walks an expression and reports whether every column reference in it is a DBC.TABLES
        /// column the derived read can carry. A row-count reference anywhere is reported through
        /// the flag. Subqueries, names that are not expressions and other columns decline.
        /// </summary>
        private static bool ColumnReferencesAreAdmitted(Compound root, string? alias, out bool hasRowCount)
        {
            hasRowCount = false;
            // Iterative depth-first walk. Seen nodes are matched by reference, so a node reached
            // twice is checked only once.
            var stack = new List<Compound> { root };
            var seen = new List<Compound>();
            while (stack.Count > 0)
            {
                var current = stack[^1];
                stack.RemoveAt(stack.Count - 1);
                if (AlreadySeen(seen, current))
                {
                    continue;
                }

                seen.Add(current);

                // Subqueries and nested selects decline at once. Their columns could not be
                // checked against TABLES.
                if (current is SqlSubQuery or SqlSelect)
                {
                    return false;
                }

                // An AS clause is skipped together with everything under it, so none of its names
                // are checked as columns.
                if (current is SqlAsClause)
                {
                    continue;
                }

                // The function's name is not a column, so it is skipped. COALESCE(RowCount, 0)
                // walks only RowCount and 0.
                if (current is SqlFunctionExpr function)
                {
                    foreach (var child in function.Children())
                    {
                        if (!ReferenceEquals(child, function.Name))
                        {
                            stack.Add(child);
                        }
                    }

                    continue;
                }

                // Only the operand of a cast is walked, never its target. An operand that is not
                // the expression form declines.
                if (current is SqlCastSpecification cast)
                {
                    var operand = cast.CastOperand.Operand;
                    if (!operand.HasValue1 || operand.Value1 is not { } castOperand)
                    {
                        return false;
                    }

                    stack.Add(castOperand);
                    continue;
                }

                // Only the tested operand of IS NULL is walked.
                if (current is SqlNullPredicate nullPredicate)
                {
                    stack.Add(nullPredicate.RowValuePredicand);
                    continue;
                }

                // Name nodes end the walk on their branch. A name that is not an expression
                // declines, a row-count name sets the flag, and any other name must be a TABLES
                // column.
                if (current is ISqlName)
                {
                    if (current is not SqlExpr expr)
                    {
                        return false;
                    }

                    if (IsColumnOf(expr, RowCountName, alias))
                    {
                        hasRowCount = true;
                        continue;
                    }

                    if (!IsTablesColumn(expr, alias))
                    {
                        return false;
                    }

                    continue;
                }

                // All other nodes, such as operators and literals, are searched through their
                // children.
                foreach (var child in current.Children())
                {
                    stack.Add(child);
                }
            }

            return true;
        }

        private static bool IsTablesColumn(SqlExpr expr, string? alias)
        {
            if (Unwrap(expr) is not ISqlName named)
            {
                return false;
            }

            // The mapped names are looked up on each call. A missing entry declines the column.
            if (!T12ReservedWordsMapping.DbcWordsDictionary.TryGetValue(DbcName, out var mappedDbcName) ||
                !T12ReservedWordsMapping.DbcWordsDictionary.TryGetValue(TablesName, out var mappedTablesName))
            {
                return false;
            }

            // The leaf must be in TablesColumns, and any qualifier must be the mapped TABLES name,
            // the alias, or the mapped DBC followed by the mapped TABLES name.
            return IsQualifiedColumn(named, leaf => TablesColumns.Contains(leaf), mappedTablesName, alias, mappedDbcName);
        }

        /// <summary>Splits a dotted name into parts with their identifier delimiters stripped.</summary>
        private static bool TryNameParts(ISqlName name, out string[] parts)
        {
            // Each part passes through Strip, so comparisons see names without their identifier
            // delimiters.
            var raw = name.GetName(PartsNameFormat).Split('.');
            parts = new string[raw.Length];
            for (var i = 0; i < raw.Length; i++)
            {
                parts[i] = Strip(raw[i]);
            }

            return parts.Length > 0;
        }

        private static bool SameText(string left, string right)
        {
            // Ordinal and case-insensitive, so statsv, STATSV and StatsV are the same name.
            return left.Equals(right, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A name qualifies when its leaf matches and it is unqualified, qualified by the relation
        /// or the alias, or qualified by the catalog and the relation.
        /// </summary>
        private static bool IsQualifiedColumn(ISqlName named, Func<string, bool> leafMatches, string relation, string? alias, string catalog)
        {
            // The leaf is tested first, and a wrong leaf fails whatever the qualifier is.
            if (!TryNameParts(named, out var parts) || !leafMatches(parts[^1]))
            {
                return false;
            }

            // An unqualified name matches on its leaf alone.
            if (parts.Length == 1)
            {
                return true;
            }

            if (parts.Length == 2)
            {
                // A single qualifier may be the relation or, when there is one, the alias.
                return SameText(parts[0], relation) || (alias is not null && SameText(parts[0], alias));
            }

            // Three parts must be catalog.relation.leaf. Four or more parts never match.
            return parts.Length == 3 && SameText(parts[0], catalog) && SameText(parts[1], relation);
        }

        /// <summary>
        /// The reference for a row-count column: ROW_COUNT, keeping a two-part qualifier unless it
        /// names StatsV or DBC.
        /// </summary>
        private static SqlExpr RowCountReference(SqlExpr source)
        {
            // A source that is not a name falls back to a bare ROW_COUNT.
            if (Unwrap(source) is not ISqlName named)
            {
                return Sql.SingleNameExpr("ROW_COUNT");
            }

            var parts = named.GetName(PartsNameFormat).Split('.');
            // Only a two-part name can keep its qualifier. A three-part DBC.StatsV.RowCount
            // becomes a bare ROW_COUNT.
            if (parts.Length == 2)
            {
                var catalog = Strip(parts[0]);
                if (!catalog.Equals(StatsVName, StringComparison.OrdinalIgnoreCase) &&
                    !catalog.Equals(DbcName, StringComparison.OrdinalIgnoreCase))
                {
                    // A table alias is kept. With alias s, s.RowCount becomes s.ROW_COUNT, while
                    // StatsV.RowCount becomes ROW_COUNT.
                    return Sql.QualifiedNameExpr(Sql.SingleNameExpr(catalog), Sql.SingleNameExpr("ROW_COUNT"));
                }
            }

            return Sql.SingleNameExpr("ROW_COUNT");
        }

        /// <summary>Strips redundant parentheses, counting how many wraps were dropped.</summary>
        private static SqlExpr Peel(SqlExpr expr, out int wraps)
        {
            // Same walk as Unwrap, but it counts each wrap removed so WrapTimes can restore the
            // grouping.
            wraps = 0;
            while (expr is SqlParenthesizedExpr parenthesized && parenthesized.Expr.Count == 1)
            {
                var child = parenthesized.Expr.First;
                if (child is null)
                {
                    break;
                }

                expr = child;
                wraps++;
            }

            return expr;
        }

        /// <summary>Re-wraps an expression <paramref name="times"/> times, preserving the original grouping.</summary>
        private static SqlExpr WrapTimes(SqlExpr expr, int times)
        {
            // Zero times returns the expression itself. Each pass adds one pair of parentheses
            // around the previous result.
            for (var i = 0; i < times; i++)
            {
                expr = Parenthesize(expr);
            }

            return expr;
        }

        private static SqlExpr Parenthesize(SqlExpr expr)
        {
            return Sql.ParenthesizedExpr((Sequence<SqlExpr, SqlComma>)new List<SqlExpr> { expr });
        }

        private static bool AlreadySeen(List<Compound> seen, Compound current)
        {
            // Linear scan by reference identity. Structurally equal but distinct nodes are both
            // visited.
            foreach (var compound in seen)
            {
                if (ReferenceEquals(compound, current))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>Snowflake identifiers of the DBC.TABLES columns the derived table can carry.</summary>
        private static HashSet<string> CreateTablesColumns()
        {
            // ROW_COUNT is always present. The three source columns are added only when the
            // mapping has entries for them, and the set ignores case.
            var columns = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "ROW_COUNT" };
            AddMappedColumn(columns, DatabaseName);
            AddMappedColumn(columns, TableName);
            AddMappedColumn(columns, LastAlterTimeStampName);
            return columns;
        }

        private static void AddMappedColumn(HashSet<string> columns, string sourceName)
        {
            // A name without a mapping is left out, so references to it fail IsTablesColumn.
            if (T12ReservedWordsMapping.DbcWordsDictionary.TryGetValue(sourceName, out var mappedName))
            {
                columns.Add(mappedName);
            }
        }

        private static string Strip(string name)
        {
            // Every name comparison in this type goes through this stripping, so delimited and
            // plain identifiers compare alike.
            return CommonUtils.StripIdentifierDelimiters(name);
        }
    }
}
