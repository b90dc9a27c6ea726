/*
 * Replaces an ODBC scalar function escape with its inner function call, which keeps the same form.
 * When the function name contains "_UDF", it also adds an EWI and registers the ODBC UDF with the
 * context's UDF manager.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.TSqlToSnow;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlOdbcScalarFunctionReplacer : TSqlSingleReplaceAstDelegate<TSqlOdbcScalarFunction, SqlExpr, TSqlToSnowContext>
{
    private const string OdbcName = "ODBC";
    private const string UdfName = "_UDF";

    protected override bool IsApplicable(TSqlOdbcScalarFunction node, TSqlToSnowContext context)
    {
        // Only escapes wrapping a SqlFunctionExpr are taken; any other inner node leaves the
        // escape untouched.
        return node.Function is SqlFunctionExpr;
    }

    protected override SqlExpr NewNode(TSqlOdbcScalarFunction node, TSqlToSnowContext ctx)
    {
        var function = node.Function;
        // This is a substring test, so "_UDF" anywhere in the function name triggers the UDF path.
        if (function is SqlFunctionExpr sqlFunctionExpr && sqlFunctionExpr.GetFunctionName().Contains(UdfName))
        {
            EwiProcessor.AddEwiDecoration(function, ctx, IssueName.OdbcFunctionUDF, CommentPos.None);
            // When no UDF manager is present, the EWI is still added but no UDF is registered.
            ctx.UdfManager?.AddUDF(OdbcName, ctx);
        }
        //All ODBC functions share the same representation as Transact with the exception to NOW function:
        //https://learn.microsoft.com/en-us/previous-versions/sql/sql-server-2012/ms187366(v=sql.110)#a-using-scalar-functions
        return function;
    }
}
