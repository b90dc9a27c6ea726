using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;

using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// T12 replacer delegate for <see cref="TdEcho"/> -> <see cref="SqlFunctionExpr"/>.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdEchoReplacer : TdSingleReplaceAstDelegate<TdEcho, SqlFunctionExpr, T12ToSnowReplacerContext>
{
    /// <summary>
    /// News the node.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="ctx">The CTX.</param>
    /// <returns></returns>
    protected override SqlFunctionExpr NewNode(TdEcho node, T12ToSnowReplacerContext ctx)
    {
        // The echoed literal is passed unchanged as the only argument to SYSTEM$LOG_INFO.
        var logArguments = new SqlArgument[] { Sql.Argument(node.Literal) };
        var functionExpr = Sql.FunctionExpr(
            Sql.SingleNameExpr("SYSTEM$LOG_INFO"),
            Sql.ArgumentList(logArguments)
        );
        // The call is marked with an issue because logging cannot reproduce the swallowing of the
        // print result that ECHO performs.
        EwiProcessor.AddEwiDecoration(functionExpr, ctx, IssueName.EchoTransformedToSystemLog);
        return functionExpr;
    }
}
