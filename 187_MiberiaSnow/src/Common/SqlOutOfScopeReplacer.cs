/*
 * Handles top-level code units that are classed as out of scope for the listed dialect pairs, and
 * does not translate them. InitTopLevelDependencies stops the walker from descending into the
 * unit. ReplaceTopLevel keeps the same node and attaches a CodeUnitUnsupported issue naming the
 * unit. It then comments the unit out in the printed output, marks it migrated and adds its lines
 * to the out-of-scope line count.
 */
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Common
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
    public class SqlOutOfScopeReplacer : TopLevelUnitReplaceAstDelegate<ISqlOutOfScopeTopLevelCodeUnit, ISqlOutOfScopeTopLevelCodeUnit, ToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override void InitTopLevelDependencies(ISqlOutOfScopeTopLevelCodeUnit node, ToSnowContext ctx)
        {
            // Skipping children keeps other replacers from transforming statements inside a unit
            // that will be commented out as a whole.
            ctx.Visitor.SkipChildren();
        }

        protected override bool ReplaceTopLevel(ISqlOutOfScopeTopLevelCodeUnit node, ToSnowContext ctx, out ISqlOutOfScopeTopLevelCodeUnit result)
        {
            // The output node is the input node itself; the handling consists only of decorations
            // and bookkeeping on it.
            result = node;
            // Places the unsupported-code-unit issue to the left of the unit, using its friendly
            // name as the message argument.
            ctx.EwiProcessor.AddEwiDecoration(result, ctx, Miberia.Snow.Issues.IssueName.CodeUnitUnsupported, CommentPos.Left, result.GetFriendlyName());
            PrettyPrinter.CommentOut(ctx.ItemInstance, result, default(ImmutableArray<string>));
            node.MarkTransformation(ctx, AssessmentStatus.Migrated, true, true);
            // Counts the unit's lines as out of scope under the current locator token.
            base.OutOfScopeCodeUnitCalculator.AddOutOfScopeLinesOfCode(result, ctx.LocatorToken);
            return true;
        }
    }
}
