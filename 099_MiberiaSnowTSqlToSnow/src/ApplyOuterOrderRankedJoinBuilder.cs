/*
 * Rewrites a T-SQL OUTER APPLY over an ordered, row-limited subquery into an equivalent LEFT JOIN.
 * Admits checks the apply's shape, its inner and left scopes, and where the join sits in its
 * ancestry. RankedKeyCount runs that check, counts the distinct left-side column references with
 * KeyMap, and memoizes the count on the join through the decoration store passed as instance.
 * TryBuild recomputes the keys, requires the caller's count to match, and emits a LEFT JOIN to a
 * derived table that crosses a DISTINCT key set with the inner tables and filters it with QUALIFY.
 * TryFindRankedApply resolves a qualified star in a select list to its apply join and reuses that
 * memoized count.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Search;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Common.Collections;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Assessment.Models;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Rewrites a SQL Server <c>OUTER APPLY</c> over an ordered, row-limited derived table into a
    /// LEFT JOIN against a derived table that reads the DISTINCT left-side keys and ranks the
    /// inner rows per key with <c>QUALIFY</c>.
    /// </summary>
    public static class ApplyOuterOrderRankedJoinBuilder
    {
        /// <summary>
        /// Prefix reserved for generated aliases and column names.
        /// </summary>
        private const string ReservedPrefix = "__SC_APPLY_";

        /// <summary>
        /// Names the distinct left-key columns projected from the keys derived table.
        /// </summary>
        private const string KeyColumnPrefix = $"{ReservedPrefix}KEY_";

        /// <summary>
        /// Names the derived table that stages the key columns for the join and
        /// QUALIFY predicates.
        /// </summary>
        private const string KeysAlias = $"{ReservedPrefix}KEYS";

        /// <summary>
        /// Determines whether the join is an OUTER APPLY over a ranked, row-limited selection that can be rewritten.
        /// </summary>
        public static bool Admits(SqlJoinedTable join, IReadOnlyList<Compound> parents, int joinDepth, IDecorable instance)
        {
            // The apply side must be a non-lateral derived table with a non-empty alias outside
            // the reserved prefix, wrapping a plain SELECT. CROSS APPLY, table-valued functions
            // and unaliased subqueries fail here before any deeper analysis runs.
            if (join.Join is not TSqlCrossOuterApplyClause apply
                || !IsOuterApply(apply)
                || !apply.TableReference2.HasValue
                || apply.TableReference2.Value is not SqlDerivedTableFactor applyTable
                || applyTable is SqlLateralTableFactor
                || AliasOf(applyTable) is not { Length: > 0 } applyAlias
                || IsReserved(applyAlias)
                || applyTable.DerivedTable is not SqlSubQuery { QueryExpression: SqlSelect { SelectBody: { } body } applySelect })
            {
                return false;
            }

            // Only a constant row limit, TOP as the sole start option, and FROM/WHERE/ORDER BY clauses are supported.
            if (!ApplyRowLimitExtractor.TryExtract(applySelect, body, out var rowLimit)
                || !IsConstantRowCount(rowLimit.Offset)
                || !IsConstantRowCount(rowLimit.Fetch)
                || body.StartOptions.Any(option => option is not TSqlTopClause)
                || body.SelectBodyClauses.Any(clause => clause is not (SqlFromClause or SqlWhereClause or SqlOrderBy))
                || body.OrderByClause is not { } original)
            {
                // Reached when the extractor finds no row limit, or when OFFSET or FETCH reads
                // anything but a literal or variable. It is also reached when a start option other
                // than TOP, such as DISTINCT, is present, when a GROUP BY or HAVING clause
                // appears, or when there is no ORDER BY. Without an ORDER BY, QUALIFY would have
                // no ranking order to reproduce.
                return false;
            }

            // A null result means the inner FROM's aliases could not be resolved, so the body's
            // references cannot be attributed to a scope.
            var inner = ApplyInnerScopeAnalyzer.TryCollectInnerAliases(body.FromClause, instance);
            if (inner == null
                || !ApplyProjectionAnalyzer.TryClassifyProjection(body.Columns, inner, out _)
                || ApplyAliasReferenceValidator.ReferencesOnlyAliases(original, inner))
            {
                return false;
            }
            // Inner and left aliases are compared undelimited and case-insensitively, so [o] and O
            // name the same scope.
            HashSet<string> innerNames = Undelimited(inner);
            var left = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Generated names begin with the reserved prefix. Any user alias or projected name
            // that already uses it could collide with a generated key column or the keys table, so
            // the rewrite is refused.
            if (innerNames.Any(IsReserved)
                || !IsPlainInnerFrom(body.FromClause)
                || !TryCollectLeftAliases(join.TableReference, left)
                || left.Any(IsReserved)
                || !IsCopyableLeftSide(join.TableReference)
                || ApplyProjectionAnalyzer.CollectProjectedNames(body.Columns).Any(IsReserved))
            {
                return false;
            }
            // Each ORDER BY item must be a plain direction entry whose expression contains a
            // qualified name. ORDER BY 1 or ORDER BY Total fails this check.
            foreach (var column in original.Columns)
            {
                if (column is not SqlOrderDirection { Expr: { } orderExpr } || !ReadsQualifiedName(orderExpr)) { return false; }
            }

            // Every select-list, ON, WHERE and ORDER BY expression must pass the scan. A single
            // unqualified name, subquery, aggregate or window call rejects the whole apply.
            var walker = new BodyScan(innerNames, left);
            foreach (var part in BodyParts(body))
            {
                if (!walker.Accepts(part)) { return false; }
            }
            // An uncorrelated body gives no keys to partition by, so at least one left-side
            // reference is required. The join must also sit in an admitted position within its
            // parents.
            return walker.ReadsLeftSide && IsInAdmittedQuery(parents, joinDepth, applyAlias);
        }

        /// <summary>
        /// Counts first-occurrence outer keys. <see cref="TryBuild"/> names key <c>n</c>
        /// <c>__SC_APPLY_KEY_n</c>.
        /// </summary>
        public static int RankedKeyCount(SqlJoinedTable join, IReadOnlyList<Compound> parents, int joinDepth, IDecorable instance)
        {
            // The count is cached per join in the decorations, so repeated visits skip the full
            // admission analysis.
            if (TSqlOuterApplyRankedJoinDecorations.TryGetRankedJoinKeyCount(join, instance, out var memoized))
            {
                return memoized;
            }

            // A zero count stands for "not rewritable". Zero is also stored in the cache, so a
            // rejected join is never re-analysed.
            var keyCount = 0;
            if (Admits(join, parents, joinDepth, instance))
            {
                // Admits has already proved the ORDER BY exists, which BodyParts needs before it
                // can walk the body.
                keyCount = CountKeys(join, instance);
            }
            TSqlOuterApplyRankedJoinDecorations.SetRankedJoinKeyCount(join, instance, keyCount);
            return keyCount;
        }

        /// <summary>
        /// Builds the LEFT JOIN that replaces the apply join, or returns null when the shape or
        /// the key count does not match.
        /// </summary>
        public static SqlJoinElement TryBuild(SqlJoinedTable join, int keyCount, IDecorable instance)
        {
            // The caller passes a count from RankedKeyCount. Keys are collected again here, and
            // the count must agree, so generated names __SC_APPLY_KEY_1..n line up with what other
            // rewrites referencing those columns expect. A zero count means the join was not
            // admitted.
            if (keyCount == 0
                || !TryGetApplySelect(join, out var derivedTable, out var applyAlias, out var applySelect, out var body)
                || body.OrderByClause is null
                || !ApplyRowLimitExtractor.TryExtract(applySelect, body, out var rowLimit)
                || !TryCollectKeys(join.TableReference, body, instance, out var keys)
                || keys.Count != keyCount)
            {
                return null;
            }

            // Replace outer columns before reusing inner ORDER BY and WHERE.
            var relocated = keys.Map(body, instance);
            // For keys o.Id and o.Region, each of the three lists grows by one entry per key. The
            // lists receive KEYS.__SC_APPLY_KEY_1 and KEYS.__SC_APPLY_KEY_2; o.Id AS
            // __SC_APPLY_KEY_1 and o.Region AS __SC_APPLY_KEY_2; and the join tests comparing the
            // apply alias's key columns to o.Id and o.Region.
            var keyColumns = new List<SqlExpr>();
            var keyItems = new List<SqlExpr>();
            var keyPredicates = new List<SqlExpr>();
            for (var i = 0; i < keys.Count; i++)
            {
                // Key names are one-based, while the KeyMap index is zero-based.
                var columnName = KeyColumnName(i + 1);
                keyColumns.Add(Sql.QualifiedNameExpr(Sql.SingleNameExpr(KeysAlias), Sql.SingleNameExpr(columnName)));
                keyItems.Add(Sql.ExprAlias(keys.LeftColumn(i), Sql.AsClause(Sql.SimpleName(columnName), true)));
                // The comparison is built as a DISTINCT predicate negated by NOT, so under IS NOT
                // DISTINCT FROM semantics a NULL left key still matches the row ranked for that
                // NULL key.
                keyPredicates.Add(Sql.DistinctExpression(
                    Sql.QualifiedNameExpr(Sql.SingleNameExpr(applyAlias), Sql.SingleNameExpr(columnName)),
                    keys.LeftColumn(i),
                    Sql.NotKeyword()));
            }
            // SELECT DISTINCT over the left side yields one row per key combination. Inner rows
            // are therefore ranked once per key, not once per left row.
            var keySelectBody = Sql.SelectBody(
                Sequence.Create<ISqlSelectBodyStartOption>(Sql.SetQuantifierDistinct()),
                Sequence.Create<SqlExpr, SqlComma>(keyItems),
                Sequence.Create<SqlSelectBodyClause>(Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(join.TableReference))));
            var keySource = Sql.DerivedTableFactor(
                Sql.SubQuery(Sql.Select(keySelectBody), true, true),
                TableFactorOptionEmitter.CreateSequence(Sql.AsCorrelationName(false, Sql.SimpleName(KeysAlias))));
            // The keys table comes first and is comma-joined with the inner tables. The relocated
            // WHERE, whose left references now read KEYS columns, then acts as the correlation
            // that the APPLY expressed.
            var relocatedFromItems = new List<SqlFromElement>
            {
                keySource,
            };
            relocatedFromItems.AddRange(relocated.FromClause.Tables);
            var relocatedClauses = new List<SqlSelectBodyClause>
            {
                Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(relocatedFromItems)),
            };
            var relocatedWhere = relocated.WhereClause;
            if (relocatedWhere is not null)
            {
                relocatedClauses.Add(relocatedWhere);
            }

            // The original ORDER BY, with its left references remapped, becomes the ranking order
            // and is passed through WithTSqlNullOrdering. Partitioning by the key columns restarts
            // the ranking for every key combination.
            var rankOrder = TSqlRowLimitQualifyBuilder.WithTSqlNullOrdering(
                Sql.OrderBy(Sequence.Create<SqlOrderByValue, SqlComma>(relocated.OrderByClause.Columns)));
            var rankPartition = Sql.WindowPartitionClause(false, Sequence.Create<SqlExpr, SqlComma>(keyColumns), false);
            // The OFFSET and FETCH values are passed into QUALIFY together with the ranking order
            // and partition. The resulting filter replaces the TOP that is stripped from the start
            // options below.
            relocatedClauses.Add(TSqlRowLimitQualifyBuilder.BuildQualify(
                rowLimit.Offset,
                rowLimit.Fetch,
                rankOrder,
                rankPartition));

            // Append the key columns to the projection so the join condition can read them.
            var projection = new List<SqlExpr>(relocated.Columns);
            // Key columns are added after the user's columns, so the user's column positions stay
            // unchanged.
            projection.AddRange(keyColumns);
            // Only TOP clauses are removed from the start options; Admits allowed no other start
            // option.
            var relocatedBody = Sql.SelectBody(
                CommonUtils.RemoveElementsFromSequence(
                    relocated.StartOptions,
                    (TSqlTopClause _) => true),
                Sequence.Create<SqlExpr, SqlComma>(projection),
                Sequence.Create(relocatedClauses));
            // Reuse the apply alias so outer references to it still resolve.
            var relocatedSource = Sql.DerivedTableFactor(
                Sql.SubQuery(Sql.Select(relocatedBody), true, true),
                TableFactorOptionEmitter.CreateSequence(
                    derivedTable.GetOption<SqlAsCorrelationName>()));

            // A LEFT OUTER JOIN keeps left rows that have no inner match, as OUTER APPLY does. The
            // ON condition is the AND of the per-key tests.
            return Sql.NaturalQualifiedJoin(
                null,
                null,
                Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Left), true),
                relocatedSource,
                null,
                Sql.OnCondition(ApplyJoinBuilder.AndChain(keyPredicates)));
        }

        /// <summary>
        /// Finds the apply join a qualified star refers to and reports whether it is rewritable,
        /// returning its key count.
        /// </summary>
        public static bool TryFindRankedApply(SqlQualifiedAsterisk star, IReadOnlyList<Compound> parents, IDecorable instance, out int keyCount)
        {
            // The parents are read from the nearest ancestor outward. A select body must be
            // reached before any expression ancestor, so a star nested inside an expression is not
            // resolved.
            keyCount = 0;
            var starIndex = 0;
            while (starIndex < parents.Count && parents[starIndex] is not SqlSelectBody)
            {
                if (parents[starIndex] is SqlExpr)
                {
                    return false;
                }
                starIndex++;
            }

            // The star must be one of that body's own select-list columns, not a star inside a
            // nested query.
            if (starIndex == parents.Count
                || parents[starIndex] is not SqlSelectBody body
                || body.FromClause is not { } fromClause
                || !body.Columns.Any(column => ReferenceEquals(column, star)))
            {
                return false;
            }

            // Only the first FROM item holding an apply with the star's alias is examined; the
            // method returns after it.
            var starAlias = TSqlIdentifierName.Undelimit(star.ReferencedTable);
            foreach (var item in fromClause.Tables)
            {
                var pathParents = new List<Compound>();
                var join = FindApplyJoin(item, starAlias, pathParents);
                if (join is null)
                {
                    continue;
                }

                // FindApplyJoin records joins from the outside in. Reversing the list puts the
                // matched join's nearest ancestor first. The FROM clause and the star's ancestry
                // from the select body outward are then appended, so joinDepth 0 matches the
                // parent layout Admits expects.
                pathParents.Reverse();
                pathParents.Add(fromClause);
                for (var i = starIndex; i < parents.Count; i++)
                {
                    pathParents.Add(parents[i]);
                }
                keyCount = RankedKeyCount(join, pathParents, 0, instance);
                return keyCount > 0;
            }
            return false;
        }

        /// <summary>
        /// Names the key column at the given one-based position.
        /// </summary>
        public static string KeyColumnName(int position)
        {
            return $"{KeyColumnPrefix}{position}";
        }

        /// <summary>
        /// Copies AST ancestry; returns an empty list when there is none.
        /// </summary>
        public static IReadOnlyList<Compound> Ancestors(ArrayList<Compound>.Array parents)
        {
            // The copy can outlive the parent array it was built from.
            var ancestors = new List<Compound>(parents.Count);
            for (var i = 0; i < parents.Count; i++)
            {
                ancestors.Add(parents[i]);
            }
            return ancestors;
        }

        public static bool IsOuterApply(TSqlCrossOuterApplyClause apply)
        {
            // The CROSS or OUTER keyword text is compared with the enum member's name, ignoring
            // case, so "outer" and "OUTER" both match.
            return string.Equals(
                CrossOrOuter.Outer.ToString(),
                apply.CrossOuter.Text,
                StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Counts outer keys; returns 0 when <see cref="TryGetApplySelect"/> or
        /// <see cref="TryCollectKeys"/> fails.
        /// </summary>
        private static int CountKeys(SqlJoinedTable join, IDecorable instance)
        {
            // Admission is not checked here; RankedKeyCount calls this only after Admits succeeds.
            return TryGetApplySelect(join, out _, out _, out _, out var body)
                && TryCollectKeys(join.TableReference, body, instance, out var keys)
                    ? keys.Count
                    : 0;
        }

        /// <summary>
        /// Extracts the APPLY derived table, its alias, and its <c>Select</c> child.
        /// </summary>
        private static bool TryGetApplySelect(
            SqlJoinedTable join,
            [NotNullWhen(true)] out SqlDerivedTableFactor? derivedTable,
            out string applyAlias,
            [NotNullWhen(true)] out SqlSelect? select,
            [NotNullWhen(true)] out SqlSelectBody? body)
        {
            derivedTable = null;
            applyAlias = string.Empty;
            select = null;
            body = null;

            // Unlike Admits, this repeats only the structural match and skips the lateral,
            // reserved-name and OUTER checks, which TryBuild relies on RankedKeyCount having done.
            if (join.Join is not TSqlCrossOuterApplyClause apply
                || !apply.TableReference2.HasValue
                || apply.TableReference2.Value is not SqlDerivedTableFactor parsedDerivedTable
                || AliasOf(parsedDerivedTable) is not { Length: > 0 } parsedAlias
                || parsedDerivedTable.DerivedTable is not SqlSubQuery { QueryExpression: SqlSelect { SelectBody: { } parsedBody } parsedSelect })
            {
                return false;
            }
            derivedTable = parsedDerivedTable;
            applyAlias = parsedAlias;
            select = parsedSelect;
            body = parsedBody;
            return true;
        }

        /// <summary>
        /// Collects the left-side column references of the apply body without rewriting it.
        /// </summary>
        private static bool TryCollectKeys(SqlTableReference leftSide, SqlSelectBody body, IDecorable instance,
            [NotNullWhen(true)] out KeyMap? keys)
        {
            keys = null;
            // The same undelimited, case-insensitive scopes as in Admits are rebuilt here, so
            // KeyMap classifies qualifiers the same way BodyScan did.
            var inner = ApplyInnerScopeAnalyzer.TryCollectInnerAliases(body.FromClause, instance);
            var left = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (inner is null || !TryCollectLeftAliases(leftSide, left)) { return false; }
            var map = new KeyMap(Undelimited(inner), left);
            foreach (var expression in BodyParts(body))
            {
                // Keys are numbered in the order BodyParts yields expressions: select list, then
                // ON conditions, then WHERE, then ORDER BY.
                if (!map.Collect(expression)) { return false; }
            }

            keys = map;
            return true;
        }

        /// <summary>
        /// Finds the closest APPLY join whose derived-table alias matches <paramref name="alias"/>
        /// by walking the join spine inward. On a hit, <paramref name="path"/> receives the joins
        /// passed on the way, excluding the matched join.
        /// </summary>
        private static SqlJoinedTable FindApplyJoin(SqlFromElement tableReference, string alias, List<Compound> path)
        {
            // Only the left spine is followed. An apply nested on the right-hand side of another
            // join is never found.
            if (tableReference is not SqlJoinedTable join) { return null; }
            // Aliases are case-insensitive.
            if (join.Join is TSqlCrossOuterApplyClause apply
                && apply.TableReference2.HasValue
                && apply.TableReference2.Value is SqlDerivedTableFactor derivedTable
                && SameName(AliasOf(derivedTable), alias))
            {
                return join;
            }
            // Each non-matching join passed on the way down is recorded as an ancestor of the
            // eventual match.
            path.Add(join);
            return FindApplyJoin(join.TableReference, alias, path);
        }

        /// <summary>
        /// Yields the expressions of the select list, the ON conditions, the WHERE condition and the ORDER BY.
        /// </summary>
        private static IEnumerable<SqlExpr> BodyParts(SqlSelectBody body)
        {
            // An ORDER BY clause is required; callers check it before enumerating. Select items
            // are yielded whole, with any AS alias still attached.
            foreach (var column in body.Columns)
            {
                yield return column;
            }

            if (body.FromClause is { } from)
            {
                // ON conditions from every nested join in the inner FROM are included, not only
                // the outermost one.
                foreach (var condition in from.DescendentCompounds(false).OfType<SqlOnCondition>())
                {
                    yield return condition.Condition;
                }
            }
            if (body.WhereClause?.Condition is { } where)
            {
                yield return where;
            }
            foreach (var value in body.OrderByClause.Columns)
            {
                if (value is SqlOrderDirection { Expr: { } orderExpr })
                {
                    yield return orderExpr;
                }
            }
        }

        /// <summary>
        /// Requires a literal count with no user-table read.
        /// </summary>
        private static bool IsConstantRowCount(SqlExpr rowCount)
        {
            // A missing OFFSET or FETCH counts as constant.
            if (rowCount is null) { return true; }

            // TOP (10) and TOP (@n) pass, while TOP (t.n), TOP (SELECT ...) and TOP (ABS(@n))
            // fail. Any subquery, function call, qualified name, or bare name other than a
            // variable or binding anywhere in the expression rejects it.
            return !rowCount.DescendentCompounds(false).Prepend(rowCount).Any(node =>
                node is SqlSubQuery or SqlFunctionExpr or SqlQualifiedNameExprBase
                || (node is ISqlSingleNameExpr && !IsVariable(node)));
        }

        private static bool IsVariable(ICompound node)
        {
            return node is TSqlAtNameExpr or ISqlBinding;
        }

        /// <summary>
        /// True when the expression is or contains a qualified name.
        /// </summary>
        private static bool ReadsQualifiedName(SqlExpr key)
        {
            // The expression itself and all its descendants are searched, so an item like
            // UPPER(o.Name) also qualifies.
            return key is SqlQualifiedNameExprBase
                || key.DescendentCompounds(false).Any(node => node is SqlQualifiedNameExprBase);
        }

        /// <summary>
        /// Collects the aliases of the left side of the apply; fails on nested applies, lateral
        /// tables and unaliased sources.
        /// </summary>
        private static bool TryCollectLeftAliases(SqlTableReference tableReference, HashSet<string> aliases)
        {
            // Both sides of every join are walked. An apply anywhere in the left tree, or a join
            // without a second table reference, rejects the whole side.
            if (tableReference is SqlJoinedTable joined)
            {
                return TryCollectLeftAliases(joined.TableReference, aliases)
                    && joined.Join is not SqlCrossOuterApplyClause
                    && joined.Join.TableReference2.HasValue
                    && TryCollectLeftAliases(joined.Join.TableReference2.Value, aliases);
            }
            switch (tableReference)
            {
                case SqlLateralTableFactor:
                    return false;
                case SqlDerivedTableFactor derivedTable:
                    return TryAdd(AliasOf(derivedTable), aliases);
                case SqlTableOrQueryFactor table:
                    // Without an alias, the last dotted part of the name is used. For example,
                    // dbo.Orders is recorded as Orders, which is the qualifier the body would use.
                    return TryAdd(LastPart(table.GetTableAlias() ?? table.GetName()), aliases);
                default:
                    return false;
            }
        }

        /// <summary>
        /// The left side is copied into the keys derived table, so it must not hold row limits,
        /// sampling, applies, lateral tables or nondeterministic calls.
        /// </summary>
        private static bool IsCopyableLeftSide(SqlTableReference leftSide)
        {
            foreach (var node in leftSide.DescendentCompounds(false))
            {
                // Descendants of every depth are checked, including those inside nested subqueries
                // on the left side.
                if (node is TSqlTopClause or SqlTableSampleClause or TSqlTableSampleClause or SqlCrossOuterApplyClause or SqlLateralTableFactor)
                {
                    return false;
                }
                // Function names are compared case-insensitively against the nondeterministic set,
                // so newid() is rejected like NEWID().
                if (node is SqlFunctionExpr function
                    && NondeterministicFunctions.Contains(FunctionArgumentUtils.GetFunctionName(function, NameFormat.Output)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The inner FROM must exist and hold only plain tables and joins.
        /// </summary>
        private static bool IsPlainInnerFrom(SqlFromClause from)
        {
            // A null FROM fails. The inner FROM may not contain subqueries, function calls,
            // applies, lateral tables or sampling at any depth.
            return from is not null
                && !from.DescendentCompounds(false).Any(node =>
                    node is SqlSubQuery or SqlFunctionExpr or SqlCrossOuterApplyClause or SqlLateralTableFactor
                        or SqlTableSampleClause or TSqlTableSampleClause);
        }

        /// <summary>
        /// The apply must sit directly in a select that does not expose its columns by star, and
        /// that select may only be nested in derived tables or common table expressions.
        /// </summary>
        private static bool IsInAdmittedQuery(IReadOnlyList<Compound> parents, int joinDepth, string applyAlias)
        {
            // The first select body found from joinDepth outward must own this join. Meeting a
            // query, derived table or apply first means the join lies in some other query's FROM.
            var index = joinDepth;
            SqlSelectBody selectBody = null;
            for (; index < parents.Count; index++)
            {
                var parent = parents[index];
                if (parent is SqlSelectBody body)
                {
                    selectBody = body;
                    break;
                }
                if (parent is ISqlQuery or SqlDerivedTableFactor or SqlCrossOuterApplyClause)
                {
                    return false;
                }
            }
            if (selectBody is null || ExposesApplyColumns(selectBody, applyAlias))
            {
                return false;
            }

            // Above the owning select, every subquery must be the body of a non-lateral derived
            // table or a CTE. A scalar, EXISTS or IN subquery ancestor, or any apply or lateral
            // table, rejects the rewrite.
            for (index++; index < parents.Count; index++)
            {
                var parent = parents[index];
                if (parent is SqlCrossOuterApplyClause or SqlLateralTableFactor)
                {
                    return false;
                }
                if (parent is SqlSubQuery)
                {
                    if (index + 1 < parents.Count
                        && parents[index + 1] is (SqlDerivedTableFactor or SqlCommonTableExpression) and not SqlLateralTableFactor)
                    {
                        continue;
                    }
                    return false;
                }
            }
            return true;
        }

        private static bool ExposesApplyColumns(SqlSelectBody selectBody, string applyAlias)
        {
            // A top-level qualified star is passed over here; TryFindRankedApply is the path that
            // resolves such stars to their apply join. An unqualified SELECT * exposes the
            // generated key columns and rejects the rewrite. So does a qualified star of the apply
            // alias nested inside a column.
            foreach (var column in selectBody.Columns)
            {
                if (column is SqlQualifiedAsterisk)
                {
                    continue;
                }
                if (column is ISqlSelectAllColumns { HasAsterisk: true }
                    || column.DescendentCompounds(false).OfType<SqlQualifiedAsterisk>().Any(star => IsStarOf(star, applyAlias)))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool IsStarOf(SqlQualifiedAsterisk star, string alias)
        {
            return SameName(TSqlIdentifierName.Undelimit(star.ReferencedTable), alias);
        }

        private static string AliasOf(SqlDerivedTableFactor derivedTable)
        {
            var correlation = derivedTable.GetOption<SqlAsCorrelationName>();
            return Undelimit(correlation?.CorrelationName.Value);
        }

        private static bool TryAdd(string name, HashSet<string> aliases)
        {
            // An empty name fails the whole left-alias collection, which is how unaliased sources
            // are refused.
            if (name.Length == 0)
            {
                return false;
            }
            // Duplicate aliases collapse silently, case-insensitively, into one entry.
            aliases.Add(name);
            return true;
        }

        private static string LastPart(ISqlName name)
        {
            var text = name?.GetName(NameFormat.Output) ?? string.Empty;
            // Only the text after the last dot is kept, so db.dbo.[Orders] becomes Orders after
            // undelimiting.
            var dot = text.LastIndexOf('.');
            if (dot >= 0)
            {
                text = text.Substring(dot + 1);
            }
            return TSqlIdentifierName.Undelimit(text);
        }

        private static string Undelimit(ISqlName name)
        {
            return TSqlIdentifierName.Undelimit(name?.GetName(NameFormat.Output));
        }

        private static HashSet<string> Undelimited(IEnumerable<string> names)
        {
            return new HashSet<string>(names.Select(name => TSqlIdentifierName.Undelimit(name)), StringComparer.OrdinalIgnoreCase);
        }

        private static bool IsReserved(string name)
        {
            return TSqlIdentifierName.Undelimit(name).StartsWith(ReservedPrefix, StringComparison.OrdinalIgnoreCase);
        }

        private static bool SameName(string left, string right)
        {
            return string.Equals(left, right, StringComparison.OrdinalIgnoreCase);
        }

        private static string QualifierOf(SqlQualifiedNameExprBase name)
        {
            var left = name.GetLeftPart();
            // Only two-part names have a qualifier. For o.Id the result is o. For dbo.o.Id, whose
            // left part is itself qualified, and for a name with no left part, the result is null.
            if (left is null or SqlQualifiedNameExprBase)
            {
                return null;
            }
            return Undelimit(left);
        }

        /// <summary>
        /// A single shared emitter builds every generated node, including those made inside KeyMap.
        /// </summary>
        private static readonly SqlEmit Sql = SqlEmit.Instance;

        /// <summary>
        /// Functions whose results differ between evaluations.
        /// </summary>
        private static readonly HashSet<string> NondeterministicFunctions = new(StringComparer.OrdinalIgnoreCase)
        {
            "NEWID",
            "NEWSEQUENTIALID",
            "RAND",
            "CRYPT_GEN_RANDOM",
        };

        /// <summary>
        /// Named scopes read by the apply body. Undelimited names because TSql quoted and bare identifiers are equivalent.
        /// </summary>
        private sealed class BodyScan
        {
            private readonly HashSet<string> inner;
            private readonly HashSet<string> left;

            public BodyScan(HashSet<string> inner, HashSet<string> left)
            {
                this.inner = inner;
                this.left = left;
            }

            /// <summary>
            /// Set by the first accepted left-alias reference and never reset. One BodyScan
            /// instance therefore covers a single apply body.
            /// </summary>
            public bool ReadsLeftSide { get; private set; }

            /// <summary>
            /// Accepts inner and left-side qualified references, variables and deterministic
            /// non-aggregate calls; rejects subqueries, window expressions and unqualified names.
            /// </summary>
            public bool Accepts(ICompound node)
            {
                // A subquery could hide another apply reference or a scope this
                // accounting does not see.
                if (node is SqlSubQuery or SqlOverExpression)
                {
                    // A window expression is rejected outright, like a subquery.
                    return false;
                }
                switch (node)
                {
                    // Known node kinds are decided here. All other nodes, such as operators and
                    // literals, fall through to the recursive walk over their children.
                    case SqlFunctionExpr function:
                        return AcceptsFunction(function);
                    case SqlQualifiedNameExprBase qualified:
                        return AcceptsQualified(qualified);
                    case SqlQualifiedAsterisk or SqlAsClause or TSqlAtNameExpr or ISqlBinding:
                        return true;
                    // An unqualified column cannot be attributed to the inner or the left scope,
                    // so it rejects the body.
                    case ISqlSingleNameExpr:
                        return false;
                }
                foreach (var child in node.Children(false))
                {
                    if (child is not null && !Accepts(child))
                    {
                        return false;
                    }
                }
                return true;
            }

            private bool AcceptsFunction(SqlFunctionExpr function)
            {
                var name = FunctionArgumentUtils.GetFunctionName(function, NameFormat.Output);
                // An aggregate would change the row count per key, and a nondeterministic call
                // would give different values once rows are ranked, so both reject.
                if (TSqlAggregateFunctionNames.All.Contains(name) || NondeterministicFunctions.Contains(name))
                {
                    return false;
                }
                // A call whose qualified name begins with a left alias would read the left side
                // through the function name, which KeyMap does not remap.
                if (function.Name is SqlQualifiedNameExprBase functionName
                    && left.Contains(LeftmostPart(functionName)))
                {
                    return false;
                }
                foreach (var child in function.Children(false))
                {
                    // The function's own name node is skipped, so a schema-qualified function name
                    // is not checked as a column reference. Its arguments are still checked.
                    if (!ReferenceEquals(child, function.Name) && child is not null && !Accepts(child))
                    {
                        return false;
                    }
                }
                return true;
            }

            private bool AcceptsQualified(SqlQualifiedNameExprBase qualified)
            {
                // Three-part and unqualified forms have no qualifier here and are rejected.
                if (ApplyOuterOrderRankedJoinBuilder.QualifierOf(qualified) is not { } qualifier)
                {
                    return false;
                }
                if (inner.Contains(qualifier))
                {
                    return true;
                }
                if (left.Contains(qualifier))
                {
                    ReadsLeftSide = true;
                    return true;
                }
                return false;
            }

            private static string LeftmostPart(SqlQualifiedNameExprBase name)
            {
                // For a.b.c the walk descends to a, the first part of the name.
                ISqlName? left = name.GetLeftPart();
                while (left is SqlQualifiedNameExprBase inner)
                {
                    left = inner.GetLeftPart();
                }
                return Undelimit(left);
            }
        }

        /// <summary>
        /// Left-key expressions in occurrence order.
        /// </summary>
        private sealed class KeyMap
        {
            private readonly HashSet<string> inner;
            private readonly HashSet<string> left;
            private readonly List<SqlQualifiedNameExprBase> leftColumns = new();
            /// <summary>
            /// Keys are qualifier.column strings compared case-insensitively, so O.ID and o.Id
            /// share one index. The index is a position in leftColumns.
            /// </summary>
            private readonly Dictionary<string, int> indexes = new(StringComparer.OrdinalIgnoreCase);

            public KeyMap(HashSet<string> inner, HashSet<string> left)
            {
                this.inner = inner;
                this.left = left;
            }

            public int Count => leftColumns.Count;

            public SqlExpr LeftColumn(int index) => leftColumns[index];

            /// <summary>
            /// Indexes left-alias qualified references; fails on a qualifier that is neither an
            /// inner nor a left alias.
            /// </summary>
            public bool Collect(SqlExpr node)
            {
                // The expression itself is included, so a bare top-level qualified name is
                // collected too.
                foreach (var name in node.DescendentCompounds(false).Prepend(node)
                    .OfType<SqlQualifiedNameExprBase>())
                {
                    // Names with a three-part left side or no qualifier are skipped, as are
                    // inner-alias references; these pass through unchanged.
                    if (name.GetLeftPart() is SqlQualifiedNameExprBase
                        || ApplyOuterOrderRankedJoinBuilder.QualifierOf(name) is not { } qualifier
                        || inner.Contains(qualifier))
                    {
                        continue;
                    }
                    // A qualifier from neither scope fails, as in BodyScan; only a left-side
                    // qualifier produces a key.
                    if (!left.Contains(qualifier))
                    {
                        return false;
                    }
                    var key = KeyOf(name);
                    // Only the first occurrence is stored, so for o.Id, o.Region and o.Id the map
                    // holds two keys, with indexes 0 and 1.
                    if (!indexes.ContainsKey(key))
                    {
                        indexes.Add(key, leftColumns.Count);
                        leftColumns.Add(name);
                    }
                }
                return true;
            }

            /// <summary>
            /// Left-qualified references map to the key columns; other names pass through.
            /// Issues of the original nodes are carried to the rebuilt ones.
            /// </summary>
            public SqlSelectBody Map(SqlSelectBody body, IDecorable instance)
            {
                var searcher = new ReplaceSearcher();
                // Generated key column references are tracked by identity, so issue copying can
                // tell them apart from rebuilt originals.
                var keyReferences = new HashSet<ICompound>(ReferenceEqualityComparer.Instance);
                searcher.Spec =
                    RSpec<ReplaceState>.New<SqlQualifiedNameExpr, SqlExpr>(name => MapName(name, keyReferences)) |
                    RSpec<ReplaceState>.New<TSqlQualifiedNameExpr, SqlExpr>(name => MapName(name, keyReferences));
                var mapped = body;
                // Both qualified-name node types are rewritten by MapName. The result is the
                // rebuilt body, and its nodes are then paired with the originals by shape.
                searcher.Execute(ref mapped);
                CarryIssues(body, mapped, keyReferences, instance);
                return mapped;
            }

            private static string KeyOf(SqlQualifiedNameExprBase name)
            {
                return ApplyOuterOrderRankedJoinBuilder.QualifierOf(name) + "." + ApplyOuterOrderRankedJoinBuilder.Undelimit(name.GetRightPart());
            }

            /// <summary>
            /// Copies issues from original nodes to their rebuilt counterparts; stops at generated
            /// key references and where the shapes differ.
            /// </summary>
            private static void CarryIssues(ICompound original, ICompound rebuilt, HashSet<ICompound> keyReferences, IDecorable instance)
            {
                // An identical node keeps its own issues. A generated key reference has no
                // original to copy from, so the walk stops there.
                if (ReferenceEquals(original, rebuilt) || keyReferences.Contains(rebuilt))
                {
                    return;
                }
                foreach (var ewi in AssessmentDecorations.GetDecorationEwis(original, instance))
                {
                    AssessmentDecorations.SetDecorationEwi(rebuilt, instance, ewi);
                }
                var originalChildren = original.Children(false).OfType<ICompound>().ToList();
                var rebuiltChildren = rebuilt.Children(false).OfType<ICompound>().ToList();
                // Children can only be paired by position when the node type and child count
                // match. Otherwise the subtree's issues are left behind.
                if (original.GetType() != rebuilt.GetType() || originalChildren.Count != rebuiltChildren.Count)
                {
                    return;
                }
                for (var i = 0; i < originalChildren.Count; i++)
                {
                    CarryIssues(originalChildren[i], rebuiltChildren[i], keyReferences, instance);
                }
            }

            /// <summary>
            /// Replaces a collected left-side reference with its key column of the keys derived table.
            /// </summary>
            private SqlExpr MapName(SqlQualifiedNameExprBase name, HashSet<ICompound> keyReferences)
            {
                // This uses the same tests as Collect. A name that was never collected, such as an
                // inner reference, is returned unchanged. The stored zero-based index picks the
                // one-based KEY column name.
                if (name.GetLeftPart() is not SqlQualifiedNameExprBase
                    && ApplyOuterOrderRankedJoinBuilder.QualifierOf(name) is { } qualifier
                    && !inner.Contains(qualifier)
                    && indexes.TryGetValue(KeyOf(name), out var index))
                {
                    var column = ApplyOuterOrderRankedJoinBuilder.Sql.QualifiedNameExpr(
                        ApplyOuterOrderRankedJoinBuilder.Sql.SingleNameExpr(KeysAlias),
                        ApplyOuterOrderRankedJoinBuilder.Sql.SingleNameExpr(
                            ApplyOuterOrderRankedJoinBuilder.KeyColumnName(index + 1)));
                    // The new node is recorded so CarryIssues will not copy the original name's
                    // issues onto it.
                    keyReferences.Add(column);
                    return column;
                }
                return name;
            }
        }
    }
}
