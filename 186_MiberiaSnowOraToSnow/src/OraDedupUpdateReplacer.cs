/*
 * Rewrites an Oracle UPDATE that sets one column on "duplicate" rows into a Snowflake insert. The
 * duplicates are rows whose ROWID appears in a subquery that keeps rows where a ROW_NUMBER rank is
 * not 1. The insert re-selects the whole target table and uses IFF to apply the new value only to
 * the rows the rank would have picked. IsApplicable skips cases that other rewrites handle and
 * then runs TryRecognizeShape. ReplaceTopLevel runs recognition again and builds the replacement
 * from the captured DedupUpdateShape. Recognition walks the WHERE through the IN subquery to the
 * derived select that computes ROWID and ROW_NUMBER, checking each layer as it goes.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Registered through MEF under the "Ora-&gt;Snow" contract as an extensible AST delegate, so
    /// composition can construct it and inject the conversion service.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraDedupUpdateReplacer : OraTopLevelQueryReplaceAstDelegate<SqlUpdateStatement, ISqlStatement>
    {
        /// <summary>
        /// Matched case-insensitively when searching projections for the rank function, and also
        /// used as the emitted function name in BuildRowNumber.
        /// </summary>
        private const string RowNumberFunctionName = "ROW_NUMBER";

        /// <summary>
        /// The only instance state; IsApplicable reads its ROWID-conversion switch, and no
        /// recognition or building helper uses it.
        /// </summary>
        private readonly OraConversionService conversionService;

        [ImportingConstructor]
        public OraDedupUpdateReplacer(OraConversionService conversionService)
        {
            this.conversionService = conversionService;
        }

        /// <summary>
        /// Declares the highest priority level for this replacer.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.OverrideAll;

        #region Shape recognition

        /// <summary>
        /// Gatekeeper run before ReplaceTopLevel: each early false leaves the UPDATE to a different
        /// path, and only then is the full shape match attempted.
        /// </summary>
        protected override bool IsApplicable(SqlUpdateStatement node, OraToSnowContext context)
        {
            // When general ROWID conversion is on, this dedup rewrite stands aside entirely.
            if (conversionService.EnableRowIdConversion)
            {
                return false;
            }

            // A lateral subquery as the target has no single table name to re-select from.
            if (node.TargetTable.First is OraLateralSubquery)
            {
                return false;
            }

            // UPDATEs already decorated with a recoverable partition predicate are left to the
            // rewrite that produced that decoration.
            if (Decorations.GetDecorationRecoverablePartitionPredicate(node, context.ItemInstance) != null)
            {
                return false;
            }

            // General ROWID primary-key UPDATEs have their own rewrite path.
            if (OraRowIdPrimaryKeyRewritePlan.Read(node, context.ItemInstance) != null)
            {
                return false;
            }

            // The recognized shape is discarded here; ReplaceTopLevel recognizes it again rather
            // than caching it between the two calls.
            return TryRecognizeShape(node, context, out _);
        }

        /// <summary>
        /// Immutable result of recognition, holding everything the replacement needs. Filter is the
        /// WHERE of the innermost derived select, not the UPDATE's own conjuncts. PartitionKeyNames
        /// are bare column names, and TableColumnNames is the full column list that fixes the order
        /// of the rebuilt SELECT.
        /// </summary>
        private sealed class DedupUpdateShape
        {
            public DedupUpdateShape(
                SqlName targetTableName,
                string setColumnName,
                SqlExpr setValue,
                SqlExpr filter,
                List<string> partitionKeyNames,
                SqlOrderBy orderBy,
                IReadOnlyList<string> tableColumnNames)
            {
                TargetTableName = targetTableName;
                SetColumnName = setColumnName;
                SetValue = setValue;
                Filter = filter;
                PartitionKeyNames = partitionKeyNames;
                OrderBy = orderBy;
                TableColumnNames = tableColumnNames;
            }

            public SqlName TargetTableName { get; }

            public string SetColumnName { get; }

            public SqlExpr SetValue { get; }

            public SqlExpr Filter { get; }

            public List<string> PartitionKeyNames { get; }

            public SqlOrderBy OrderBy { get; }

            public IReadOnlyList<string> TableColumnNames { get; }
        }

        #endregion

        #region Replace

        /// <summary>
        /// Builds INSERT ... SELECT over the target table. The set column becomes IFF(filter AND
        /// ROW_NUMBER() OVER (PARTITION BY keys, IFF(filter,1,0) ORDER BY keys) &gt; 1, newValue,
        /// column), and every other column is passed through unchanged.
        /// </summary>
        protected override bool ReplaceTopLevel(
            SqlUpdateStatement node,
            OraToSnowContext ctx,
            out ISqlStatement result)
        {
            // Starting from the input node means that every false return leaves the statement as
            // it was.
            result = node;

            // If the node as passed no longer matches, recognition is retried on the context's
            // original node, but only when that original is itself an UPDATE.
            if (!TryRecognizeShape(node, ctx, out var shape) &&
                (ctx.OriginalNode is not SqlUpdateStatement originalUpdate ||
                 !TryRecognizeShape(originalUpdate, ctx, out shape)))
            {
                return false;
            }

            if (shape == null)
            {
                return false;
            }

            // The original ROW_NUMBER only numbered rows passing the filter, while the new query
            // scans every row. Adding "filter holds" as an extra partition key keeps passing rows
            // numbered only among themselves. Example with one key value and order r2, r1, r3,
            // where r2 fails the filter: without this key r1 would get 2 and be wrongly changed.
            // With it, r1 gets 1 and r3 gets 2, matching the original.
            var assignmentIsTop = BuildIff(
                Unqualify(shape.Filter),
                Sql.SignedNumericLiteral(1),
                Sql.SignedNumericLiteral(0));

            // Partition keys are emitted unqualified by name, since the new query reads the table
            // directly with no alias.
            List<SqlExpr> rowNumberPartition = shape.PartitionKeyNames
                .Select<string, SqlExpr>(name => Sql.SingleNameExpr(Sql.Ident(name)))
                .ToList();
            rowNumberPartition.Add(assignmentIsTop);

            // Order keys lose their table qualifiers but keep their direction. Recognition has
            // already required every key to be an SqlOrderDirection.
            var orderKeys = shape.OrderBy.Columns
                .Select(key => UnqualifyOrderKey(key, ctx))
                .Cast<SqlOrderByValue>()
                .ToList();
            SqlCompositeFunction rowNumber = BuildRowNumber(rowNumberPartition, orderKeys);
            // Mirrors the original "rank not 1" test as rank > 1. This holds because ROW_NUMBER
            // never yields values below 1.
            SqlGt topRowCondition = Sql.Gt(rowNumber, Sql.SingleNameExpr("1"));

            // The filter is repeated here because rows failing it have their own numbering
            // partition and could also rank above 1. Without it, those rows would be changed too.
            SqlAnd selectionCondition = Sql.And(Unqualify(shape.Filter), topRowCondition);

            var outputColumns = new List<SqlExpr>();
            // Columns are emitted in the order GetTableColumnNames returns. The insert built below
            // gives no column list, so this order is what lines each value up with its column.
            foreach (string column in shape.TableColumnNames)
            {
                // The set column is matched case-insensitively. If no table column matches, the
                // SELECT copies every row unchanged.
                if (column.Equals(shape.SetColumnName, System.StringComparison.OrdinalIgnoreCase))
                {
                    outputColumns.Add(BuildIff(selectionCondition, Unqualify(shape.SetValue), Sql.SingleNameExpr(column)));
                    continue;
                }

                outputColumns.Add(Sql.SingleNameExpr(column));
            }

            // FROM the target table itself, so the SELECT reproduces every row, including those
            // the UPDATE would not touch.
            var derived = Sql.FromClause(
                true,
                (Sequence<SqlFromElement, SqlComma>)new List<SqlFromElement> { Sql.TableOrQueryFactor(shape.TargetTableName) });
            var select = Sql.Select(
                Sql.SelectBody(
                    null,
                    Sequence.Create<SqlExpr, SqlComma>(outputColumns, null, false),
                    Sequence.Create<SqlSelectBodyClause>(derived)));

            // The whole table is written back from the SELECT in place of the UPDATE.
            result = Sql.InsertStatement(
                Sf.InsertStatementStart(true),
                Sql.InsertIntoBody(
                    Sql.InsertionTargetName(shape.TargetTableName),
                    true,
                    Sql.InsertValuesSubQuery(select)));
            return true;
        }

        #endregion

        #region Recognition helpers

        /// <summary>
        /// Accepts only UPDATE t SET col = v WHERE [f AND] ROWID IN (SELECT rid FROM (SELECT ROWID
        /// rid, ROW_NUMBER() OVER (PARTITION BY ... ORDER BY ...) rn ... FROM t WHERE f) WHERE rn
        /// &lt;&gt; 1). Any deviation returns false with shape left null.
        /// </summary>
        private static bool TryRecognizeShape(SqlUpdateStatement node, OraToSnowContext ctx, out DedupUpdateShape? shape)
        {
            shape = null;

            if (node.TargetTable.Count != 1 || node.TargetTable.First is not SqlUpdateTargetName targetTable)
            {
                return false;
            }

            // Only one SET element is accepted, and it must reduce to an equality of a column with
            // a value.
            if (node.SetClause.SetClauseList.Count != 1 || GetSetAssignment(node.SetClause.SetClauseList[0]) is not SqlEql setAssignment)
            {
                return false;
            }

            var setColumnName = GetColumnSimpleName(setAssignment.Left);
            if (string.IsNullOrEmpty(setColumnName))
            {
                return false;
            }

            // Wrapping layers of the WHERE are stripped before looking for conjuncts.
            var whereCondition = OraRowIdTransformationUtils.GetUpdateWhereCondition(node)?.GetSingleInnerExpr();
            if (whereCondition == null)
            {
                return false;
            }

            // Exactly one IN predicate must sit among the top-level AND conjuncts; the remaining
            // conjuncts become the outer filter.
            if (!TryGetInPredicate(whereCondition, out var inPredicate, out var outerFilter) || inPredicate == null)
            {
                return false;
            }

            // The IN must test ROWID and must not be a NOT IN.
            if (!OraRowIdTransformationUtils.IsRowIdExpr(inPredicate.RowValuePredicand) ||
                inPredicate.Not.HasValue)
            {
                return false;
            }

            var innerSelect = GetSubQuerySelect(inPredicate.InPredicateValue);
            if (innerSelect == null)
            {
                return false;
            }

            // keyQuery is the middle SELECT. Its WHERE must hold the rank test, and it must
            // project exactly one column.
            var keyQuery = innerSelect.SelectBody;
            var keyProjection = keyQuery.WhereClause?.Condition;
            if (keyProjection == null || keyQuery.Columns.Count != 1)
            {
                return false;
            }

            // The middle SELECT's FROM must be a single item that wraps the innermost dedup
            // SELECT.
            var dedupQuery = GetDerivedSelect(keyQuery.FromClause);
            if (dedupQuery == null)
            {
                return false;
            }

            var dedupBody = dedupQuery.SelectBody;

            // The middle SELECT must project exactly the alias under which the dedup SELECT
            // exposes ROWID.
            if (!TryGetRowIdProjectionAlias(dedupBody, out var rowIdAlias))
            {
                return false;
            }

            if (!ProjectionNames(keyQuery.Columns[0], rowIdAlias))
            {
                return false;
            }

            // The rank alias must come from a ROW_NUMBER with partition keys and ordering, and the
            // middle WHERE must test that same alias as not first.
            if (!TryGetRowNumberWindow(
                    dedupBody,
                    out var rankAlias,
                    out var partitionKeyNames,
                    out var orderBy) ||
                orderBy == null ||
                !IsRankNotFirst(keyProjection.GetSingleInnerExpr(), rankAlias))
            {
                return false;
            }

            // A dedup SELECT without its own WHERE is rejected, because the rewrite relies on a
            // filter for both the partition key and the selection condition.
            var dedupFilter = dedupBody.WhereClause?.Condition;
            if (dedupFilter == null)
            {
                return false;
            }

            // The UPDATE's own extra conjuncts, if any, must match the dedup filter structurally.
            // Otherwise the rewrite would apply a different predicate.
            if (outerFilter != null && !AreEquivalentFilters(outerFilter, dedupFilter))
            {
                return false;
            }

            // Every expression copied into the output must be something Unqualify can strip:
            // names, literals, equalities and ANDs of these.
            if (!CanUnqualify(dedupFilter) ||
                !CanUnqualify(setAssignment.Right) ||
                orderBy.Columns.Any(key => !CanUnqualifyOrderKey(key)))
            {
                return false;
            }

            // The dedup SELECT must read the same table being updated, compared by reference name
            // without regard to case.
            var dedupTableName = OraRowIdTransformationUtils.GetSingleTableName(dedupBody.FromClause);
            var targetTableName = targetTable.NameTarget;
            if (dedupTableName == null ||
                !dedupTableName.GetName(NameFormat.Reference).Equals(targetTableName.GetName(NameFormat.Reference), System.StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // An empty column list means the SELECT cannot be built, so recognition fails.
            var tableColumnNames = GetTableColumnNames(targetTableName, ctx);
            if (!tableColumnNames.Any())
            {
                return false;
            }

            shape = new DedupUpdateShape(
                targetTableName,
                setColumnName,
                setAssignment.Right,
                dedupFilter,
                partitionKeyNames,
                orderBy,
                tableColumnNames);

            return true;
        }

        /// <summary>
        /// Splits the WHERE into AND conjuncts. Example: a=1 AND ROWID IN (...) AND b=2 gives the
        /// IN predicate plus an outer filter rebuilt left-nested as And(a=1, b=2), in original
        /// order.
        /// </summary>
        private static bool TryGetInPredicate(SqlExpr whereExpr, out SqlInPredicate? inPredicate, out SqlExpr? outerFilter)
        {
            var conjuncts = new List<SqlExpr>();
            FlattenAnd(whereExpr, conjuncts);

            var inPredicates = conjuncts.OfType<SqlInPredicate>().ToList();
            if (inPredicates.Count != 1)
            {
                inPredicate = null;
                outerFilter = null;
                return false;
            }

            inPredicate = inPredicates[0];
            // A separate local is used so the lambda can capture it, since out parameters cannot
            // be captured.
            var recognizedInPredicate = inPredicate;
            outerFilter = null;
            // The IN predicate is excluded by reference, so an equal-looking conjunct elsewhere is
            // still kept in the filter.
            foreach (var part in conjuncts.Where(part => !ReferenceEquals(part, recognizedInPredicate)))
            {
                outerFilter = outerFilter == null ? part : Sql.And(outerFilter, part);
            }

            return true;
        }

        /// <summary>
        /// Recurses through nested ANDs, unwrapping each level first. Leaves are stored unwrapped
        /// when unwrapping yields something.
        /// </summary>
        private static void FlattenAnd(SqlExpr expr, List<SqlExpr> parts)
        {
            if (expr.GetSingleInnerExpr() is SqlAnd and)
            {
                FlattenAnd(and.Left, parts);
                FlattenAnd(and.Right, parts);
                return;
            }

            parts.Add(expr.GetSingleInnerExpr() ?? expr);
        }

        /// <summary>
        /// Returns null for any set element that is not a plain expression or whose expression is
        /// not an equality.
        /// </summary>
        private static SqlEql? GetSetAssignment(SqlUpdateSetElement setElement)
        {
            if (setElement is not SqlUpdateSetExprElement setExpr || setExpr.Expr == null)
            {
                return null;
            }

            return setExpr.Expr.GetSingleInnerExpr() as SqlEql;
        }

        /// <summary>
        /// Accepts rank &lt;&gt; 1 and 1 &lt;&gt; rank in both not-equal node forms, and rank &gt;
        /// 1. The reversed form 1 &lt; rank is not accepted.
        /// </summary>
        private static bool IsRankNotFirst(SqlExpr? expr, string rankAlias)
        {
            var single = expr?.GetSingleInnerExpr();
            return single is SqlNotEq neq &&
                   ((IsNamed(neq.Left, rankAlias) && IsOne(neq.Right)) ||
                    (IsOne(neq.Left) && IsNamed(neq.Right, rankAlias))) ||
                   single is SqlDifferent diff &&
                   ((IsNamed(diff.Left, rankAlias) && IsOne(diff.Right)) ||
                    (IsOne(diff.Left) && IsNamed(diff.Right, rankAlias))) ||
                   single is SqlGt gt &&
                   IsNamed(gt.Left, rankAlias) &&
                   IsOne(gt.Right);
        }

        private static bool IsNamed(SqlExpr expr, string expectedName)
        {
            return GetColumnSimpleName(expr)?.Equals(expectedName, System.StringComparison.OrdinalIgnoreCase) ?? false;
        }

        /// <summary>
        /// Compares the literal's source text exactly, so "1" matches but "01" or "1.0" do not.
        /// Three node kinds are checked because a plain 1 may parse as any of them.
        /// </summary>
        private static bool IsOne(SqlExpr expr)
        {
            var inner = expr.GetSingleInnerExpr();
            return inner is SqlSignedNumericLiteral signed && signed.Literal.Text.Equals("1", System.StringComparison.Ordinal) ||
                   inner is SqlLiteralExpr literal && literal.Literal.Text.Equals("1", System.StringComparison.Ordinal) ||
                   inner is SqlExprName name && name.GetName(NameFormat.Display).Equals("1", System.StringComparison.Ordinal);
        }

        /// <summary>
        /// Returns on the first aliased column that projects ROWID. An empty alias there fails at
        /// once instead of continuing the search. Unaliased columns are skipped because the middle
        /// query could not refer to them.
        /// </summary>
        private static bool TryGetRowIdProjectionAlias(SqlSelectBody body, out string alias)
        {
            alias = string.Empty;

            foreach (var column in body.Columns)
            {
                if (column is not SqlExprAliasBase aliased)
                {
                    continue;
                }

                var projected = OraRowIdTransformationUtils.UnwrapSelectItem(column);
                if (OraRowIdTransformationUtils.IsRowIdExpr(projected))
                {
                    alias = aliased.GetAliasName();
                    return !string.IsNullOrEmpty(alias);
                }
            }

            return false;
        }

        /// <summary>
        /// Checks that a projected item, once unwrapped, is a column whose simple name equals the
        /// ROWID alias, case-insensitively.
        /// </summary>
        private static bool ProjectionNames(SqlExpr projection, string expectedName)
        {
            return GetColumnSimpleName(OraRowIdTransformationUtils.UnwrapSelectItem(projection))?.Equals(expectedName, System.StringComparison.OrdinalIgnoreCase) ?? false;
        }

        /// <summary>
        /// Only the first aliased column carrying a readable ROW_NUMBER window is used. A partition
        /// key that is not a simple column ends the search with false, even if later columns could
        /// match.
        /// </summary>
        private static bool TryGetRowNumberWindow(
            SqlSelectBody body,
            out string rankAlias,
            out List<string> partitionKeyNames,
            out SqlOrderBy? orderBy)
        {
            rankAlias = string.Empty;
            partitionKeyNames = new List<string>();
            orderBy = null;

            foreach (var column in body.Columns)
            {
                if (column is not SqlExprAliasBase rankColumn)
                {
                    continue;
                }

                if (!TryGetRowNumberOver(
                        OraRowIdTransformationUtils.UnwrapSelectItem(column),
                        out var partitionKeys,
                        out var currentOrderBy))
                {
                    continue;
                }

                foreach (var key in partitionKeys)
                {
                    var name = GetColumnSimpleName(key);
                    if (string.IsNullOrEmpty(name))
                    {
                        return false;
                    }

                    partitionKeyNames.Add(name);
                }

                rankAlias = rankColumn.GetAliasName();
                orderBy = currentOrderBy;
                return !string.IsNullOrEmpty(rankAlias) &&
                       partitionKeyNames.Any() &&
                       orderBy != null;
            }

            return false;
        }

        /// <summary>
        /// Tries each ROW_NUMBER found in the expression and returns the first one whose OVER
        /// clause yields an ordering. It looks at the composite function's first post function,
        /// falling back to the first post function anywhere in the expression.
        /// </summary>
        private static bool TryGetRowNumberOver(
            SqlExpr expr,
            out IEnumerable<SqlExpr> partitionKeys,
            out SqlOrderBy? orderBy)
        {
            partitionKeys = Array.Empty<SqlExpr>();
            orderBy = null;

            foreach (var function in EnumerateRowNumberFunctions(expr))
            {
                ISqlPostFunction? over = null;
                if (function is SqlCompositeFunction composite)
                {
                    over = composite.PostFunctions.FirstOrDefault();
                }

                over ??= expr.DescendentCompounds(false).OfType<ISqlPostFunction>().FirstOrDefault();

                if (TryReadOver(over, out partitionKeys, out orderBy))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Yields the expression itself when it is a ROW_NUMBER call, then any ROW_NUMBER calls
        /// among its descendants.
        /// </summary>
        private static IEnumerable<SqlFunctionExpr> EnumerateRowNumberFunctions(SqlExpr expr)
        {
            if (expr is SqlFunctionExpr self &&
                self.GetNodeName().Equals(RowNumberFunctionName, System.StringComparison.OrdinalIgnoreCase))
            {
                yield return self;
            }

            foreach (var function in expr.DescendentCompounds(false)
                         .OfType<SqlFunctionExpr>())
            {
                if (function.GetNodeName().Equals(RowNumberFunctionName, System.StringComparison.OrdinalIgnoreCase))
                {
                    yield return function;
                }
            }
        }

        /// <summary>
        /// Reads partition keys and ordering from three OVER forms: a window given as a
        /// specification alternative, an inline specification, or Oracle's analytic clause. In each
        /// form, success requires an ORDER BY; empty partition keys are rejected later by
        /// TryGetRowNumberWindow.
        /// </summary>
        private static bool TryReadOver(ISqlPostFunction? over, out IEnumerable<SqlExpr> partitionKeys, out SqlOrderBy? orderBy)
        {
            partitionKeys = Array.Empty<SqlExpr>();
            orderBy = null;

            if (over is SqlOverExpression plainOver &&
                plainOver.Expr.GetSingleInnerExpr() is SqlWindowNameOrSpecification { NameOrSpec: { HasValue2: true, Value2: var window } })
            {
                return TryReadWindow(window, out partitionKeys, out orderBy);
            }

            if (over is SqlOverExpression inlineOver &&
                inlineOver.Expr.GetSingleInnerExpr() is SqlWindowSpecification inlineWindow)
            {
                return TryReadWindow(inlineWindow, out partitionKeys, out orderBy);
            }

            // Native Oracle analytic syntax parses here.
            if (over is OraOverAnalyticClause oraOver &&
                oraOver.AnalaytiClause is { HasValue: true, Value: var analyticClause })
            {
                // If several window items carry a partition, the last one seen supplies the keys.
                foreach (var item in analyticClause.WindowClause)
                {
                    if (item.WindowPartitionOrName is { HasValue2: true, Value2: var windowPartition })
                    {
                        partitionKeys = windowPartition.PartitionReference;
                    }
                }

                if (analyticClause.OrderWindowingClauseStatement is { HasValue: true, Value: var orderingWindowing })
                {
                    orderBy = orderingWindowing.OrderByClause;
                }

                return orderBy != null;
            }

            return false;
        }

        /// <summary>
        /// The partition is optional here, while an ORDER BY is required for success.
        /// </summary>
        private static bool TryReadWindow(SqlWindowSpecification window, out IEnumerable<SqlExpr> partitionKeys, out SqlOrderBy? orderBy)
        {
            partitionKeys = Array.Empty<SqlExpr>();
            orderBy = window.OrderByClause.Value as SqlOrderBy;
            if (window.PartitionClause.Value is SqlWindowPartitionClause partitionClause)
            {
                partitionKeys = partitionClause.PartitionReference;
            }

            return orderBy != null;
        }

        /// <summary>
        /// The FROM must contain exactly one item. A derived table is searched inside first, and
        /// the item itself is searched as a fallback.
        /// </summary>
        private static SqlSelect? GetDerivedSelect(SqlFromClause? fromClause)
        {
            if (fromClause?.Tables == null || fromClause.Tables.Count != 1)
            {
                return null;
            }

            var table = fromClause.Tables[0];
            if (table is SqlDerivedTableFactor derivedTable)
            {
                var derivedSelect = FindWrappedSelect(derivedTable.DerivedTable);
                if (derivedSelect != null)
                {
                    return derivedSelect;
                }
            }

            return FindWrappedSelect(table);
        }

        private static SqlSelect? GetSubQuerySelect(SqlExpr expr)
        {
            return FindWrappedSelect(expr?.GetSingleInnerExpr());
        }

        /// <summary>
        /// Subqueries are unwrapped to their query expression and queries are searched directly.
        /// Anything else is searched for a SELECT nested inside it.
        /// </summary>
        private static SqlSelect? FindWrappedSelect(ICompound? item)
        {
            if (item is SqlSubQuery subquery)
            {
                return OraRowIdTransformationUtils.FindSelect(subquery.QueryExpression);
            }

            if (item is ISqlQuery query)
            {
                return OraRowIdTransformationUtils.FindSelect(query);
            }

            return OraRowIdTransformationUtils.FindSelectIn(item);
        }

        /// <summary>
        /// Resolves the table symbol by its name node, then by reference name, display name,
        /// current schema plus name, and PUBLIC plus name. Column names come from the type element
        /// list, then column symbols, then an indexed CREATE TABLE, and an empty list is returned
        /// if all fail.
        /// </summary>
        private static IReadOnlyList<string> GetTableColumnNames(SqlName tableName, OraToSnowContext ctx)
        {
            var symbol = ctx.SymbolResolver.GetSymbol<ITableSymbol>(tableName);
            if (symbol is null)
            {
                var referenceName = tableName.GetName(NameFormat.Reference);
                var displayName = tableName.GetName(NameFormat.Display);
                symbol = ctx.SymbolResolver.GetSymbol<ITableSymbol>(referenceName)
                    ?? ctx.SymbolResolver.GetSymbol<ITableSymbol>(displayName)
                    ?? ctx.SymbolResolver.GetSymbol<ITableSymbol>(ctx.CurrentImplicitSchema + "." + displayName)
                    ?? ctx.SymbolResolver.GetSymbol<ITableSymbol>("PUBLIC." + displayName);
            }

            if (symbol is not null)
            {
                if (symbol.TypeElementNameList != null && symbol.TypeElementNameList.Count > 0)
                {
                    return symbol.TypeElementNameList;
                }

                var columns = symbol.Symbols.OfType<IColumnSymbol>().Select(column => column.Name).ToList();
                if (columns.Count > 0)
                {
                    return columns;
                }
            }

            var createTable = OraRowIdCreateTableIndex.Find(ctx.ItemInstance, tableName);
            if (createTable is null)
            {
                return Array.Empty<string>();
            }

            return OraRowIdCreateTableIndex.GetColumnNames(createTable);
        }

        /// <summary>
        /// Member access yields only the member name, so t.col gives col. A qualified name yields
        /// its full display form, and anything that is not a name yields null.
        /// </summary>
        private static string? GetColumnSimpleName(SqlExpr expr)
        {
            return expr.GetSingleInnerExpr() switch
            {
                SqlMemberAccessExpr memberAccess => memberAccess.Member.GetName(NameFormat.Reference),
                SqlQualifiedNameExpr qualified => qualified.GetName(NameFormat.Display),
                SqlExprName name => name.GetName(NameFormat.Reference),
                _ => null,
            };
        }

        /// <summary>
        /// Structural comparison: ANDs must match side by side in the same nesting. Equalities may
        /// match in either operand order, so a = b equals b = a.
        /// </summary>
        private static bool AreEquivalentFilters(SqlExpr left, SqlExpr right)
        {
            var leftInner = left.GetSingleInnerExpr();
            var rightInner = right.GetSingleInnerExpr();

            if (leftInner is SqlAnd leftAnd && rightInner is SqlAnd rightAnd)
            {
                return AreEquivalentFilters(leftAnd.Left, rightAnd.Left) &&
                       AreEquivalentFilters(leftAnd.Right, rightAnd.Right);
            }

            if (leftInner is SqlEql leftEql && rightInner is SqlEql rightEql)
            {
                return AreEquivalentValues(leftEql.Left, rightEql.Left) && AreEquivalentValues(leftEql.Right, rightEql.Right) ||
                       AreEquivalentValues(leftEql.Left, rightEql.Right) && AreEquivalentValues(leftEql.Right, rightEql.Left);
            }

            return AreEquivalentValues(left, right);
        }

        /// <summary>
        /// If either side is a column, both must be columns with the same simple name, ignoring
        /// qualifiers and case. Literals must have identical text, and any other expression never
        /// matches.
        /// </summary>
        private static bool AreEquivalentValues(SqlExpr left, SqlExpr right)
        {
            var leftInner = left.GetSingleInnerExpr();
            var rightInner = right.GetSingleInnerExpr();

            var leftName = GetColumnSimpleName(leftInner ?? left);
            var rightName = GetColumnSimpleName(rightInner ?? right);
            if (leftName != null || rightName != null)
            {
                return leftName != null && rightName != null && leftName.Equals(rightName, System.StringComparison.OrdinalIgnoreCase);
            }

            if (leftInner is SqlLiteralExpr leftLit && rightInner is SqlLiteralExpr rightLit)
            {
                return leftLit.Literal.Text.Equals(rightLit.Literal.Text, System.StringComparison.Ordinal);
            }

            if (leftInner is SqlSignedNumericLiteral leftSigned && rightInner is SqlSignedNumericLiteral rightSigned)
            {
                return leftSigned.Literal.Text.Equals(rightSigned.Literal.Text, System.StringComparison.Ordinal);
            }

            return false;
        }

        /// <summary>
        /// Lists the node kinds that Unqualify can rebuild. Recognition rejects anything else, for
        /// example a function call in the SET value.
        /// </summary>
        private static bool CanUnqualify(SqlExpr expr)
        {
            return expr.GetSingleInnerExpr() switch
            {
                SqlMemberAccessExpr => true,
                SqlQualifiedNameExpr => true,
                SqlExprName => true,
                SqlLiteralExpr => true,
                SqlEql eql => CanUnqualify(eql.Left) && CanUnqualify(eql.Right),
                SqlAnd and => CanUnqualify(and.Left) && CanUnqualify(and.Right),
                _ => false,
            };
        }

        private static bool CanUnqualifyOrderKey(SqlOrderByValue value)
        {
            return value is SqlOrderDirection direction && CanUnqualify(direction.Expr);
        }

        /// <summary>
        /// Replaces qualified column references with bare names, rebuilding equalities and ANDs
        /// around them. Plain names and literals are returned as they are, unwrapped.
        /// </summary>
        private static SqlExpr Unqualify(SqlExpr expr)
        {
            var inner = expr.GetSingleInnerExpr();
            return inner switch
            {
                SqlMemberAccessExpr memberAccess => Sql.SingleNameExpr(memberAccess.Member.GetName(NameFormat.Display)),
                SqlQualifiedNameExpr qualified => Sql.SingleNameExpr(qualified.GetName(NameFormat.Display)),
                SqlEql eql => Sql.Eql(Unqualify(eql.Left), Unqualify(eql.Right)),
                SqlAnd andExpr => Sql.And(Unqualify(andExpr.Left), Unqualify(andExpr.Right)),
                _ => inner ?? expr,
            };
        }

        /// <summary>
        /// A copy of the direction node is built around the unqualified expression, keeping the
        /// sort direction, so the recognized ORDER BY is not changed.
        /// </summary>
        private static SqlOrderByValue UnqualifyOrderKey(SqlOrderByValue value, OraToSnowContext ctx)
        {
            return value is SqlOrderDirection direction
                ? direction.Copy(Unqualify(direction.Expr), null, null, ctx)
                : value;
        }

        /// <summary>
        /// Emits a call to Snowflake's IFF function with three arguments in this order: condition,
        /// value when true, value when false.
        /// </summary>
        private static SqlExpr BuildIff(SqlExpr condition, SqlExpr whenTrue, SqlExpr whenFalse)
        {
            var arguments = Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)new List<SqlArgumentBase>
            {
                Sql.Argument(condition),
                Sql.Argument(whenTrue),
                Sql.Argument(whenFalse),
            });

            return Sql.FunctionExpr(Sql.SingleNameExpr("IFF"), arguments);
        }

        /// <summary>
        /// Builds ROW_NUMBER() with an empty argument list and attaches a single OVER (PARTITION BY
        /// ... ORDER BY ...) as its post function.
        /// </summary>
        private static SqlCompositeFunction BuildRowNumber(List<SqlExpr> partitionKeys, List<SqlOrderByValue> orderByValues)
        {
            var name = Sql.SingleNameExpr(Sql.Ident(RowNumberFunctionName));
            var arguments = Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(new List<SqlArgumentBase>(), null, false));
            var partitionClause = Sql.WindowPartitionClause(
                null,
                Sequence.Create<SqlExpr, SqlComma>(partitionKeys, null, false),
                null);
            var orderBy = Sql.OrderBy(Sequence.Create<SqlOrderByValue, SqlComma>(orderByValues, null, false));
            var over = Sql.WindowNameOrSpecification(Sql.WindowSpecification(null, partitionClause, orderBy, null));

            return Sql.CompositeFunction(name, arguments, (Sequence<ISqlPostFunction>)new List<ISqlPostFunction>
            {
                Sql.OverExpression(over),
            });
        }

        #endregion
    }
}
