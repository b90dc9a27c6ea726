using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Handles OraErrorLoggingClause which represents the "LOG ERRORS INTO table" clause
    /// in DELETE, INSERT, and MERGE statements.
    ///
    /// For DELETE statements, this is reported as not-supported error and commented out.
    /// For INSERT and MERGE statements, this is reported with the target table name and commented out.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraErrorLoggingClauseReplacer : SingleReplaceAstDelegate<OraErrorLoggingClause, OraErrorLoggingClause, OraToSnowContext>
    {
        protected override void BeforeChildren(OraErrorLoggingClause node, OraToSnowContext ctx)
        {
            base.BeforeChildren(node, ctx);
            // The children are visited as usual, so they are processed once before the clause is
            // commented out.
        }

        protected override OraErrorLoggingClause NewNode(OraErrorLoggingClause node, OraToSnowContext ctx)
        {
            if (Decorations.GetShouldNodeBeRemoved(node, ctx.ItemInstance))
                return null;

            // DELETE gets the not-supported issue; INSERT and MERGE get the comment issue.
            var issue = ctx.Parent is OraDeleteStatement
                ? IssueName.IsaNotSupportedLogErrorsDeleteSf
                : IssueName.IsaCommentLogErrors;

            var ewiArguments = GetEwiArguments(node, ctx, issue);
            EwiProcessor.AddEwiDecoration(node, ctx, issue, CommentPos.Above, ewiArguments);

            // The clause is commented out rather than removed, so it stays visible beside its
            // warning.
            PrettyPrinter.CommentOut(ctx.ItemInstance, node);

            return node;
        }

        private string[] GetEwiArguments(OraErrorLoggingClause node, OraToSnowContext ctx, IssueName issue)
        {
            if (issue == IssueName.IsaNotSupportedLogErrorsDeleteSf)
                return [NamingUtils.GetNodeTypeName(node).ToUpper()];

            // IsaCommentLogErrors expects 1 argument - the table name
            var tableName = Decorations.GetErrorLoggingClauseTargetTableName(node, ctx.ItemInstance);

            // Falls back to the node type name when no target table name was recorded, so the
            // issue always gets one argument.
            return [!string.IsNullOrEmpty(tableName) ? tableName : NamingUtils.GetNodeTypeName(node).ToUpper()];
        }
    }
}
