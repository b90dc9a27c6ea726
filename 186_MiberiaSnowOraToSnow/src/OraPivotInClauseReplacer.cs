/*
 * Rewrites the IN clause of a PIVOT. An IN list of plain items is rebuilt from those items. A
 * subquery, or a list that opens with Oracle's ANY keyword, is kept as it is and decorated with a
 * FunctionalityNotPresent warning that names the case. IsApplicable is overridden to accept every
 * IN clause, so each one reaches NewNode.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraPivotInClauseReplacer : OraSingleReplaceAstDelegate<SqlPivotInClause, SqlPivotInClause, OraToSnowContext>
    {
        const string InClauseSubquery = "IN CLAUSE SUBQUERY";
        const string InClauseAnySequence = "IN CLAUSE ANY SEQUENCE";

        protected override bool IsApplicable(SqlPivotInClause node, OraToSnowContext context)
        {
            return true;
        }

        protected override SqlPivotInClause NewNode(SqlPivotInClause node, OraToSnowContext ctx)
        {
            SqlPivotInClause pivotInClause;
            string warning = string.Empty;
            // HasValue2 selects the subquery side of the either-value; Value1 holds the item list.
            if(node.ItemsOrSubquery.HasValue2)
            {
                // We only support when we are gathering all data and not a query
                warning = InClauseSubquery;
                pivotInClause = node;
            }
            else
            {
                // Only the first item is checked for ANY. For example, IN (ANY) is kept and
                // flagged "IN CLAUSE ANY SEQUENCE".
                if(node.ItemsOrSubquery.Value1.Items[0] is OraAnyKeywordSequence)
                {
                    warning = InClauseAnySequence;
                    pivotInClause = node;
                }
                else
                {
                    // The ref warning is passed on, but this path sets no warning, so rebuilt
                    // clauses get no decoration.
                    pivotInClause = CreateNewPivotIn(node, ref warning);
                }
            }

            if (!string.IsNullOrEmpty(warning))
                EwiProcessor.AddEwiDecoration(
                    pivotInClause,
                    ctx,
                    IssueName.FunctionalityNotPresent,
                    CommentPos.Above,
                    warning);

            return pivotInClause;
        }

        /// <summary>
        /// Builds a fresh IN clause from the list items. For example, IN ('A', 'B') keeps both
        /// items and gets new comma separators.
        /// </summary>
        private SqlPivotInClause CreateNewPivotIn(SqlPivotInClause node, ref string warning)
        {
            SqlEmit emit = SqlEmit.Instance;

            List<ISqlPivotInItem> items = new();
            foreach (ISqlPivotInItem item in node.ItemsOrSubquery.Value1.Items)
            {
                // Items that are not SqlPivotInItem are dropped silently. If none match, the new
                // sequence is empty.
                if (item is SqlPivotInItem pivotInItem)
                    items.Add(pivotInItem);
            }

            var newItemSequence = Sequence.Create<ISqlPivotInItem, SqlComma>(items, null);
            // Comments on the original clause are not carried over; default is passed.
            return emit.PivotInClause(emit.PivotInItemSequence(
                newItemSequence), default);
        }
    }
}
