/*
 * Maps each visitor hook of a group of option and compound nodes onto the matching handler of a
 * broader node kind, so a subclass sees these nodes through shared handlers unless it overrides a
 * specific one. Every method carries a DelegateRequest attribute naming the visitor request it
 * answers (Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode). Each one passes the node
 * and context unchanged to the handler for the same request on the broader kind: Option, Compound,
 * TableOption, IsolatedLoadingPurposeValue or TableJournalModifierOption. No state is kept here;
 * whatever the context carries passes straight through. Because each method is protected virtual,
 * overriding one node's hook replaces only that node's forwarding, while overriding a shared
 * handler reaches every node that still forwards to it.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Sql.Ast;

public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{

    /// <summary>
    /// The attribute's request and the forwarded handler must stay paired. Changing the enum value
    /// here would bind this method to another hook while it still calls the BeforeChildren handler,
    /// so the shared Option code would run at the wrong point.
    /// </summary>
    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExternalSecurity(TdExternalSecurity node, TContext ctx)
    {
        // The Option handler receives the node through its broader parameter type. Work that needs
        // members specific to TdExternalSecurity therefore belongs in an override of this method,
        // not in BeforeChildrenOption.
        BeforeChildrenOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExternalSecurity(TdExternalSecurity node, TContext ctx)
    {
        AfterChildrenOption(node, ctx);
    }

    /// <summary>
    /// EnterNode and ExitNode forward as a pair. Overriding only one of them for this node leaves
    /// EnterNodeOption or ExitNodeOption seeing just half of the pair, which breaks any shared
    /// handler that opens something on enter and closes it on exit.
    /// </summary>
    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExternalSecurity(TdExternalSecurity node, TContext ctx)
    {
        EnterNodeOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExternalSecurity(TdExternalSecurity node, TContext ctx)
    {
        ExitNodeOption(node, ctx);
    }

    /// <summary>
    /// TdFallbackOption is handled entirely as an option: all five of its hooks go to the Option
    /// handlers, so it has no behaviour of its own until one of these methods is overridden.
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitFallbackOption(TdFallbackOption node, TContext ctx)
    {
        VisitOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFallbackOption(TdFallbackOption node, TContext ctx)
    {
        BeforeChildrenOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFallbackOption(TdFallbackOption node, TContext ctx)
    {
        AfterChildrenOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFallbackOption(TdFallbackOption node, TContext ctx)
    {
        EnterNodeOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFallbackOption(TdFallbackOption node, TContext ctx)
    {
        ExitNodeOption(node, ctx);
    }

    /// <summary>
    /// TdIdentNameOption follows the same five-hook forwarding to the Option handlers. An override
    /// placed on the shared Option methods also changes this node, unless the method here is itself
    /// overridden.
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitIdentNameOption(TdIdentNameOption node, TContext ctx)
    {
        VisitOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIdentNameOption(TdIdentNameOption node, TContext ctx)
    {
        BeforeChildrenOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIdentNameOption(TdIdentNameOption node, TContext ctx)
    {
        AfterChildrenOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIdentNameOption(TdIdentNameOption node, TContext ctx)
    {
        EnterNodeOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIdentNameOption(TdIdentNameOption node, TContext ctx)
    {
        ExitNodeOption(node, ctx);
    }

    /// <summary>
    /// Unlike the option nodes above, TdIsolatedLoadingPurpose goes to the Compound handlers.
    /// Compound-level overrides apply to it, and Option-level ones do not.
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitIsolatedLoadingPurpose(TdIsolatedLoadingPurpose node, TContext ctx)
    {
        // The node passes as is. Whatever VisitCompound does with a compound's parts is what this
        // node gets, unless this method is overridden.
        VisitCompound(node, ctx);
    }

    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIsolatedLoadingPurpose(TdIsolatedLoadingPurpose node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIsolatedLoadingPurpose(TdIsolatedLoadingPurpose node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIsolatedLoadingPurpose(TdIsolatedLoadingPurpose node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIsolatedLoadingPurpose(TdIsolatedLoadingPurpose node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// TdIsolatedLoadingAll forwards to the IsolatedLoadingPurposeValue handlers rather than to the
    /// Compound handlers used for TdIsolatedLoadingPurpose. The purpose node and its value nodes
    /// can therefore be given different behaviour by overriding either family.
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitIsolatedLoadingAll(TdIsolatedLoadingAll node, TContext ctx)
    {
        VisitIsolatedLoadingPurposeValue(node, ctx);
    }

    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIsolatedLoadingAll(TdIsolatedLoadingAll node, TContext ctx)
    {
        BeforeChildrenIsolatedLoadingPurposeValue(node, ctx);
    }

    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIsolatedLoadingAll(TdIsolatedLoadingAll node, TContext ctx)
    {
        AfterChildrenIsolatedLoadingPurposeValue(node, ctx);
    }

    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIsolatedLoadingAll(TdIsolatedLoadingAll node, TContext ctx)
    {
        EnterNodeIsolatedLoadingPurposeValue(node, ctx);
    }

    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIsolatedLoadingAll(TdIsolatedLoadingAll node, TContext ctx)
    {
        ExitNodeIsolatedLoadingPurposeValue(node, ctx);
    }

    /// <summary>
    /// TdIsolatedLoadingInsert shares the IsolatedLoadingPurposeValue handlers with the All and
    /// None nodes. A change to those handlers affects all three at once; telling them apart
    /// requires overriding the per-node methods here.
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitIsolatedLoadingInsert(TdIsolatedLoadingInsert node, TContext ctx)
    {
        VisitIsolatedLoadingPurposeValue(node, ctx);
    }

    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIsolatedLoadingInsert(TdIsolatedLoadingInsert node, TContext ctx)
    {
        BeforeChildrenIsolatedLoadingPurposeValue(node, ctx);
    }

    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIsolatedLoadingInsert(TdIsolatedLoadingInsert node, TContext ctx)
    {
        AfterChildrenIsolatedLoadingPurposeValue(node, ctx);
    }

    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIsolatedLoadingInsert(TdIsolatedLoadingInsert node, TContext ctx)
    {
        EnterNodeIsolatedLoadingPurposeValue(node, ctx);
    }

    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIsolatedLoadingInsert(TdIsolatedLoadingInsert node, TContext ctx)
    {
        ExitNodeIsolatedLoadingPurposeValue(node, ctx);
    }

    /// <summary>
    /// TdIsolatedLoadingNone is the third node routed to the IsolatedLoadingPurposeValue family,
    /// with the same five hooks as the All and Insert nodes.
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitIsolatedLoadingNone(TdIsolatedLoadingNone node, TContext ctx)
    {
        VisitIsolatedLoadingPurposeValue(node, ctx);
    }

    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIsolatedLoadingNone(TdIsolatedLoadingNone node, TContext ctx)
    {
        BeforeChildrenIsolatedLoadingPurposeValue(node, ctx);
    }

    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIsolatedLoadingNone(TdIsolatedLoadingNone node, TContext ctx)
    {
        AfterChildrenIsolatedLoadingPurposeValue(node, ctx);
    }

    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIsolatedLoadingNone(TdIsolatedLoadingNone node, TContext ctx)
    {
        EnterNodeIsolatedLoadingPurposeValue(node, ctx);
    }

    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIsolatedLoadingNone(TdIsolatedLoadingNone node, TContext ctx)
    {
        ExitNodeIsolatedLoadingPurposeValue(node, ctx);
    }

    /// <summary>
    /// TdJournal returns to the plain Option handlers, like TdFallbackOption and TdIdentNameOption.
    /// On any of the five requests it reaches exactly the same code as those nodes.
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitJournal(TdJournal node, TContext ctx)
    {
        VisitOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenJournal(TdJournal node, TContext ctx)
    {
        BeforeChildrenOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenJournal(TdJournal node, TContext ctx)
    {
        AfterChildrenOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeJournal(TdJournal node, TContext ctx)
    {
        EnterNodeOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeJournal(TdJournal node, TContext ctx)
    {
        ExitNodeOption(node, ctx);
    }

    /// <summary>
    /// The explicit cast gives the argument the static type SqlCompound. The call is then bound at
    /// compile time to the VisitCompound overload that takes SqlCompound, whatever other overloads
    /// exist for more derived types. The other four hooks of TdMapColocation use the same cast so
    /// that all of them reach the same overload family.
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitMapColocation(TdMapColocation node, TContext ctx)
    {
        // Removing this cast could let overload resolution pick a different VisitCompound if one
        // accepts TdMapColocation or a closer base type. That would split this node's Visit
        // behaviour from its other hooks.
        VisitCompound((SqlCompound)node, ctx);
    }

    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMapColocation(TdMapColocation node, TContext ctx)
    {
        BeforeChildrenCompound((SqlCompound)node, ctx);
    }

    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMapColocation(TdMapColocation node, TContext ctx)
    {
        AfterChildrenCompound((SqlCompound)node, ctx);
    }

    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMapColocation(TdMapColocation node, TContext ctx)
    {
        // The cast on EnterNode has to match the one on ExitNode below. A shared handler that
        // pairs enter and exit would otherwise receive the two events through different overloads.
        EnterNodeCompound((SqlCompound)node, ctx);
    }

    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMapColocation(TdMapColocation node, TContext ctx)
    {
        ExitNodeCompound((SqlCompound)node, ctx);
    }

    /// <summary>
    /// TdMapOption is an Option node like TdJournal, and it does not share the Compound routing of
    /// TdMapColocation next to it.
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitMapOption(TdMapOption node, TContext ctx)
    {
        VisitOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMapOption(TdMapOption node, TContext ctx)
    {
        BeforeChildrenOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMapOption(TdMapOption node, TContext ctx)
    {
        AfterChildrenOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMapOption(TdMapOption node, TContext ctx)
    {
        EnterNodeOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMapOption(TdMapOption node, TContext ctx)
    {
        ExitNodeOption(node, ctx);
    }

    /// <summary>
    /// TdPermanent forwards all five requests to the Option handlers with no changes to node or
    /// context.
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitPermanent(TdPermanent node, TContext ctx)
    {
        VisitOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPermanent(TdPermanent node, TContext ctx)
    {
        BeforeChildrenOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPermanent(TdPermanent node, TContext ctx)
    {
        AfterChildrenOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodePermanent(TdPermanent node, TContext ctx)
    {
        EnterNodeOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodePermanent(TdPermanent node, TContext ctx)
    {
        ExitNodeOption(node, ctx);
    }

    /// <summary>
    /// TdSpool is the last node in this group routed to the Option handlers; everything from here
    /// down forwards to table-level or journal-modifier families instead.
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitSpool(TdSpool node, TContext ctx)
    {
        VisitOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSpool(TdSpool node, TContext ctx)
    {
        BeforeChildrenOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSpool(TdSpool node, TContext ctx)
    {
        AfterChildrenOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSpool(TdSpool node, TContext ctx)
    {
        EnterNodeOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSpool(TdSpool node, TContext ctx)
    {
        ExitNodeOption(node, ctx);
    }

    /// <summary>
    /// The table-level options from here on forward to the TableOption handlers, a family separate
    /// from Option. A subclass that wants one behaviour for all of them overrides the TableOption
    /// methods once, and Option overrides do not reach them.
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitTableAfterJournalOption(TdTableAfterJournalOption node, TContext ctx)
    {
        VisitTableOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableAfterJournalOption(TdTableAfterJournalOption node, TContext ctx)
    {
        BeforeChildrenTableOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableAfterJournalOption(TdTableAfterJournalOption node, TContext ctx)
    {
        AfterChildrenTableOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableAfterJournalOption(TdTableAfterJournalOption node, TContext ctx)
    {
        EnterNodeTableOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableAfterJournalOption(TdTableAfterJournalOption node, TContext ctx)
    {
        ExitNodeTableOption(node, ctx);
    }

    /// <summary>
    /// TdTableDataBlockSizeLimitOption and TdTableDataBlockSizeOption below both reach the same
    /// TableOption handlers. The shared code cannot tell them apart by handler and must inspect the
    /// node if it needs to.
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitTableDataBlockSizeLimitOption(TdTableDataBlockSizeLimitOption node, TContext ctx)
    {
        VisitTableOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableDataBlockSizeLimitOption(TdTableDataBlockSizeLimitOption node, TContext ctx)
    {
        BeforeChildrenTableOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableDataBlockSizeLimitOption(TdTableDataBlockSizeLimitOption node, TContext ctx)
    {
        AfterChildrenTableOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableDataBlockSizeLimitOption(TdTableDataBlockSizeLimitOption node, TContext ctx)
    {
        EnterNodeTableOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableDataBlockSizeLimitOption(TdTableDataBlockSizeLimitOption node, TContext ctx)
    {
        ExitNodeTableOption(node, ctx);
    }

    /// <summary>
    /// Like the limit variant above, TdTableDataBlockSizeOption forwards each of its five hooks
    /// unchanged to the TableOption handler for the same request.
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitTableDataBlockSizeOption(TdTableDataBlockSizeOption node, TContext ctx)
    {
        VisitTableOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableDataBlockSizeOption(TdTableDataBlockSizeOption node, TContext ctx)
    {
        BeforeChildrenTableOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableDataBlockSizeOption(TdTableDataBlockSizeOption node, TContext ctx)
    {
        AfterChildrenTableOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableDataBlockSizeOption(TdTableDataBlockSizeOption node, TContext ctx)
    {
        EnterNodeTableOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableDataBlockSizeOption(TdTableDataBlockSizeOption node, TContext ctx)
    {
        ExitNodeTableOption(node, ctx);
    }

    /// <summary>
    /// TdTableFreeSpaceOption is another TableOption node; overriding one of its methods here
    /// changes only this node's handling of that single request.
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitTableFreeSpaceOption(TdTableFreeSpaceOption node, TContext ctx)
    {
        VisitTableOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableFreeSpaceOption(TdTableFreeSpaceOption node, TContext ctx)
    {
        BeforeChildrenTableOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableFreeSpaceOption(TdTableFreeSpaceOption node, TContext ctx)
    {
        AfterChildrenTableOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableFreeSpaceOption(TdTableFreeSpaceOption node, TContext ctx)
    {
        EnterNodeTableOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableFreeSpaceOption(TdTableFreeSpaceOption node, TContext ctx)
    {
        ExitNodeTableOption(node, ctx);
    }

    /// <summary>
    /// TdTableIsolatedLoadingOption goes to TableOption, not to the Compound or
    /// IsolatedLoadingPurposeValue handlers used for the isolated-loading nodes above. Overrides of
    /// those families do not affect this table-level wrapper.
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitTableIsolatedLoadingOption(TdTableIsolatedLoadingOption node, TContext ctx)
    {
        VisitTableOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableIsolatedLoadingOption(TdTableIsolatedLoadingOption node, TContext ctx)
    {
        BeforeChildrenTableOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableIsolatedLoadingOption(TdTableIsolatedLoadingOption node, TContext ctx)
    {
        AfterChildrenTableOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableIsolatedLoadingOption(TdTableIsolatedLoadingOption node, TContext ctx)
    {
        EnterNodeTableOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableIsolatedLoadingOption(TdTableIsolatedLoadingOption node, TContext ctx)
    {
        ExitNodeTableOption(node, ctx);
    }

    /// <summary>
    /// TdTableJournalNoModifierOption forwards to the TableJournalModifierOption handlers, not
    /// directly to TableOption. Any link from there to TableOption depends on those handlers, not
    /// on code in this file.
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitTableJournalNoModifierOption(TdTableJournalNoModifierOption node, TContext ctx)
    {
        VisitTableJournalModifierOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableJournalNoModifierOption(TdTableJournalNoModifierOption node, TContext ctx)
    {
        BeforeChildrenTableJournalModifierOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableJournalNoModifierOption(TdTableJournalNoModifierOption node, TContext ctx)
    {
        AfterChildrenTableJournalModifierOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableJournalNoModifierOption(TdTableJournalNoModifierOption node, TContext ctx)
    {
        EnterNodeTableJournalModifierOption(node, ctx);
    }

    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableJournalNoModifierOption(TdTableJournalNoModifierOption node, TContext ctx)
    {
        ExitNodeTableJournalModifierOption(node, ctx);
    }

    /// <summary>
    /// TdTableJournalDualModifierOption shares VisitTableJournalModifierOption with the NoModifier
    /// variant above. On a Visit request both reach the same code unless one of these two methods
    /// is overridden.
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitTableJournalDualModifierOption(TdTableJournalDualModifierOption node, TContext ctx)
    {
        VisitTableJournalModifierOption(node, ctx);
    }

}
