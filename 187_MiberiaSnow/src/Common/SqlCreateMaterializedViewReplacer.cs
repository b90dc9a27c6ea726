/*
 * Turns CREATE MATERIALIZED VIEW into a Snow dynamic table. An injected DynamicTableReplacer
 * builds the table from the view's name, its query and any CLUSTER BY option, then checks the
 * result for INTERVAL columns. For sources whose language is Transact, the result is also marked
 * as coming from a materialized view, so a later column-alias step can tell it apart from other
 * dynamic tables. The helper is imported with AllowDefault, and ReplaceTopLevel needs it to be
 * present.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;

using Miberia.Ansi.Script.Ast;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Constants;

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.Common
{
    #region Sql

    [Export("Ansi->Snow", typeof(IExtensibleAstDelegate))]

    #endregion Sql

    #region BQ

    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]

    #endregion BQ

    #region Dbx

    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]

    #endregion Dbx

    #region GreenPlum

    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]

    #endregion GreenPlum

    #region HiveSql

    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]

    #endregion HiveSql

    #region Netezza

    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]

    #endregion Netezza

    #region PgSql

    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]

    #endregion PgSql

    #region MSTsql

    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]

    #endregion MSTsql
    
    public class SqlCreateMaterializedViewReplacer : BaseTopLevelReplaceAstDelegate<SqlCreateMaterializedView, SfCreateDynamicTable, ToSnowContext>
    {
        /// <summary>
        /// Shared helper that does the actual view-to-dynamic-table build and the INTERVAL check;
        /// this class only gathers the inputs.
        /// </summary>
        private readonly DynamicTableReplacer dynamicTableReplacer;

        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        [ImportingConstructor]
        public SqlCreateMaterializedViewReplacer([Import(AllowDefault = true)]DynamicTableReplacer dynamicTableReplacer)
        {
            this.dynamicTableReplacer = dynamicTableReplacer;

        }
        protected override bool ReplaceTopLevel(SqlCreateMaterializedView node, ToSnowContext ctx, out SfCreateDynamicTable result)
        {
            // Extra table options carried over from the view; stays empty when the view has no
            // CLUSTER BY, and the helper gets an empty list.
            var additionalTableOptions = new List<ISqlCreateTableOption>();

            // Preserve SqlClusterBy as a table option
            var clusterByOption = node.ViewOptions.FirstOrDefault(x => x is SqlClusterBy);
            // Only the first SqlClusterBy among the view options is kept; any further ones are
            // ignored.
            if (clusterByOption != null)
            {
                // The cast relies on SqlClusterBy also being a table option; for example, a view
                // with CLUSTER BY (a) passes that one option through to the dynamic table.
                additionalTableOptions.Add((ISqlCreateTableOption)clusterByOption);
            }

            // QueryExpression is an option and its Value is read directly, so the view must carry
            // a query.
            result = this.dynamicTableReplacer.Replace(node.ViewName, node.QueryExpression.Value, ctx, additionalTableOptions, true);

            // Check for INTERVAL columns and add issue
            dynamicTableReplacer.CheckForIntervalColumns(result, node.ViewName, ctx);

            // Mark it as created from a materialized view if it originally is from sql server for later decisions during column alias AST build process
            if (ctx.CurrentItem.Source.Language.Equals("Transact", StringComparison.OrdinalIgnoreCase))
            {
                // The mark is stored against the current item instance, so it is only visible to
                // later steps that read it for that same item.
                Decorations.SetWasDynamicTableAMaterializedViewDecoration(result, ctx.ItemInstance);
            }

            return true;
        }
    }
}
