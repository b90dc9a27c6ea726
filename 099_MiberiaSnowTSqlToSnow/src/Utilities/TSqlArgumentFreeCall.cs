using Miberia.AnsiSql.AST;
using Miberia.Common.Utils;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.TSqlToSnow.PreProcessRules;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities;

public static class TSqlArgumentFreeCall
{
    /// <summary>
    /// Whether a call that carries no arguments can reach its callee through the dynamic call path.
    /// The call must be embedded in a procedural block and have no parameters nor emitted arguments.
    /// For the placeholder callee of a variable-procedure execution, no callee may be recorded as
    /// ambiguous; otherwise the call's callee identity must be known and not recorded as ambiguous.
    /// </summary>
    public static bool IsDynamicCallBindingEstablished(TSqlExecuteBody body, int emittedArgumentCount, TSqlToSnowContext ctx)
    {
        // Any parameter or emitted argument rules out the argument-free path, whatever the callee.
        if (!ctx.IsEmbeddedInProceduralBlock
            || body.Parameters.Count > 0
            || emittedArgumentCount > 0)
        {
            return false;
        }
        var ambiguous = TSqlDecorations.GetAmbiguousCalleeIdentities(ctx.ItemInstance);
        // Without a recorded ambiguity set the binding cannot be checked, so the call is treated
        // as unbound.
        if (ambiguous is null)
        {
            return false;
        }
        var moduleName = body.ModuleName.Name.GetName(NameFormat.DescriptorObjectKeyCode);
        if (ProcedureConstants.DynamicSqlPlaceholderPattern.IsMatch(moduleName))
        {
            // A placeholder callee has no fixed identity, so it is bound only when no callee at
            // all is ambiguous.
            return ambiguous.Count is 0;
        }
        var identity = TSqlExecuteCalleeCensusPreprocess.CalleeIdentity(body);
        // A callee whose identity cannot be worked out is treated as unbound.
        return identity is not null && !ambiguous.Contains(identity, TSqlRoutineName.Comparer);
    }
}
