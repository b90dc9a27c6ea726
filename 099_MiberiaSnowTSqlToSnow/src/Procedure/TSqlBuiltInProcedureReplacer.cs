/*
 * Handles EXECUTE calls to built-in system procedures. A replication RAISERROR call is converted
 * into a new statement when that is possible. Other calls are kept as they are and marked
 * unsupported with an EWI.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlBuiltInProcedureReplacer : TSqlSingleReplaceAstDelegate<SqlExecute, ISqlStatement, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => (PriorityLevel)10;

    protected override bool IsApplicable(SqlExecute node, TSqlToSnowContext context)
    {
        // Only T-SQL execute bodies that name a module are considered.
        if (node.ExecuteBody is not TSqlExecuteBody executeBody)
        {
            return false;
        }

        if (TSqlMsReplRaiseErrorCall.IsConvertible(node, context))
        {
            return true;
        }

        // The module name is normalised to its system-procedure form before being split on dots.
        var fullNameValue = TSqlBuiltInProcedureSignatures.AsSystemProcedureName(executeBody.ModuleName.Name);
        var names = fullNameValue.Split('.');

        // A qualified name only passes when the part before the procedure is exactly "sys", which
        // is a case-sensitive check. For example, "dbo.sp_x" is rejected, while an unqualified
        // "sp_x" goes on to the later checks.
        if (names.Length > 1 && !names[names.Length-2].Equals("sys"))
        {
            return false;
        }

        // Procedures that are converted to helpers are left to other delegates.
        if (TSqlBuiltInProcedureSignatures.IsConvertedToHelper(fullNameValue)) 
        {
            return false;
        }

        // A null resolver or a missing symbol makes the pattern fail, so the method returns false.
        return context.SymbolResolver?.GetSymbol<IProcedureSymbol>(fullNameValue) is {IsBuiltInElement: true};
    }

    protected override void BeforeChildren(SqlExecute node, TSqlToSnowContext ctx)
    {
        if (!TSqlMsReplRaiseErrorCall.IsConvertible(node, ctx))
        {
            var executeBody = (TSqlExecuteBody)node.ExecuteBody;
            // The unsupported warning is attached before the children are visited, and the call
            // itself is left in the output.
            TSqlBuiltInProcedureHandling.KeepUnsupported(node, ctx, EwiProcessor, executeBody.ModuleName.Name.GetName());
        }

        base.BeforeChildren(node, ctx);
    }

    protected override ISqlStatement NewNode(SqlExecute node, TSqlToSnowContext ctx)
    {
        // The conversion check runs on the original node, while TryCreateCall receives the
        // transformed node as well. If creation fails, the node is returned unchanged.
        if (ctx.OriginalNode is SqlExecute sqlExecute
            && TSqlMsReplRaiseErrorCall.IsConvertible(sqlExecute, ctx)
            && TSqlMsReplRaiseErrorCall.TryCreateCall(sqlExecute, node, ctx, out var call))
        {
            return call;
        }

        return node;
    }
}
