/*
 * Comments out procedure calls that preprocessing marked for removal or for issue 116, and any
 * DBMS_ERRLOG.CREATE_ERROR_LOG call. Calls marked for removal are commented out with no issue. The
 * others get the issue comment above them. When a table name is known, an ALTER TABLE statement
 * that turns on error logging for it is queued with the deployment setup manager.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.PreProcessRules;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Handles DBMS_ERRLOG.CREATE_ERROR_LOG calls.
    /// Preprocess marks calls for comment-out with EWI and removal; this delegate applies the EWI and comments out the node.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraDbmsErrlogCreateErrorLogReplacer : SingleReplaceAstDelegate<OraPlProcedureCall, OraPlProcedureCall, OraToSnowContext>
    {
        /// <summary>
        /// Collects the setup statements that are emitted alongside the converted code.
        /// </summary>
        private readonly IDeploymentSetupManager _setupManager;

        [ImportingConstructor]
        public OraDbmsErrlogCreateErrorLogReplacer(IDeploymentSetupManager setupManager)
        {
            _setupManager = setupManager;
        }

        public override PriorityLevel SCPriority => PriorityLevel.Normal;

        /// <summary>
        /// Any one of the three checks is enough: the removal flag, the issue 116 marker, or the
        /// call's own shape.
        /// </summary>
        protected override bool IsApplicable(OraPlProcedureCall node, OraToSnowContext ctx)
        {
            return Decorations.GetShouldNodeBeRemoved(node, ctx.ItemInstance)
                || Decorations.GetIssueCodeForComment(node, ctx.ItemInstance) == IssueName.SqlServerConversionTool_Error116
                || OraDbmsErrlogPreProcess.IsDbmsErrlogCreateErrorLog(node);
        }

        protected override void BeforeChildren(OraPlProcedureCall node, OraToSnowContext ctx)
        {
            base.BeforeChildren(node, ctx);
            // Children are not visited, because the whole call is emitted as a comment.
            ctx.Visitor.SkipChildren();
        }

        protected override OraPlProcedureCall NewNode(OraPlProcedureCall node, OraToSnowContext ctx)
        {
            // The removal path adds no issue comment and no setup statement.
            if (Decorations.GetShouldNodeBeRemoved(node, ctx.ItemInstance))
            {
                PrettyPrinter.CommentOut(ctx.ItemInstance, node, default(ImmutableArray<string>));
                return node;
            }

            var issueCodeParams = Decorations.GetIssueCodeForCommentParams(node, ctx.ItemInstance);
            // Without stored parameters, the table name comes from the call's DML table argument.
            // A null name becomes an empty string, so the issue still gets one parameter but no
            // ALTER statement is built.
            if (issueCodeParams.Length == 0)
                issueCodeParams = new[] { OraDbmsErrlogPreProcess.ExtractDmlTableNameArgument(node) ?? string.Empty };
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.SqlServerConversionTool_Error116, CommentPos.Above, issueCodeParams);
            PrettyPrinter.CommentOut(ctx.ItemInstance, node, default(ImmutableArray<string>));
            var tableName = issueCodeParams.Length > 0 ? issueCodeParams[0] : null;
            // The first issue parameter is taken as the table name. For a call naming EMP, an
            // ALTER statement for EMP is queued.
            if (!string.IsNullOrEmpty(tableName))
            {
                var alterStatement = ErrorTableSelectUtils.BuildAlterTableSetErrorLogging(tableName);
                _setupManager.AddStatement(alterStatement);
            }
            return node;
        }
    }
}
