/*
 * Decorates section-dependent formatting commands (FOLDLINE) as commented out, one section at a
 * time. The statements before the first label form one section, and each label's statements form
 * another. A CREATE INDEX in any section, directly or as an IF instruction, stops all marking.
 * Within a section, FOLDLINE commands are marked only when some statement there emits output.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow
{
    public static class BteqFormattingCommentOutMarker
    {
        public static void Mark(
            IEnumerable<ITdsScriptStatement> statsBeforeLabels,
            IEnumerable<LabelValue> labels,
            T12ScriptsToSnowTransformerContext ctx)
        {
            // Materialized because the labels are enumerated twice, once for the CREATE INDEX
            // check and once for marking.
            List<LabelValue> labelList = labels.ToList();

            // For example, a single CREATE INDEX in the third label leaves FOLDLINE unmarked in
            // every section, including the ones before it.
            if (HasCreateIndex(statsBeforeLabels) ||
                labelList.Any(label => HasCreateIndex(label.LabelStats)))
            {
                return;
            }

            MarkSection(statsBeforeLabels, ctx);

            foreach (LabelValue label in labelList)
            {
                MarkSection(label.LabelStats, ctx);
            }
        }

        public static bool IsSectionDependentFormattingCommand(IAst statement)
        {
            return statement is TdsFoldLine;
        }

        private static bool HasCreateIndex(IEnumerable<ITdsScriptStatement> section)
        {
            // Looks at top-level statements and at the instruction of an IF one level down; deeper
            // nesting is not inspected.
            return section.Any(stat =>
                IsCreateIndex(stat) ||
                stat is TdsStatementSColon { Statement: TdsIf tdsIf } &&
                IsCreateIndex(tdsIf.Instruction));
        }

        private static bool IsCreateIndex(ITdsScriptStatement instruction)
        {
            return instruction switch
            {
                TdsStatementSColon { Statement: ISqlCreateIndex } => true,
                ISqlCreateIndex => true,
                _ => false
            };
        }

        private static void MarkSection(
            IEnumerable<ITdsScriptStatement> section,
            T12ScriptsToSnowTransformerContext ctx)
        {
            // Statements in the section that are not wrappers are dropped and can neither emit nor
            // be marked.
            List<TdsStatementSColon> statementWrappers = section
                .OfType<TdsStatementSColon>()
                .ToList();

            if (!statementWrappers.Any(stat => EmitsStatement(stat, ctx)))
            {
                return;
            }

            foreach (TdsStatementSColon formattingCommand in statementWrappers
                .Where(stat => IsSectionDependentFormattingCommand(stat.Statement)))
            {
                TdDecorations.MarkBteqFormattingCommentedOut(formattingCommand, ctx.ItemInstance);
            }
        }

        /// <summary>
        /// Unlike the block marker's check, this one ignores untransformed-reason decorations,
        /// never counts EXIT or QUIT, and also excludes SQL consumed by a drop-if-exists pattern.
        /// </summary>
        private static bool EmitsStatement(
            TdsStatementSColon stat,
            T12ScriptsToSnowTransformerContext ctx)
        {
            return stat.Statement switch
            {
                TdsExportFile exportFile => TdDecorations.GetBteqExportInfo(exportFile, ctx.ItemInstance) != null,
                ISqlTopLevelStatement sqlStatement =>
                    ctx.IsSupportedScriptToSnow &&
                    !Snow.Common.Decorations.GetDecorationForTdQuery(sqlStatement, ctx.ItemInstance) &&
                    !TdDecorations.IsBteqExportSelectConsumed(stat, ctx.ItemInstance) &&
                    !TdDecorations.IsConsumedByDropIfExistsPattern(stat, ctx.ItemInstance),
                _ => false
            };
        }
    }
}
