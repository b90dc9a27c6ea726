/*
 * Replaces a PRINT statement from either TSql or Sy sources with a call to the LOG_INFO_UDP
 * procedure, whose only argument is the printed expression, obtained through the context's
 * UdfManager.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common.Replacers;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlPrintReplacer : BaseTopLevelReplaceAstDelegate<TSqlPrint, SqlCall, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Medium;
    protected override SqlCall NewNode(TSqlPrint node, TSqlToSnowContext ctx)
    {
        // The argument list always holds exactly one argument, the PRINT's string expression taken
        // as it stands.
        var args = new List<SqlArgumentBase>
        {
            Sql.Argument(node.StringExpression)
        };

        SqlArgumentList listOfParams = Sql.ArgumentList(args);

        return ctx.UdfManager.GetUdpInvocation(
            functionName: "LOG_INFO_UDP",
            argumentList: listOfParams,
            ctx
        );
    }
}
