/*
 * Supplies overridable visitor hooks for a set of GP AST node types, one per phase (Visit,
 * BeforeChildren, AfterChildren, EnterNode, ExitNode), each tagged with a DelegateRequest
 * attribute that carries the phase and a per-type number. No hook does work of its own: each
 * passes the node and context to the same-phase hook of a more general type. The specific keyword
 * types go to the Keyword hooks, which, like the Operator and Punctuator hooks, go on to the Atom
 * hooks, while the option, comment and copy nodes go to the Compound hooks. A subclass can change
 * a whole family by overriding one general hook, or a single type by overriding its own hook.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

namespace Miberia.GP.Sql.Ast;
/// <summary>
/// Clase basica para el diseño de proveedores de delegados.
/// </summary>
public abstract partial class GPDelegateProvider<TContext> : PgDelegateProvider<TContext>
{
/// <summary>
/// Hooks for GPAnalyzeRootPartitionOption all share the tag value 16 and differ only in the
/// VisitorRequest phase. They forward straight to the Compound hooks, so an override of a Compound
/// hook reaches this node unless the matching hook here is overridden too.
/// </summary>
[DelegateRequest(2, 16, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenAnalyzeRootPartitionOption(GPAnalyzeRootPartitionOption node, TContext ctx)
{
// Forwarding through the virtual BeforeChildrenCompound, rather than doing nothing, keeps any
// subclass logic written for compound nodes running for this node. An override here that does not
// call it cuts that node out of the compound behavior.
BeforeChildrenCompound(node, ctx);
}
[DelegateRequest(2, 16, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenAnalyzeRootPartitionOption(GPAnalyzeRootPartitionOption node, TContext ctx)
{
AfterChildrenCompound(node, ctx);
}
[DelegateRequest(2, 16, VisitorRequest.EnterNode)]
protected virtual void EnterNodeAnalyzeRootPartitionOption(GPAnalyzeRootPartitionOption node, TContext ctx)
{
EnterNodeCompound(node, ctx);
}
/// <summary>
/// Same pattern as the three hooks above: the phase changes, the target is the Compound hook of the
/// same phase.
/// </summary>
[DelegateRequest(2, 16, VisitorRequest.ExitNode)]
protected virtual void ExitNodeAnalyzeRootPartitionOption(GPAnalyzeRootPartitionOption node, TContext ctx)
{
ExitNodeCompound(node, ctx);
}
/// <summary>
/// Among the keyword and atom types here, the second tag values run from 91 to 105 in the
/// alphabetical order of the type names. This CascadedLocal group takes 91 and GPKeyword itself
/// sits at 96.
/// </summary>
[DelegateRequest(2, 91, VisitorRequest.Visit)]
protected virtual void VisitCascadedLocalKeyword(GPCascadedLocalKeyword node, TContext ctx)
{
// Goes through VisitKeyword instead of straight to VisitAtom, so a keyword node takes two steps:
// VisitCascadedLocalKeyword, then VisitKeyword, then VisitAtom. An override of VisitKeyword
// therefore catches this node as well.
VisitKeyword(node, ctx);
}
[DelegateRequest(2, 91, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenCascadedLocalKeyword(GPCascadedLocalKeyword node, TContext ctx)
{
BeforeChildrenKeyword(node, ctx);
}
[DelegateRequest(2, 91, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenCascadedLocalKeyword(GPCascadedLocalKeyword node, TContext ctx)
{
AfterChildrenKeyword(node, ctx);
}
/// <summary>
/// EnterNode and ExitNode hooks forward to their own phase only. The chain never switches phase on
/// the way up, so EnterNodeCascadedLocalKeyword never reaches an ExitNode handler.
/// </summary>
[DelegateRequest(2, 91, VisitorRequest.EnterNode)]
protected virtual void EnterNodeCascadedLocalKeyword(GPCascadedLocalKeyword node, TContext ctx)
{
EnterNodeKeyword(node, ctx);
}
[DelegateRequest(2, 91, VisitorRequest.ExitNode)]
protected virtual void ExitNodeCascadedLocalKeyword(GPCascadedLocalKeyword node, TContext ctx)
{
ExitNodeKeyword(node, ctx);
}
/// <summary>
/// GPExclusiveOrInclusiveKeyword hooks, tag 92, follow the same two-step chain through the Keyword
/// hooks to the Atom hooks.
/// </summary>
[DelegateRequest(2, 92, VisitorRequest.Visit)]
protected virtual void VisitExclusiveOrInclusiveKeyword(GPExclusiveOrInclusiveKeyword node, TContext ctx)
{
VisitKeyword(node, ctx);
}
[DelegateRequest(2, 92, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenExclusiveOrInclusiveKeyword(GPExclusiveOrInclusiveKeyword node, TContext ctx)
{
BeforeChildrenKeyword(node, ctx);
}
[DelegateRequest(2, 92, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenExclusiveOrInclusiveKeyword(GPExclusiveOrInclusiveKeyword node, TContext ctx)
{
AfterChildrenKeyword(node, ctx);
}
[DelegateRequest(2, 92, VisitorRequest.EnterNode)]
protected virtual void EnterNodeExclusiveOrInclusiveKeyword(GPExclusiveOrInclusiveKeyword node, TContext ctx)
{
EnterNodeKeyword(node, ctx);
}
[DelegateRequest(2, 92, VisitorRequest.ExitNode)]
protected virtual void ExitNodeExclusiveOrInclusiveKeyword(GPExclusiveOrInclusiveKeyword node, TContext ctx)
{
ExitNodeKeyword(node, ctx);
}
/// <summary>
/// GPExecuteOptionKeyword hooks, tag 93. Overriding only one phase here, such as Visit, leaves the
/// other four still forwarding to the general keyword hooks.
/// </summary>
[DelegateRequest(2, 93, VisitorRequest.Visit)]
protected virtual void VisitExecuteOptionKeyword(GPExecuteOptionKeyword node, TContext ctx)
{
VisitKeyword(node, ctx);
}
[DelegateRequest(2, 93, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenExecuteOptionKeyword(GPExecuteOptionKeyword node, TContext ctx)
{
BeforeChildrenKeyword(node, ctx);
}
[DelegateRequest(2, 93, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenExecuteOptionKeyword(GPExecuteOptionKeyword node, TContext ctx)
{
AfterChildrenKeyword(node, ctx);
}
[DelegateRequest(2, 93, VisitorRequest.EnterNode)]
protected virtual void EnterNodeExecuteOptionKeyword(GPExecuteOptionKeyword node, TContext ctx)
{
EnterNodeKeyword(node, ctx);
}
[DelegateRequest(2, 93, VisitorRequest.ExitNode)]
protected virtual void ExitNodeExecuteOptionKeyword(GPExecuteOptionKeyword node, TContext ctx)
{
ExitNodeKeyword(node, ctx);
}
/// <summary>
/// GPFormatOptionsKeyword hooks, tag 94, with the same Keyword-then-Atom forwarding.
/// </summary>
[DelegateRequest(2, 94, VisitorRequest.Visit)]
protected virtual void VisitFormatOptionsKeyword(GPFormatOptionsKeyword node, TContext ctx)
{
VisitKeyword(node, ctx);
}
[DelegateRequest(2, 94, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenFormatOptionsKeyword(GPFormatOptionsKeyword node, TContext ctx)
{
BeforeChildrenKeyword(node, ctx);
}
[DelegateRequest(2, 94, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenFormatOptionsKeyword(GPFormatOptionsKeyword node, TContext ctx)
{
AfterChildrenKeyword(node, ctx);
}
[DelegateRequest(2, 94, VisitorRequest.EnterNode)]
protected virtual void EnterNodeFormatOptionsKeyword(GPFormatOptionsKeyword node, TContext ctx)
{
EnterNodeKeyword(node, ctx);
}
[DelegateRequest(2, 94, VisitorRequest.ExitNode)]
protected virtual void ExitNodeFormatOptionsKeyword(GPFormatOptionsKeyword node, TContext ctx)
{
ExitNodeKeyword(node, ctx);
}
/// <summary>
/// GPGroupQueueKeyword hooks, tag 95, also routed through the general keyword hooks.
/// </summary>
[DelegateRequest(2, 95, VisitorRequest.Visit)]
protected virtual void VisitGroupQueueKeyword(GPGroupQueueKeyword node, TContext ctx)
{
VisitKeyword(node, ctx);
}
[DelegateRequest(2, 95, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenGroupQueueKeyword(GPGroupQueueKeyword node, TContext ctx)
{
BeforeChildrenKeyword(node, ctx);
}
[DelegateRequest(2, 95, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenGroupQueueKeyword(GPGroupQueueKeyword node, TContext ctx)
{
AfterChildrenKeyword(node, ctx);
}
[DelegateRequest(2, 95, VisitorRequest.EnterNode)]
protected virtual void EnterNodeGroupQueueKeyword(GPGroupQueueKeyword node, TContext ctx)
{
EnterNodeKeyword(node, ctx);
}
[DelegateRequest(2, 95, VisitorRequest.ExitNode)]
protected virtual void ExitNodeGroupQueueKeyword(GPGroupQueueKeyword node, TContext ctx)
{
ExitNodeKeyword(node, ctx);
}
/// <summary>
/// VisitKeyword is the shared hub for keywords. It is called by each of the twelve specific keyword
/// Visit hooks in this class, and its own tag 96 also lets it handle a GPKeyword node directly.
/// Changing it affects every one of those types whose own hook is not overridden.
/// </summary>
[DelegateRequest(2, 96, VisitorRequest.Visit)]
protected virtual void VisitKeyword(GPKeyword node, TContext ctx)
{
// Passes keywords on to VisitAtom, the same target used by VisitOperator and VisitPunctuator. This
// makes VisitAtom the common end point for all atom-like nodes here.
VisitAtom(node, ctx);
}
[DelegateRequest(2, 96, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenKeyword(GPKeyword node, TContext ctx)
{
BeforeChildrenAtom(node, ctx);
}
[DelegateRequest(2, 96, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenKeyword(GPKeyword node, TContext ctx)
{
AfterChildrenAtom(node, ctx);
}
[DelegateRequest(2, 96, VisitorRequest.EnterNode)]
protected virtual void EnterNodeKeyword(GPKeyword node, TContext ctx)
{
EnterNodeAtom(node, ctx);
}
/// <summary>
/// Example of a full chain: an ExitNode on a GPWithWithoutKeyword runs ExitNodeWithWithoutKeyword,
/// then this method, then ExitNodeAtom. A subclass override of this method intercepts it at the
/// second step.
/// </summary>
[DelegateRequest(2, 96, VisitorRequest.ExitNode)]
protected virtual void ExitNodeKeyword(GPKeyword node, TContext ctx)
{
ExitNodeAtom(node, ctx);
}
/// <summary>
/// GPListOrRangeKeyword hooks, tag 97, forwarding to the keyword hooks.
/// </summary>
[DelegateRequest(2, 97, VisitorRequest.Visit)]
protected virtual void VisitListOrRangeKeyword(GPListOrRangeKeyword node, TContext ctx)
{
VisitKeyword(node, ctx);
}
[DelegateRequest(2, 97, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenListOrRangeKeyword(GPListOrRangeKeyword node, TContext ctx)
{
BeforeChildrenKeyword(node, ctx);
}
[DelegateRequest(2, 97, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenListOrRangeKeyword(GPListOrRangeKeyword node, TContext ctx)
{
AfterChildrenKeyword(node, ctx);
}
[DelegateRequest(2, 97, VisitorRequest.EnterNode)]
protected virtual void EnterNodeListOrRangeKeyword(GPListOrRangeKeyword node, TContext ctx)
{
EnterNodeKeyword(node, ctx);
}
[DelegateRequest(2, 97, VisitorRequest.ExitNode)]
protected virtual void ExitNodeListOrRangeKeyword(GPListOrRangeKeyword node, TContext ctx)
{
ExitNodeKeyword(node, ctx);
}
/// <summary>
/// GPLogOptionsKeyword hooks, tag 98, forwarding to the keyword hooks.
/// </summary>
[DelegateRequest(2, 98, VisitorRequest.Visit)]
protected virtual void VisitLogOptionsKeyword(GPLogOptionsKeyword node, TContext ctx)
{
VisitKeyword(node, ctx);
}
[DelegateRequest(2, 98, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenLogOptionsKeyword(GPLogOptionsKeyword node, TContext ctx)
{
BeforeChildrenKeyword(node, ctx);
}
[DelegateRequest(2, 98, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenLogOptionsKeyword(GPLogOptionsKeyword node, TContext ctx)
{
AfterChildrenKeyword(node, ctx);
}
[DelegateRequest(2, 98, VisitorRequest.EnterNode)]
protected virtual void EnterNodeLogOptionsKeyword(GPLogOptionsKeyword node, TContext ctx)
{
EnterNodeKeyword(node, ctx);
}
[DelegateRequest(2, 98, VisitorRequest.ExitNode)]
protected virtual void ExitNodeLogOptionsKeyword(GPLogOptionsKeyword node, TContext ctx)
{
ExitNodeKeyword(node, ctx);
}
/// <summary>
/// GPOperator is not routed through the Keyword hooks: it goes from its own hook straight to the
/// Atom hook. An override of a Keyword hook therefore never sees operator nodes.
/// </summary>
[DelegateRequest(2, 99, VisitorRequest.Visit)]
protected virtual void VisitOperator(GPOperator node, TContext ctx)
{
VisitAtom(node, ctx);
}
[DelegateRequest(2, 99, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenOperator(GPOperator node, TContext ctx)
{
BeforeChildrenAtom(node, ctx);
}
[DelegateRequest(2, 99, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenOperator(GPOperator node, TContext ctx)
{
AfterChildrenAtom(node, ctx);
}
[DelegateRequest(2, 99, VisitorRequest.EnterNode)]
protected virtual void EnterNodeOperator(GPOperator node, TContext ctx)
{
EnterNodeAtom(node, ctx);
}
[DelegateRequest(2, 99, VisitorRequest.ExitNode)]
protected virtual void ExitNodeOperator(GPOperator node, TContext ctx)
{
ExitNodeAtom(node, ctx);
}
/// <summary>
/// GPPartitionOrSubpartitionKeyword hooks, tag 100, back on the keyword path.
/// </summary>
[DelegateRequest(2, 100, VisitorRequest.Visit)]
protected virtual void VisitPartitionOrSubpartitionKeyword(GPPartitionOrSubpartitionKeyword node, TContext ctx)
{
VisitKeyword(node, ctx);
}
[DelegateRequest(2, 100, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenPartitionOrSubpartitionKeyword(GPPartitionOrSubpartitionKeyword node, TContext ctx)
{
BeforeChildrenKeyword(node, ctx);
}
[DelegateRequest(2, 100, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenPartitionOrSubpartitionKeyword(GPPartitionOrSubpartitionKeyword node, TContext ctx)
{
AfterChildrenKeyword(node, ctx);
}
[DelegateRequest(2, 100, VisitorRequest.EnterNode)]
protected virtual void EnterNodePartitionOrSubpartitionKeyword(GPPartitionOrSubpartitionKeyword node, TContext ctx)
{
EnterNodeKeyword(node, ctx);
}
[DelegateRequest(2, 100, VisitorRequest.ExitNode)]
protected virtual void ExitNodePartitionOrSubpartitionKeyword(GPPartitionOrSubpartitionKeyword node, TContext ctx)
{
ExitNodeKeyword(node, ctx);
}
/// <summary>
/// GPPunctuator, like GPOperator, skips the keyword layer and forwards directly to the Atom hooks
/// of the same phase.
/// </summary>
[DelegateRequest(2, 101, VisitorRequest.Visit)]
protected virtual void VisitPunctuator(GPPunctuator node, TContext ctx)
{
VisitAtom(node, ctx);
}
[DelegateRequest(2, 101, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenPunctuator(GPPunctuator node, TContext ctx)
{
BeforeChildrenAtom(node, ctx);
}
[DelegateRequest(2, 101, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenPunctuator(GPPunctuator node, TContext ctx)
{
AfterChildrenAtom(node, ctx);
}
[DelegateRequest(2, 101, VisitorRequest.EnterNode)]
protected virtual void EnterNodePunctuator(GPPunctuator node, TContext ctx)
{
EnterNodeAtom(node, ctx);
}
[DelegateRequest(2, 101, VisitorRequest.ExitNode)]
protected virtual void ExitNodePunctuator(GPPunctuator node, TContext ctx)
{
ExitNodeAtom(node, ctx);
}
/// <summary>
/// GPRandomlyOrReplicatedKeyword hooks, tag 102, forwarding to the keyword hooks.
/// </summary>
[DelegateRequest(2, 102, VisitorRequest.Visit)]
protected virtual void VisitRandomlyOrReplicatedKeyword(GPRandomlyOrReplicatedKeyword node, TContext ctx)
{
VisitKeyword(node, ctx);
}
[DelegateRequest(2, 102, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenRandomlyOrReplicatedKeyword(GPRandomlyOrReplicatedKeyword node, TContext ctx)
{
BeforeChildrenKeyword(node, ctx);
}
[DelegateRequest(2, 102, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenRandomlyOrReplicatedKeyword(GPRandomlyOrReplicatedKeyword node, TContext ctx)
{
AfterChildrenKeyword(node, ctx);
}
[DelegateRequest(2, 102, VisitorRequest.EnterNode)]
protected virtual void EnterNodeRandomlyOrReplicatedKeyword(GPRandomlyOrReplicatedKeyword node, TContext ctx)
{
EnterNodeKeyword(node, ctx);
}
[DelegateRequest(2, 102, VisitorRequest.ExitNode)]
protected virtual void ExitNodeRandomlyOrReplicatedKeyword(GPRandomlyOrReplicatedKeyword node, TContext ctx)
{
ExitNodeKeyword(node, ctx);
}
/// <summary>
/// GPReadableWritableKeyword hooks, tag 103, forwarding to the keyword hooks.
/// </summary>
[DelegateRequest(2, 103, VisitorRequest.Visit)]
protected virtual void VisitReadableWritableKeyword(GPReadableWritableKeyword node, TContext ctx)
{
VisitKeyword(node, ctx);
}
[DelegateRequest(2, 103, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenReadableWritableKeyword(GPReadableWritableKeyword node, TContext ctx)
{
BeforeChildrenKeyword(node, ctx);
}
[DelegateRequest(2, 103, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenReadableWritableKeyword(GPReadableWritableKeyword node, TContext ctx)
{
AfterChildrenKeyword(node, ctx);
}
[DelegateRequest(2, 103, VisitorRequest.EnterNode)]
protected virtual void EnterNodeReadableWritableKeyword(GPReadableWritableKeyword node, TContext ctx)
{
EnterNodeKeyword(node, ctx);
}
[DelegateRequest(2, 103, VisitorRequest.ExitNode)]
protected virtual void ExitNodeReadableWritableKeyword(GPReadableWritableKeyword node, TContext ctx)
{
ExitNodeKeyword(node, ctx);
}
/// <summary>
/// GPStartOrEndKeyword hooks, tag 104, forwarding to the keyword hooks.
/// </summary>
[DelegateRequest(2, 104, VisitorRequest.Visit)]
protected virtual void VisitStartOrEndKeyword(GPStartOrEndKeyword node, TContext ctx)
{
VisitKeyword(node, ctx);
}
[DelegateRequest(2, 104, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenStartOrEndKeyword(GPStartOrEndKeyword node, TContext ctx)
{
BeforeChildrenKeyword(node, ctx);
}
[DelegateRequest(2, 104, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenStartOrEndKeyword(GPStartOrEndKeyword node, TContext ctx)
{
AfterChildrenKeyword(node, ctx);
}
[DelegateRequest(2, 104, VisitorRequest.EnterNode)]
protected virtual void EnterNodeStartOrEndKeyword(GPStartOrEndKeyword node, TContext ctx)
{
EnterNodeKeyword(node, ctx);
}
[DelegateRequest(2, 104, VisitorRequest.ExitNode)]
protected virtual void ExitNodeStartOrEndKeyword(GPStartOrEndKeyword node, TContext ctx)
{
ExitNodeKeyword(node, ctx);
}
/// <summary>
/// GPWithWithoutKeyword hooks, tag 105, the highest tag in the keyword range and the last of the
/// twelve types that reach VisitKeyword.
/// </summary>
[DelegateRequest(2, 105, VisitorRequest.Visit)]
protected virtual void VisitWithWithoutKeyword(GPWithWithoutKeyword node, TContext ctx)
{
VisitKeyword(node, ctx);
}
[DelegateRequest(2, 105, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenWithWithoutKeyword(GPWithWithoutKeyword node, TContext ctx)
{
BeforeChildrenKeyword(node, ctx);
}
[DelegateRequest(2, 105, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenWithWithoutKeyword(GPWithWithoutKeyword node, TContext ctx)
{
AfterChildrenKeyword(node, ctx);
}
[DelegateRequest(2, 105, VisitorRequest.EnterNode)]
protected virtual void EnterNodeWithWithoutKeyword(GPWithWithoutKeyword node, TContext ctx)
{
EnterNodeKeyword(node, ctx);
}
[DelegateRequest(2, 105, VisitorRequest.ExitNode)]
protected virtual void ExitNodeWithWithoutKeyword(GPWithWithoutKeyword node, TContext ctx)
{
ExitNodeKeyword(node, ctx);
}
/// <summary>
/// GPCommentOnResource hooks use tag 17, in the compound range next to 16 and 18. Like the
/// partition option, they skip any keyword or atom layer and forward straight to the Compound
/// hooks.
/// </summary>
[DelegateRequest(2, 17, VisitorRequest.Visit)]
protected virtual void VisitCommentOnResource(GPCommentOnResource node, TContext ctx)
{
VisitCompound(node, ctx);
}
[DelegateRequest(2, 17, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenCommentOnResource(GPCommentOnResource node, TContext ctx)
{
BeforeChildrenCompound(node, ctx);
}
[DelegateRequest(2, 17, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenCommentOnResource(GPCommentOnResource node, TContext ctx)
{
AfterChildrenCompound(node, ctx);
}
[DelegateRequest(2, 17, VisitorRequest.EnterNode)]
protected virtual void EnterNodeCommentOnResource(GPCommentOnResource node, TContext ctx)
{
EnterNodeCompound(node, ctx);
}
[DelegateRequest(2, 17, VisitorRequest.ExitNode)]
protected virtual void ExitNodeCommentOnResource(GPCommentOnResource node, TContext ctx)
{
ExitNodeCompound(node, ctx);
}
/// <summary>
/// For GPCopyWithIgnoreExternal, tag 18 appears only on this Visit hook in this class. The hook
/// forwards to VisitCompound the same way the compound hooks above do.
/// </summary>
[DelegateRequest(2, 18, VisitorRequest.Visit)]
protected virtual void VisitCopyWithIgnoreExternal(GPCopyWithIgnoreExternal node, TContext ctx)
{
VisitCompound(node, ctx);
}

}
