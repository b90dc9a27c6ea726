/*
 * Collapses stacked EWIs on compound SET statements while EWIs are printed. It targets statements
 * with two or more EWIs that sit above the statement and are classed as a warning or an error.
 * Replace turns each such EWI into a formatted comment, registers it, and drops it from the
 * decorations. All these comments then go into one breaking comment above the statement, one
 * "!!!RESOLVE EWI!!!" line each. Any other EWIs stay as decorations. IsApplicable and Replace
 * share IsBreakingAbove, so Replace always has at least two EWIs to merge. It always reports
 * success.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Assessment.Models;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Contexts;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Collapses a TSqlCompoundSetStatement that still carries two or more breaking above EWIs
    /// into one generic resolve-me marker, so we never emit stacked unsupported-option messages
    /// against a statement we could not split further.
    /// </summary>
    [Export("PrintEwis", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlCompoundSetStackedEwiReplacer : BaseReplaceAstDelegate<TSqlCompoundSetStatement, TSqlCompoundSetStatement, ReportPrintEwisContext>
    {
        private readonly IEwiFormatter ewiFormatter;
        private readonly IEwiInformationService ewiInformationService;

        /// <summary>
        /// Imports the dependencies needed for EWI rendering and classification.
        /// </summary>
        [ImportingConstructor]
        public TSqlCompoundSetStackedEwiReplacer(IEwiFormatter ewiFormatter, IEwiInformationService ewiInformationService)
        {
            this.ewiFormatter = ewiFormatter;
            this.ewiInformationService = ewiInformationService;
        }

        /// <inheritdoc/>
        public override PriorityLevel SCPriority => PriorityLevel.DuringBooster;

        /// <inheritdoc/>
        protected override bool IsApplicable(TSqlCompoundSetStatement node, ReportPrintEwisContext context)
            => CountBreakingAboveEwis(node.GetDecorationEwis(context.ItemInstance)) >= 2;

        /// <inheritdoc/>
        protected override bool Replace(TSqlCompoundSetStatement node, ReportPrintEwisContext ctx, out TSqlCompoundSetStatement result)
        {
            result = node;
            // This is the list that holds the node's decorations, and it is edited in place at the
            // clear-and-refill step below.
            var existing = node.GetDecorationEwis(ctx.ItemInstance);
            var breaking = new List<string>();
            var preserved = new List<Ewi>();

            foreach (var ewi in existing)
            {
                if (!IsBreakingAbove(ewi))
                {
                    preserved.Add(ewi);
                    continue;
                }

                // Each collapsed EWI is registered here with its prepared arguments, because it is
                // removed from the node's decorations afterwards.
                EwiProcessor.RegisterEwi(ctx, EwiProcessor.PrepareEwiArguments(ewi, ctx));
                // Null description arguments become an empty array before formatting.
                var args = ewi.EwiDescriptionArguments == null ? System.Array.Empty<object>() : ewi.EwiDescriptionArguments.ToArray();
                var comment = ewiFormatter.CreateEwiComment(ewi.IssueName, args);
                // With two breaking EWIs this builds two wrapped lines, joined by NewLine into one
                // comment.
                breaking.Add("!!!RESOLVE EWI!!! /*" + comment + "*/!!!");
            }

            // The list is rebuilt in place, keeping only the preserved EWIs in their original
            // order.
            existing.Clear();
            foreach (var ewi in preserved) existing.Add(ewi);

            var generic = EwiBreakingComment.New(string.Join(System.Environment.NewLine, breaking));
            result = NodeCommentsNatives.Instance.AddCommentInPosition(result, CommentPos.Above, generic, ctx);

            // AddCommentInPosition can return a different node; the preserved EWIs are then copied
            // onto it, since they were attached to the old one.
            if (!ReferenceEquals(result, node))
            {
                foreach (var ewi in preserved)
                {
                    result.SetDecorationEwi(ctx.ItemInstance, ewi);
                }
            }

            return true;
        }

        private int CountBreakingAboveEwis(List<Ewi> ewis)
        {
            int total = 0;
            foreach (var ewi in ewis)
            {
                if (IsBreakingAbove(ewi)) total++;
            }

            return total;
        }

        /// <summary>
        /// An EWI counts as breaking only when it sits Above and its issue is classed as a warning
        /// or an error.
        /// </summary>
        private bool IsBreakingAbove(Ewi ewi)
        {
            if (ewi.Position != CommentPos.Above) return false;
            return ewiInformationService.IsWarning(ewi.IssueName)
                || ewiInformationService.IsError(ewi.IssueName);
        }
    }
}
