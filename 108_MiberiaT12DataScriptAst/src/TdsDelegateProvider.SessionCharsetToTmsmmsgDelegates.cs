/*
 * Routes visitor callbacks for a run of Tds script node types to methods on the enclosing
 * provider. Each private nested class ties one node type to AstDelegate<TNode, TContext> and keeps
 * a readonly reference to the provider it was built with. Its Visit, BeforeChildren,
 * AfterChildren, EnterNode and ExitNode overrides each call the owner method whose name joins the
 * hook name and the node name, passing node and context through unchanged. The delegates hold no
 * state beyond that reference, so anything a traversal must remember lives in the context or in
 * the provider. The VisitorRequest given to each constructor goes straight to the base class, and
 * when and in what order the hooks fire is decided by AstDelegate and its callers.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast;

public abstract partial class TdsDelegateProvider<TContext>: Miberia.T12Data.Sql.Ast.TdDelegateProvider<TContext>
{
    private partial class SessionCharsetDelegate : AstDelegate<TdsSessionCharset, TContext>
    {
        /// <summary>
        /// Only the exit hook of TdsSessionCharset nodes is overridden here, and it hands the same
        /// node and context to ExitNodeSessionCharset on the owning provider.
        /// </summary>
        protected override void ExitNode(TdsSessionCharset node, TContext ctx)
        {
            owner.ExitNodeSessionCharset(node, ctx);
        }
    }
    /// <summary>
    /// Ties TdsSessionRespbuflen nodes to the provider. Each of the five hooks calls the owner
    /// method named after that hook plus SessionRespbuflen, so a provider that overrides, for
    /// example, EnterNodeSessionRespbuflen changes what happens when such a node is entered.
    /// </summary>
    private class SessionRespbuflenDelegate : AstDelegate<TdsSessionRespbuflen, TContext>
    {
        /// <summary>
        /// Assigned once in the constructor and never reassigned, so every hook of this instance
        /// reaches the same provider. It must not be null, because each hook dereferences it
        /// without a check and would throw NullReferenceException.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        /// <summary>
        /// Hands the request to the AstDelegate base and then stores the owner; the delegate itself
        /// does nothing else with the request.
        /// </summary>
        public SessionRespbuflenDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Node and ctx pass through untouched and nothing is returned, so any result of handling
        /// this node must be written into ctx or kept by the provider.
        /// </summary>
        protected override void Visit(TdsSessionRespbuflen node, TContext ctx)
        {
            owner.VisitSessionRespbuflen(node, ctx);
        }

        protected override void BeforeChildren(TdsSessionRespbuflen node, TContext ctx)
        {
            owner.BeforeChildrenSessionRespbuflen(node, ctx);
        }

        protected override void AfterChildren(TdsSessionRespbuflen node, TContext ctx)
        {
            owner.AfterChildrenSessionRespbuflen(node, ctx);
        }

        protected override void EnterNode(TdsSessionRespbuflen node, TContext ctx)
        {
            owner.EnterNodeSessionRespbuflen(node, ctx);
        }

        protected override void ExitNode(TdsSessionRespbuflen node, TContext ctx)
        {
            owner.ExitNodeSessionRespbuflen(node, ctx);
        }
    }
    /// <summary>
    /// Forwards every hook for TdsSessions nodes to the owner method ending in Sessions; ExitNode,
    /// for instance, calls ExitNodeSessions with the same node and context.
    /// </summary>
    private class SessionsDelegate : AstDelegate<TdsSessions, TContext>
    {
        /// <summary>
        /// Private and readonly, so no code outside this delegate can swap the provider after
        /// construction.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        /// <summary>
        /// Because the class is a private nested type, only code inside TdsDelegateProvider can
        /// call this constructor, which is where instances of it are made.
        /// </summary>
        public SessionsDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsSessions node, TContext ctx)
        {
            owner.VisitSessions(node, ctx);
        }

        protected override void BeforeChildren(TdsSessions node, TContext ctx)
        {
            owner.BeforeChildrenSessions(node, ctx);
        }

        protected override void AfterChildren(TdsSessions node, TContext ctx)
        {
            owner.AfterChildrenSessions(node, ctx);
        }

        protected override void EnterNode(TdsSessions node, TContext ctx)
        {
            owner.EnterNodeSessions(node, ctx);
        }

        protected override void ExitNode(TdsSessions node, TContext ctx)
        {
            owner.ExitNodeSessions(node, ctx);
        }
    }
    /// <summary>
    /// Handles TdsSessionSqlflag nodes. The delegate adds no behaviour of its own, and each hook is
    /// a single call into the provider's matching SessionSqlflag method.
    /// </summary>
    private class SessionSqlflagDelegate : AstDelegate<TdsSessionSqlflag, TContext>
    {
        /// <summary>
        /// The delegate's only state; holding it keeps the provider reachable for as long as the
        /// delegate is.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        public SessionSqlflagDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// When adding or changing a hook, pair it with the owner method of the same hook name. The
        /// compiler checks only that the node type fits the parameter, not that the hook and method
        /// names match.
        /// </summary>
        protected override void Visit(TdsSessionSqlflag node, TContext ctx)
        {
            owner.VisitSessionSqlflag(node, ctx);
        }

        protected override void BeforeChildren(TdsSessionSqlflag node, TContext ctx)
        {
            owner.BeforeChildrenSessionSqlflag(node, ctx);
        }

        protected override void AfterChildren(TdsSessionSqlflag node, TContext ctx)
        {
            owner.AfterChildrenSessionSqlflag(node, ctx);
        }

        protected override void EnterNode(TdsSessionSqlflag node, TContext ctx)
        {
            owner.EnterNodeSessionSqlflag(node, ctx);
        }

        protected override void ExitNode(TdsSessionSqlflag node, TContext ctx)
        {
            owner.ExitNodeSessionSqlflag(node, ctx);
        }
    }
    /// <summary>
    /// Covers TdsSessionTransaction nodes, forwarding the five hooks to VisitSessionTransaction,
    /// BeforeChildrenSessionTransaction, AfterChildrenSessionTransaction,
    /// EnterNodeSessionTransaction and ExitNodeSessionTransaction.
    /// </summary>
    private class SessionTransactionDelegate : AstDelegate<TdsSessionTransaction, TContext>
    {
        /// <summary>
        /// Typed as TdsDelegateProvider&lt;TContext&gt; with the same TContext as the delegate, so
        /// ctx reaches the owner without any conversion.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        public SessionTransactionDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsSessionTransaction node, TContext ctx)
        {
            owner.VisitSessionTransaction(node, ctx);
        }

        protected override void BeforeChildren(TdsSessionTransaction node, TContext ctx)
        {
            owner.BeforeChildrenSessionTransaction(node, ctx);
        }

        protected override void AfterChildren(TdsSessionTransaction node, TContext ctx)
        {
            owner.AfterChildrenSessionTransaction(node, ctx);
        }

        protected override void EnterNode(TdsSessionTransaction node, TContext ctx)
        {
            owner.EnterNodeSessionTransaction(node, ctx);
        }

        protected override void ExitNode(TdsSessionTransaction node, TContext ctx)
        {
            owner.ExitNodeSessionTransaction(node, ctx);
        }
    }
    /// <summary>
    /// Ties TdsSessionTworespbufs nodes to the provider. The name is used as it stands, and the
    /// owner methods it calls carry the same Tworespbufs suffix.
    /// </summary>
    private class SessionTworespbufsDelegate : AstDelegate<TdsSessionTworespbufs, TContext>
    {
        /// <summary>
        /// Set only by the constructor below; a delegate built for one provider never forwards to
        /// another.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        public SessionTworespbufsDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsSessionTworespbufs node, TContext ctx)
        {
            owner.VisitSessionTworespbufs(node, ctx);
        }

        protected override void BeforeChildren(TdsSessionTworespbufs node, TContext ctx)
        {
            owner.BeforeChildrenSessionTworespbufs(node, ctx);
        }

        protected override void AfterChildren(TdsSessionTworespbufs node, TContext ctx)
        {
            owner.AfterChildrenSessionTworespbufs(node, ctx);
        }

        protected override void EnterNode(TdsSessionTworespbufs node, TContext ctx)
        {
            owner.EnterNodeSessionTworespbufs(node, ctx);
        }

        protected override void ExitNode(TdsSessionTworespbufs node, TContext ctx)
        {
            owner.ExitNodeSessionTworespbufs(node, ctx);
        }
    }
    /// <summary>
    /// Forwards hooks for TdsSetVariable nodes. This class sits in the same file as the Session
    /// delegates but follows the identical pattern: one owner call per hook, node and context
    /// unchanged.
    /// </summary>
    private class SetVariableDelegate : AstDelegate<TdsSetVariable, TContext>
    {
        /// <summary>
        /// Readonly reference to the creating provider; every SetVariable hook goes through it.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        /// <summary>
        /// Base construction with the request runs before the owner field is set, so the owner is
        /// stored only after the AstDelegate base has been constructed.
        /// </summary>
        public SetVariableDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsSetVariable node, TContext ctx)
        {
            owner.VisitSetVariable(node, ctx);
        }

        protected override void BeforeChildren(TdsSetVariable node, TContext ctx)
        {
            owner.BeforeChildrenSetVariable(node, ctx);
        }

        protected override void AfterChildren(TdsSetVariable node, TContext ctx)
        {
            owner.AfterChildrenSetVariable(node, ctx);
        }

        protected override void EnterNode(TdsSetVariable node, TContext ctx)
        {
            owner.EnterNodeSetVariable(node, ctx);
        }

        protected override void ExitNode(TdsSetVariable node, TContext ctx)
        {
            owner.ExitNodeSetVariable(node, ctx);
        }
    }
    /// <summary>
    /// Maps TdsSeverity nodes onto the provider's Severity methods, one per hook.
    /// </summary>
    private class SeverityDelegate : AstDelegate<TdsSeverity, TContext>
    {
        /// <summary>
        /// The provider every Severity hook reports to; it must be non-null for any hook to run.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        public SeverityDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsSeverity node, TContext ctx)
        {
            owner.VisitSeverity(node, ctx);
        }

        protected override void BeforeChildren(TdsSeverity node, TContext ctx)
        {
            owner.BeforeChildrenSeverity(node, ctx);
        }

        protected override void AfterChildren(TdsSeverity node, TContext ctx)
        {
            owner.AfterChildrenSeverity(node, ctx);
        }

        protected override void EnterNode(TdsSeverity node, TContext ctx)
        {
            owner.EnterNodeSeverity(node, ctx);
        }

        protected override void ExitNode(TdsSeverity node, TContext ctx)
        {
            owner.ExitNodeSeverity(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for TdsSeverityParameter nodes. It is separate from SeverityDelegate because
    /// AstDelegate is typed per node class, so each node type needs its own binding even when the
    /// forwarding is the same.
    /// </summary>
    private class SeverityParameterDelegate : AstDelegate<TdsSeverityParameter, TContext>
    {
        /// <summary>
        /// Stored once and read by all five hooks.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        public SeverityParameterDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsSeverityParameter node, TContext ctx)
        {
            owner.VisitSeverityParameter(node, ctx);
        }

        protected override void BeforeChildren(TdsSeverityParameter node, TContext ctx)
        {
            owner.BeforeChildrenSeverityParameter(node, ctx);
        }

        protected override void AfterChildren(TdsSeverityParameter node, TContext ctx)
        {
            owner.AfterChildrenSeverityParameter(node, ctx);
        }

        protected override void EnterNode(TdsSeverityParameter node, TContext ctx)
        {
            owner.EnterNodeSeverityParameter(node, ctx);
        }

        protected override void ExitNode(TdsSeverityParameter node, TContext ctx)
        {
            owner.ExitNodeSeverityParameter(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for TdsSeveritySequence nodes; each hook forwards to the SeveritySequence-named
    /// method on the owner.
    /// </summary>
    private class SeveritySequenceDelegate : AstDelegate<TdsSeveritySequence, TContext>
    {
        /// <summary>
        /// Reference to the provider that built this delegate, fixed for its lifetime.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        public SeveritySequenceDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsSeveritySequence node, TContext ctx)
        {
            owner.VisitSeveritySequence(node, ctx);
        }

        protected override void BeforeChildren(TdsSeveritySequence node, TContext ctx)
        {
            owner.BeforeChildrenSeveritySequence(node, ctx);
        }

        protected override void AfterChildren(TdsSeveritySequence node, TContext ctx)
        {
            owner.AfterChildrenSeveritySequence(node, ctx);
        }

        protected override void EnterNode(TdsSeveritySequence node, TContext ctx)
        {
            owner.EnterNodeSeveritySequence(node, ctx);
        }

        protected override void ExitNode(TdsSeveritySequence node, TContext ctx)
        {
            owner.ExitNodeSeveritySequence(node, ctx);
        }
    }
    /// <summary>
    /// Binds TdsShow nodes. The other Show-prefixed node types (ShowControls, ShowErrorMap,
    /// ShowVersions) each have their own delegate, and the owner methods called here end exactly in
    /// Show.
    /// </summary>
    private class ShowDelegate : AstDelegate<TdsShow, TContext>
    {
        /// <summary>
        /// Readonly, so concurrent traversals sharing this delegate see the same provider. Any
        /// state they need must come through ctx, since the delegate keeps none.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        public ShowDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsShow node, TContext ctx)
        {
            owner.VisitShow(node, ctx);
        }

        protected override void BeforeChildren(TdsShow node, TContext ctx)
        {
            owner.BeforeChildrenShow(node, ctx);
        }

        protected override void AfterChildren(TdsShow node, TContext ctx)
        {
            owner.AfterChildrenShow(node, ctx);
        }

        protected override void EnterNode(TdsShow node, TContext ctx)
        {
            owner.EnterNodeShow(node, ctx);
        }

        protected override void ExitNode(TdsShow node, TContext ctx)
        {
            owner.ExitNodeShow(node, ctx);
        }
    }
    /// <summary>
    /// Forwards TdsShowControls hooks to the owner's ShowControls methods.
    /// </summary>
    private class ShowControlsDelegate : AstDelegate<TdsShowControls, TContext>
    {
        /// <summary>
        /// The single piece of state; without it the hooks would have no provider to call.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        public ShowControlsDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsShowControls node, TContext ctx)
        {
            owner.VisitShowControls(node, ctx);
        }

        protected override void BeforeChildren(TdsShowControls node, TContext ctx)
        {
            owner.BeforeChildrenShowControls(node, ctx);
        }

        protected override void AfterChildren(TdsShowControls node, TContext ctx)
        {
            owner.AfterChildrenShowControls(node, ctx);
        }

        protected override void EnterNode(TdsShowControls node, TContext ctx)
        {
            owner.EnterNodeShowControls(node, ctx);
        }

        protected override void ExitNode(TdsShowControls node, TContext ctx)
        {
            owner.ExitNodeShowControls(node, ctx);
        }
    }
    /// <summary>
    /// Forwards TdsShowErrorMap hooks to the owner's ShowErrorMap methods, one call each.
    /// </summary>
    private class ShowErrorMapDelegate : AstDelegate<TdsShowErrorMap, TContext>
    {
        /// <summary>
        /// Set in the constructor; every ShowErrorMap hook below reads it.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        public ShowErrorMapDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsShowErrorMap node, TContext ctx)
        {
            owner.VisitShowErrorMap(node, ctx);
        }

        protected override void BeforeChildren(TdsShowErrorMap node, TContext ctx)
        {
            owner.BeforeChildrenShowErrorMap(node, ctx);
        }

        protected override void AfterChildren(TdsShowErrorMap node, TContext ctx)
        {
            owner.AfterChildrenShowErrorMap(node, ctx);
        }

        protected override void EnterNode(TdsShowErrorMap node, TContext ctx)
        {
            owner.EnterNodeShowErrorMap(node, ctx);
        }

        protected override void ExitNode(TdsShowErrorMap node, TContext ctx)
        {
            owner.ExitNodeShowErrorMap(node, ctx);
        }
    }
    /// <summary>
    /// Forwards TdsShowVersions hooks to the owner's ShowVersions methods, one call each.
    /// </summary>
    private class ShowVersionsDelegate : AstDelegate<TdsShowVersions, TContext>
    {
        /// <summary>
        /// Provider reference, assigned once.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        public ShowVersionsDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsShowVersions node, TContext ctx)
        {
            owner.VisitShowVersions(node, ctx);
        }

        protected override void BeforeChildren(TdsShowVersions node, TContext ctx)
        {
            owner.BeforeChildrenShowVersions(node, ctx);
        }

        protected override void AfterChildren(TdsShowVersions node, TContext ctx)
        {
            owner.AfterChildrenShowVersions(node, ctx);
        }

        protected override void EnterNode(TdsShowVersions node, TContext ctx)
        {
            owner.EnterNodeShowVersions(node, ctx);
        }

        protected override void ExitNode(TdsShowVersions node, TContext ctx)
        {
            owner.ExitNodeShowVersions(node, ctx);
        }
    }
    /// <summary>
    /// Handles TdsSideTitles nodes; its parameter node type TdsSideTitlesParameters is bound by the
    /// next delegate, so the two are dispatched independently.
    /// </summary>
    private class SideTitlesDelegate : AstDelegate<TdsSideTitles, TContext>
    {
        /// <summary>
        /// Owner for all SideTitles hooks; must be non-null.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        public SideTitlesDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsSideTitles node, TContext ctx)
        {
            owner.VisitSideTitles(node, ctx);
        }

        protected override void BeforeChildren(TdsSideTitles node, TContext ctx)
        {
            owner.BeforeChildrenSideTitles(node, ctx);
        }

        protected override void AfterChildren(TdsSideTitles node, TContext ctx)
        {
            owner.AfterChildrenSideTitles(node, ctx);
        }

        protected override void EnterNode(TdsSideTitles node, TContext ctx)
        {
            owner.EnterNodeSideTitles(node, ctx);
        }

        protected override void ExitNode(TdsSideTitles node, TContext ctx)
        {
            owner.ExitNodeSideTitles(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for TdsSideTitlesParameters nodes, forwarding to the SideTitlesParameters-named
    /// owner methods.
    /// </summary>
    private class SideTitlesParametersDelegate : AstDelegate<TdsSideTitlesParameters, TContext>
    {
        /// <summary>
        /// Fixed provider reference, used by each of the five hooks.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        public SideTitlesParametersDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsSideTitlesParameters node, TContext ctx)
        {
            owner.VisitSideTitlesParameters(node, ctx);
        }

        protected override void BeforeChildren(TdsSideTitlesParameters node, TContext ctx)
        {
            owner.BeforeChildrenSideTitlesParameters(node, ctx);
        }

        protected override void AfterChildren(TdsSideTitlesParameters node, TContext ctx)
        {
            owner.AfterChildrenSideTitlesParameters(node, ctx);
        }

        protected override void EnterNode(TdsSideTitlesParameters node, TContext ctx)
        {
            owner.EnterNodeSideTitlesParameters(node, ctx);
        }

        protected override void ExitNode(TdsSideTitlesParameters node, TContext ctx)
        {
            owner.ExitNodeSideTitlesParameters(node, ctx);
        }
    }
    /// <summary>
    /// Binds TdsSkip nodes. TdsSkipDouble, TdsSkipLine and their parameter nodes each get their own
    /// delegate below, so a change here affects only plain Skip nodes.
    /// </summary>
    private class SkipDelegate : AstDelegate<TdsSkip, TContext>
    {
        /// <summary>
        /// Readonly provider reference shared by every Skip hook.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        public SkipDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsSkip node, TContext ctx)
        {
            owner.VisitSkip(node, ctx);
        }

        protected override void BeforeChildren(TdsSkip node, TContext ctx)
        {
            owner.BeforeChildrenSkip(node, ctx);
        }

        protected override void AfterChildren(TdsSkip node, TContext ctx)
        {
            owner.AfterChildrenSkip(node, ctx);
        }

        protected override void EnterNode(TdsSkip node, TContext ctx)
        {
            owner.EnterNodeSkip(node, ctx);
        }

        protected override void ExitNode(TdsSkip node, TContext ctx)
        {
            owner.ExitNodeSkip(node, ctx);
        }
    }
    /// <summary>
    /// Forwards TdsSkipDouble hooks to the owner's SkipDouble methods.
    /// </summary>
    private class SkipDoubleDelegate : AstDelegate<TdsSkipDouble, TContext>
    {
        /// <summary>
        /// Stored by the constructor; never null if the provider passes itself.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        public SkipDoubleDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsSkipDouble node, TContext ctx)
        {
            owner.VisitSkipDouble(node, ctx);
        }

        protected override void BeforeChildren(TdsSkipDouble node, TContext ctx)
        {
            owner.BeforeChildrenSkipDouble(node, ctx);
        }

        protected override void AfterChildren(TdsSkipDouble node, TContext ctx)
        {
            owner.AfterChildrenSkipDouble(node, ctx);
        }

        protected override void EnterNode(TdsSkipDouble node, TContext ctx)
        {
            owner.EnterNodeSkipDouble(node, ctx);
        }

        protected override void ExitNode(TdsSkipDouble node, TContext ctx)
        {
            owner.ExitNodeSkipDouble(node, ctx);
        }
    }
    /// <summary>
    /// Forwards TdsSkipDoubleParameters hooks to the owner's SkipDoubleParameters methods.
    /// </summary>
    private class SkipDoubleParametersDelegate : AstDelegate<TdsSkipDoubleParameters, TContext>
    {
        /// <summary>
        /// The provider these hooks report to.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        public SkipDoubleParametersDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsSkipDoubleParameters node, TContext ctx)
        {
            owner.VisitSkipDoubleParameters(node, ctx);
        }

        protected override void BeforeChildren(TdsSkipDoubleParameters node, TContext ctx)
        {
            owner.BeforeChildrenSkipDoubleParameters(node, ctx);
        }

        protected override void AfterChildren(TdsSkipDoubleParameters node, TContext ctx)
        {
            owner.AfterChildrenSkipDoubleParameters(node, ctx);
        }

        protected override void EnterNode(TdsSkipDoubleParameters node, TContext ctx)
        {
            owner.EnterNodeSkipDoubleParameters(node, ctx);
        }

        protected override void ExitNode(TdsSkipDoubleParameters node, TContext ctx)
        {
            owner.ExitNodeSkipDoubleParameters(node, ctx);
        }
    }
    /// <summary>
    /// Forwards TdsSkipLine hooks to the owner's SkipLine methods.
    /// </summary>
    private class SkipLineDelegate : AstDelegate<TdsSkipLine, TContext>
    {
        /// <summary>
        /// Fixed reference to the creating provider.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        public SkipLineDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsSkipLine node, TContext ctx)
        {
            owner.VisitSkipLine(node, ctx);
        }

        protected override void BeforeChildren(TdsSkipLine node, TContext ctx)
        {
            owner.BeforeChildrenSkipLine(node, ctx);
        }

        protected override void AfterChildren(TdsSkipLine node, TContext ctx)
        {
            owner.AfterChildrenSkipLine(node, ctx);
        }

        protected override void EnterNode(TdsSkipLine node, TContext ctx)
        {
            owner.EnterNodeSkipLine(node, ctx);
        }

        protected override void ExitNode(TdsSkipLine node, TContext ctx)
        {
            owner.ExitNodeSkipLine(node, ctx);
        }
    }
    /// <summary>
    /// Forwards TdsSkipLineParameters hooks to the owner's SkipLineParameters methods.
    /// </summary>
    private class SkipLineParametersDelegate : AstDelegate<TdsSkipLineParameters, TContext>
    {
        /// <summary>
        /// Read by all five hooks; assigned once.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        public SkipLineParametersDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsSkipLineParameters node, TContext ctx)
        {
            owner.VisitSkipLineParameters(node, ctx);
        }

        protected override void BeforeChildren(TdsSkipLineParameters node, TContext ctx)
        {
            owner.BeforeChildrenSkipLineParameters(node, ctx);
        }

        protected override void AfterChildren(TdsSkipLineParameters node, TContext ctx)
        {
            owner.AfterChildrenSkipLineParameters(node, ctx);
        }

        protected override void EnterNode(TdsSkipLineParameters node, TContext ctx)
        {
            owner.EnterNodeSkipLineParameters(node, ctx);
        }

        protected override void ExitNode(TdsSkipLineParameters node, TContext ctx)
        {
            owner.ExitNodeSkipLineParameters(node, ctx);
        }
    }
    /// <summary>
    /// Binds TdsStatementIndependence nodes to the provider's StatementIndependence methods.
    /// </summary>
    private class StatementIndependenceDelegate : AstDelegate<TdsStatementIndependence, TContext>
    {
        /// <summary>
        /// Provider reference; hooks fail with NullReferenceException if it is null.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        public StatementIndependenceDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsStatementIndependence node, TContext ctx)
        {
            owner.VisitStatementIndependence(node, ctx);
        }

        protected override void BeforeChildren(TdsStatementIndependence node, TContext ctx)
        {
            owner.BeforeChildrenStatementIndependence(node, ctx);
        }

        protected override void AfterChildren(TdsStatementIndependence node, TContext ctx)
        {
            owner.AfterChildrenStatementIndependence(node, ctx);
        }

        protected override void EnterNode(TdsStatementIndependence node, TContext ctx)
        {
            owner.EnterNodeStatementIndependence(node, ctx);
        }

        protected override void ExitNode(TdsStatementIndependence node, TContext ctx)
        {
            owner.ExitNodeStatementIndependence(node, ctx);
        }
    }
    /// <summary>
    /// Binds TdsStatementSColon nodes. SColon is used as it stands in both the node type and the
    /// owner method names.
    /// </summary>
    private class StatementSColonDelegate : AstDelegate<TdsStatementSColon, TContext>
    {
        /// <summary>
        /// Readonly reference set by the constructor.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        public StatementSColonDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsStatementSColon node, TContext ctx)
        {
            owner.VisitStatementSColon(node, ctx);
        }

        protected override void BeforeChildren(TdsStatementSColon node, TContext ctx)
        {
            owner.BeforeChildrenStatementSColon(node, ctx);
        }

        protected override void AfterChildren(TdsStatementSColon node, TContext ctx)
        {
            owner.AfterChildrenStatementSColon(node, ctx);
        }

        protected override void EnterNode(TdsStatementSColon node, TContext ctx)
        {
            owner.EnterNodeStatementSColon(node, ctx);
        }

        protected override void ExitNode(TdsStatementSColon node, TContext ctx)
        {
            owner.ExitNodeStatementSColon(node, ctx);
        }
    }
    /// <summary>
    /// Forwards TdsSuppress hooks. The parameter node TdsSuppressParameters is handled by its own
    /// delegate, not by this one.
    /// </summary>
    private class SuppressDelegate : AstDelegate<TdsSuppress, TContext>
    {
        /// <summary>
        /// Provider reference shared by every Suppress hook.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        public SuppressDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsSuppress node, TContext ctx)
        {
            owner.VisitSuppress(node, ctx);
        }

        protected override void BeforeChildren(TdsSuppress node, TContext ctx)
        {
            owner.BeforeChildrenSuppress(node, ctx);
        }

        protected override void AfterChildren(TdsSuppress node, TContext ctx)
        {
            owner.AfterChildrenSuppress(node, ctx);
        }

        protected override void EnterNode(TdsSuppress node, TContext ctx)
        {
            owner.EnterNodeSuppress(node, ctx);
        }

        protected override void ExitNode(TdsSuppress node, TContext ctx)
        {
            owner.ExitNodeSuppress(node, ctx);
        }
    }
    /// <summary>
    /// Forwards TdsSuppressParameters hooks to the owner's SuppressParameters methods.
    /// </summary>
    private class SuppressParametersDelegate : AstDelegate<TdsSuppressParameters, TContext>
    {
        /// <summary>
        /// Fixed for the life of the delegate.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        public SuppressParametersDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsSuppressParameters node, TContext ctx)
        {
            owner.VisitSuppressParameters(node, ctx);
        }

        protected override void BeforeChildren(TdsSuppressParameters node, TContext ctx)
        {
            owner.BeforeChildrenSuppressParameters(node, ctx);
        }

        protected override void AfterChildren(TdsSuppressParameters node, TContext ctx)
        {
            owner.AfterChildrenSuppressParameters(node, ctx);
        }

        protected override void EnterNode(TdsSuppressParameters node, TContext ctx)
        {
            owner.EnterNodeSuppressParameters(node, ctx);
        }

        protected override void ExitNode(TdsSuppressParameters node, TContext ctx)
        {
            owner.ExitNodeSuppressParameters(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for TdsTdp nodes, forwarding to the provider's Tdp-named methods.
    /// </summary>
    private class TdpDelegate : AstDelegate<TdsTdp, TContext>
    {
        /// <summary>
        /// Provider reference used by each Tdp hook.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        public TdpDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsTdp node, TContext ctx)
        {
            owner.VisitTdp(node, ctx);
        }

        protected override void BeforeChildren(TdsTdp node, TContext ctx)
        {
            owner.BeforeChildrenTdp(node, ctx);
        }

        protected override void AfterChildren(TdsTdp node, TContext ctx)
        {
            owner.AfterChildrenTdp(node, ctx);
        }

        protected override void EnterNode(TdsTdp node, TContext ctx)
        {
            owner.EnterNodeTdp(node, ctx);
        }

        protected override void ExitNode(TdsTdp node, TContext ctx)
        {
            owner.ExitNodeTdp(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for TdsTimemsg nodes, forwarding to the provider's Timemsg-named methods.
    /// </summary>
    private class TimemsgDelegate : AstDelegate<TdsTimemsg, TContext>
    {
        /// <summary>
        /// Assigned once by the constructor.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        public TimemsgDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsTimemsg node, TContext ctx)
        {
            owner.VisitTimemsg(node, ctx);
        }

        protected override void BeforeChildren(TdsTimemsg node, TContext ctx)
        {
            owner.BeforeChildrenTimemsg(node, ctx);
        }

        protected override void AfterChildren(TdsTimemsg node, TContext ctx)
        {
            owner.AfterChildrenTimemsg(node, ctx);
        }

        protected override void EnterNode(TdsTimemsg node, TContext ctx)
        {
            owner.EnterNodeTimemsg(node, ctx);
        }

        protected override void ExitNode(TdsTimemsg node, TContext ctx)
        {
            owner.ExitNodeTimemsg(node, ctx);
        }
    }
    /// <summary>
    /// Forwards TdsTitleDashes hooks. TdsTitles and TdsTitleDashesParameters are separate node
    /// types with their own delegates.
    /// </summary>
    private class TitleDashesDelegate : AstDelegate<TdsTitleDashes, TContext>
    {
        /// <summary>
        /// Readonly provider reference.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        public TitleDashesDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsTitleDashes node, TContext ctx)
        {
            owner.VisitTitleDashes(node, ctx);
        }

        protected override void BeforeChildren(TdsTitleDashes node, TContext ctx)
        {
            owner.BeforeChildrenTitleDashes(node, ctx);
        }

        protected override void AfterChildren(TdsTitleDashes node, TContext ctx)
        {
            owner.AfterChildrenTitleDashes(node, ctx);
        }

        protected override void EnterNode(TdsTitleDashes node, TContext ctx)
        {
            owner.EnterNodeTitleDashes(node, ctx);
        }

        protected override void ExitNode(TdsTitleDashes node, TContext ctx)
        {
            owner.ExitNodeTitleDashes(node, ctx);
        }
    }
    /// <summary>
    /// Forwards TdsTitleDashesParameters hooks to the owner's TitleDashesParameters methods.
    /// </summary>
    private class TitleDashesParametersDelegate : AstDelegate<TdsTitleDashesParameters, TContext>
    {
        /// <summary>
        /// The provider every hook here calls into.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        public TitleDashesParametersDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsTitleDashesParameters node, TContext ctx)
        {
            owner.VisitTitleDashesParameters(node, ctx);
        }

        protected override void BeforeChildren(TdsTitleDashesParameters node, TContext ctx)
        {
            owner.BeforeChildrenTitleDashesParameters(node, ctx);
        }

        protected override void AfterChildren(TdsTitleDashesParameters node, TContext ctx)
        {
            owner.AfterChildrenTitleDashesParameters(node, ctx);
        }

        protected override void EnterNode(TdsTitleDashesParameters node, TContext ctx)
        {
            owner.EnterNodeTitleDashesParameters(node, ctx);
        }

        protected override void ExitNode(TdsTitleDashesParameters node, TContext ctx)
        {
            owner.ExitNodeTitleDashesParameters(node, ctx);
        }
    }
    /// <summary>
    /// Forwards TdsTitles hooks to the owner's Titles methods, one call per hook.
    /// </summary>
    private class TitlesDelegate : AstDelegate<TdsTitles, TContext>
    {
        /// <summary>
        /// Set once; all five Titles hooks read it.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        public TitlesDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsTitles node, TContext ctx)
        {
            owner.VisitTitles(node, ctx);
        }

        protected override void BeforeChildren(TdsTitles node, TContext ctx)
        {
            owner.BeforeChildrenTitles(node, ctx);
        }

        protected override void AfterChildren(TdsTitles node, TContext ctx)
        {
            owner.AfterChildrenTitles(node, ctx);
        }

        protected override void EnterNode(TdsTitles node, TContext ctx)
        {
            owner.EnterNodeTitles(node, ctx);
        }

        protected override void ExitNode(TdsTitles node, TContext ctx)
        {
            owner.ExitNodeTitles(node, ctx);
        }
    }
    private partial class TmsmmsgDelegate : AstDelegate<TdsTmsmmsg, TContext>
    {
        /// <summary>
        /// Readonly provider reference for TdsTmsmmsg nodes. The constructor and any hooks that
        /// read it belong to the rest of this partial class, and those hooks rely on it being
        /// non-null.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;
    }
}
