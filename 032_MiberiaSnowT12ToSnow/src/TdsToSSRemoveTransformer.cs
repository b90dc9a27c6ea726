/*
 * Drops script statements that are marked as removable, or that are consumed by the drop-if-exists
 * pattern, by adding nothing to the target. The node is still marked as transformed.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("Script->Snow", typeof(IExtensibleAstDelegate))]
public class TdsToSSRemoveTransformer : TdBaseTransformAstDelegate<TdsStatementSColon, T12ScriptsToSnowTransformerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.LowFewStatements;

    /// <summary>
    /// Either condition is enough. The second lets statements of other types be dropped when the
    /// pattern has already used them.
    /// </summary>
    protected override bool IsApplicable(TdsStatementSColon delegator, T12ScriptsToSnowTransformerContext context)
        => delegator.Statement is ITdsRemovableScriptStat
           // Statements consumed by the drop-if-exists pattern are removed as well.
           || TdDecorations.IsConsumedByDropIfExistsPattern(delegator, context.ItemInstance);
    protected override void Transform(TdsStatementSColon node, IBuilderSlot target, T12ScriptsToSnowTransformerContext ctx)
    {
        // Nothing is added to target, so the statement has no output; only the transformation mark
        // is recorded.
        node.MarkTransformation(ctx);
    }
}
