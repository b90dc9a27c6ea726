using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript;

/// <summary>
/// Splices the <see cref="TSqlErrorGuardShape"/> on the compound root so the error guard statements are rewritten
/// inside the block. Applies only when no forward-skip goto labels are registered.
/// </summary>
[Export(typeof(ITSqlStatHandler))]
public class TSqlToSSErrorGuardInBlockReplacer : TSqlStatHandler
{
    public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
    {
        // Runs only when no forward-skip labels are registered, so it does not compete with the
        // forward skip replacer over the same block.
        return node.Stat is SqlCompoundStat compoundStat
               && context.ShouldMigrateToSnowScript
               && (context.GotoForwardSkipLabels == null || context.GotoForwardSkipLabels.Count == 0)
               && TSqlErrorGuardShape.HoldsErrorGuard(compoundStat.Statements, context);
    }

    protected override SqlStat[] NewNodes(TSqlStat node, TSqlToSnowContext ctx)
    {
        if (node.Stat is not SqlCompoundStat compoundStat)
        {
            // Returning null here means no replacement is made.
            return null;
        }

        var rewritten = TSqlErrorGuardShape.Rewrite(compoundStat.Statements, ctx);
        if (rewritten == null)
        {
            return null;
        }

        // The rewritten statements replace the body of a copy of the block rather than of the
        // original node.
        var replacement = compoundStat.Copy(
            Sequence.Create(rewritten.ToArray()),
            trackerTokenSource: ctx);
        return [TSql.Stat(replacement, true)];
    }
}
