/*
 * Replaces a built-in SQLERRM call for the current message, inside an exception handler, with the
 * bare name SQLERRM.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities;
using static Miberia.Snow.Common.FunctionArgumentUtils;
using static Miberia.AnsiSql.AST.SqlEmitExt;

namespace Miberia.Snow.OraToSnow.Functions;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraSqlErrmFunctionReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    /// <summary>
    /// Returns a single selection key, which is the same key the null-argument SQLERRM replacer
    /// uses.
    /// </summary>
    protected override object[] GetSelectionKeys()
    {
        return ["SQLERRM"];
    }

    protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
    {
        // Outside an exception handler, for user-defined SQLERRM, or for calls that are not
        // current-message calls, the call is left alone.
        return context.IsInsideExceptionHandler && OraSqlErrmReplacerUtils.IsBuiltInFunction(node, context) && OraSqlErrmReplacerUtils.IsCurrentMessageCall(node);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        return Sql.SingleNameExpr((SqlIdent)"SQLERRM");
    }
}
