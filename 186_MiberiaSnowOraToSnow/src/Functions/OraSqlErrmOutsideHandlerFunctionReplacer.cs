using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow.Functions
{
    /// <summary>
    /// Handles Oracle built-in SQLERRM called outside the exception section of a PL/SQL
    /// program unit.  It does not replace the call: it only checks applicability and adds
    /// the EWI comment.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraSqlErrmOutsideHandlerFunctionReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
    {
        /// <summary>
        /// Passed as the EWI argument so the comment names the construct that is left unconverted.
        /// </summary>
        private const string PendingNodeName = "SQLERRM OUTSIDE AN EXCEPTION HANDLER";

        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override object SelectionKey => "SQLERRM";

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            // Inside a handler SQLERRM has a current error; outside it there is none, so only
            // these calls get the warning.
            return !context.IsInsideExceptionHandler
                && OraSqlErrmReplacerUtils.IsBuiltInFunction(node, context)
                && OraSqlErrmReplacerUtils.IsCurrentMessageCall(node);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            // The call is returned unchanged; the decoration is the only effect.
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.OraSqlErrmException, CommentPos.Right, PendingNodeName);

            return node;
        }
    }

    /// <summary>
    /// Handles the Oracle SQLERRM pseudo-column / variable reference (no parentheses) called
    /// outside the exception section of a PL/SQL program unit.  Same policy as
    /// <see cref="OraSqlErrmOutsideHandlerFunctionReplacer"/>: only the EWI comment is added.
    /// References that are the name of a function invocation are not considered.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraSqlErrmOutsideHandlerNameReplacer : OraSingleReplaceAstDelegate<SqlSingleNameExpr, SqlExpr, OraToSnowContext>
    {
        /// <summary>
        /// Same EWI argument as the function-call form, so both spellings produce the same warning
        /// text.
        /// </summary>
        private const string PendingNodeName = "SQLERRM OUTSIDE AN EXCEPTION HANDLER";

        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override bool IsApplicable(SqlSingleNameExpr node, OraToSnowContext context)
        {
            // A name that is the callee of a function call is left to the function-call replacers,
            // so one SQLERRM never gets two warnings.
            return !context.IsInsideExceptionHandler
                && context.Parent is not SqlFunctionExpr
                && OraSqlErrmReplacerUtils.IsBuiltInVariable(node, context);
        }

        protected override SqlExpr NewNode(SqlSingleNameExpr node, OraToSnowContext ctx)
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.OraSqlErrmException, CommentPos.Right, PendingNodeName);

            return node;
        }
    }
}
