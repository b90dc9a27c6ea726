/*
 * Removes statements that decorations on ctx.ItemInstance mark as a repeat consumed by an import.
 * Transform adds nothing to the target and only marks the statement as migrated, so the statement
 * disappears from the output, and its priority matches the BTEQ export transformers.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Common;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [Export("Script->Snow", typeof(IExtensibleAstDelegate))]
    public class TdsBteqImportRepeatRemoveTransformer : TdBaseTransformAstDelegate<TdsStatementSColon, T12ScriptsToSnowTransformerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.SeventhPriority;

        protected override bool IsApplicable(TdsStatementSColon delegator, T12ScriptsToSnowTransformerContext context)
        {
            return TdDecorations.IsBteqRepeatConsumedByImport(delegator, context.ItemInstance);
        }

        protected override void Transform(TdsStatementSColon node, IBuilderSlot target, T12ScriptsToSnowTransformerContext ctx)
        {
            node.MarkTransformation(ctx, AssessmentStatus.Migrated);
        }
    }
}
