/*
 * Converts a CREATE MATERIALIZED VIEW into a dynamic table by passing the view name, its query and
 * a list of table options to an injected DynamicTableReplacer. Sort key columns become a
 * cluster-by option tagged with an issue decoration, and the view's distribution-style option is
 * passed through unchanged. If no DynamicTableReplacer was supplied, the replacement returns
 * false.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.RS.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;

using System.Linq;

using System.Collections.Generic;
using System;
using System.ComponentModel.Composition;
namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSCreateMaterializedViewReplacer : RSTopLevelObjectReplaceAstDelegate<SqlCreateMaterializedView, SfCreateDynamicTable>
    {
        /// <summary>
        /// May be null, because the import allows a default value, so ReplaceTopLevel checks it
        /// before doing any work.
        /// </summary>
        private readonly Common.Replacers.DynamicTableReplacer dynamicTableReplacer;

        [ImportingConstructor]
        public RSCreateMaterializedViewReplacer([Import(AllowDefault = true)] Common.Replacers.DynamicTableReplacer dynamicTableReplacer)
        {
            this.dynamicTableReplacer = dynamicTableReplacer;
        }

        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected override bool ReplaceTopLevel(SqlCreateMaterializedView node, RSToSnowContext ctx, out SfCreateDynamicTable result)
        {
            if (dynamicTableReplacer is null)
            {
                result = null;
                return false;
            }

            var columnWithSortkey = RSDecorations.GetColumnWithSortkey(node, ctx.ItemInstance);
            var tableOptions = new List<ISqlCreateTableOption>();

            // A cluster option is built only when at least one column has a sort key; an empty
            // list adds nothing.
            if (columnWithSortkey.Count != 0)
            {
                var sqlName = RSSortkeyUtils.createClusterByClause(columnWithSortkey, ctx);

                EwiProcessor.AddEwiDecoration(sqlName, ctx, Miberia.Snow.Issues.IssueName.AddFeatureDynamicTableCluster);

                tableOptions.Add(sqlName);
            }

            // Only the first RSDistStyleOption in the view specification is forwarded; any later
            // ones are not added.
            var distStyle = node.ViewSpecification.FirstOrDefault(spec => spec is RSDistStyleOption) as RSDistStyleOption;
            if (distStyle is not null)
            {
                tableOptions.Add(distStyle);
            }

            result = dynamicTableReplacer.Replace(
                node.ViewName,
                node.QueryExpression.Value,
                ctx,
                tableOptions);

            // Inspects the dynamic table that was just built, so it has to run after Replace.
            dynamicTableReplacer.CheckForIntervalColumns(result, node.ViewName, ctx);

            return true;
        }
    }
}
