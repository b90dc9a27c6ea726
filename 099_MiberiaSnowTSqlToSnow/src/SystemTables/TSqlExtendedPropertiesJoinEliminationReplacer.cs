/*
 * Drops a join whose joined side is the extended properties source. The enclosing select body must
 * carry both the source alias and the described alias decorations, and the joined factor's alias
 * must equal the source alias. The joined table is then replaced by its left reference, which
 * removes the join and its condition. Property value references are redirected elsewhere to the
 * described alias, so the source is no longer needed.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlExtendedPropertiesJoinEliminationReplacer
    : TSqlSingleReplaceAstDelegate<SqlJoinedTable, SqlTableReference, TSqlToSnowContext>
{
    protected override bool IsApplicable(SqlJoinedTable node, TSqlToSnowContext ctx)
    {
        // The join must exist and its second reference must be a plain table or query factor; any
        // other shape, such as a nested join, is left alone.
        if (node.Join is not { TableReference2.HasValue: true } join
            || join.TableReference2.Value is not SqlTableOrQueryFactor joinedFactor)
        {
            return false;
        }

        // The aliases are read from the nearest enclosing select body; if there is none, both
        // lookups are null and the check fails.
        var selectBody = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx);
        var sourceAlias = selectBody?.GetExtendedPropertiesSourceAlias(ctx.ItemInstance);

        // The alias comparison ignores case, so "EP" matches "ep".
        return !string.IsNullOrEmpty(sourceAlias)
               && !string.IsNullOrEmpty(selectBody?.GetExtendedPropertiesDescribedAlias(ctx.ItemInstance))
               && sourceAlias.Equals(ExtendedPropertiesAlias.Of(joinedFactor), System.StringComparison.OrdinalIgnoreCase);
    }

    protected override SqlTableReference NewNode(SqlJoinedTable node, TSqlToSnowContext ctx)
    {
        // Only the left reference survives; the joined factor and the ON condition are discarded.
        return node.TableReference;
    }
}
