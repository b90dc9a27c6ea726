/*
 * Replaces a script statement whose import cannot be transformed with a commented-out query. The
 * query carries a FastLoadCommandNotSupported EWI with the reason text, and the node is marked
 * NotSupported for assessment. The reason comes from the import decorations for the statement and
 * the item instance. IsApplicable runs only on a non-empty reason, and Transform computes the same
 * reason again without checking it a second time.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Assessment.Teradata;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow
{
    using AnsiSql.AST;

    [Export("Script->Snow", typeof(IExtensibleAstDelegate))]
    public class TdsToSSUnsupportedImportStatementsTransformer :
        TdBaseTransformAstDelegate<TdsStatementSColon, T12ScriptsToSnowTransformerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Red;

        protected override void BeforeChildren(TdsStatementSColon node, T12ScriptsToSnowTransformerContext ctx)
        {
            ctx.Visitor.SkipChildren(false);
            base.BeforeChildren(node, ctx);
        }

        protected override bool IsApplicable(TdsStatementSColon delegator, T12ScriptsToSnowTransformerContext context) =>
            !string.IsNullOrEmpty(
                TdDecorations.GetImportScriptNotTransformedReason(
                    delegator.Statement,
                    context.ItemInstance));

        protected override void Transform(TdsStatementSColon node, IBuilderSlot target, T12ScriptsToSnowTransformerContext ctx)
        {
            var reason = TdDecorations.GetImportScriptNotTransformedReason(
                    node.Statement,
                    ctx.ItemInstance);
            // The reason is passed as the EWI text, so the output comment explains why this import
            // statement was left untransformed.
            var stat = node.CommentOutSqlNodeWithEwiAsQuery(node, ctx, IssueName.FastLoadCommandNotSupported, reason);
            target.Add(stat);
            // The node is marked NotSupported only after the replacement has been added to the
            // target slot.
            node.MarkTransformation(ctx, AssessmentStatus.NotSupported, true, true);
        }
    }
}
