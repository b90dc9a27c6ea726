/*
 * Replaces a script statement whose export cannot be transformed with a commented-out query. The
 * query carries an ApplyNotSupported EWI that states the reason, and the node is recorded as
 * NotSupported for assessment. IsApplicable and Transform each compute the reason from the
 * statement and the item instance. A null or empty reason leaves the statement untouched.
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
    public class TdsToSSUnsupportedExportStatementsTransformer :
        TdBaseTransformAstDelegate<TdsStatementSColon, T12ScriptsToSnowTransformerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Red;

        protected override void BeforeChildren(TdsStatementSColon node, T12ScriptsToSnowTransformerContext ctx)
        {
            ctx.Visitor.SkipChildren(false);
            base.BeforeChildren(node, ctx);
        }

        protected override bool IsApplicable(TdsStatementSColon delegator, T12ScriptsToSnowTransformerContext context)
            => !string.IsNullOrEmpty(delegator?.Statement?.GetExportScriptNotTransformedReason(context.ItemInstance));

        protected override void Transform(TdsStatementSColon node, IBuilderSlot target, T12ScriptsToSnowTransformerContext ctx)
        {
            var reason = node.Statement.GetExportScriptNotTransformedReason(ctx.ItemInstance);
            // Transform checks the reason again, so if it is empty nothing is added to the target.
            if (string.IsNullOrEmpty(reason))
            {
                return;
            }

            var stat = node.CommentOutSqlNodeWithEwiAsQuery(node, ctx, IssueName.ApplyNotSupported, reason);
            target.Add(stat);
            // The node is marked NotSupported only after the commented-out replacement has been
            // added.
            node.MarkTransformation(ctx, AssessmentStatus.NotSupported, true, true);
        }
    }
}
