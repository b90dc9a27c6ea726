/*
 * Dispatches each script statement to one of the imported statement handlers and forwards the
 * walker's callbacks to it. IsApplicable picks the first handler, by descending priority, whose
 * own IsApplicable accepts the node, and stores it in the local context. BeforeChildren,
 * AfterChildren, EnterNode, ReplaceNode, ExitNode and comment preservation then all go to that
 * stored handler. When no handler accepts the node, IsApplicable returns false and none of them is
 * called.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Transact.Script.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlsStatReplacer : TSqlMultiReplaceAstDelegate<TSqlsStat, ITSqlsStatement, TSqlToSnowContext, TSqlsStatReplacerContext>
{
    private readonly List<ITSqlsStatHandler> handlers;
    private List<ITSqlsStatHandler> sortedHandlers;

    public override bool AutoPreserveComments(TSqlsStatReplacerContext localCtx) => localCtx.HandlerFound.AutoPreserveComment;
    /// <summary>
    /// Highest priority ranks this dispatcher ahead of other delegates registered for statement
    /// nodes.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    [ImportingConstructor]
    public TSqlsStatReplacer([ImportMany] IEnumerable<ITSqlsStatHandler> handlers)
    {
        this.handlers = handlers.ToList();
    }

    /// <summary>
    /// The list is sorted once on first use and cached; OrderByDescending is stable, so handlers of
    /// equal priority keep their import order.
    /// </summary>
    private List<ITSqlsStatHandler> SortedHandlers => sortedHandlers ?? (sortedHandlers = handlers.OrderByDescending(h => h.SCPriority).ToList());

    protected override void BeforeChildren(TSqlsStat node, TSqlToSnowContext ctx, ref TSqlsStatReplacerContext localCtx)
    {
        localCtx.HandlerFound.BeforeChildren(node, ctx);
    }

    protected override void AfterChildren(TSqlsStat node, TSqlToSnowContext ctx, ref TSqlsStatReplacerContext localCtx)
    {
        localCtx.HandlerFound.AfterChildren(node, ctx);
    }

    protected override void EnterNode(TSqlsStat node, TSqlToSnowContext ctx, ref TSqlsStatReplacerContext localCtx)
    {
        localCtx.HandlerFound.EnterNode(node, ctx);
    }

    protected override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context, out TSqlsStatReplacerContext localCtx)
    {
        // The local context is reset for each node, so a handler chosen for one statement never
        // carries over to the next.
        localCtx = default;
        localCtx.HandlerFound = SortedHandlers
            .FirstOrDefault(handler => handler.IsApplicable(node, context), null);

        return localCtx.HandlerFound is not null;
    }

    protected override bool ReplaceNode(TSqlsStat node, TSqlToSnowContext ctx, ref TSqlsStatReplacerContext localCtx, out ITSqlsStatement[] result) => localCtx.HandlerFound.ReplaceNode(node, ctx, out result);

    protected override void ExitNode(TSqlsStat node, TSqlToSnowContext ctx, ref TSqlsStatReplacerContext localCtx)
    {
        localCtx.HandlerFound.ExitNode(node, ctx);
    }
}
