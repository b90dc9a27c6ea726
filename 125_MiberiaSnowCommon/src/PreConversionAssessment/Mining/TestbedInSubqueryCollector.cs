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
    // Captures a WHERE IN (subquery) / NOT IN (subquery) predicate as a semi- or anti-join
    // candidate, attributed to the object currently being mined.
    // The matching side and the projected side are carried on the shared SemiAntiCaptureFrame.
	[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
	public class TestbedInSubqueryCollector : TestbedMiningCollectorBase<SqlInPredicate>
    {
        [ImportingConstructor]
        public TestbedInSubqueryCollector(ITestbedMiningStore store, IMigrationDataService migrationDataService)
            : base(store, migrationDataService)
        {
        }

        protected sealed override void EnterNodeLogic(SqlInPredicate node, PreConversionAssessmentContext ctx)
        {
            // Only an IN whose list is a subquery is captured; a literal value list has no table
            // to join to, so it never opens a frame.
            if (!ctx.IsMineableObjectScope || node.InPredicateValue is not SqlSubQuery subquery)
                return;

            // Opens the frame that TestbedInSubqueryProjectionCollector fills while the subquery's
            // FROM clause is walked; ExitNode closes it, so the two checks must stay identical or
            // frames would be left open or closed twice.
            ctx.BeginSemiAnti(KindOf(node), true, subquery);
            // Only the name is stored here; it is resolved to a column once a table reference in
            // the subquery brings its table into scope.
            ctx.CurrentSemiAntiFrame?.ProjectedName = ProjectedName(subquery);
        }

        protected sealed override void ExitNode(SqlInPredicate node, PreConversionAssessmentContext ctx)
        {
            // Mirrors the EnterNodeLogic guard so EndSemiAnti pops only a frame this node pushed.
            if (!ctx.IsMineableObjectScope || node.InPredicateValue is not SqlSubQuery)
                return;

            SemiAntiCaptureFrame? frame = ctx.EndSemiAnti();
            // Without a parent table there is nothing to attribute the candidate to, so no record
            // is written.
            if (frame is null || string.IsNullOrEmpty(frame.Table))
                return;

            IColumnSymbol? parentColumn = ParentColumn(frame);
            IColumnSymbol? childColumn = MiningResolution.ResolveNamedColumnOperand(node.RowValuePredicand, ctx.SymbolResolver);
            string? childTable = ChildTable(childColumn);
            // Materialised once so the record holds a fixed list instead of a deferred query over
            // the frame's columns.
            var columns = ColumnNames(parentColumn, frame.Columns).ToList();

            var record = new SemiAntiRecord(frame.Kind, frame.Table, columns)
            {
                ChildTable = childTable,
                ChildColumns = ChildColumns(childTable, childColumn),
                ParentTable = frame.Table,
                ParentColumns = ParentColumns(parentColumn)
            };
            // Only NOT IN sets NullAware; SEMI records keep the default.
            if (IsNegated(node))
                record = record with { NullAware = true };
            GetObjectRecord(ctx).SemiAnti.Add(record);
        }

        // The negated form is NOT IN. Unlike NOT EXISTS, NOT IN over a subquery is null-unsafe (a
        // NULL in the list changes the answer), so its record is marked null-aware.
        private static bool IsNegated(SqlInPredicate node) => node.Not.HasValue;

        private static string KindOf(SqlInPredicate node)
            => IsNegated(node) ? "ANTI" : "SEMI";

        // The column the subquery projects, a bare name operand (`SELECT x FROM ...`). Anything else
        // is not captured as a join column.
        private static ISqlName? ProjectedName(SqlSubQuery subquery)
            => subquery.QueryExpression is SqlSelect select &&
               select.SelectBody.Columns?.Count == 1 &&
               select.SelectBody.Columns[0] is ISqlName name
                ? name
                : null;

        // The parent-matched column, recorded only when it is a column of the candidate's own table.
        private static IColumnSymbol? ParentColumn(SemiAntiCaptureFrame frame)
        {
            // A projected column from another table (for example through a nested reference) is
            // dropped, so ParentColumns names only columns of frame.Table.
            IColumnSymbol? column = frame.ProjectedColumn;
            return column is not null &&
                   string.Equals(MiningResolution.GetQualifiedDeclaringTableName(column), frame.Table, StringComparison.OrdinalIgnoreCase)
                ? column
                : null;
        }

        // The table the matching (child) side lives on.
        private static string? ChildTable(IColumnSymbol? childColumn)
            => childColumn is null ? null : MiningResolution.GetQualifiedDeclaringTableName(childColumn);

        // The column of the child-matched side, kept alongside `ChildTable`.
        private static IReadOnlyList<string>? ChildColumns(string? childTable, IColumnSymbol? childColumn)
            => !string.IsNullOrEmpty(childTable) && childColumn is { Name: { Length: > 0 } name } ? new[] { name } : null;

        // The single column the candidate matches on from the parent side. Null when there is no
        // named parent column.
        private static IReadOnlyList<string>? ParentColumns(IColumnSymbol? parentColumn)
            => parentColumn is { Name: { Length: > 0 } name } ? new[] { name } : null;

        // The matched columns: the projected parent-side column plus every correlated subquery
        // column, parent side first, distinct.
        private static IEnumerable<string> ColumnNames(IColumnSymbol? parentColumn, IEnumerable<string> correlated)
        {
            // With no usable parent column the list is just the correlated columns, still
            // deduplicated case-insensitively: "ID" and "id" count once.
            IEnumerable<string> projected = parentColumn is not null && !string.IsNullOrEmpty(parentColumn.Name)
                ? new[] { parentColumn.Name }
                : Array.Empty<string>();
            return projected.Concat(correlated).Distinct(StringComparer.OrdinalIgnoreCase);
        }
    }
}
