/*
 * Forwards visitor hooks for a set of ALTER TABLE option nodes, ALTER TABLE action nodes and
 * keyword nodes to the general handlers already defined for those broader categories. Each node
 * type gets protected virtual hooks, one per VisitorRequest kind (Visit, BeforeChildren,
 * AfterChildren, EnterNode, ExitNode), and each hook carries a DelegateRequest attribute whose
 * number is shared by all hooks of that type. Every hook body is a single call to the handler of
 * the same kind for the broader category, passing the node and context unchanged. Unless a
 * subclass overrides a hook, the specific node is therefore handled exactly as its category would
 * be. The class holds no state of its own; whatever a visit needs to carry travels in the TContext
 * argument.
 */
namespace Miberia.T12Data.Sql.Ast;

using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

/// <summary>
///     Provides methods to perform visits on the teradata AST nodes
/// </summary>
/// <typeparam name="TContext"> Custom Context </typeparam>
public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Hooks numbered 15 belong to TdAlterOptionsDropConstraintName. Overriding one of them changes
    /// behaviour for this node type only. Overriding EnterNodeAlterTableAlterOptions still reaches
    /// this node, because this hook forwards to it.
    /// </summary>
    [DelegateRequest(15, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterOptionsDropConstraintName(TdAlterOptionsDropConstraintName node, TContext ctx)
    {
        // The node goes straight into a parameter of the broader category, which compiles only
        // because TdAlterOptionsDropConstraintName converts to that parameter's type. The context
        // is forwarded unchanged, so anything the general handler records lands in the same ctx
        // the caller holds.
        EnterNodeAlterTableAlterOptions(node, ctx);
    }

    /// <summary>
    /// This is the exit counterpart of the hook above. An override that does not call the base
    /// method also skips ExitNodeAlterTableAlterOptions for this node.
    /// </summary>
    [DelegateRequest(15, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterOptionsDropConstraintName(TdAlterOptionsDropConstraintName node, TContext ctx)
    {
        // Enter and exit are forwarded separately, so pairing them is left to the general
        // handlers; overriding only one side breaks that pairing for this node type.
        ExitNodeAlterTableAlterOptions(node, ctx);
    }

    /// <summary>
    /// Number 16 groups the hooks of TdAlterOptionsDropForeign. Each one forwards to the
    /// AlterTableAlterOptions handler of the same request kind, for example Visit to Visit and
    /// AfterChildren to AfterChildren, and never across kinds.
    /// </summary>
    [DelegateRequest(16, VisitorRequest.Visit)]
    protected virtual void VisitAlterOptionsDropForeign(TdAlterOptionsDropForeign node, TContext ctx)
    {
        VisitAlterTableAlterOptions(node, ctx);
    }

    /// <summary>
    /// BeforeChildren and AfterChildren are forwarded as two independent calls, so a subclass may
    /// override either side of the children step and leave the other to the general handler.
    /// </summary>
    [DelegateRequest(16, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterOptionsDropForeign(TdAlterOptionsDropForeign node, TContext ctx)
    {
        BeforeChildrenAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(16, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterOptionsDropForeign(TdAlterOptionsDropForeign node, TContext ctx)
    {
        AfterChildrenAlterTableAlterOptions(node, ctx);
    }

    /// <summary>
    /// The EnterNode and ExitNode hooks for number 16 follow the same rule: one call each, with the
    /// same node and context objects.
    /// </summary>
    [DelegateRequest(16, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterOptionsDropForeign(TdAlterOptionsDropForeign node, TContext ctx)
    {
        EnterNodeAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(16, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterOptionsDropForeign(TdAlterOptionsDropForeign node, TContext ctx)
    {
        ExitNodeAlterTableAlterOptions(node, ctx);
    }

    /// <summary>
    /// Number 17 covers TdAlterOptionsDropIdentity with the same forwarding pattern. When editing,
    /// keep the attribute number identical on all of its hooks, since in this class each number is
    /// paired with exactly one node type.
    /// </summary>
    [DelegateRequest(17, VisitorRequest.Visit)]
    protected virtual void VisitAlterOptionsDropIdentity(TdAlterOptionsDropIdentity node, TContext ctx)
    {
        VisitAlterTableAlterOptions(node, ctx);
    }

    /// <summary>
    /// A BeforeChildren override placed here runs for drop-identity nodes only if the subclass
    /// keeps the base call. Without that call, BeforeChildrenAlterTableAlterOptions is not reached
    /// for them.
    /// </summary>
    [DelegateRequest(17, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterOptionsDropIdentity(TdAlterOptionsDropIdentity node, TContext ctx)
    {
        BeforeChildrenAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(17, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterOptionsDropIdentity(TdAlterOptionsDropIdentity node, TContext ctx)
    {
        AfterChildrenAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(17, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterOptionsDropIdentity(TdAlterOptionsDropIdentity node, TContext ctx)
    {
        EnterNodeAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(17, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterOptionsDropIdentity(TdAlterOptionsDropIdentity node, TContext ctx)
    {
        ExitNodeAlterTableAlterOptions(node, ctx);
    }

    /// <summary>
    /// Number 18 covers TdAlterOptionsDropInconsistent. Like the other option nodes, it has no
    /// behaviour of its own in this class beyond reaching the AlterTableAlterOptions handlers.
    /// </summary>
    [DelegateRequest(18, VisitorRequest.Visit)]
    protected virtual void VisitAlterOptionsDropInconsistent(TdAlterOptionsDropInconsistent node, TContext ctx)
    {
        VisitAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(18, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterOptionsDropInconsistent(TdAlterOptionsDropInconsistent node, TContext ctx)
    {
        BeforeChildrenAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(18, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterOptionsDropInconsistent(TdAlterOptionsDropInconsistent node, TContext ctx)
    {
        AfterChildrenAlterTableAlterOptions(node, ctx);
    }

    /// <summary>
    /// Entering this node runs whatever EnterNodeAlterTableAlterOptions does, so changes to that
    /// general handler apply here as well.
    /// </summary>
    [DelegateRequest(18, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterOptionsDropInconsistent(TdAlterOptionsDropInconsistent node, TContext ctx)
    {
        EnterNodeAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(18, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterOptionsDropInconsistent(TdAlterOptionsDropInconsistent node, TContext ctx)
    {
        ExitNodeAlterTableAlterOptions(node, ctx);
    }

    /// <summary>
    /// Number 19 covers TdAlterOptionsDropPeriodFor and forwards to the same five
    /// AlterTableAlterOptions handlers as numbers 15 to 22.
    /// </summary>
    [DelegateRequest(19, VisitorRequest.Visit)]
    protected virtual void VisitAlterOptionsDropPeriodFor(TdAlterOptionsDropPeriodFor node, TContext ctx)
    {
        VisitAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(19, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterOptionsDropPeriodFor(TdAlterOptionsDropPeriodFor node, TContext ctx)
    {
        BeforeChildrenAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(19, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterOptionsDropPeriodFor(TdAlterOptionsDropPeriodFor node, TContext ctx)
    {
        AfterChildrenAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(19, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterOptionsDropPeriodFor(TdAlterOptionsDropPeriodFor node, TContext ctx)
    {
        EnterNodeAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(19, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterOptionsDropPeriodFor(TdAlterOptionsDropPeriodFor node, TContext ctx)
    {
        ExitNodeAlterTableAlterOptions(node, ctx);
    }

    /// <summary>
    /// Number 20 covers TdAlterOptionsDropSequenceNameConstraint. The parameters are split over
    /// several lines only because the type name is long; the forwarding is the same as for the
    /// shorter hooks.
    /// </summary>
    [DelegateRequest(20, VisitorRequest.Visit)]
    protected virtual void VisitAlterOptionsDropSequenceNameConstraint(
        TdAlterOptionsDropSequenceNameConstraint node,
        TContext ctx)
    {
        VisitAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(20, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterOptionsDropSequenceNameConstraint(
        TdAlterOptionsDropSequenceNameConstraint node,
        TContext ctx)
    {
        BeforeChildrenAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(20, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterOptionsDropSequenceNameConstraint(
        TdAlterOptionsDropSequenceNameConstraint node,
        TContext ctx)
    {
        AfterChildrenAlterTableAlterOptions(node, ctx);
    }

    /// <summary>
    /// EnterNode and ExitNode for number 20 pass the node on unchanged; nothing here reads or
    /// alters its contents.
    /// </summary>
    [DelegateRequest(20, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterOptionsDropSequenceNameConstraint(
        TdAlterOptionsDropSequenceNameConstraint node,
        TContext ctx)
    {
        EnterNodeAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(20, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterOptionsDropSequenceNameConstraint(
        TdAlterOptionsDropSequenceNameConstraint node,
        TContext ctx)
    {
        ExitNodeAlterTableAlterOptions(node, ctx);
    }

    /// <summary>
    /// Number 21 covers TdAlterOptionsModify, which is a different node type from
    /// TdAlterTableModify at number 25. This one goes to the AlterTableAlterOptions handlers, while
    /// that one goes to the AlterTableAction handlers.
    /// </summary>
    [DelegateRequest(21, VisitorRequest.Visit)]
    protected virtual void VisitAlterOptionsModify(TdAlterOptionsModify node, TContext ctx)
    {
        VisitAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(21, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterOptionsModify(TdAlterOptionsModify node, TContext ctx)
    {
        BeforeChildrenAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(21, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterOptionsModify(TdAlterOptionsModify node, TContext ctx)
    {
        AfterChildrenAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(21, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterOptionsModify(TdAlterOptionsModify node, TContext ctx)
    {
        EnterNodeAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(21, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterOptionsModify(TdAlterOptionsModify node, TContext ctx)
    {
        ExitNodeAlterTableAlterOptions(node, ctx);
    }

    /// <summary>
    /// Number 22, TdAlterOptionsRename, is the last type in this class that forwards to the
    /// AlterTableAlterOptions handlers.
    /// </summary>
    [DelegateRequest(22, VisitorRequest.Visit)]
    protected virtual void VisitAlterOptionsRename(TdAlterOptionsRename node, TContext ctx)
    {
        VisitAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(22, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterOptionsRename(TdAlterOptionsRename node, TContext ctx)
    {
        BeforeChildrenAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(22, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterOptionsRename(TdAlterOptionsRename node, TContext ctx)
    {
        AfterChildrenAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(22, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterOptionsRename(TdAlterOptionsRename node, TContext ctx)
    {
        EnterNodeAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(22, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterOptionsRename(TdAlterOptionsRename node, TContext ctx)
    {
        ExitNodeAlterTableAlterOptions(node, ctx);
    }

    /// <summary>
    /// From number 23 on, the forwarding target changes to the AlterTableAction handlers.
    /// Overriding VisitAlterTableAlterOptions therefore has no effect on TdAlterTableDropNormalize
    /// or any of the action types below.
    /// </summary>
    [DelegateRequest(23, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableDropNormalize(TdAlterTableDropNormalize node, TContext ctx)
    {
        // The node converts to the parameter type of VisitAlterTableAction, so an override of that
        // general method sees this node without knowing its specific type.
        VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(23, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableDropNormalize(TdAlterTableDropNormalize node, TContext ctx)
    {
        BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(23, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableDropNormalize(TdAlterTableDropNormalize node, TContext ctx)
    {
        AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(23, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableDropNormalize(TdAlterTableDropNormalize node, TContext ctx)
    {
        EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(23, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableDropNormalize(TdAlterTableDropNormalize node, TContext ctx)
    {
        ExitNodeAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Number 24 covers TdAlterTableFromTimeZone with the same five-way forwarding to the
    /// AlterTableAction handlers.
    /// </summary>
    [DelegateRequest(24, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableFromTimeZone(TdAlterTableFromTimeZone node, TContext ctx)
    {
        VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(24, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableFromTimeZone(TdAlterTableFromTimeZone node, TContext ctx)
    {
        BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(24, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableFromTimeZone(TdAlterTableFromTimeZone node, TContext ctx)
    {
        AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(24, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableFromTimeZone(TdAlterTableFromTimeZone node, TContext ctx)
    {
        EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(24, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableFromTimeZone(TdAlterTableFromTimeZone node, TContext ctx)
    {
        ExitNodeAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Number 25 covers TdAlterTableModify. A subclass that overrides both this hook and
    /// VisitAlterOptionsModify handles two separate node types, each reaching a different general
    /// handler.
    /// </summary>
    [DelegateRequest(25, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableModify(TdAlterTableModify node, TContext ctx)
    {
        VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(25, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableModify(TdAlterTableModify node, TContext ctx)
    {
        BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(25, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableModify(TdAlterTableModify node, TContext ctx)
    {
        AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(25, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableModify(TdAlterTableModify node, TContext ctx)
    {
        EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(25, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableModify(TdAlterTableModify node, TContext ctx)
    {
        ExitNodeAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Number 26 covers TdAlterTableReleaseRows. Like the other action nodes, it has no extra logic
    /// here.
    /// </summary>
    [DelegateRequest(26, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableReleaseRows(TdAlterTableReleaseRows node, TContext ctx)
    {
        VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(26, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableReleaseRows(TdAlterTableReleaseRows node, TContext ctx)
    {
        BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(26, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableReleaseRows(TdAlterTableReleaseRows node, TContext ctx)
    {
        AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(26, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableReleaseRows(TdAlterTableReleaseRows node, TContext ctx)
    {
        EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(26, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableReleaseRows(TdAlterTableReleaseRows node, TContext ctx)
    {
        ExitNodeAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Number 27 covers TdAlterTableSequenceAlterOptions. Although its name contains AlterOptions,
    /// it forwards to the AlterTableAction handlers, not to the AlterTableAlterOptions ones.
    /// </summary>
    [DelegateRequest(27, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableSequenceAlterOptions(
        TdAlterTableSequenceAlterOptions node,
        TContext ctx)
    {
        VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(27, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableSequenceAlterOptions(
        TdAlterTableSequenceAlterOptions node,
        TContext ctx)
    {
        BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(27, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableSequenceAlterOptions(
        TdAlterTableSequenceAlterOptions node,
        TContext ctx)
    {
        AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(27, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableSequenceAlterOptions(
        TdAlterTableSequenceAlterOptions node,
        TContext ctx)
    {
        EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(27, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableSequenceAlterOptions(
        TdAlterTableSequenceAlterOptions node,
        TContext ctx)
    {
        ExitNodeAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Number 28 covers TdAlterTableSetResetDown and forwards each request kind to the matching
    /// AlterTableAction handler.
    /// </summary>
    [DelegateRequest(28, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableSetResetDown(TdAlterTableSetResetDown node, TContext ctx)
    {
        VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(28, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableSetResetDown(TdAlterTableSetResetDown node, TContext ctx)
    {
        BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(28, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableSetResetDown(TdAlterTableSetResetDown node, TContext ctx)
    {
        AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(28, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableSetResetDown(TdAlterTableSetResetDown node, TContext ctx)
    {
        EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(28, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableSetResetDown(TdAlterTableSetResetDown node, TContext ctx)
    {
        ExitNodeAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Number 29 covers TdAlterTableTableAlterOptions. As with number 27, the forwarding target is
    /// AlterTableAction despite the AlterOptions in its name.
    /// </summary>
    [DelegateRequest(29, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableTableAlterOptions(TdAlterTableTableAlterOptions node, TContext ctx)
    {
        VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(29, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableTableAlterOptions(TdAlterTableTableAlterOptions node, TContext ctx)
    {
        BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(29, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableTableAlterOptions(TdAlterTableTableAlterOptions node, TContext ctx)
    {
        AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(29, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableTableAlterOptions(TdAlterTableTableAlterOptions node, TContext ctx)
    {
        EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(29, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableTableAlterOptions(TdAlterTableTableAlterOptions node, TContext ctx)
    {
        ExitNodeAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Numbers jump to 820 for keyword nodes, which forward to the Keyword handlers. A subclass
    /// overriding VisitKeyword also handles TdAfterJournalValuesKeyword, unless
    /// VisitAfterJournalValuesKeyword is overridden without calling base.
    /// </summary>
    [DelegateRequest(820, VisitorRequest.Visit)]
    protected virtual void VisitAfterJournalValuesKeyword(TdAfterJournalValuesKeyword node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(820, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAfterJournalValuesKeyword(TdAfterJournalValuesKeyword node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(820, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAfterJournalValuesKeyword(TdAfterJournalValuesKeyword node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }

    /// <summary>
    /// EnterNode and ExitNode for number 820 reach EnterNodeKeyword and ExitNodeKeyword with the
    /// original node.
    /// </summary>
    [DelegateRequest(820, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAfterJournalValuesKeyword(TdAfterJournalValuesKeyword node, TContext ctx)
    {
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(820, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAfterJournalValuesKeyword(TdAfterJournalValuesKeyword node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// Number 821 covers TdBeginOrEndKeyword, which forwards to the same Keyword handlers as number
    /// 820. Overriding a general Keyword handler therefore affects both keyword types at once.
    /// </summary>
    [DelegateRequest(821, VisitorRequest.Visit)]
    protected virtual void VisitBeginOrEndKeyword(TdBeginOrEndKeyword node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(821, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBeginOrEndKeyword(TdBeginOrEndKeyword node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }

    /// <summary>
    /// AfterChildren for number 821 forwards to AfterChildrenKeyword, matching the BeforeChildren
    /// hook above, which forwards to BeforeChildrenKeyword.
    /// </summary>
    [DelegateRequest(821, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBeginOrEndKeyword(TdBeginOrEndKeyword node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }
}
