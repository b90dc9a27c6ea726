/*
 * Connects a set of T12Data AST node types to the visitor's generic delegate base so that
 * traversal hooks reach the enclosing provider. Each nested class derives from AstDelegate for
 * exactly one node type. Most override five hooks (Visit, BeforeChildren, AfterChildren,
 * EnterNode, ExitNode), and every override is a single call to the provider method whose name
 * joins the hook and the node name. The node and context are passed through unchanged. Delegates
 * with a constructor store the provider and pass the visitor request to the base. The only state a
 * delegate holds is that provider reference, so real behaviour and any state carried between hooks
 * lives in the provider or in the TContext value.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;



namespace Miberia.T12Data.Sql.Ast
{   
    public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        #region ExcludeFromCodeCoverage delegate classes
        private partial class SingleColumnPartitioningDelegate : AstDelegate<TdSingleColumnPartitioning, TContext>
        {
            /// <summary>
            /// For partition nodes only the enter and exit hooks are overridden in this class body.
            /// Each passes the typed TdSingleColumnPartitioning node and the caller's context
            /// straight to the provider, so any work on entering such a node belongs in
            /// EnterNodeSingleColumnPartitioning.
            /// </summary>
            protected override void EnterNode(TdSingleColumnPartitioning node, TContext ctx)
            {
                owner.EnterNodeSingleColumnPartitioning(node, ctx);
            }
            /// <summary>
            /// Counterpart of EnterNode for the same node type. The delegate keeps nothing of its
            /// own between the two calls, so anything the provider needs to pair an exit with its
            /// enter must travel in ctx or in the provider itself.
            /// </summary>
            protected override void ExitNode(TdSingleColumnPartitioning node, TContext ctx)
            {
                owner.ExitNodeSingleColumnPartitioning(node, ctx);
            }
        }
        /// <summary>
        /// Binds TdSizeAssign nodes to the provider. The generic argument fixes the node type, so
        /// the owner methods receive a TdSizeAssign without any cast.
        /// </summary>
        private class SizeAssignDelegate : AstDelegate<TdSizeAssign, TContext>
        {
            /// <summary>
            /// Assigned once by the constructor and readonly afterwards, so every hook of one
            /// delegate instance reaches the same provider.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Takes the provider that will receive the hook calls and hands the visitor request
            /// straight to the AstDelegate base. A null owner is accepted here and only surfaces as
            /// a NullReferenceException at the first hook call.
            /// </summary>
            public SizeAssignDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The delegate adds no checks of its own, so the node and context arrive at
            /// VisitSizeAssign exactly as the base supplied them.
            /// </summary>
            protected override void Visit(TdSizeAssign node, TContext ctx)
            {
                owner.VisitSizeAssign(node, ctx);
            }
            /// <summary>
            /// BeforeChildren and AfterChildren are separate from EnterNode and ExitNode, and each
            /// goes to its own provider method. A provider can therefore act at either pair of
            /// points for size-assign nodes.
            /// </summary>
            protected override void BeforeChildren(TdSizeAssign node, TContext ctx)
            {
                owner.BeforeChildrenSizeAssign(node, ctx);
            }
            protected override void AfterChildren(TdSizeAssign node, TContext ctx)
            {
                owner.AfterChildrenSizeAssign(node, ctx);
            }
            protected override void EnterNode(TdSizeAssign node, TContext ctx)
            {
                owner.EnterNodeSizeAssign(node, ctx);
            }
            protected override void ExitNode(TdSizeAssign node, TContext ctx)
            {
                owner.ExitNodeSizeAssign(node, ctx);
            }
        }
        /// <summary>
        /// Routes TdDropStatistics nodes to the provider's DropStatistics methods, one forwarding
        /// call per hook and no other logic.
        /// </summary>
        private class DropStatisticsDelegate : AstDelegate<TdDropStatistics, TContext>
        {
            /// <summary>
            /// The enclosing provider that owns the behaviour, captured here because a nested class
            /// instance has no implicit reference to its outer instance.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider and lets the base keep the visitor request. No other setup is
            /// done, so creating a delegate has no side effects on the provider.
            /// </summary>
            public DropStatisticsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdDropStatistics node, TContext ctx)
            {
                owner.VisitDropStatistics(node, ctx);
            }
            /// <summary>
            /// Passes the node on before its children are handled. Any stack or scope the provider
            /// opens here must be closed in AfterChildrenDropStatistics, because the delegate does
            /// not track it.
            /// </summary>
            protected override void BeforeChildren(TdDropStatistics node, TContext ctx)
            {
                owner.BeforeChildrenDropStatistics(node, ctx);
            }
            protected override void AfterChildren(TdDropStatistics node, TContext ctx)
            {
                owner.AfterChildrenDropStatistics(node, ctx);
            }
            protected override void EnterNode(TdDropStatistics node, TContext ctx)
            {
                owner.EnterNodeDropStatistics(node, ctx);
            }
            protected override void ExitNode(TdDropStatistics node, TContext ctx)
            {
                owner.ExitNodeDropStatistics(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for the index-at-end form of drop statistics. It uses its own provider methods,
        /// separate from the DropStatistics ones, so the two node types can be handled differently.
        /// </summary>
        private class DropStatisticsIndexAtEndDelegate : AstDelegate<TdDropStatisticsIndexAtEnd, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Same wiring as the other delegates: the provider is stored for later forwarding and
            /// the request goes unchanged to the base constructor.
            /// </summary>
            public DropStatisticsIndexAtEndDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwards to VisitDropStatisticsIndexAtEnd, not VisitDropStatistics. The node type in
            /// the signature decides which provider method runs.
            /// </summary>
            protected override void Visit(TdDropStatisticsIndexAtEnd node, TContext ctx)
            {
                owner.VisitDropStatisticsIndexAtEnd(node, ctx);
            }
            protected override void BeforeChildren(TdDropStatisticsIndexAtEnd node, TContext ctx)
            {
                owner.BeforeChildrenDropStatisticsIndexAtEnd(node, ctx);
            }
            protected override void AfterChildren(TdDropStatisticsIndexAtEnd node, TContext ctx)
            {
                owner.AfterChildrenDropStatisticsIndexAtEnd(node, ctx);
            }
            protected override void EnterNode(TdDropStatisticsIndexAtEnd node, TContext ctx)
            {
                owner.EnterNodeDropStatisticsIndexAtEnd(node, ctx);
            }
            protected override void ExitNode(TdDropStatisticsIndexAtEnd node, TContext ctx)
            {
                owner.ExitNodeDropStatisticsIndexAtEnd(node, ctx);
            }
        }
        /// <summary>
        /// Adapts TdForQuery nodes. As with the other delegates, the base type argument and the
        /// override parameter types must agree, or the overrides would not compile.
        /// </summary>
        private class ForQueryDelegate : AstDelegate<TdForQuery, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps the provider reference and passes the request on. The delegate's lifetime is
            /// independent of the provider, but it keeps the provider reachable while the delegate
            /// exists.
            /// </summary>
            public ForQueryDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdForQuery node, TContext ctx)
            {
                owner.VisitForQuery(node, ctx);
            }
            /// <summary>
            /// Forwarded before the children of a for-query node. Whether and when the children are
            /// visited is up to the base and the request, not this class.
            /// </summary>
            protected override void BeforeChildren(TdForQuery node, TContext ctx)
            {
                owner.BeforeChildrenForQuery(node, ctx);
            }
            protected override void AfterChildren(TdForQuery node, TContext ctx)
            {
                owner.AfterChildrenForQuery(node, ctx);
            }
            protected override void EnterNode(TdForQuery node, TContext ctx)
            {
                owner.EnterNodeForQuery(node, ctx);
            }
            protected override void ExitNode(TdForQuery node, TContext ctx)
            {
                owner.ExitNodeForQuery(node, ctx);
            }
        }
        /// <summary>
        /// Adapts TdHelpStatistics nodes. Its provider methods end in HelpStatistics, distinct from
        /// the Qcd variant that follows.
        /// </summary>
        private class HelpStatisticsDelegate : AstDelegate<TdHelpStatistics, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider that owns the HelpStatistics handlers and forwards the request
            /// to the base.
            /// </summary>
            public HelpStatisticsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdHelpStatistics node, TContext ctx)
            {
                owner.VisitHelpStatistics(node, ctx);
            }
            /// <summary>
            /// Forwards the before-children hook unchanged. Context mutations made by the provider
            /// here are visible to the later hooks, because the same ctx value is passed each time.
            /// </summary>
            protected override void BeforeChildren(TdHelpStatistics node, TContext ctx)
            {
                owner.BeforeChildrenHelpStatistics(node, ctx);
            }
            protected override void AfterChildren(TdHelpStatistics node, TContext ctx)
            {
                owner.AfterChildrenHelpStatistics(node, ctx);
            }
            protected override void EnterNode(TdHelpStatistics node, TContext ctx)
            {
                owner.EnterNodeHelpStatistics(node, ctx);
            }
            protected override void ExitNode(TdHelpStatistics node, TContext ctx)
            {
                owner.ExitNodeHelpStatistics(node, ctx);
            }
        }
        /// <summary>
        /// Adapts TdHelpStatisticsQcd nodes. Note the casing "Qcd" in both the node and provider
        /// method names, unlike the "QCD" used by the show-statistics delegate below; searches must
        /// match the exact case.
        /// </summary>
        private class HelpStatisticsQcdDelegate : AstDelegate<TdHelpStatisticsQcd, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider and hands the request to the base, like the sibling delegates.
            /// </summary>
            public HelpStatisticsQcdDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdHelpStatisticsQcd node, TContext ctx)
            {
                owner.VisitHelpStatisticsQcd(node, ctx);
            }
            protected override void BeforeChildren(TdHelpStatisticsQcd node, TContext ctx)
            {
                owner.BeforeChildrenHelpStatisticsQcd(node, ctx);
            }
            protected override void AfterChildren(TdHelpStatisticsQcd node, TContext ctx)
            {
                owner.AfterChildrenHelpStatisticsQcd(node, ctx);
            }
            protected override void EnterNode(TdHelpStatisticsQcd node, TContext ctx)
            {
                owner.EnterNodeHelpStatisticsQcd(node, ctx);
            }
            protected override void ExitNode(TdHelpStatisticsQcd node, TContext ctx)
            {
                owner.ExitNodeHelpStatisticsQcd(node, ctx);
            }
        }
        /// <summary>
        /// Adapts TdSampleId nodes, forwarding each hook to the SampleId-suffixed provider method
        /// with the node and context untouched.
        /// </summary>
        private class SampleIdDelegate : AstDelegate<TdSampleId, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps the provider for the SampleId handlers. The request is passed to the base and
            /// is not inspected here.
            /// </summary>
            public SampleIdDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdSampleId node, TContext ctx)
            {
                owner.VisitSampleId(node, ctx);
            }
            protected override void BeforeChildren(TdSampleId node, TContext ctx)
            {
                owner.BeforeChildrenSampleId(node, ctx);
            }
            protected override void AfterChildren(TdSampleId node, TContext ctx)
            {
                owner.AfterChildrenSampleId(node, ctx);
            }
            /// <summary>
            /// Enter and exit forward separately from visit. A provider that implements only
            /// VisitSampleId still receives the other four calls, and they go to their own methods.
            /// </summary>
            protected override void EnterNode(TdSampleId node, TContext ctx)
            {
                owner.EnterNodeSampleId(node, ctx);
            }
            protected override void ExitNode(TdSampleId node, TContext ctx)
            {
                owner.ExitNodeSampleId(node, ctx);
            }
        }
        /// <summary>
        /// Adapts TdShowStatistics nodes. It is distinct from ShowStatisticsQCDDelegate, so the two
        /// node types never share a provider method.
        /// </summary>
        private class ShowStatisticsDelegate : AstDelegate<TdShowStatistics, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider for the ShowStatistics handlers and forwards the request to the
            /// base constructor.
            /// </summary>
            public ShowStatisticsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdShowStatistics node, TContext ctx)
            {
                owner.VisitShowStatistics(node, ctx);
            }
            protected override void BeforeChildren(TdShowStatistics node, TContext ctx)
            {
                owner.BeforeChildrenShowStatistics(node, ctx);
            }
            protected override void AfterChildren(TdShowStatistics node, TContext ctx)
            {
                owner.AfterChildrenShowStatistics(node, ctx);
            }
            protected override void EnterNode(TdShowStatistics node, TContext ctx)
            {
                owner.EnterNodeShowStatistics(node, ctx);
            }
            protected override void ExitNode(TdShowStatistics node, TContext ctx)
            {
                owner.ExitNodeShowStatistics(node, ctx);
            }
        }
        /// <summary>
        /// Adapts TdShowStatisticsQCD nodes. Its provider methods end in "QCD" in upper case,
        /// matching the node type name rather than the "Qcd" spelling of the help-statistics
        /// variant.
        /// </summary>
        private class ShowStatisticsQCDDelegate : AstDelegate<TdShowStatisticsQCD, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider and passes the request to the base. There are no other fields,
            /// so the delegate itself holds no per-traversal state.
            /// </summary>
            public ShowStatisticsQCDDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdShowStatisticsQCD node, TContext ctx)
            {
                owner.VisitShowStatisticsQCD(node, ctx);
            }
            protected override void BeforeChildren(TdShowStatisticsQCD node, TContext ctx)
            {
                owner.BeforeChildrenShowStatisticsQCD(node, ctx);
            }
            protected override void AfterChildren(TdShowStatisticsQCD node, TContext ctx)
            {
                owner.AfterChildrenShowStatisticsQCD(node, ctx);
            }
            protected override void EnterNode(TdShowStatisticsQCD node, TContext ctx)
            {
                owner.EnterNodeShowStatisticsQCD(node, ctx);
            }
            protected override void ExitNode(TdShowStatisticsQCD node, TContext ctx)
            {
                owner.ExitNodeShowStatisticsQCD(node, ctx);
            }
        }
        /// <summary>
        /// Adapts TdUsingModified nodes, turning each hook into one provider call with the same
        /// node and context.
        /// </summary>
        private class UsingModifiedDelegate : AstDelegate<TdUsingModified, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Takes the provider that receives the UsingModified hook calls and forwards the
            /// request to the base.
            /// </summary>
            public UsingModifiedDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdUsingModified node, TContext ctx)
            {
                owner.VisitUsingModified(node, ctx);
            }
            protected override void BeforeChildren(TdUsingModified node, TContext ctx)
            {
                owner.BeforeChildrenUsingModified(node, ctx);
            }
            protected override void AfterChildren(TdUsingModified node, TContext ctx)
            {
                owner.AfterChildrenUsingModified(node, ctx);
            }
            /// <summary>
            /// No work happens in the delegate on entry or exit; any per-node setup for
            /// using-modified nodes lives only in the provider methods.
            /// </summary>
            protected override void EnterNode(TdUsingModified node, TContext ctx)
            {
                owner.EnterNodeUsingModified(node, ctx);
            }
            protected override void ExitNode(TdUsingModified node, TContext ctx)
            {
                owner.ExitNodeUsingModified(node, ctx);
            }
        }
        /// <summary>
        /// Adapts TdStatisticsKeyword nodes. It is a separate type from the shorter StatKeyword
        /// node handled next, and each has its own provider methods.
        /// </summary>
        private class StatisticsKeywordDelegate : AstDelegate<TdStatisticsKeyword, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider for the StatisticsKeyword handlers and hands the request to the
            /// base.
            /// </summary>
            public StatisticsKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdStatisticsKeyword node, TContext ctx)
            {
                owner.VisitStatisticsKeyword(node, ctx);
            }
            protected override void BeforeChildren(TdStatisticsKeyword node, TContext ctx)
            {
                owner.BeforeChildrenStatisticsKeyword(node, ctx);
            }
            protected override void AfterChildren(TdStatisticsKeyword node, TContext ctx)
            {
                owner.AfterChildrenStatisticsKeyword(node, ctx);
            }
            protected override void EnterNode(TdStatisticsKeyword node, TContext ctx)
            {
                owner.EnterNodeStatisticsKeyword(node, ctx);
            }
            protected override void ExitNode(TdStatisticsKeyword node, TContext ctx)
            {
                owner.ExitNodeStatisticsKeyword(node, ctx);
            }
        }
        /// <summary>
        /// Adapts TdStatKeyword nodes. Calls go to the StatKeyword-suffixed methods, so changing
        /// one keyword's handling does not affect the StatisticsKeyword delegate.
        /// </summary>
        private class StatKeywordDelegate : AstDelegate<TdStatKeyword, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider for the StatKeyword handlers; the request is passed to the base
            /// unchanged.
            /// </summary>
            public StatKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdStatKeyword node, TContext ctx)
            {
                owner.VisitStatKeyword(node, ctx);
            }
            protected override void BeforeChildren(TdStatKeyword node, TContext ctx)
            {
                owner.BeforeChildrenStatKeyword(node, ctx);
            }
            protected override void AfterChildren(TdStatKeyword node, TContext ctx)
            {
                owner.AfterChildrenStatKeyword(node, ctx);
            }
            protected override void EnterNode(TdStatKeyword node, TContext ctx)
            {
                owner.EnterNodeStatKeyword(node, ctx);
            }
            protected override void ExitNode(TdStatKeyword node, TContext ctx)
            {
                owner.ExitNodeStatKeyword(node, ctx);
            }
        }
        /// <summary>
        /// Adapts TdStorageFormat nodes to the provider's StorageFormat methods, one call per hook.
        /// </summary>
        private class StorageFormatDelegate : AstDelegate<TdStorageFormat, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider and forwards the request. Nothing is validated, so any provider
            /// instance, including a subclass with different behaviour, can be plugged in.
            /// </summary>
            public StorageFormatDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdStorageFormat node, TContext ctx)
            {
                owner.VisitStorageFormat(node, ctx);
            }
            protected override void BeforeChildren(TdStorageFormat node, TContext ctx)
            {
                owner.BeforeChildrenStorageFormat(node, ctx);
            }
            protected override void AfterChildren(TdStorageFormat node, TContext ctx)
            {
                owner.AfterChildrenStorageFormat(node, ctx);
            }
            protected override void EnterNode(TdStorageFormat node, TContext ctx)
            {
                owner.EnterNodeStorageFormat(node, ctx);
            }
            protected override void ExitNode(TdStorageFormat node, TContext ctx)
            {
                owner.ExitNodeStorageFormat(node, ctx);
            }
        }
        /// <summary>
        /// Adapts TdSysExecSqlCall nodes. The delegate only forwards and does not look into the
        /// call node's contents.
        /// </summary>
        private class SysExecSqlCallDelegate : AstDelegate<TdSysExecSqlCall, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider for the SysExecSqlCall handlers and hands the request to the
            /// base.
            /// </summary>
            public SysExecSqlCallDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdSysExecSqlCall node, TContext ctx)
            {
                owner.VisitSysExecSqlCall(node, ctx);
            }
            protected override void BeforeChildren(TdSysExecSqlCall node, TContext ctx)
            {
                owner.BeforeChildrenSysExecSqlCall(node, ctx);
            }
            /// <summary>
            /// Forwarded after the children of the call node. This is the point where a provider
            /// can use results gathered from the children, since they arrive through the shared
            /// ctx.
            /// </summary>
            protected override void AfterChildren(TdSysExecSqlCall node, TContext ctx)
            {
                owner.AfterChildrenSysExecSqlCall(node, ctx);
            }
            protected override void EnterNode(TdSysExecSqlCall node, TContext ctx)
            {
                owner.EnterNodeSysExecSqlCall(node, ctx);
            }
            protected override void ExitNode(TdSysExecSqlCall node, TContext ctx)
            {
                owner.ExitNodeSysExecSqlCall(node, ctx);
            }
        }
        /// <summary>
        /// First of the temporal delegates. It adapts TdTemporalAbort nodes and forwards every hook
        /// to the TemporalAbort-suffixed provider methods.
        /// </summary>
        private class TemporalAbortDelegate : AstDelegate<TdTemporalAbort, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider for the TemporalAbort handlers and forwards the request to the
            /// base.
            /// </summary>
            public TemporalAbortDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdTemporalAbort node, TContext ctx)
            {
                owner.VisitTemporalAbort(node, ctx);
            }
            protected override void BeforeChildren(TdTemporalAbort node, TContext ctx)
            {
                owner.BeforeChildrenTemporalAbort(node, ctx);
            }
            protected override void AfterChildren(TdTemporalAbort node, TContext ctx)
            {
                owner.AfterChildrenTemporalAbort(node, ctx);
            }
            protected override void EnterNode(TdTemporalAbort node, TContext ctx)
            {
                owner.EnterNodeTemporalAbort(node, ctx);
            }
            protected override void ExitNode(TdTemporalAbort node, TContext ctx)
            {
                owner.ExitNodeTemporalAbort(node, ctx);
            }
        }
        /// <summary>
        /// Adapts TdTemporalColumn nodes, forwarding all five hooks with the node and context
        /// passed through untouched.
        /// </summary>
        private class TemporalColumnDelegate : AstDelegate<TdTemporalColumn, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider for the TemporalColumn handlers; the request goes unchanged to
            /// the base constructor.
            /// </summary>
            public TemporalColumnDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdTemporalColumn node, TContext ctx)
            {
                owner.VisitTemporalColumn(node, ctx);
            }
            protected override void BeforeChildren(TdTemporalColumn node, TContext ctx)
            {
                owner.BeforeChildrenTemporalColumn(node, ctx);
            }
            protected override void AfterChildren(TdTemporalColumn node, TContext ctx)
            {
                owner.AfterChildrenTemporalColumn(node, ctx);
            }
            protected override void EnterNode(TdTemporalColumn node, TContext ctx)
            {
                owner.EnterNodeTemporalColumn(node, ctx);
            }
            protected override void ExitNode(TdTemporalColumn node, TContext ctx)
            {
                owner.ExitNodeTemporalColumn(node, ctx);
            }
        }
        /// <summary>
        /// Adapts TdTemporalDelete nodes. Each temporal statement kind has its own delegate, so
        /// delete, insert, merge, select and update can be handled separately in the provider.
        /// </summary>
        private class TemporalDeleteDelegate : AstDelegate<TdTemporalDelete, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider for the TemporalDelete handlers and forwards the request.
            /// </summary>
            public TemporalDeleteDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdTemporalDelete node, TContext ctx)
            {
                owner.VisitTemporalDelete(node, ctx);
            }
            protected override void BeforeChildren(TdTemporalDelete node, TContext ctx)
            {
                owner.BeforeChildrenTemporalDelete(node, ctx);
            }
            protected override void AfterChildren(TdTemporalDelete node, TContext ctx)
            {
                owner.AfterChildrenTemporalDelete(node, ctx);
            }
            protected override void EnterNode(TdTemporalDelete node, TContext ctx)
            {
                owner.EnterNodeTemporalDelete(node, ctx);
            }
            protected override void ExitNode(TdTemporalDelete node, TContext ctx)
            {
                owner.ExitNodeTemporalDelete(node, ctx);
            }
        }
        /// <summary>
        /// Adapts TdTemporalInsert nodes to the TemporalInsert-suffixed provider methods.
        /// </summary>
        private class TemporalInsertDelegate : AstDelegate<TdTemporalInsert, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider for the TemporalInsert handlers and passes the request to the
            /// base.
            /// </summary>
            public TemporalInsertDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdTemporalInsert node, TContext ctx)
            {
                owner.VisitTemporalInsert(node, ctx);
            }
            protected override void BeforeChildren(TdTemporalInsert node, TContext ctx)
            {
                owner.BeforeChildrenTemporalInsert(node, ctx);
            }
            protected override void AfterChildren(TdTemporalInsert node, TContext ctx)
            {
                owner.AfterChildrenTemporalInsert(node, ctx);
            }
            protected override void EnterNode(TdTemporalInsert node, TContext ctx)
            {
                owner.EnterNodeTemporalInsert(node, ctx);
            }
            protected override void ExitNode(TdTemporalInsert node, TContext ctx)
            {
                owner.ExitNodeTemporalInsert(node, ctx);
            }
        }
        /// <summary>
        /// Adapts TdTemporalMerge nodes; each hook is a single forwarding call with no branching.
        /// </summary>
        private class TemporalMergeDelegate : AstDelegate<TdTemporalMerge, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider for the TemporalMerge handlers and forwards the request.
            /// </summary>
            public TemporalMergeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdTemporalMerge node, TContext ctx)
            {
                owner.VisitTemporalMerge(node, ctx);
            }
            protected override void BeforeChildren(TdTemporalMerge node, TContext ctx)
            {
                owner.BeforeChildrenTemporalMerge(node, ctx);
            }
            protected override void AfterChildren(TdTemporalMerge node, TContext ctx)
            {
                owner.AfterChildrenTemporalMerge(node, ctx);
            }
            protected override void EnterNode(TdTemporalMerge node, TContext ctx)
            {
                owner.EnterNodeTemporalMerge(node, ctx);
            }
            protected override void ExitNode(TdTemporalMerge node, TContext ctx)
            {
                owner.ExitNodeTemporalMerge(node, ctx);
            }
        }
        /// <summary>
        /// Adapts TdTemporalSelect nodes to the TemporalSelect-suffixed provider methods.
        /// </summary>
        private class TemporalSelectDelegate : AstDelegate<TdTemporalSelect, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider for the TemporalSelect handlers; the request goes to the base
            /// unchanged.
            /// </summary>
            public TemporalSelectDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdTemporalSelect node, TContext ctx)
            {
                owner.VisitTemporalSelect(node, ctx);
            }
            protected override void BeforeChildren(TdTemporalSelect node, TContext ctx)
            {
                owner.BeforeChildrenTemporalSelect(node, ctx);
            }
            protected override void AfterChildren(TdTemporalSelect node, TContext ctx)
            {
                owner.AfterChildrenTemporalSelect(node, ctx);
            }
            protected override void EnterNode(TdTemporalSelect node, TContext ctx)
            {
                owner.EnterNodeTemporalSelect(node, ctx);
            }
            protected override void ExitNode(TdTemporalSelect node, TContext ctx)
            {
                owner.ExitNodeTemporalSelect(node, ctx);
            }
        }
        /// <summary>
        /// Adapts TdTemporalTableConstraintDefinition nodes. The provider methods carry the full
        /// node name as their suffix, for example VisitTemporalTableConstraintDefinition.
        /// </summary>
        private class TemporalTableConstraintDefinitionDelegate : AstDelegate<TdTemporalTableConstraintDefinition, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider for the constraint-definition handlers and forwards the request
            /// to the base.
            /// </summary>
            public TemporalTableConstraintDefinitionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdTemporalTableConstraintDefinition node, TContext ctx)
            {
                owner.VisitTemporalTableConstraintDefinition(node, ctx);
            }
            protected override void BeforeChildren(TdTemporalTableConstraintDefinition node, TContext ctx)
            {
                owner.BeforeChildrenTemporalTableConstraintDefinition(node, ctx);
            }
            protected override void AfterChildren(TdTemporalTableConstraintDefinition node, TContext ctx)
            {
                owner.AfterChildrenTemporalTableConstraintDefinition(node, ctx);
            }
            protected override void EnterNode(TdTemporalTableConstraintDefinition node, TContext ctx)
            {
                owner.EnterNodeTemporalTableConstraintDefinition(node, ctx);
            }
            protected override void ExitNode(TdTemporalTableConstraintDefinition node, TContext ctx)
            {
                owner.ExitNodeTemporalTableConstraintDefinition(node, ctx);
            }
        }
        /// <summary>
        /// Adapts TdTemporalUpdate nodes, the last of the temporal statement delegates.
        /// </summary>
        private class TemporalUpdateDelegate : AstDelegate<TdTemporalUpdate, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider for the TemporalUpdate handlers and passes the request to the
            /// base.
            /// </summary>
            public TemporalUpdateDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdTemporalUpdate node, TContext ctx)
            {
                owner.VisitTemporalUpdate(node, ctx);
            }
            protected override void BeforeChildren(TdTemporalUpdate node, TContext ctx)
            {
                owner.BeforeChildrenTemporalUpdate(node, ctx);
            }
            protected override void AfterChildren(TdTemporalUpdate node, TContext ctx)
            {
                owner.AfterChildrenTemporalUpdate(node, ctx);
            }
            protected override void EnterNode(TdTemporalUpdate node, TContext ctx)
            {
                owner.EnterNodeTemporalUpdate(node, ctx);
            }
            protected override void ExitNode(TdTemporalUpdate node, TContext ctx)
            {
                owner.ExitNodeTemporalUpdate(node, ctx);
            }
        }
        /// <summary>
        /// Adapts TdTemporary nodes. Despite the similar name, it calls the Temporary-suffixed
        /// provider methods, not any of the Temporal ones.
        /// </summary>
        private class TemporaryDelegate : AstDelegate<TdTemporary, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider for the Temporary handlers and forwards the request.
            /// </summary>
            public TemporaryDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdTemporary node, TContext ctx)
            {
                owner.VisitTemporary(node, ctx);
            }
            protected override void BeforeChildren(TdTemporary node, TContext ctx)
            {
                owner.BeforeChildrenTemporary(node, ctx);
            }
            protected override void AfterChildren(TdTemporary node, TContext ctx)
            {
                owner.AfterChildrenTemporary(node, ctx);
            }
            protected override void EnterNode(TdTemporary node, TContext ctx)
            {
                owner.EnterNodeTemporary(node, ctx);
            }
            protected override void ExitNode(TdTemporary node, TContext ctx)
            {
                owner.ExitNodeTemporary(node, ctx);
            }
        }
        /// <summary>
        /// Adapts TdTimeDateWZControl nodes. The node name is used as it stands in every provider
        /// method it calls.
        /// </summary>
        private class TimeDateWZControlDelegate : AstDelegate<TdTimeDateWZControl, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider for the TimeDateWZControl handlers and hands the request to the
            /// base.
            /// </summary>
            public TimeDateWZControlDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdTimeDateWZControl node, TContext ctx)
            {
                owner.VisitTimeDateWZControl(node, ctx);
            }
            protected override void BeforeChildren(TdTimeDateWZControl node, TContext ctx)
            {
                owner.BeforeChildrenTimeDateWZControl(node, ctx);
            }
            protected override void AfterChildren(TdTimeDateWZControl node, TContext ctx)
            {
                owner.AfterChildrenTimeDateWZControl(node, ctx);
            }
            protected override void EnterNode(TdTimeDateWZControl node, TContext ctx)
            {
                owner.EnterNodeTimeDateWZControl(node, ctx);
            }
            protected override void ExitNode(TdTimeDateWZControl node, TContext ctx)
            {
                owner.ExitNodeTimeDateWZControl(node, ctx);
            }
        }
        /// <summary>
        /// First of the time-option delegates. It adapts TdTimeOptionAsOf nodes to the
        /// TimeOptionAsOf-suffixed provider methods.
        /// </summary>
        private class TimeOptionAsOfDelegate : AstDelegate<TdTimeOptionAsOf, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider for the TimeOptionAsOf handlers and forwards the request.
            /// </summary>
            public TimeOptionAsOfDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdTimeOptionAsOf node, TContext ctx)
            {
                owner.VisitTimeOptionAsOf(node, ctx);
            }
            protected override void BeforeChildren(TdTimeOptionAsOf node, TContext ctx)
            {
                owner.BeforeChildrenTimeOptionAsOf(node, ctx);
            }
            protected override void AfterChildren(TdTimeOptionAsOf node, TContext ctx)
            {
                owner.AfterChildrenTimeOptionAsOf(node, ctx);
            }
            protected override void EnterNode(TdTimeOptionAsOf node, TContext ctx)
            {
                owner.EnterNodeTimeOptionAsOf(node, ctx);
            }
            protected override void ExitNode(TdTimeOptionAsOf node, TContext ctx)
            {
                owner.ExitNodeTimeOptionAsOf(node, ctx);
            }
        }
        /// <summary>
        /// Adapts TdTimeOptionExpression nodes, forwarding each hook unchanged.
        /// </summary>
        private class TimeOptionExpressionDelegate : AstDelegate<TdTimeOptionExpression, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider for the TimeOptionExpression handlers; the request is passed to
            /// the base.
            /// </summary>
            public TimeOptionExpressionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdTimeOptionExpression node, TContext ctx)
            {
                owner.VisitTimeOptionExpression(node, ctx);
            }
            protected override void BeforeChildren(TdTimeOptionExpression node, TContext ctx)
            {
                owner.BeforeChildrenTimeOptionExpression(node, ctx);
            }
            protected override void AfterChildren(TdTimeOptionExpression node, TContext ctx)
            {
                owner.AfterChildrenTimeOptionExpression(node, ctx);
            }
            protected override void EnterNode(TdTimeOptionExpression node, TContext ctx)
            {
                owner.EnterNodeTimeOptionExpression(node, ctx);
            }
            protected override void ExitNode(TdTimeOptionExpression node, TContext ctx)
            {
                owner.ExitNodeTimeOptionExpression(node, ctx);
            }
        }
        /// <summary>
        /// Adapts TdTimeOptionTransactionTime nodes, kept apart from the valid-time option so the
        /// provider can treat the two time dimensions differently.
        /// </summary>
        private class TimeOptionTransactionTimeDelegate : AstDelegate<TdTimeOptionTransactionTime, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider for the TimeOptionTransactionTime handlers and forwards the
            /// request.
            /// </summary>
            public TimeOptionTransactionTimeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdTimeOptionTransactionTime node, TContext ctx)
            {
                owner.VisitTimeOptionTransactionTime(node, ctx);
            }
            protected override void BeforeChildren(TdTimeOptionTransactionTime node, TContext ctx)
            {
                owner.BeforeChildrenTimeOptionTransactionTime(node, ctx);
            }
            protected override void AfterChildren(TdTimeOptionTransactionTime node, TContext ctx)
            {
                owner.AfterChildrenTimeOptionTransactionTime(node, ctx);
            }
            protected override void EnterNode(TdTimeOptionTransactionTime node, TContext ctx)
            {
                owner.EnterNodeTimeOptionTransactionTime(node, ctx);
            }
            protected override void ExitNode(TdTimeOptionTransactionTime node, TContext ctx)
            {
                owner.ExitNodeTimeOptionTransactionTime(node, ctx);
            }
        }
        private partial class TimeOptionValidTimeDelegate : AstDelegate<TdTimeOptionValidTime, TContext>
        {
            /// <summary>
            /// Provider reference for the valid-time option delegate. It is assigned in the
            /// constructor below and used by each override in this body.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider and passes the request to the base. The class is partial, so
            /// other members of the same delegate may be declared elsewhere in the provider.
            /// </summary>
            public TimeOptionValidTimeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwards the visit hook for TdTimeOptionValidTime nodes to VisitTimeOptionValidTime.
            /// </summary>
            protected override void Visit(TdTimeOptionValidTime node, TContext ctx)
            {
                owner.VisitTimeOptionValidTime(node, ctx);
            }
            protected override void BeforeChildren(TdTimeOptionValidTime node, TContext ctx)
            {
                owner.BeforeChildrenTimeOptionValidTime(node, ctx);
            }
            protected override void AfterChildren(TdTimeOptionValidTime node, TContext ctx)
            {
                owner.AfterChildrenTimeOptionValidTime(node, ctx);
            }
            /// <summary>
            /// Forwards the enter hook. This is the last override in this class body; before- and
            /// after-children go to their own provider methods above.
            /// </summary>
            protected override void EnterNode(TdTimeOptionValidTime node, TContext ctx)
            {
                owner.EnterNodeTimeOptionValidTime(node, ctx);
            }
        }
        #endregion
    }
}
