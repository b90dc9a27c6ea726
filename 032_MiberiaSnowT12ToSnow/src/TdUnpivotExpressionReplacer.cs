/*
 * Rewrites an UNPIVOT operation. If the unpivoted column list or any IN item names more than one
 * column, the node is returned unchanged with a multiple-column issue attached. Otherwise a
 * one-entry column list is collapsed to a bare column name.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.Assessment;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using System.Collections.Immutable;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdUnpivotExpressionReplacer : TdSingleReplaceAstDelegate<SqlUnpivotOperation, SqlUnpivotOperation, T12ToSnowReplacerContext>
    {
        private const string MultipleColumn = "MULTIPLE COLUMN";

        protected override SqlUnpivotOperation NewNode(SqlUnpivotOperation node, T12ToSnowReplacerContext ctx)
        {
            // Evaluates true when any IN item is a multi-column unpivot item. Plain items and
            // single-column ones do not count. An empty list yields false.
            bool existUnPivotInMultipleColumn = node.For.InClause.ItemsOrSubquery.Value1.Items
                .ToImmutableList()
                .Exists(item => (item as TdUnpivotInItem)?.Columns.Value2?.ColumnNames.Count > 1);

            // A null list makes the lifted comparison false, so a single unpivoted name never
            // triggers the issue on its own.
            if ((node.UnpivotedColumns.Value2?.ColumnNames!.Count > 1) || existUnPivotInMultipleColumn)
            {
                EwiProcessor.AddEwiDecoration(node, ctx, IssueName.AGGREGATION_PROJECT_MULTIPLE_COLUMNS, args: MultipleColumn);
                return node;
            }

            // Value1 holds a single name; otherwise the first entry of the column list is used.
            SqlName unpivotedColumn = node.UnpivotedColumns.HasValue1 ?
                    node.UnpivotedColumns.Value1 :
                    node.UnpivotedColumns.Value2!.ColumnNames[0];

            // Only the unpivoted column argument is supplied; every other slot of Copy is passed
            // as null.
            return node.Copy(null, null, unpivotedColumn, null, null, null, ctx);
        }
    }
}
