/*
 * Records one testbed branch for a HAVING clause whose only condition compares a count aggregate
 * with a constant, under a GROUP BY whose keys all resolve to columns of one base table. Visit
 * acts only in a mineable object scope. It takes the owning select body, accepts the comparison
 * with the count on either side, resolves the group keys, then asks CardinalityFilterBuilder for
 * the counted set. Any failed step returns without adding anything. Otherwise a group cardinality
 * predicate, the source line, the printed condition and the key plus counted columns are appended
 * to the object's record as its next branch.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining
{
    /// <summary>
    /// Mines the SQL Testbed's cardinality branch kind from the parsed AST: a
    /// <c>HAVING</c> that tests a group by a count against a constant.
    /// </summary>
    [System.ComponentModel.Composition.Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public sealed class TestbedGroupCountCollector : TestbedMiningCollectorBase<SqlHavingClause>
    {
        /// <summary>
        /// The branch kind recorded for a group count comparison.
        /// </summary>
        public const string GroupCountKind = "GROUP_HAVING_COUNT";

        /// <summary>
        /// Supplies the start line stored on the branch.
        /// </summary>
        private readonly ILocationService locationService;
        /// <summary>
        /// Maps a key's column symbol to its base table and column, consulting the record's temp
        /// column origins.
        /// </summary>
        private readonly IColumnOriginResolver originResolver;

        [System.ComponentModel.Composition.ImportingConstructorAttribute]
        public TestbedGroupCountCollector(
            ITestbedMiningStore store,
            IMigrationDataService migrationDataService,
            ILocationService locationService,
            IColumnOriginResolver originResolver)
            : base(store, migrationDataService)
        {
            this.locationService = locationService;
            this.originResolver = originResolver;
        }

        protected override void Visit(SqlHavingClause node, PreConversionAssessmentContext ctx)
        {
            if (!ctx.IsMineableObjectScope)
            {
                return;
            }
            var owningQueryBody = OwningSelectBody(node, ctx);
            // Without a GROUP BY there are no groups to count, so the clause is ignored.
            if (owningQueryBody is null || owningQueryBody.GroupByClause is not { } groupBy)
            {
                return;
            }
            // Only a single condition is accepted; a HAVING with two conditions yields no branch.
            var conditions = node.Conditions.ToList();
            if (conditions.Count != 1 || conditions[0] is not { } condition
                || !TryCountComparison(condition, out var aggregate, out var innerOperator, out var operand))
            {
                return;
            }

            var record = GetObjectRecord(ctx);
            if (!TryGroupKeys(groupBy, record, ctx, out var table, out var keys))
            {
                return;
            }
            // The two null inputs and the discarded first output are not used here; body feeds the
            // predicate and countedColumns feeds the branch's column list.
            if (!CardinalityFilterBuilder.ResolveCountedSet(
                    owningQueryBody, record, ctx, null, null,
                    out _, out var body, out var countedColumns))
            {
                return;
            }
            // Keys are qualified with the shared table, so key column id of table orders becomes
            // orders.id.
            var predicate = PredicateNode.GroupCardinality(
                table,
                aggregate,
                innerOperator,
                operand,
                keys.Select(key => table + "." + key.Column).ToList(),
                body);

            var branches = record.Branches;
            // The index is the count before the add, so with three existing branches this one gets
            // index 3.
            var index = record.Branches.Count;
            var location = locationService.GetNodeStartLine(node, ctx.CurrentFileLocator);
            // A null print result becomes an empty fragment rather than failing.
            var fragment = NodePrinter.PrettyPrint(condition, null, ctx.CurrentFileLocator)?.Trim() ?? string.Empty;
            // Group keys come first in the column list, then the counted columns.
            var columns = keys.Concat(countedColumns).ToArray();
            branches.Add(new BranchRecord(
                index,
                GroupCountKind,
                location,
                fragment,
                columns,
                predicate,
                null,
                BranchPredicateParameters.Collect(predicate)));
        }

        private static SqlSelectBody OwningSelectBody(SqlHavingClause node, PreConversionAssessmentContext ctx)
        {
            // The first SqlSelectBody yielded by GetParents is taken as the owner; null when there
            // is none.
            foreach (var ancestor in ctx.GetParents())
            {
                if (ancestor is SqlSelectBody body)
                {
                    return body;
                }
            }
            return null;
        }

        /// <summary>
        /// The accepted family: a lone count comparison, either orientation, whose
        /// counted operand is the star or a column.
        /// </summary>
        private static bool TryCountComparison(
            SqlExpr condition,
            out string aggregate,
            out string @operator,
            out long operand)
        {
            // Outputs are reset so that a false return leaves null and zero.
            aggregate = null;
            @operator = null;
            operand = 0;
            if (condition?.GetExpr() is not SqlComparisonOperation comparison
                || CardinalityComparison.Normalize(comparison.Operator) is not { } normalized)
            {
                return false;
            }
            // Count on the left: the normalized operator is kept as is.
            if (CardinalityFilterBuilder.TryResolveAggregate(comparison.Left.GetExpr(), out aggregate)
                && CardinalityComparison.TryOperand(comparison.Right, out operand))
            {
                @operator = normalized;
                return true;
            }
            // Count on the right: the operator is flipped so that it can be read with the count on
            // the left.
            if (CardinalityFilterBuilder.TryResolveAggregate(comparison.Right.GetExpr(), out aggregate)
                && CardinalityComparison.TryOperand(comparison.Left, out operand))
            {
                @operator = CardinalityComparison.Flip(normalized);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Every key is a bare base-table column of one and the same table. An alias,
        /// an expression, or a table the resolver cannot reach fails the whole predicate.
        /// </summary>
        private bool TryGroupKeys(
            SqlGroupBy groupBy,
            MiningObjectRecord record,
            PreConversionAssessmentContext ctx,
            out string table,
            out IReadOnlyList<ResolvedColumnRef> keys)
        {
            table = null;
            var resolvedKeys = new List<ResolvedColumnRef>();
            // keys refers to the same list, so the caller can see the keys gathered so far even on
            // a false return.
            keys = resolvedKeys;
            foreach (var element in groupBy.Columns)
            {
                if (element is not SqlGroupingExpr { Expr: { } keyExpr }
                    || MiningResolution.ResolveNamedColumnOperand(keyExpr, ctx.SymbolResolver)
                        is not IColumnSymbol symbol)
                {
                    return false;
                }
                var origin = originResolver.ResolveBaseTableAndColumn(symbol, record.TempColumnOrigins);
                // Tables are compared ignoring case; a key with no resolvable table, or a key from
                // a second table, fails the whole set.
                if (string.IsNullOrEmpty(origin.Table)
                    || (table is not null && !string.Equals(table, origin.Table, System.StringComparison.OrdinalIgnoreCase)))
                {
                    return false;
                }
                table = origin.Table;
                var typeClassification = MiningResolution.ClassifyType(symbol.Type, ctx.Mappings);
                // Each key carries its declared type text plus the category, precision and scale
                // from the type mappings.
                resolvedKeys.Add(ResolvedColumnRef.FromCategory(origin.Column, origin.Table, symbol.Type?.ToString(), null, null, typeClassification.Category, typeClassification.Precision, typeClassification.Scale));
            }
            // A GROUP BY with no columns leaves table null, so the method returns false.
            return table is not null;
        }
    }
}
