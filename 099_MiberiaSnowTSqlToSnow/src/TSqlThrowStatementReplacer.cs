using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Translates TSQL THROW statement
/// THROW [error_number, message_string, state_number]
/// Snow: THROW_UDP(error_number, message_string, state_number)
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlThrowStatementReplacer : TopLevelUnitReplaceAstDelegate<TSqlThrowStatement, SqlCall, TSqlToSnowContext>
{
    /// <summary>
    /// Name under which the helper procedure is registered and invoked.
    /// </summary>
    private const string ThrowUdp = "THROW_UDP";
    
    public override PriorityLevel SCPriority => PriorityLevel.High;
    
    protected override bool IsApplicable(TSqlThrowStatement node, TSqlToSnowContext context)
    {
        // A bare THROW with no arguments is not rewritten.
        return node.ExprSequence.Any();
    }
    
    protected override bool ReplaceTopLevel(TSqlThrowStatement node, TSqlToSnowContext ctx, out SqlCall result)
    {
        // Pass every THROW argument to THROW_UDP
        // THROW syntax: THROW [error_number, message_string, state_number]
        var arguments = new List<SqlArgumentBase>();
        
        foreach (var expr in node.ExprSequence)
        {
            // Arguments are passed in source order, so positions match THROW's error number,
            // message and state.
            arguments.Add(Sql.Argument(expr));
        }
        
        // Register THROW_UDP UDP
        ctx.UdfManager?.AddUDF(ThrowUdp, ctx);
        
        // Generate call to THROW_UDP procedure
        result = ctx.UdfManager?.GetUdpInvocation(
            ThrowUdp,
            Sql.ArgumentList(arguments),
            ctx);
        
        // Reports success even when result is null.
        return true;
    }
}
