/*
 * Rewrites a LISTAGG call whose value has a text type by wrapping that value in NullIfEmpty and
 * passing it to the guarded LISTAGG builder inherited from RSListAggReplacerBase. A DISTINCT call
 * is admitted only when it has no WITHIN GROUP clause.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;

namespace Miberia.Snow.RSToSnow;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSListAggTextValueReplacer : RSListAggReplacerBase
{
    /// <summary>
    /// Ranks one step above RSListAggUnresolvedValueReplacer, which uses VeryHigh + 1.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh + 2;

    protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext context)
    {
        ListAggCall admittedCall;
        return TryGetAdmittedCall(node, out admittedCall)
            && (!admittedCall.IsDistinct || admittedCall.WithinGroup == null)
            && IsText(GetValueType(admittedCall, context), context);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
    {
        ListAggCall admittedCall;
        // The boolean result is not checked here; this relies on IsApplicable having already
        // admitted the same node.
        TryGetAdmittedCall(node, out admittedCall);

        return CreateGuardedListAgg(
            node,
            admittedCall,
            NullIfEmpty(admittedCall.Value),
            GetPostFunctions(node),
            ctx
        );
    }
}
