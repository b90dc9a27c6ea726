using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Marks a call of a dynamic management function, which Snowflake does not have, with the issue
/// its subclass gives for the function's name; the call itself is kept.
/// </summary>
public abstract class TSqlDynamicManagementFunctionReplacer
    : TSqlSingleReplaceAstDelegate<SqlTableValuedFunctionCall, SqlTableValuedFunctionCall, TSqlToSnowContext, TSqlDynamicManagementFunctionLocalContext>
{
    protected readonly TableValuedFunctionCallCommonReplacer CommonReplacer;

    protected TSqlDynamicManagementFunctionReplacer(TableValuedFunctionCallCommonReplacer commonReplacer)
    {
        CommonReplacer = commonReplacer;
    }

    protected abstract bool IsMarkedFunctionName(string objectName);

    /// <summary>
    /// The issue the built table-valued call replacer gives a function it does not know.
    /// </summary>
    protected virtual IssueName GetIssue(string objectName)
    {
        return IssueName.FunctionNotAvailable;
    }

    protected override bool IsApplicable(SqlTableValuedFunctionCall node, TSqlToSnowContext context,
        out TSqlDynamicManagementFunctionLocalContext localCtx)
    {
        localCtx = default;
        // The name is read as the common replacer reads a table function's name: without its schema
        // (sys.dm_exec_query_plan -> dm_exec_query_plan), then qualified.
        var objectName = CommonReplacer.GetMappedFunctionName(node, name => IsMarkedFunctionName(name) ? name : null);
        if (!IsMarkedFunctionName(objectName))
        {
            return false;
        }

        localCtx.Issue = GetIssue(objectName);
        return true;
    }

    protected override SqlTableValuedFunctionCall NewNode(SqlTableValuedFunctionCall node, TSqlToSnowContext ctx,
        ref TSqlDynamicManagementFunctionLocalContext localCtx)
    {
        EwiProcessor.AddEwiDecoration(node, ctx, localCtx.Issue);
        return node;
    }
}
