/*
 * Handles EXECUTE IMMEDIATE statements whose body is an expression without named USING bindings.
 * These are the statements the named USING path does not take, and they are passed to
 * NormalizeAndLowerIfNeeded.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQExecuteImmediatePassThroughReplacer : BQExecuteImmediateReplacerBase
{
    protected override bool IsApplicable(SqlExecute execute, BQToSnowContext context)
    {
        // A statement whose body cannot be read as an EXECUTE IMMEDIATE expression is not
        // applicable here.
        if (!TryGetExecuteImmediateBodyExpr(execute, out var executeBody))
            return false;

        return !HasNamedUsingBindings(executeBody);
    }

    protected override SqlStat NewNode(SqlExecute execute, BQToSnowContext ctx)
        => BQExecuteImmediateSnowflakeLowering.NormalizeAndLowerIfNeeded(execute, ctx);
}
