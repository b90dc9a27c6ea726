using System.ComponentModel.Composition;
using System.Linq;

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript;

/// <summary>
/// Splices the <see cref="TSqlForwardGotoSkipShape"/> on the compound root so the block-initial 'IF @@ERROR &gt; 0' goto lands INSIDE the block, as an
/// 'IF SQLCODE &lt; 0' guarding the rest of the body. Applies when the block holds a label claimed as a forward skip target.
/// </summary>
[Export(typeof(ITSqlStatHandler))]
public class TSqlToSSForwardGotoSkipInBlockReplacer : TSqlStatHandler
{
    public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
    {
        // Needs a non-empty skip claim; the block qualifies only if one of its own top-level
        // labelled statements is claimed, not a nested one.
        if (node.Stat is SqlCompoundStat compoundStat
            && context.ShouldMigrateToSnowScript
            && context.GotoForwardSkipClaim is { IsEmpty: false } claim)
        {
            return compoundStat.Statements.Any(statement =>
                statement is TSqlLabeledMultiStat labeled && claim.ContainsLabel(labeled.Label?.LabelName?.GetName()));
        }

        return false;
    }

    protected override SqlStat[] NewNodes(TSqlStat node, TSqlToSnowContext ctx)
    {
        if (node.Stat is not SqlCompoundStat compoundStat)
        {
            return null;
        }

        // A null result from the shape means the block does not fit, and the node is left
        // unreplaced.
        var rewritten = TSqlForwardGotoSkipShape.Rewrite(compoundStat.Statements, ctx.GotoForwardSkipClaim, ctx.ItemInstance);
        if (rewritten == null)
        {
            return null;
        }

        var replacement = compoundStat.Copy(
            Sequence.Create(rewritten.ToArray()),
            trackerTokenSource: ctx);
        return [TSqlStatHandler.TSql.Stat(replacement, true)];
    }
}
