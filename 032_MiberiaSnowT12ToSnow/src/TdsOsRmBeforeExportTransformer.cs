using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Assessment.Teradata;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Script.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Comments out, with an EWI, a <c>.OS</c> file removal that belongs to the
/// cleanup pattern run before an export.
/// </summary>
[Export("Script->Snow", typeof(IExtensibleAstDelegate))]
public class TdsOsRmBeforeExportTransformer
    : TdBaseTransformAstDelegate<TdsStatementSColon, T12ScriptsToSnowTransformerContext>
{
    /// <summary>
    /// Smaller value = higher priority.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    protected override bool IsApplicable(TdsStatementSColon delegator, T12ScriptsToSnowTransformerContext context)
    {
        // The null-conditional lets a null delegator make the check false instead of throwing.
        return delegator?.Statement is TdsOs os &&
            TdDecorations.IsConsumedByPreExportCleanupPattern(os, context.ItemInstance);
    }

    protected override void Transform(TdsStatementSColon node, IBuilderSlot target, T12ScriptsToSnowTransformerContext ctx)
    {
        // IsApplicable already proved the statement is a TdsOs, so the cast cannot fail here.
        var os = (TdsOs)node.Statement;

        // The removal is not converted; it is emitted only as a commented-out query with the
        // cleanup EWI.
        TargetUtils.Add<ISqlStatement>(target, NodeCommentsUtils.CommentOutSqlNodeWithEwiAsQuery(
            os, node, ctx, IssueName.T12ToSn_OsRmExportCleanupHygiene));

        node.MarkTransformation(ctx);
    }
}
