/*
 * Rewrites a non-DISTINCT LISTAGG call whose value type cannot be resolved by converting the value
 * with ToVarchar, then wrapping it in NullIfEmpty and passing it to the inherited guarded LISTAGG
 * builder.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.RSToSnow;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSListAggUnresolvedValueReplacer : RSListAggReplacerBase
{
    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh + 1;

    protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext context)
    {
        ListAggCall admittedCall;
        return TryGetAdmittedCall(node, out admittedCall)
            && !admittedCall.IsDistinct
            && !GetValueType(admittedCall, context).HasValue;
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
    {
        ListAggCall admittedCall;
        TryGetAdmittedCall(node, out admittedCall);

        return CreateGuardedListAgg(
            node,
            admittedCall,
            NullIfEmpty(ToVarchar(admittedCall.Value)),
            GetPostFunctions(node),
            ctx
        );
    }
}
