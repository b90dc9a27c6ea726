/*
 * Replaces each statement that wraps a MultiLoad log-table command with a commented-out query
 * carrying a ScriptNotSupported issue, then marks the source node as transformed in the context.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Assessment.Teradata;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("Script->Snow", typeof(IExtensibleAstDelegate))]
public class TdsToSSLogTableTransformer : TdBaseTransformAstDelegate<TdsStatementSColon, T12ScriptsToSnowTransformerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.LowFewStatements;

    /// <summary>
    /// Applicability depends only on the wrapped statement's type; no context flag is consulted.
    /// </summary>
    protected override bool IsApplicable(TdsStatementSColon delegator, T12ScriptsToSnowTransformerContext context)
        => delegator.Statement is TdsMLLogTable;

    protected override void Transform(TdsStatementSColon node, IBuilderSlot target, T12ScriptsToSnowTransformerContext ctx)
    {
        ISqlStatement result = NodeCommentsUtils
            .CommentOutSqlNodeWithEwiAsQuery(node, node, ctx, IssueName.ScriptNotSupported);

        TargetUtils.Add(target, result);
        // Marks the node only after its replacement has been added to the target.
        node.MarkTransformation(ctx);
    }
}
