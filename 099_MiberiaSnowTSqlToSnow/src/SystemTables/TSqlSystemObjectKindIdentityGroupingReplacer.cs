/*
 * Adds a schema grouping key in front of each GROUP BY key recorded as an object-identity key, so
 * grouping by a name column also groups by its schema. Decorations are read from the recorded
 * original GROUP BY. The current node's columns are the ones rewritten, and the two lists are
 * paired by position.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemObjectKindIdentityGroupingReplacer : TSqlSingleReplaceAstDelegate<SqlGroupBy, SqlGroupBy, TSqlToSnowContext>
{
    protected override bool IsApplicable(SqlGroupBy node, TSqlToSnowContext ctx)
    {
        // A GROUP BY with a Strategy value is left alone.
        return !node.Strategy.HasValue && GetRecorded(node, ctx).Columns.Any(key => TSqlSystemObjectKindIdentityDecorations.IsObjectIdIdentityGroupingKey(key, ctx.ItemInstance));
    }

    protected override SqlGroupBy NewNode(SqlGroupBy node, TSqlToSnowContext ctx)
    {
        var recorded = GetRecorded(node, ctx).Columns.ToList();
        var columns = node.Columns.ToList();

        // Positional pairing needs equal counts. Otherwise the node is returned unchanged.
        if (recorded.Count != columns.Count)
        {
            return node;
        }

        var replaced = new List<SqlGroupingElement>();
        var changed = false;

        for (var index = 0; index < columns.Count; index++)
        {
            if (TSqlSystemObjectKindIdentityDecorations.IsObjectIdIdentityGroupingKey(recorded[index], ctx.ItemInstance)
                && columns[index] is SqlGroupingExpr { Expr: TSqlQualifiedNameExpr name }
                && TSqlSystemObjectKindIdentityOperand.TryGetSchemaAndName(name, ctx, out var schema, out _))
            {
                // The schema key goes before the original column, which is kept. For example, keys
                // [a, b] with a marked become [aSchema, a, b].
                replaced.Add(Sql.GroupingExpr(schema));
                changed = true;
            }

            replaced.Add(columns[index]);
        }

        return changed ? node.Copy(replaced, default, ctx) : node;
    }

    private static SqlGroupBy GetRecorded(SqlGroupBy node, TSqlToSnowContext ctx)
    {
        // Falls back to the current node when the context holds no original GROUP BY.
        return (ctx.OriginalNode as SqlGroupBy)
            ?? node;
    }
}
