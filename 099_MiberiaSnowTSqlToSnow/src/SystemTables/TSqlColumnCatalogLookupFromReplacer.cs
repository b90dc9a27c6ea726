/*
 * Narrows a decorated FROM clause to the single element that an earlier step recorded by index.
 * IsApplicable and NewNode read the same decoration, so NewNode only runs when that index lies
 * within the clause's elements.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Constants;

namespace Miberia.Snow.TSqlToSnow.SystemTables
{
    /// <summary>
    /// Keeps only the FROM element marked as kept for a column catalog lookup.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlColumnCatalogLookupFromReplacer
        : TSqlSingleReplaceAstDelegate<SqlFromClause, SqlFromClause, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Normal;

        protected override bool IsApplicable(SqlFromClause node, TSqlToSnowContext ctx)
        {
            var keptIndex = TSqlDecorations.GetColumnCatalogLookupKeptFromElement(node, ctx.ItemInstance);
            // A negative index or one past the last element leaves the clause untouched.
            return keptIndex >= 0 && keptIndex < node.Tables.Count;
        }

        protected override SqlFromClause NewNode(SqlFromClause node, TSqlToSnowContext ctx)
        {
            var keptIndex = TSqlDecorations.GetColumnCatalogLookupKeptFromElement(node, ctx.ItemInstance);
            // The copy holds only the kept element, so index 1 over `a, b, c` yields `FROM b`.
            var tables = new SqlFromElement[] { node.Tables[keptIndex] };
            return node.Copy(null, (Zenletia.Common.AST.Sequence<SqlFromElement, SqlComma>)tables, ctx);
        }
    }
}
