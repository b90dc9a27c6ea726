/*
 * Flags DELETE statements inside dynamic SQL that name no table, either directly or through a FROM
 * list, with DynamicSqlNotParsed. The node itself is left unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdDynamicSqlTablelessDeleteReplacer
    : TdSingleReplaceAstDelegate<TdDelete, TdDelete, T12ToSnowReplacerContext>
{
    /// <summary>
    /// A table name that is missing, has no value or holds null counts as absent. So does a FROM
    /// clause that is missing or lists zero tables. Both must be absent for the delete to count as
    /// tableless.
    /// </summary>
    public static bool IsTablelessDynamicDelete(TdDelete node, T12ToSnowReplacerContext context)
    {
        return context.IsInsideDynamicSqlBlock
               && node.TableName is not { HasValue: true, Value: not null }
               && node.From is not { HasValue: true, Value.Tables.Count: > 0 };
    }

    protected override bool IsApplicable(TdDelete node, T12ToSnowReplacerContext context)
        => IsTablelessDynamicDelete(node, context)
           && base.IsApplicable(node, context);

    protected override void BeforeChildren(TdDelete node, T12ToSnowReplacerContext ctx)
    {
        ctx.Visitor.SkipChildren(false);
    }

    protected override TdDelete NewNode(TdDelete node, T12ToSnowReplacerContext ctx)
    {
        EwiProcessor.AddEwiDecoration(node, ctx, Issues.IssueName.DynamicSqlNotParsed);
        return node;
    }
}
