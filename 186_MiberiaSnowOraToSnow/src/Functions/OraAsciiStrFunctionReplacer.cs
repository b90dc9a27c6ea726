/*
 * Replaces each ASCIISTR call with an invocation of the ASCIISTR_UDF helper function, which it
 * gets from the context's UdfManager and passes the call's argument list.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.Functions;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraAsciiStrFunctionReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, OraToSnowContext>
{
    private const string AsciiStr = "ASCIISTR";
    protected override object SelectionKey => AsciiStr;

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        var asciiStrUdfName = "ASCIISTR_UDF";
        return ctx.UdfManager.GetUdfInvocation(asciiStrUdfName, node.ArgumentList, ctx);
    }
}
