/*
 * Collapses a decorated join to one of its table references. The decoration is a nullable flag
 * that IsApplicable and NewNode read the same way: true selects the join's second reference, false
 * selects the first.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Constants;

namespace Miberia.Snow.TSqlToSnow.SystemTables
{
    /// <summary>
    /// Replaces a marked joined table with the side kept by the column catalog lookup.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlColumnCatalogLookupJoinReplacer
        : TSqlSingleReplaceAstDelegate<SqlJoinedTable, SqlTableReference, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Normal;

        protected override bool IsApplicable(SqlJoinedTable node, TSqlToSnowContext ctx)
        {
            var keptLeftSource = TSqlDecorations.GetColumnCatalogLookupKeptJoinSide(
                node,
                ctx.ItemInstance);
            // A missing decoration rejects, and a true flag applies only when the second reference
            // exists, so NewNode never reads an absent value.
            return keptLeftSource.HasValue
                && (!keptLeftSource.GetValueOrDefault() || node.Join.TableReference2.HasValue);
        }

        protected override SqlTableReference NewNode(SqlJoinedTable node, TSqlToSnowContext ctx)
        {
            var keptLeftSource = TSqlDecorations.GetColumnCatalogLookupKeptJoinSide(
                node,
                ctx.ItemInstance);
            // For `a JOIN b`, a true flag returns `b` and a false flag returns `a`.
            return keptLeftSource.HasValue && keptLeftSource.GetValueOrDefault()
                ? node.Join.TableReference2.Value
                : node.TableReference;
        }
    }
}
