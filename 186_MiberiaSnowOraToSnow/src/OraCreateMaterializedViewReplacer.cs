/*
 * Converts an Oracle CREATE MATERIALIZED VIEW into a Snowflake dynamic table. BeforeChildren
 * records the view's schema in the Oracle context before the children are visited. ReplaceTopLevel
 * then maps a COMPLETE refresh method to an automatic refresh mode and hands the name and query to
 * the shared DynamicTableReplacer. It finishes by checking for interval columns and tagging the
 * result as a former materialized view.
 */
namespace Miberia.Snow.OraToSnow
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.Ora.Sql.Ast;
    using Miberia.Snow.Common;
    using Miberia.Snow.Common.Replacers;
    using Miberia.SnowFlake.Sql.Ast;

    #endregion

    /// <summary>
    /// Replaces the Oracle SqlCreateMaterializedView node with a dynamic table.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraCreateMaterializedViewReplacer : SqlCreateMaterializedViewReplacer
    {
        private readonly DynamicTableReplacer dynamicTableReplacer;

        /// <summary>
        /// The import allows a default, so the replacer given to the base class and kept here may
        /// be null.
        /// </summary>
        [ImportingConstructor]
        public OraCreateMaterializedViewReplacer(
            [Import(AllowDefault = true)] DynamicTableReplacer dynamicTableReplacer)
            : base(dynamicTableReplacer)
        {
            this.dynamicTableReplacer = dynamicTableReplacer;
        }

        /// <summary>
        /// For example, a name of HR.SALES_MV splits into two parts and sets ViewSchema to HR. A
        /// one-part or three-part name leaves the previous ViewSchema unchanged.
        /// </summary>
        protected override void BeforeChildren(
            SqlCreateMaterializedView node,
            ToSnowContext ctx)
        {
            // The cast assumes the Oracle pipeline always passes an OraToSnowContext.
            var oraCtx = (OraToSnowContext)ctx;
            var parts = node.ViewName.GetName().Split('.');
            oraCtx.ViewSchema = parts.Length == 2
                ? RemoveQuotesIfRequired(parts[0])
                : oraCtx.ViewSchema;
        }

        protected override bool ReplaceTopLevel(
            SqlCreateMaterializedView node,
            ToSnowContext ctx,
            out SfCreateDynamicTable result)
        {
            var refreshMode = node.ViewSpecification.FirstOrDefault(viewSpecification =>
                viewSpecification is OraMaterializedViewRefresh);
            var newTableOptions = new List<ISqlCreateTableOption>();

            // REFRESH_MODE = AUTO is added only when the first refresh element is a refresh method
            // whose keyword is COMPLETE in any case. FAST or an empty refresh clause leaves the
            // option list empty.
            if (refreshMode is OraMaterializedViewRefresh oraMaterializedViewRefresh &&
                !oraMaterializedViewRefresh.RefreshElements.IsEmpty &&
                oraMaterializedViewRefresh.RefreshElements.First is OraRefreshMethod refreshMethod &&
                refreshMethod.Keyword.Text.Equals("COMPLETE", StringComparison.OrdinalIgnoreCase))
            {
                newTableOptions.Add(Sf.SimpleDdlConfigurationElement(
                    Sf.DdlConfigurationKeyword(DdlConfigurationOption.Refresh_Mode),
                    Sf.RefreshModeConfigurationValue(RefreshModeType.Auto)));
            }

            result = this.dynamicTableReplacer.Replace(
                node.ViewName,
                node.QueryExpression.Value,
                ctx,
                newTableOptions,
                true);
            this.dynamicTableReplacer.CheckForIntervalColumns(result, node.ViewName, ctx);
            Decorations.SetWasDynamicTableAMaterializedViewDecoration(result, ctx.ItemInstance);
            return true;
        }

        /// <summary>
        /// Quotes are stripped only when MustChangeIdent says so. Trim removes every leading and
        /// trailing double quote.
        /// </summary>
        private static string RemoveQuotesIfRequired(string text)
        {
            if (!OraToSnowTransformationUtils.MustChangeIdent(text))
            {
                return text;
            }

            return text.Trim('"');
        }
    }
}
