/*
 * Replaces an export-file statement that has stored export info with a Snowflake copy-into
 * statement. The bound select is first converted by the script replacers while the replacer
 * context is flagged for report exports. Omitted columns are then applied to the converted select,
 * and finally the copy statement is built from the result. Children are skipped, so the
 * statement's inner nodes are not transformed on their own.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [Export("Script->Snow", typeof(IExtensibleAstDelegate))]
    public class TdsBteqExportTransformer : TdBaseTransformAstDelegate<TdsStatementSColon, T12ScriptsToSnowTransformerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.SeventhPriority;

        protected override void BeforeChildren(TdsStatementSColon node, T12ScriptsToSnowTransformerContext ctx)
        {
            // Skipping children happens before the base call, so the visitor never descends into
            // the export statement.
            if (ctx.Visitor is { } visitor)
            {
                visitor.SkipChildren();
            }
            base.BeforeChildren(node, ctx);
        }

        protected override bool IsApplicable(TdsStatementSColon delegator, T12ScriptsToSnowTransformerContext context)
        {
            return delegator?.Statement is TdsExportFile tef
                && TdDecorations.GetBteqExportInfo(tef, context.ItemInstance) != null;
        }

        protected override void Transform(TdsStatementSColon node, IBuilderSlot target, T12ScriptsToSnowTransformerContext ctx)
        {
            var info = TdDecorations.GetBteqExportInfo((TdsExportFile)node.Statement, ctx.ItemInstance);
            if (info is null) return;

            var replacerCtx = ctx.T12ToSnowReplacerContext;
            // The flag is saved and then set only while converting. The finally block restores it,
            // so neither an exception nor a nested export leaves it changed for later statements.
            var previousIsBteqReportExportSelect = replacerCtx.IsBteqReportExportSelect;
            replacerCtx.IsBteqReportExportSelect = info.Export is TdsExportReport;

            ISqlSelect convertedSelect;
            try
            {
                // The report flag on the context comes from the export kind, while this argument
                // comes from the format kind; the two are set independently.
                convertedSelect = T12ScriptReplacersApplier.ApplyToReportQuery<ISqlSelect>(
                    info.BoundSelect,
                    info.FormatKind == BteqExportFormatKind.Report,
                    ctx);
            }
            finally
            {
                replacerCtx.IsBteqReportExportSelect = previousIsBteqReportExportSelect;
            }

            var (effectiveInfo, effectiveSelect, omitFallbackUsed) = ApplyOmit(info, convertedSelect);
            // The with expression yields a copy of the info with the effective select; info itself
            // stays unchanged.
            var stat = BteqExportCopyIntoBuilder.Build(effectiveInfo with { BoundSelect = effectiveSelect });

            if (omitFallbackUsed)
            {
                // When the rewrite fails, the fallback exports all columns, and the issue
                // decoration records that the omit was not applied.
                this.EwiProcessor.AddEwiDecoration(stat, node, ctx, IssueName.BTEQOmitNotAppliedToExport);
            }

            TargetUtils.Add(target, stat);
            node.MarkTransformation(ctx, AssessmentStatus.Migrated);
        }

        /// <summary>
        /// There are three outcomes. With no omitted columns, the input is returned unchanged. With
        /// a non-null rewrite, the rewritten select is used. With a null rewrite, the info is
        /// switched to all columns and the fallback flag is set.
        /// </summary>
        private static (BteqExportInfo Info, ISqlSelect Select, bool OmitFallbackUsed) ApplyOmit(BteqExportInfo info, ISqlSelect convertedSelect)
        {
            if (info.OmittedColumns.Count == 0)
            {
                return (info, convertedSelect, false);
            }

            var rewritten = BteqExportOmitRewriter.Rewrite(convertedSelect, info.OmittedColumns);
            if (rewritten != null)
            {
                return (info, rewritten, false);
            }

            var fallbackInfo = BteqExportInfoBuilder.WithAllColumns(info);
            return (fallbackInfo, convertedSelect, true);
        }
    }
}
