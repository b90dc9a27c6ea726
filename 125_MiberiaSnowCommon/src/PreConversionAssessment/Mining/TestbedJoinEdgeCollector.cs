using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining
{
    // Captures every equality-join condition's table-pair endpoints, accumulates the
    // column-pair lists per unordered pair, then fans each pair out into one edge per
    // aligned key column group.
	[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
	public class TestbedJoinEdgeCollector : TestbedMiningCollectorBase<ISqlJoinConditionSource>
    {
        /// <summary>
        /// A control character joins the two table names in the pair key so that it cannot be
        /// confused with a character inside a table name.
        /// </summary>
        private const string TablePairSeparator = "\x01";
        private const string EqualityOperator = "=";

        private readonly IColumnOriginResolver originResolver;
        private readonly ICopiedColumnTracer copiedColumnTracer;
        private readonly ICompositeKeyColumns compositeKeyColumns;
        private readonly IReadOnlyList<IUnboundColumnResolver> unboundColumnResolvers;
        [ImportingConstructor]
        public TestbedJoinEdgeCollector(
            ITestbedMiningStore store,
            IMigrationDataService migrationDataService,
            IColumnOriginResolver originResolver,
            ICopiedColumnTracer copiedColumnTracer,
            ICompositeKeyColumns compositeKeyColumns,
            [ImportMany] IEnumerable<IUnboundColumnResolver> unboundColumnResolvers)
            : base(store, migrationDataService)
        {
            this.originResolver = originResolver;
            this.copiedColumnTracer = copiedColumnTracer;
            this.compositeKeyColumns = compositeKeyColumns;
            // Copied once so resolvers keep a fixed order; ResolveEndpointColumn takes the first
            // non-null result in this order.
            this.unboundColumnResolvers = unboundColumnResolvers.ToList();
        }

        protected override void Visit(ISqlJoinConditionSource node, PreConversionAssessmentContext ctx)
        {
            if (!ctx.IsMineableObjectScope)
                return;
            // A join source with no declared join type is recorded as "inner".
            string joinType = node.GetDeclaredJoinType()?.GetJoinTypeName() ?? "inner";
            IReadOnlyList<TableRef>? nullExtendedRefs = GetNullExtendedRefs(node, joinType);
            bool isMerge = node is SqlMergeStatement;
            CollectCompositeEdges(node.GetJoinCondition(), joinType, isMerge, nullExtendedRefs, GetObjectRecord(ctx), ctx);
        }

        // An explicit left/right/full join NULL-extends its non-preserved side(s): the tables whose
        // columns may come back NULL are recorded. Other join types and other join sources yield null.
        private static IReadOnlyList<TableRef>? GetNullExtendedRefs(ISqlJoinConditionSource node, string joinType)
        {
            if (node is not SqlJoinedTable { Join: SqlNaturalQualifiedJoin natural } joined)
                return null;

            var preserve = string.Equals(joinType, "left", StringComparison.OrdinalIgnoreCase);
            var preserveRight = string.Equals(joinType, "right", StringComparison.OrdinalIgnoreCase);
            var full = string.Equals(joinType, "full", StringComparison.OrdinalIgnoreCase);

            var refs = new List<TableRef>();
            // A left join NULL-extends its second table reference, a right join the first, and a
            // full join both.
            if ((preserve || full) && natural.TableReference2.HasValue &&
                TryTableRef(natural.TableReference2.Value) is { } right)
                refs.Add(right);
            if ((preserveRight || full) && TryTableRef(joined.TableReference) is { } left)
                refs.Add(left);
            return refs.Count > 0 ? refs : null;
        }

        private static TableRef? TryTableRef(SqlTableReference reference)
        {
            if (reference is not SqlTableOrQueryFactor table)
                return null;
            var name = table.TableOrQuery?.GetName(NameFormat.FullyQualified);
            if (string.IsNullOrEmpty(name))
                return null;
            var alias = table.GetTableAlias()?.GetName(NameFormat.FullyQualified);
            return new TableRef(name, string.IsNullOrEmpty(alias) ? null : alias);
        }

        // Accumulates every equality edge endpoint for each unordered table pair, then fans
        // that pair out into one edge per aligned key column group, so a composite-key join
        // contributes one edge per key group.
        private void CollectCompositeEdges(SqlExpr? condition, string joinType,
            bool isMerge, IReadOnlyList<TableRef>? nullExtendedRefs, MiningObjectRecord record, PreConversionAssessmentContext ctx)
        {
            if (condition is null)
                return;

            var flattened = new List<SqlComparisonOperation>();
            Flatten(condition, flattened);

            var pairs = new Dictionary<string, EdgeAccumulator>(StringComparer.OrdinalIgnoreCase);

            foreach (var comparison in flattened)
            {
                // Only "=" comparisons make edges; any other operator, or a null operator text, is
                // skipped.
                if (!string.Equals(comparison.Operator.Text?.Trim(), EqualityOperator, StringComparison.Ordinal))
                    continue;

                IColumnSymbol? leftColumn = ResolveEndpointColumn(comparison.Left, ctx);
                IColumnSymbol? rightColumn = ResolveEndpointColumn(comparison.Right, ctx);

                // Both sides must resolve to columns; comparisons against literals or unresolved
                // names make no edge.
                if (leftColumn is null || rightColumn is null)
                    continue;
                // A MERGE condition's endpoints resolve through the merge-specific origin lookup;
                // any other join's through the join endpoint resolution.
                string leftTable;
                string leftColumnName;
                string rightTable;
                string rightColumnName;
                if (isMerge)
                {
                    ColumnOrigin left = originResolver.ResolveMergeEndpoint(
                        comparison.Left, leftColumn, record.TempColumnOrigins, ctx.SymbolResolver);
                    ColumnOrigin right = originResolver.ResolveMergeEndpoint(
                        comparison.Right, rightColumn, record.TempColumnOrigins, ctx.SymbolResolver);
                    leftTable = left.Table;
                    leftColumnName = left.Column;
                    rightTable = right.Table;
                    rightColumnName = right.Column;
                }
                else
                {
                    ColumnOrigin left = ResolveJoinEndpoint(comparison.Left, leftColumn, record, ctx);
                    ColumnOrigin right = ResolveJoinEndpoint(comparison.Right, rightColumn, record, ctx);
                    leftTable = left.Table;
                    leftColumnName = left.Column;
                    rightTable = right.Table;
                    rightColumnName = right.Column;
                }

                // Self-comparisons within one table and endpoints with no table are dropped, so
                // every edge joins two different tables.
                if (string.IsNullOrEmpty(leftTable) || string.IsNullOrEmpty(rightTable) ||
                    string.Equals(leftTable, rightTable, StringComparison.OrdinalIgnoreCase))
                    continue;

                // Ordering the tables by case-insensitive ordinal comparison makes A=B and B=A share one
                // accumulator; the dictionary still matches keys case-insensitively.
                bool leftIsFirst = string.Compare(leftTable, rightTable, StringComparison.OrdinalIgnoreCase) <= 0;
                string first = leftIsFirst ? leftTable : rightTable;
                string second = leftIsFirst ? rightTable : leftTable;

                string pairKey = first + TablePairSeparator + second;
                if (!pairs.TryGetValue(pairKey, out EdgeAccumulator? accumulator))
                {
                    accumulator = new EdgeAccumulator(first, second);
                    pairs[pairKey] = accumulator;
                }

                // Orient each column list to its canonical table side so the fan-out
                // step works in one fixed table orientation.
                if (leftIsFirst)
                {
                    accumulator.FirstColumns.Add(leftColumnName);
                    accumulator.SecondColumns.Add(rightColumnName);
                }
                else
                {
                    accumulator.FirstColumns.Add(rightColumnName);
                    accumulator.SecondColumns.Add(leftColumnName);
                }
            }

            // Returns early when the condition had no equality between two different tables.
            if (pairs.Count == 0)
                return;

            foreach (EdgeAccumulator accumulator in pairs.Values)
            {
                // One edge per aligned key group.
                foreach (KeyColumnGroup group in compositeKeyColumns.AlignedGroups(accumulator.FirstColumns, accumulator.SecondColumns))
                {
                    // Each edge is written in canonical table order, so its sides may be swapped
                    // from how the SQL wrote them.
                    record.JoinEdges.Add(new JoinEdgeRecord(
                        accumulator.FirstTable, group.First, accumulator.SecondTable, group.Second, joinType, false, nullExtendedRefs));
                }
            }
        }

        // An operand not qualified by a CTE identifier first goes through the copied-column
        // trace, whose source origin is used when found. Otherwise the endpoint resolves from
        // its qualified declaring table and the object's temp-table column origins.
        private ColumnOrigin ResolveJoinEndpoint(
            SqlExpr operand, IColumnSymbol column, MiningObjectRecord record, PreConversionAssessmentContext ctx)
        {
            // CTE-qualified operands skip the copy trace and resolve straight from their declaring
            // table.
            if (!IsCteOperand(operand, ctx) && copiedColumnTracer.Trace(operand, ctx.SymbolResolver) is { } lineage)
                return lineage;

            string? declaringTable = MiningResolution.GetQualifiedOperandTableName(operand, column, ctx.SymbolResolver);
            return originResolver.ResolveTempEndpoint(declaringTable, column.Name, record.TempColumnOrigins);
        }

        private static bool IsCteOperand(SqlExpr operand, PreConversionAssessmentContext ctx)
        {
            ISqlName? left = (operand as SqlQualifiedNameExprBase)?.GetLeftPart();
            return left is not null && MiningResolution.GetCteSymbol(left, ctx.SymbolResolver) is not null;
        }

        // Resolves an equality endpoint operand (named column or member access) to its ColumnSymbol,
        // by the symbol the binder attached, else by the first unbound-column resolver that finds one.
        private IColumnSymbol? ResolveEndpointColumn(SqlExpr operand, PreConversionAssessmentContext ctx)
            => MiningResolution.ResolveNamedColumnOperand(operand, ctx.SymbolResolver) ??
               unboundColumnResolvers
                   .Select(unboundColumnResolver => unboundColumnResolver.ResolveColumn(operand, ctx.TableSourcesInScope, ctx.SymbolResolver))
                   .FirstOrDefault(column => column is not null);

        /// <summary>
        /// Only comparisons joined by AND are collected; OR branches and any other shape are
        /// dropped, so a disjunctive condition makes no edges.
        /// </summary>
        private static void Flatten(SqlExpr expression, List<SqlComparisonOperation> accumulator)
        {
            switch (expression)
            {
                case SqlComparisonOperation cmp:
                    accumulator.Add(cmp);
                    break;
                case SqlAnd and:
                    Flatten(and.Left, accumulator);
                    Flatten(and.Right, accumulator);
                    break;
                case SqlParenthesizedExpr paren:
                    SqlExpr inner = paren.GetExpr();
                    // This guards against a parenthesised node whose inner expression is itself,
                    // which would otherwise recurse forever.
                    if (!ReferenceEquals(inner, paren))
                        Flatten(inner, accumulator);
                    break;
            }
        }

        // Accumulates every equality-edge column endpoint for one unordered table pair,
        // oriented to the canonical pair: FirstColumns carry the FirstTable endpoints.
        private sealed class EdgeAccumulator
        {
            public EdgeAccumulator(string firstTable, string secondTable)
            {
                FirstTable = firstTable;
                SecondTable = secondTable;
            }

            public string FirstTable { get; }
            public string SecondTable { get; }
            /// <summary>
            /// FirstColumns[i] and SecondColumns[i] come from the same comparison, so both lists
            /// must only ever grow together.
            /// </summary>
            public List<string> FirstColumns { get; } = new();
            public List<string> SecondColumns { get; } = new();
        }
    }
}
