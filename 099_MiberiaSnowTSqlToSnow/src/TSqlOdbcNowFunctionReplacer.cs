/*
 * Rewrites the ODBC scalar escape {fn NOW()} into CURRENT_TIMESTAMP passed through
 * DateFunctionUtils.CastToTimestamp, replacing the whole ODBC wrapper node.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.TSqlToSnow;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlOdbcNowFunctionReplacer
    : TSqlSingleReplaceAstDelegate<TSqlOdbcScalarFunction, SqlExpr, TSqlToSnowContext>
{
    private const string NOW = "NOW";
    private const string CURRENTTIMESTAMP = "CURRENT_TIMESTAMP";

    //This NOW function is ODBC is the same that GETDATE / SYSDATETIME / SYSDATETIMEOFFSET in TSQL
    //https://learn.microsoft.com/en-us/previous-versions/sql/sql-server-2012/ms187366(v=sql.110)#a-using-scalar-functions
    //NOW() SYS.DATETIMEOFFSET SYSDATETIME() GETDATE() CURRENT_TIMESTAMP all return the date with datetime format
    public override PriorityLevel SCPriority => PriorityLevel.Low;

    protected override bool IsApplicable(TSqlOdbcScalarFunction node, TSqlToSnowContext context)
    {
        // The inner call must be a SqlFunctionExpr, and only the last part of its name is
        // compared, case-insensitively. For example, {fn now()} matches and {fn CURDATE()} does
        // not.
        return node.Function is SqlFunctionExpr sqlFunctionExpr &&
               sqlFunctionExpr.Name.GetEnd().Text.Equals(NOW, StringComparison.OrdinalIgnoreCase);
    }

    protected override SqlExpr NewNode(TSqlOdbcScalarFunction node, TSqlToSnowContext ctx)
    {
        // A fresh function expression is built from the name alone, so nothing from the original
        // call is copied into the result.
        var functionName = Sql.SingleNameExpr(CURRENTTIMESTAMP);
        return    DateFunctionUtils.CastToTimestamp(Sql.FunctionExpr(functionName));
    }
}
