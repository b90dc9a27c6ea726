using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Common.Collections;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
///     Handles ENABLE / DISABLE TRIGGER statements.
///     Snowflake has no trigger enable/disable switch, so these statements cannot be
///     ported.
///     ALTER TRIGGER <schema.name> (ENABLE | DISABLE | ...)
///     ALTER TRIGGER <schema.name> ON (DATABASE | ALL SERVER) (ENABLE | DISABLE | ...)
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlEnableDisableTriggerStatementPreprocess
    : BaseSearchAstDelegate<TSqlEnableDisableTriggerStatement, TSqlPreProcessContext>
{
    protected override void Visit(TSqlEnableDisableTriggerStatement node, TSqlPreProcessContext ctx)
    {
        // Statements that sit directly inside a batch get no issue comment.
        if (IsDirectlyInABatch(ctx.GetParents()))
        {
            return;
        }

        // The cast assumes every matched node is a TSqlEnableDisableTrigger; its action text is
        // passed into the issue comment.
        Decorations.SetIssueCodeForComment(
            node,
            ctx.ItemInstance,
            IssueName.UnsupportedTriggerEnableDisable,
            node.Actions.Text);
    }

    // True when the trigger statement sits directly inside a batch statement
    // (TSqlsBatch -> TSqlsStat -> ...).
    private static bool IsDirectlyInABatch(ArrayList<Compound>.Array parents)
    {
        // Walks the ancestors from the first entry; only statement wrappers may appear before the
        // batch.
        for (var i = 0; i < parents.Count; i++)
        {
            if (parents[i] is TSqlsBatch)
            {
                return true; // reached the batch boundary through batch statements only
            }

            if (parents[i] is not (TSqlStat or TSqlsStat))
            {
                return false; // any other ancestor => standalone (non-batch) statement
            }
        }

        // Running out of parents without reaching a batch counts as not in a batch, so the issue
        // is still recorded.
        return false;
    }
}
