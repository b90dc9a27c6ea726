/*
 * Replaces BFILENAME calls with an invocation of the BFILENAME_UDF helper function from the
 * context's UdfManager, passing the original argument list.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.Functions;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraBfilenameFunctionReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, OraToSnowContext>
{
    private const string Bfilename = "BFILENAME";
    private const string BFileUdfName = "BFILENAME_UDF";

    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
    {
        // Matching compares the function's name in its original format against BFILENAME, ignoring
        // case, so bfilename and BFileName are matched too.
        return FunctionArgumentUtils.GetFunctionName(node, NameFormat.Original).Equals(Bfilename, StringComparison.OrdinalIgnoreCase);
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        return ctx.UdfManager.GetUdfInvocation(BFileUdfName, node.ArgumentList, ctx);
    }
}
