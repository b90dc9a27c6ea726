/*
 * Default visitor hooks for a run of T12 SQL syntax tree node types, one virtual method per node
 * type and traversal point. Each carries a DelegateRequest attribute holding two numbers and a
 * VisitorRequest kind. No method does work of its own: each passes the same node and context to
 * the handler for a more general node kind with the same request kind, so by default most calls
 * end in the matching inherited Compound handler. The option types form a longer chain, from
 * TableBaseMergeBlockRatioOption to TableOption to Option to Compound, so overriding one link
 * changes the default for every type below it. The class holds no state, and a subclass changes
 * behavior only by overriding the hook for the node type and traversal point it needs.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Tools;
    using static Zenletia.Common.Tools.DelegateProviderBase;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

#pragma warning disable 1591

    public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// All hooks for one node type share the attribute's second number, here 938, and the
        /// VisitorRequest value tells them apart, so a hook copied for a new type needs both parts
        /// changed.
        /// </summary>
        [DelegateRequest(1, 938, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLockOrLocking(TdLockOrLocking node, TContext ctx)
        { AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// Passes the node and context on unchanged to EnterNodeCompound, so an override of
        /// EnterNodeCompound also reaches lock nodes unless this method is overridden as well.
        /// </summary>
        [DelegateRequest(1, 938, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLockOrLocking(TdLockOrLocking node, TContext ctx)
        { EnterNodeCompound(node, ctx); }

        /// <summary>
        /// The request kind is kept across the hand-off: ExitNode pairs only with ExitNodeCompound,
        /// never with another Compound handler, and the rest of this file follows the same rule.
        /// </summary>
        [DelegateRequest(1, 938, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLockOrLocking(TdLockOrLocking node, TContext ctx)
        { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// The second number moves to 939 for a new node type. An override here can call base to
        /// keep the Compound behavior and add its own work before or after that call.
        /// </summary>
        [DelegateRequest(1, 939, VisitorRequest.Visit)]
        protected virtual void VisitMacroStart(TdMacroStart node, TContext ctx)
        { VisitCompound(node, ctx); }

        /// <summary>
        /// Like AfterChildren below, this only passes through, so by default a macro start is
        /// handled exactly like any other compound node at both sides of its children.
        /// </summary>
        [DelegateRequest(1, 939, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMacroStart(TdMacroStart node, TContext ctx)
        { BeforeChildrenCompound(node, ctx); }

        [DelegateRequest(1, 939, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMacroStart(TdMacroStart node, TContext ctx)
        { AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// Each hook forwards on its own, so overriding only this one leaves the other four hooks
        /// of this type on their Compound defaults.
        /// </summary>
        [DelegateRequest(1, 939, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMacroStart(TdMacroStart node, TContext ctx)
        { EnterNodeCompound(node, ctx); }

        [DelegateRequest(1, 939, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMacroStart(TdMacroStart node, TContext ctx)
        { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// Nothing here inspects the node or ctx, so a null in either is passed to VisitCompound as
        /// given, and what happens then depends on that handler.
        /// </summary>
        [DelegateRequest(1, 940, VisitorRequest.Visit)]
        protected virtual void VisitNamespaceOrNo(TdNamespaceOrNo node, TContext ctx)
        { VisitCompound(node, ctx); }

        /// <summary>
        /// Same hand-off as the other types, using number 940.
        /// </summary>
        [DelegateRequest(1, 940, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNamespaceOrNo(TdNamespaceOrNo node, TContext ctx)
        { BeforeChildrenCompound(node, ctx); }

        [DelegateRequest(1, 940, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNamespaceOrNo(TdNamespaceOrNo node, TContext ctx)
        { AfterChildrenCompound(node, ctx); }

        [DelegateRequest(1, 940, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNamespaceOrNo(TdNamespaceOrNo node, TContext ctx)
        { EnterNodeCompound(node, ctx); }

        [DelegateRequest(1, 940, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNamespaceOrNo(TdNamespaceOrNo node, TContext ctx)
        { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// Number 941 groups the five hooks of this node type, and each again ends in the Compound
        /// handler of the same kind.
        /// </summary>
        [DelegateRequest(1, 941, VisitorRequest.Visit)]
        protected virtual void VisitNullOrEmptyKeyword(TdNullOrEmptyKeyword node, TContext ctx)
        { VisitCompound(node, ctx); }

        [DelegateRequest(1, 941, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNullOrEmptyKeyword(TdNullOrEmptyKeyword node, TContext ctx)
        { BeforeChildrenCompound(node, ctx); }

        [DelegateRequest(1, 941, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNullOrEmptyKeyword(TdNullOrEmptyKeyword node, TContext ctx)
        { AfterChildrenCompound(node, ctx); }

        [DelegateRequest(1, 941, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNullOrEmptyKeyword(TdNullOrEmptyKeyword node, TContext ctx)
        { EnterNodeCompound(node, ctx); }

        [DelegateRequest(1, 941, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNullOrEmptyKeyword(TdNullOrEmptyKeyword node, TContext ctx)
        { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// Number 942; these hooks hand TdOnOverlapsValues straight to the Compound handlers with
        /// no step in between.
        /// </summary>
        [DelegateRequest(1, 942, VisitorRequest.Visit)]
        protected virtual void VisitOnOverlapsValues(TdOnOverlapsValues node, TContext ctx)
        { VisitCompound(node, ctx); }
        
        [DelegateRequest(1, 942, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnOverlapsValues(TdOnOverlapsValues node, TContext ctx)
        { BeforeChildrenCompound(node, ctx); }
        
        [DelegateRequest(1, 942, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnOverlapsValues(TdOnOverlapsValues node, TContext ctx)
        { AfterChildrenCompound(node, ctx); }
        
        [DelegateRequest(1, 942, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnOverlapsValues(TdOnOverlapsValues node, TContext ctx)
        { EnterNodeCompound(node, ctx); }
        
        [DelegateRequest(1, 942, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnOverlapsValues(TdOnOverlapsValues node, TContext ctx)
        { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// Number 943; this option type also goes straight to Compound and does not pass through
        /// VisitOption.
        /// </summary>
        [DelegateRequest(1, 943, VisitorRequest.Visit)]
        protected virtual void VisitChecksumIntegrityCheckingOption(TdChecksumIntegrityCheckingOption node, TContext ctx)
        { VisitCompound(node, ctx); }

        [DelegateRequest(1, 943, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenChecksumIntegrityCheckingOption(TdChecksumIntegrityCheckingOption node, TContext ctx)
        { BeforeChildrenCompound(node, ctx); }

        [DelegateRequest(1, 943, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenChecksumIntegrityCheckingOption(TdChecksumIntegrityCheckingOption node, TContext ctx)
        { AfterChildrenCompound(node, ctx); }

        [DelegateRequest(1, 943, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeChecksumIntegrityCheckingOption(TdChecksumIntegrityCheckingOption node, TContext ctx)
        { EnterNodeCompound(node, ctx); }

        [DelegateRequest(1, 943, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeChecksumIntegrityCheckingOption(TdChecksumIntegrityCheckingOption node, TContext ctx)
        { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// Number 944; the limit and measure types that follow (944 and 945) are separate nodes
        /// with separate hooks, so overriding one does not affect the other.
        /// </summary>
        [DelegateRequest(1, 944, VisitorRequest.Visit)]
        protected virtual void VisitDataBlockSizeLimit(TdDataBlockSizeLimit node, TContext ctx)
        { VisitCompound(node, ctx); }

        [DelegateRequest(1, 944, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDataBlockSizeLimit(TdDataBlockSizeLimit node, TContext ctx)
        { BeforeChildrenCompound(node, ctx); }

        [DelegateRequest(1, 944, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDataBlockSizeLimit(TdDataBlockSizeLimit node, TContext ctx)
        { AfterChildrenCompound(node, ctx); }

        [DelegateRequest(1, 944, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDataBlockSizeLimit(TdDataBlockSizeLimit node, TContext ctx)
        { EnterNodeCompound(node, ctx); }

        [DelegateRequest(1, 944, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDataBlockSizeLimit(TdDataBlockSizeLimit node, TContext ctx)
        { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// Number 945, the same pass-through to VisitCompound.
        /// </summary>
        [DelegateRequest(1, 945, VisitorRequest.Visit)]
        protected virtual void VisitDataBlockSizeMeasure(TdDataBlockSizeMeasure node, TContext ctx)
        { VisitCompound(node, ctx); }

        [DelegateRequest(1, 945, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDataBlockSizeMeasure(TdDataBlockSizeMeasure node, TContext ctx)
        { BeforeChildrenCompound(node, ctx); }

        [DelegateRequest(1, 945, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDataBlockSizeMeasure(TdDataBlockSizeMeasure node, TContext ctx)
        { AfterChildrenCompound(node, ctx); }

        [DelegateRequest(1, 945, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDataBlockSizeMeasure(TdDataBlockSizeMeasure node, TContext ctx)
        { EnterNodeCompound(node, ctx); }

        [DelegateRequest(1, 945, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDataBlockSizeMeasure(TdDataBlockSizeMeasure node, TContext ctx)
        { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// Number 946, again forwarding straight to the Compound handlers.
        /// </summary>
        [DelegateRequest(1, 946, VisitorRequest.Visit)]
        protected virtual void VisitIsolatedLoadingPurposeValue(TdIsolatedLoadingPurposeValue node, TContext ctx)
        { VisitCompound(node, ctx); }

        [DelegateRequest(1, 946, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIsolatedLoadingPurposeValue(TdIsolatedLoadingPurposeValue node, TContext ctx)
        { BeforeChildrenCompound(node, ctx); }

        [DelegateRequest(1, 946, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIsolatedLoadingPurposeValue(TdIsolatedLoadingPurposeValue node, TContext ctx)
        { AfterChildrenCompound(node, ctx); }

        [DelegateRequest(1, 946, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIsolatedLoadingPurposeValue(TdIsolatedLoadingPurposeValue node, TContext ctx)
        { EnterNodeCompound(node, ctx); }

        [DelegateRequest(1, 946, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIsolatedLoadingPurposeValue(TdIsolatedLoadingPurposeValue node, TContext ctx)
        { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// VisitOption is reached for TdOption nodes and also, through VisitTableOption, for table
        /// option and merge block ratio option nodes. An override here changes all three unless the
        /// narrower hooks are overridden too.
        /// </summary>
        [DelegateRequest(1, 947, VisitorRequest.Visit)]
        protected virtual void VisitOption(TdOption node, TContext ctx)
        { VisitCompound(node, ctx); }

        /// <summary>
        /// Every Option hook keeps its own kind down the chain, so BeforeChildrenOption is reached
        /// from BeforeChildrenTableOption but never from a Visit or Enter hook.
        /// </summary>
        [DelegateRequest(1, 947, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOption(TdOption node, TContext ctx)
        { BeforeChildrenCompound(node, ctx); }

        [DelegateRequest(1, 947, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOption(TdOption node, TContext ctx)
        { AfterChildrenCompound(node, ctx); }

        [DelegateRequest(1, 947, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOption(TdOption node, TContext ctx)
        { EnterNodeCompound(node, ctx); }

        [DelegateRequest(1, 947, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOption(TdOption node, TContext ctx)
        { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// This type's hooks go straight to the Compound handlers and skip the Option chain, so
        /// overriding VisitOption does not change how it is visited.
        /// </summary>
        [DelegateRequest(1, 948, VisitorRequest.Visit)]
        protected virtual void VisitTableJournalModifierOption(TdTableJournalModifierOption node, TContext ctx)
        { VisitCompound(node, ctx); }

        [DelegateRequest(1, 948, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableJournalModifierOption(TdTableJournalModifierOption node, TContext ctx)
        { BeforeChildrenCompound(node, ctx); }

        [DelegateRequest(1, 948, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableJournalModifierOption(TdTableJournalModifierOption node, TContext ctx)
        { AfterChildrenCompound(node, ctx); }

        [DelegateRequest(1, 948, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableJournalModifierOption(TdTableJournalModifierOption node, TContext ctx)
        { EnterNodeCompound(node, ctx); }

        [DelegateRequest(1, 948, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableJournalModifierOption(TdTableJournalModifierOption node, TContext ctx)
        { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// The only hand-off here that does not reach Compound in one step. With no overrides, a
        /// call for a merge block ratio option runs VisitTableOption, then VisitOption, then
        /// VisitCompound, so an override at any of those three levels changes its result.
        /// </summary>
        [DelegateRequest(1, 949, VisitorRequest.Visit)]
        protected virtual void VisitTableBaseMergeBlockRatioOption(TdTableBaseMergeBlockRatioOption node, TContext ctx)
        { VisitTableOption(node, ctx); }

        /// <summary>
        /// Same three-step chain for BeforeChildren: BeforeChildrenTableOption, then
        /// BeforeChildrenOption, then BeforeChildrenCompound.
        /// </summary>
        [DelegateRequest(1, 949, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableBaseMergeBlockRatioOption(TdTableBaseMergeBlockRatioOption node, TContext ctx)
        { BeforeChildrenTableOption(node, ctx); }

        [DelegateRequest(1, 949, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableBaseMergeBlockRatioOption(TdTableBaseMergeBlockRatioOption node, TContext ctx)
        { AfterChildrenTableOption(node, ctx); }

        /// <summary>
        /// Passing the node to EnterNodeTableOption compiles only because this node type converts
        /// to TdTableOption, and that relationship is what the chain depends on.
        /// </summary>
        [DelegateRequest(1, 949, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableBaseMergeBlockRatioOption(TdTableBaseMergeBlockRatioOption node, TContext ctx)
        { EnterNodeTableOption(node, ctx); }

        [DelegateRequest(1, 949, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableBaseMergeBlockRatioOption(TdTableBaseMergeBlockRatioOption node, TContext ctx)
        { ExitNodeTableOption(node, ctx); }

        /// <summary>
        /// Middle link of the option chain: it widens the node to TdOption and hands it on, so it
        /// serves both plain table options and the merge block ratio option above.
        /// </summary>
        [DelegateRequest(1, 950, VisitorRequest.Visit)]
        protected virtual void VisitTableOption(TdTableOption node, TContext ctx)
        { VisitOption(node, ctx); }

        [DelegateRequest(1, 950, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableOption(TdTableOption node, TContext ctx)
        { BeforeChildrenOption(node, ctx); }

        /// <summary>
        /// Overriding this hook without calling base cuts the chain: AfterChildrenOption and
        /// AfterChildrenCompound would then no longer run for table options or merge block ratio
        /// options.
        /// </summary>
        [DelegateRequest(1, 950, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableOption(TdTableOption node, TContext ctx)
        { AfterChildrenOption(node, ctx); }

        [DelegateRequest(1, 950, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableOption(TdTableOption node, TContext ctx)
        { EnterNodeOption(node, ctx); }

        /// <summary>
        /// The last ExitNode link in the option chain before ExitNodeOption hands on to the
        /// Compound handler.
        /// </summary>
        [DelegateRequest(1, 950, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableOption(TdTableOption node, TContext ctx)
        { ExitNodeOption(node, ctx); }

        /// <summary>
        /// Although its name shares words with the table option types, this modifier forwards
        /// straight to the Compound handlers, so overrides in the TableOption chain do not reach
        /// it.
        /// </summary>
        [DelegateRequest(1, 951, VisitorRequest.Visit)]
        protected virtual void VisitTableOptionMergeBlockRatioModifier(TdTableOptionMergeBlockRatioModifier node, TContext ctx)
        { VisitCompound(node, ctx); }

        [DelegateRequest(1, 951, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableOptionMergeBlockRatioModifier(TdTableOptionMergeBlockRatioModifier node, TContext ctx)
        { BeforeChildrenCompound(node, ctx); }

        [DelegateRequest(1, 951, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableOptionMergeBlockRatioModifier(TdTableOptionMergeBlockRatioModifier node, TContext ctx)
        { AfterChildrenCompound(node, ctx); }

        [DelegateRequest(1, 951, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableOptionMergeBlockRatioModifier(TdTableOptionMergeBlockRatioModifier node, TContext ctx)
        { EnterNodeCompound(node, ctx); }

        [DelegateRequest(1, 951, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableOptionMergeBlockRatioModifier(TdTableOptionMergeBlockRatioModifier node, TContext ctx)
        { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// Number 952, the usual pass-through from each hook to the Compound handler of matching
        /// kind.
        /// </summary>
        [DelegateRequest(1, 952, VisitorRequest.Visit)]
        protected virtual void VisitOrUnknownCommaUnknown(TdOrUnknownCommaUnknown node, TContext ctx)
        { VisitCompound(node, ctx); }

        [DelegateRequest(1, 952, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOrUnknownCommaUnknown(TdOrUnknownCommaUnknown node, TContext ctx)
        { BeforeChildrenCompound(node, ctx); }

        [DelegateRequest(1, 952, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOrUnknownCommaUnknown(TdOrUnknownCommaUnknown node, TContext ctx)
        { AfterChildrenCompound(node, ctx); }

        [DelegateRequest(1, 952, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOrUnknownCommaUnknown(TdOrUnknownCommaUnknown node, TContext ctx)
        { EnterNodeCompound(node, ctx); }

        [DelegateRequest(1, 952, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOrUnknownCommaUnknown(TdOrUnknownCommaUnknown node, TContext ctx)
        { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// Number 953; a subclass that needs partitioning levels overrides these hooks, and until
        /// it does they act like any compound node.
        /// </summary>
        [DelegateRequest(1, 953, VisitorRequest.Visit)]
        protected virtual void VisitPartitioningLevel(TdPartitioningLevel node, TContext ctx)
        { VisitCompound(node, ctx); }

        [DelegateRequest(1, 953, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitioningLevel(TdPartitioningLevel node, TContext ctx)
        { BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// The last hook in the class, handing off to AfterChildrenCompound in the same way as the
        /// rest.
        /// </summary>
        [DelegateRequest(1, 953, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitioningLevel(TdPartitioningLevel node, TContext ctx)
        { AfterChildrenCompound(node, ctx); }
    }
}

#pragma warning restore 1591
