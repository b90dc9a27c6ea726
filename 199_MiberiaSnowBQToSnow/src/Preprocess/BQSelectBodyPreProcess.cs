/*
 * Gives each select body its own case-insensitive offset-column map and unnest-name set. They are
 * pushed before its children are visited and popped after, so nested bodies collect into separate
 * entries. Decorations are attached only when an unnest name was collected.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;

namespace Miberia.Snow.BQToSnow.PreProcess
{
    /// <summary>
    /// Processes SelectBody nodes to initialize UnnestTableNames and OffsetColumnsInformation.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class BQSelectBodyPreProcess : BaseSearchAstDelegate<SqlSelectBody, BQToSnowPreProcessContext>
    {
        protected override void BeforeChildren(SqlSelectBody node, BQToSnowPreProcessContext ctx)
        {
            ctx.OffsetColumnsInformation.Push(new(StringComparer.OrdinalIgnoreCase));
            ctx.UnnestTableNames.Push(new(StringComparer.OrdinalIgnoreCase));
            // Resetting here starts default unnest alias numbering at zero for each select body
            // entered.
            ctx.UnnestDefaultValueColumnCounter = 0;
        }

        protected override void AfterChildren(SqlSelectBody node, BQToSnowPreProcessContext ctx)
        {
            var unnestTableNames = ctx.UnnestTableNames.Pop();
            var continuationInfo = ctx.OffsetColumnsInformation.Pop();

            // With no unnest names, the offset map is dropped without decoration. The pops above
            // must still run to keep both stacks balanced.
            if (unnestTableNames.Count <= 0)
            {
                return;
            }

            BQDecorations.SetUnnestTableNames(node, ctx.ItemInstance, unnestTableNames);
            BQDecorations.SetUnnestOffsetColumnsInformation(node, ctx.ItemInstance, continuationInfo);
        }
    }
}
