/*
 * Rewrites a PIVOT operation's IN list so each item whose expression is a name becomes a new
 * Snowflake pivot item built from the name's identifier text. Double-quoted names are unquoted
 * with doubled quotes collapsed. All other items are kept as they are, and the list order is
 * preserved. The new IN clause is placed into a copy of the FOR clause, which is then placed into
 * a copy of the operation.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlPivotOperationReplacer : TSqlSingleReplaceAstDelegate<SqlPivotOperation, SqlPivotOperation, TSqlToSnowContext>
    {
        protected override SqlPivotOperation NewNode(SqlPivotOperation node, TSqlToSnowContext ctx)
        {
            var inClause = ReplaceColumnNames(node.For.InClause);
            var pivotForClause = node.For.Copy(null, inClause);
            return node.Copy(null, null, pivotForClause);
        }

        private static SqlPivotInClause ReplaceColumnNames(SqlPivotInClause inClause)
        {
            var items = new List<ISqlPivotInItem>();
            // Iterates the item list held in the first alternative of ItemsOrSubquery.
            foreach (var item in inClause.ItemsOrSubquery.Value1.Items)
            {
                if (
                    item is SqlPivotInItem pivotInItem &&
                    pivotInItem.Expr is SqlExprName exprName)
                {
                    var identifierName = GetIdentifierText(exprName.GetName());
                    items.Add(Sf.PivotInItem(identifierName));
                }
                else
                {
                    items.Add(item);
                }
            }

            return inClause.Copy(Sql.PivotInItemSequence(items));
        }

        private static string GetIdentifierText(string name)
        {
            if (SnowflakeIdentifierComparer.IsDoubleQuoted(name))
            {
                // Strips the outer quotes and collapses doubled quotes, so "Sales ""Q1""" becomes
                // Sales "Q1".
                return name[1..^1].Replace("\"\"", "\"", StringComparison.Ordinal);
            }

            // Names without double quotes, such as Sales, pass through unchanged.
            return name;
        }
    }
}
