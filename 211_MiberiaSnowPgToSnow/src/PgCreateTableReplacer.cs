/*
 * Converts CREATE TABLE statements for the Pg, GP and Nz conversions through a fixed sequence of
 * steps on a copy of the node. First the table contents lose their closing column separator and an
 * optional tagging utility adds a comment clause. Next, virtual-column metrics are counted from
 * the original node and an optional helper strips unsupported generated columns and registers a
 * view. Last, the result may become a hybrid table. IsInCreateTable on the shared context is true
 * only between BeforeChildren and AfterChildren.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow.CreateTable;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;

namespace Miberia.Snow.PgToSnow
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    public class PgCreateTableReplacer :
        BaseTopLevelReplaceAstDelegate<SqlCreateTable, SqlCreateTable, ToSnowContext>
    {
        /// <summary>
        /// The optional imports below may be null, and each step that uses one checks for it first.
        /// Only migrationDataService is required.
        /// </summary>
        private readonly ISqlObjectTaggingUtils objectTaggingUtils;
        private readonly IUnsupportedComputedColumnHelper unsupportedGeneratedColumnHelper;
        private readonly ICreateViewManager createViewManager;
        private readonly IMigrationDataService migrationDataService;

        [ImportingConstructor]
        public PgCreateTableReplacer(
            IMigrationDataService migrationDataService,
            [Import(AllowDefault = true)] ISqlObjectTaggingUtils objectTaggingUtils = null,
            [Import("Pg->Snow", AllowDefault = true)]
            IUnsupportedComputedColumnHelper unsupportedGeneratedColumnHelper = null,
            [Import(AllowDefault = true)] ICreateViewManager createViewManager = null)
        {
            this.migrationDataService = migrationDataService;
            this.objectTaggingUtils = objectTaggingUtils;
            this.unsupportedGeneratedColumnHelper = unsupportedGeneratedColumnHelper;
            this.createViewManager = createViewManager;
        }

        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override void BeforeChildren(SqlCreateTable node, ToSnowContext ctx)
        {
            ctx.IsInCreateTable = true;
        }

        protected override void AfterChildren(SqlCreateTable node, ToSnowContext ctx)
        {
            ctx.IsInCreateTable = false;
        }

        protected override bool ReplaceTopLevel(SqlCreateTable node, ToSnowContext ctx, out SqlCreateTable result)
        {
            // This is the node as it was before child processing. It is null when OriginalNode is
            // not a SqlCreateTable, which skips the metrics and generated-column steps.
            var originalNode = ctx.OriginalNode as SqlCreateTable;

            // Only the table-contents slot gets a value here; reading .Value expects the contents
            // option to be present.
            result = node.Copy(
                    default,
                    default,
                    default,
                    Option.New<ISqlTableContentsSource>(TableContentsReplacer.RemoveColumnsClosingSeparator(node.TableContentsSource.Value)),
                    default,
                    default);

            if (objectTaggingUtils != null)
            {
                // The out argument reuses result, so the tagged table replaces the one passed in.
                objectTaggingUtils.AddCommentClauseToTable(result, ctx, out result);
            }

            if (originalNode != null)
            {
                // Metrics are counted from the original node, so changes made while processing
                // children do not affect the counts.
                SqlUnsupportedComputedColumnHelper.CountVirtualColumnMetrics(originalNode, ctx.ItemInstance,
                    SourceCalculator);
            }

            if (originalNode != null && unsupportedGeneratedColumnHelper != null)
            {
                // This runs after tagging, so the helper receives both the original node and the
                // tagged table; createViewManager may be null here.
                result = unsupportedGeneratedColumnHelper.StripUnsupportedColumnsAndRegisterView(
                    originalNode,
                    result,
                    ctx, EwiProcessor,
                    ObjectTaggingProvider,
                    createViewManager);
            }

            // This is the last step, so the hybrid conversion sees every earlier change. When
            // TryConvert returns false, the current result is kept.
            if (HybridTableCreateTableConverter.TryConvert(result, migrationDataService, EwiProcessor, ctx,
                    out var converted, SourceCalculator))
            {
                result = converted;
            }

            // The method returns true even when no optional step ran, so the copied table always
            // replaces the node.
            return true;
        }
    }
}
