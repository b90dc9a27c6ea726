/*
 * Marks EXEC sp_addtype calls with an obsolete-admin-function issue in both the "TSql->Snow" and
 * "Sy->Snow" pipelines, leaving the statement itself unchanged. It runs at low priority.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Procedure
{
    /// <summary>
    /// sp_addtype replacer
    /// source code: https://msdn.microsoft.com/en-us/library/ms187372.aspx
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlSpAddTypeProcedureReplacer : TSqlSingleReplaceAstDelegate<SqlExecute, SqlExecute, TSqlToSnowContext>
    {
        private const string SpAddType = "SP_ADDTYPE";
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override bool IsApplicable(SqlExecute node, TSqlToSnowContext context)
        {
            // Only T-SQL execute bodies qualify, and the module name is printed in T-SQL format
            // and compared without regard to case, so "sp_AddType" matches.
            return node.ExecuteBody is TSqlExecuteBody executeBody && executeBody.ModuleName.Name.GetName(NameFormat.TSql).Equals(SpAddType, StringComparison.OrdinalIgnoreCase);
        }

        protected override SqlExecute NewNode(SqlExecute node, TSqlToSnowContext ctx)
        {
            // The issue is attached before the node with SpAddType as its argument, and the same
            // node is returned so the call stays in the output.
            this.EwiProcessor.AddEwiDecoration(node, ctx, IssueName.ObsoleteAdminFunction, Zenletia.Common.AST.CommentPos.PreC, new string[] { SpAddType });
            return node;
        }
    }
}
