namespace Miberia.GP.Sql.Ast
{
    using static Zenletia.Common.Tools.DelegateProviderBase;
    using Miberia.AnsiSql.AST;
    using Miberia.Pg.Sql.Ast;

    public abstract partial class GPDelegateProvider<TContext> : PgDelegateProvider<TContext>
    {
        /// <summary>
        /// VisitCopyWithIgnoreExternal
        /// </summary>
        /// <param name="node">The GPCopyWithIgnoreExternal AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 18, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCopyWithIgnoreExternal(GPCopyWithIgnoreExternal node, TContext ctx)
        {
            // This forwards to the compound hook through virtual dispatch, so a subclass override
            // of BeforeChildrenCompound also sees this copy option. The DelegateRequest arguments
            // here must match those on the other hooks for the same node type; only the request
            // kind differs between them.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// VisitCopyWithIgnoreExternal
        /// </summary>
        /// <param name="node">The GPCopyWithIgnoreExternal AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 18, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCopyWithIgnoreExternal(GPCopyWithIgnoreExternal node, TContext ctx)
        {
            // This forwards to AfterChildrenCompound through virtual dispatch. Overriding this
            // hook without calling the compound hook cuts this node out of any generic compound
            // handling.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// VisitCopyWithIgnoreExternal
        /// </summary>
        /// <param name="node">The GPCopyWithIgnoreExternal AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 18, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCopyWithIgnoreExternal(GPCopyWithIgnoreExternal node, TContext ctx)
        {
            // This forwards to EnterNodeCompound. Keep it paired with the exit hook, so any state
            // pushed on enter in the compound handler is popped on exit.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// VisitCopyWithIgnoreExternal
        /// </summary>
        /// <param name="node">The GPCopyWithIgnoreExternal AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 18, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCopyWithIgnoreExternal(GPCopyWithIgnoreExternal node, TContext ctx)
        {
            // This forwards to ExitNodeCompound and pairs with the enter hook above.
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// VisitCopyWithOids
        /// </summary>
        /// <param name="node">The GPCopyWithOids AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 19, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitCopyWithOids(GPCopyWithOids node, TContext ctx)
        {
            // This node kind is treated as a plain compound node. The second DelegateRequest
            // argument changes per node type and is shared by all five hooks of that type.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// VisitCopyWithOids
        /// </summary>
        /// <param name="node">The GPCopyWithOids AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 19, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCopyWithOids(GPCopyWithOids node, TContext ctx)
        {
            // This forwards to BeforeChildrenCompound through virtual dispatch.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// VisitCopyWithOids
        /// </summary>
        /// <param name="node">The GPCopyWithOids AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 19, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCopyWithOids(GPCopyWithOids node, TContext ctx)
        {
            // This forwards to AfterChildrenCompound through virtual dispatch.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// VisitCopyWithOids
        /// </summary>
        /// <param name="node">The GPCopyWithOids AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 19, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCopyWithOids(GPCopyWithOids node, TContext ctx)
        {
            // This forwards to EnterNodeCompound and pairs with the exit hook below.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// VisitCopyWithOids
        /// </summary>
        /// <param name="node">The GPCopyWithOids AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 19, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCopyWithOids(GPCopyWithOids node, TContext ctx)
        {
            // This forwards to ExitNodeCompound and pairs with the enter hook above.
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// VisitCopyNewLineOption
        /// </summary>
        /// <param name="node">The GPCopyNewLineOption AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 20, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitCopyNewLineOption(GPCopyNewLineOption node, TContext ctx)
        {
            // The newline copy option falls back to compound handling. Override this hook to treat
            // it on its own.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// VisitCopyNewLineOption
        /// </summary>
        /// <param name="node">The GPCopyNewLineOption AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 20, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCopyNewLineOption(GPCopyNewLineOption node, TContext ctx)
        {
            // This forwards to BeforeChildrenCompound through virtual dispatch.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// VisitCopyNewLineOption
        /// </summary>
        /// <param name="node">The GPCopyNewLineOption AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 20, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCopyNewLineOption(GPCopyNewLineOption node, TContext ctx)
        {
            // This forwards to AfterChildrenCompound through virtual dispatch.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// VisitCopyNewLineOption
        /// </summary>
        /// <param name="node">The GPCopyNewLineOption AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 20, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCopyNewLineOption(GPCopyNewLineOption node, TContext ctx)
        {
            // This forwards to EnterNodeCompound and pairs with the exit hook below.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// VisitCopyNewLineOption
        /// </summary>
        /// <param name="node">The GPCopyNewLineOption AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 20, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCopyNewLineOption(GPCopyNewLineOption node, TContext ctx)
        {
            // This forwards to ExitNodeCompound and pairs with the enter hook above.
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// VisitCopyOnSegmentOption
        /// </summary>
        /// <param name="node">The GPCopyOnSegmentOption AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 21, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitCopyOnSegmentOption(GPCopyOnSegmentOption node, TContext ctx)
        {
            // The on-segment copy option falls back to compound handling through virtual dispatch.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// VisitCopyOnSegmentOption
        /// </summary>
        /// <param name="node">The GPCopyOnSegmentOption AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 21, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCopyOnSegmentOption(GPCopyOnSegmentOption node, TContext ctx)
        {
            // This forwards to BeforeChildrenCompound through virtual dispatch.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// VisitCopyOnSegmentOption
        /// </summary>
        /// <param name="node">The GPCopyOnSegmentOption AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 21, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCopyOnSegmentOption(GPCopyOnSegmentOption node, TContext ctx)
        {
            // This forwards to AfterChildrenCompound through virtual dispatch.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// VisitCopyOnSegmentOption
        /// </summary>
        /// <param name="node">The GPCopyOnSegmentOption AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 21, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCopyOnSegmentOption(GPCopyOnSegmentOption node, TContext ctx)
        {
            // This forwards to EnterNodeCompound and pairs with the exit hook below.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// VisitCopyOnSegmentOption
        /// </summary>
        /// <param name="node">The GPCopyOnSegmentOption AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 21, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCopyOnSegmentOption(GPCopyOnSegmentOption node, TContext ctx)
        {
            // This forwards to ExitNodeCompound and pairs with the enter hook above.
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// VisitDescribeFunction
        /// </summary>
        /// <param name="node">The GPDescribeFunction AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 22, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDescribeFunction(GPDescribeFunction node, TContext ctx)
        {
            // The describe-function node uses virtual compound handling. Its WITH clause, further
            // down, instead calls the parent's compound hooks with base, so the two can reach
            // different implementations.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// VisitDescribeFunction
        /// </summary>
        /// <param name="node">The GPDescribeFunction AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 22, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDescribeFunction(GPDescribeFunction node, TContext ctx)
        {
            // This forwards to BeforeChildrenCompound through virtual dispatch.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// VisitDescribeFunction
        /// </summary>
        /// <param name="node">The GPDescribeFunction AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 22, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDescribeFunction(GPDescribeFunction node, TContext ctx)
        {
            // This forwards to AfterChildrenCompound through virtual dispatch.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// VisitDescribeFunction
        /// </summary>
        /// <param name="node">The GPDescribeFunction AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 22, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDescribeFunction(GPDescribeFunction node, TContext ctx)
        {
            // This forwards to EnterNodeCompound and pairs with the exit hook below.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// VisitDescribeFunction
        /// </summary>
        /// <param name="node">The GPDescribeFunction AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 22, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDescribeFunction(GPDescribeFunction node, TContext ctx)
        {
            // This forwards to ExitNodeCompound and pairs with the enter hook above.
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// VisitExecuteOnAllSegments
        /// </summary>
        /// <param name="node">The GPExecuteOnAllSegments AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 23, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitExecuteOnAllSegments(GPExecuteOnAllSegments node, TContext ctx)
        {
            // The all-segments node is passed to the execute-on clause hook, not to the compound
            // hook directly. An override of VisitExecuteOnClause therefore handles every
            // execute-on variant shown here in one place.
            VisitExecuteOnClause(node, ctx);
        }

        /// <summary>
        /// VisitExecuteOnAllSegments
        /// </summary>
        /// <param name="node">The GPExecuteOnAllSegments AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 23, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteOnAllSegments(GPExecuteOnAllSegments node, TContext ctx)
        {
            // This forwards to the clause-level before-children hook. Bypassing it skips shared
            // handling for all execute-on variants.
            BeforeChildrenExecuteOnClause(node, ctx);
        }

        /// <summary>
        /// VisitExecuteOnAllSegments
        /// </summary>
        /// <param name="node">The GPExecuteOnAllSegments AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 23, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteOnAllSegments(GPExecuteOnAllSegments node, TContext ctx)
        {
            // This forwards to the clause-level after-children hook.
            AfterChildrenExecuteOnClause(node, ctx);
        }

        /// <summary>
        /// VisitExecuteOnAllSegments
        /// </summary>
        /// <param name="node">The GPExecuteOnAllSegments AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 23, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteOnAllSegments(GPExecuteOnAllSegments node, TContext ctx)
        {
            // This forwards to the clause-level enter hook and pairs with the exit hook below.
            EnterNodeExecuteOnClause(node, ctx);
        }

        /// <summary>
        /// VisitExecuteOnAllSegments
        /// </summary>
        /// <param name="node">The GPExecuteOnAllSegments AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 23, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteOnAllSegments(GPExecuteOnAllSegments node, TContext ctx)
        {
            // This forwards to the clause-level exit hook and pairs with the enter hook above.
            ExitNodeExecuteOnClause(node, ctx);
        }

        /// <summary>
        /// VisitExecuteOnOptions
        /// </summary>
        /// <param name="node">The GPExecuteOnOptions AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 24, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitExecuteOnOptions(GPExecuteOnOptions node, TContext ctx)
        {
            // Like all-segments, the options form is passed to the execute-on clause hook, so both
            // forms share one override point.
            VisitExecuteOnClause(node, ctx);
        }

        /// <summary>
        /// VisitExecuteOnOptions
        /// </summary>
        /// <param name="node">The GPExecuteOnOptions AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 24, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteOnOptions(GPExecuteOnOptions node, TContext ctx)
        {
            // This forwards to the clause-level before-children hook.
            BeforeChildrenExecuteOnClause(node, ctx);
        }

        /// <summary>
        /// VisitExecuteOnOptions
        /// </summary>
        /// <param name="node">The GPExecuteOnOptions AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 24, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteOnOptions(GPExecuteOnOptions node, TContext ctx)
        {
            // This forwards to the clause-level after-children hook.
            AfterChildrenExecuteOnClause(node, ctx);
        }

        /// <summary>
        /// VisitExecuteOnOptions
        /// </summary>
        /// <param name="node">The GPExecuteOnOptions AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 24, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteOnOptions(GPExecuteOnOptions node, TContext ctx)
        {
            // This forwards to the clause-level enter hook and pairs with the exit hook below.
            EnterNodeExecuteOnClause(node, ctx);
        }

        /// <summary>
        /// VisitExecuteOnOptions
        /// </summary>
        /// <param name="node">The GPExecuteOnOptions AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 24, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteOnOptions(GPExecuteOnOptions node, TContext ctx)
        {
            // This forwards to the clause-level exit hook and pairs with the enter hook above.
            ExitNodeExecuteOnClause(node, ctx);
        }

        /// <summary>
        /// VisitWithDescribeFunctionClause
        /// </summary>
        /// <param name="node">The GPWithDescribeFunctionClause AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 25, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitWithDescribeFunctionClause(GPWithDescribeFunctionClause node, TContext ctx)
        {
            // This calls the parent class's VisitCompound directly, not through virtual dispatch.
            // An override of VisitCompound in this class or a subclass is skipped for this node
            // kind, unlike the copy and describe-function hooks, which call VisitCompound without
            // base and so reach such an override. Changing this to an unqualified call would route
            // the clause through any subclass's compound handling.
            base.VisitCompound(node, ctx);
        }

        /// <summary>
        /// VisitWithDescribeFunctionClause
        /// </summary>
        /// <param name="node">The GPWithDescribeFunctionClause AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 25, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithDescribeFunctionClause(GPWithDescribeFunctionClause node, TContext ctx)
        {
            // As with the visit hook above, base pins the call to the parent's
            // BeforeChildrenCompound. A subclass that overrides BeforeChildrenCompound gets no
            // call for this clause unless it also overrides this hook.
            base.BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// VisitWithDescribeFunctionClause
        /// </summary>
        /// <param name="node">The GPWithDescribeFunctionClause AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 25, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithDescribeFunctionClause(GPWithDescribeFunctionClause node, TContext ctx)
        {
            // The base qualifier skips any AfterChildrenCompound override, so the after-children
            // step for this clause always runs the parent's version unless this hook itself is
            // overridden.
            base.AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// VisitWithDescribeFunctionClause
        /// </summary>
        /// <param name="node">The GPWithDescribeFunctionClause AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 25, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithDescribeFunctionClause(GPWithDescribeFunctionClause node, TContext ctx)
        {
            // The base qualifier skips any EnterNodeCompound override. Keep it matched with the
            // other four hooks of this node kind: if some hooks used base and others did not,
            // enter and exit handling could run in different classes for the same node.
            base.EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// VisitWithDescribeFunctionClause
        /// </summary>
        /// <param name="node">The GPWithDescribeFunctionClause AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 25, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithDescribeFunctionClause(GPWithDescribeFunctionClause node, TContext ctx)
        {
            // This uses the parent's ExitNodeCompound directly and mirrors the enter hook above,
            // so paired enter/exit bookkeeping in the parent stays balanced for this clause.
            base.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// VisitExecuteLocationAll
        /// </summary>
        /// <param name="node">The GPExecuteLocationAll AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 26, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitExecuteLocationAll(GPExecuteLocationAll node, TContext ctx)
        {
            // The this qualifier does not change anything: the call is still virtual. An override
            // of VisitExternalTableExecuteLocationOption in a subclass receives this node, the
            // same as for the host, master and segment location hooks that omit this.
            this.VisitExternalTableExecuteLocationOption(node, ctx);
        }

        /// <summary>
        /// VisitExecuteLocationAll
        /// </summary>
        /// <param name="node">The GPExecuteLocationAll AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 26, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteLocationAll(GPExecuteLocationAll node, TContext ctx)
        {
            // The this qualifier does not matter here; dispatch is virtual, the same as for the
            // other location kinds.
            this.BeforeChildrenExternalTableExecuteLocationOption(node, ctx);
        }

        /// <summary>
        /// VisitExecuteLocationAll
        /// </summary>
        /// <param name="node">The GPExecuteLocationAll AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 26, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteLocationAll(GPExecuteLocationAll node, TContext ctx)
        {
            // This forwards to the shared after-children hook for execute locations.
            this.AfterChildrenExternalTableExecuteLocationOption(node, ctx);
        }

        /// <summary>
        /// VisitExecuteLocationAll
        /// </summary>
        /// <param name="node">The GPExecuteLocationAll AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 26, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteLocationAll(GPExecuteLocationAll node, TContext ctx)
        {
            // This forwards to the shared enter hook for execute locations and pairs with the exit
            // hook below.
            this.EnterNodeExternalTableExecuteLocationOption(node, ctx);
        }

        /// <summary>
        /// VisitExecuteLocationAll
        /// </summary>
        /// <param name="node">The GPExecuteLocationAll AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 26, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteLocationAll(GPExecuteLocationAll node, TContext ctx)
        {
            // This forwards to the shared exit hook for execute locations and pairs with the enter
            // hook above.
            this.ExitNodeExternalTableExecuteLocationOption(node, ctx);
        }

        /// <summary>
        /// VisitExecuteLocationHost
        /// </summary>
        /// <param name="node">The GPExecuteLocationHost AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 27, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitExecuteLocationHost(GPExecuteLocationHost node, TContext ctx)
        {
            // Every location kind (all, host, master, number of segments, segment) is passed to
            // one shared hook. Overriding that hook covers all of them.
            VisitExternalTableExecuteLocationOption(node, ctx);
        }

        /// <summary>
        /// VisitExecuteLocationHost
        /// </summary>
        /// <param name="node">The GPExecuteLocationHost AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 27, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteLocationHost(GPExecuteLocationHost node, TContext ctx)
        {
            // This forwards to the shared before-children hook for execute locations.
            BeforeChildrenExternalTableExecuteLocationOption(node, ctx);
        }

        /// <summary>
        /// VisitExecuteLocationHost
        /// </summary>
        /// <param name="node">The GPExecuteLocationHost AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 27, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteLocationHost(GPExecuteLocationHost node, TContext ctx)
        {
            // This forwards to the shared after-children hook for execute locations.
            AfterChildrenExternalTableExecuteLocationOption(node, ctx);
        }

        /// <summary>
        /// VisitExecuteLocationHost
        /// </summary>
        /// <param name="node">The GPExecuteLocationHost AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 27, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteLocationHost(GPExecuteLocationHost node, TContext ctx)
        {
            // This forwards to the shared enter hook for execute locations and pairs with the exit
            // hook below.
            EnterNodeExternalTableExecuteLocationOption(node, ctx);
        }

        /// <summary>
        /// VisitExecuteLocationHost
        /// </summary>
        /// <param name="node">The GPExecuteLocationHost AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 27, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteLocationHost(GPExecuteLocationHost node, TContext ctx)
        {
            // This forwards to the shared exit hook for execute locations and pairs with the enter
            // hook above.
            ExitNodeExternalTableExecuteLocationOption(node, ctx);
        }

        /// <summary>
        /// VisitExecuteLocationMaster
        /// </summary>
        /// <param name="node">The GPExecuteLocationMaster AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 28, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitExecuteLocationMaster(GPExecuteLocationMaster node, TContext ctx)
        {
            // The master location is passed to the shared execute-location hook.
            VisitExternalTableExecuteLocationOption(node, ctx);
        }

        /// <summary>
        /// VisitExecuteLocationMaster
        /// </summary>
        /// <param name="node">The GPExecuteLocationMaster AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 28, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteLocationMaster(GPExecuteLocationMaster node, TContext ctx)
        {
            // This forwards to the shared before-children hook for execute locations.
            BeforeChildrenExternalTableExecuteLocationOption(node, ctx);
        }

        /// <summary>
        /// VisitExecuteLocationMaster
        /// </summary>
        /// <param name="node">The GPExecuteLocationMaster AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 28, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteLocationMaster(GPExecuteLocationMaster node, TContext ctx)
        {
            // This forwards to the shared after-children hook for execute locations.
            AfterChildrenExternalTableExecuteLocationOption(node, ctx);
        }

        /// <summary>
        /// VisitExecuteLocationMaster
        /// </summary>
        /// <param name="node">The GPExecuteLocationMaster AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 28, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteLocationMaster(GPExecuteLocationMaster node, TContext ctx)
        {
            // This forwards to the shared enter hook for execute locations and pairs with the exit
            // hook below.
            EnterNodeExternalTableExecuteLocationOption(node, ctx);
        }

        /// <summary>
        /// VisitExecuteLocationMaster
        /// </summary>
        /// <param name="node">The GPExecuteLocationMaster AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 28, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteLocationMaster(GPExecuteLocationMaster node, TContext ctx)
        {
            // This forwards to the shared exit hook for execute locations and pairs with the enter
            // hook above.
            ExitNodeExternalTableExecuteLocationOption(node, ctx);
        }

        /// <summary>
        /// VisitExecuteLocationNumberSegments
        /// </summary>
        /// <param name="node">The GPExecuteLocationNumberSegments AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 29, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitExecuteLocationNumberSegments(GPExecuteLocationNumberSegments node, TContext ctx)
        {
            // The number-of-segments location is passed to the shared execute-location hook. Any
            // count it holds is handled only by an override.
            VisitExternalTableExecuteLocationOption(node, ctx);
        }

        /// <summary>
        /// VisitExecuteLocationNumberSegments
        /// </summary>
        /// <param name="node">The GPExecuteLocationNumberSegments AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 29, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteLocationNumberSegments(GPExecuteLocationNumberSegments node, TContext ctx)
        {
            // This forwards to the shared before-children hook for execute locations.
            BeforeChildrenExternalTableExecuteLocationOption(node, ctx);
        }

        /// <summary>
        /// VisitExecuteLocationNumberSegments
        /// </summary>
        /// <param name="node">The GPExecuteLocationNumberSegments AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 29, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteLocationNumberSegments(GPExecuteLocationNumberSegments node, TContext ctx)
        {
            // This forwards to the shared after-children hook for execute locations.
            AfterChildrenExternalTableExecuteLocationOption(node, ctx);
        }

        /// <summary>
        /// VisitExecuteLocationNumberSegments
        /// </summary>
        /// <param name="node">The GPExecuteLocationNumberSegments AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 29, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteLocationNumberSegments(GPExecuteLocationNumberSegments node, TContext ctx)
        {
            // This forwards to the shared enter hook for execute locations and pairs with the exit
            // hook below.
            EnterNodeExternalTableExecuteLocationOption(node, ctx);
        }

        /// <summary>
        /// VisitExecuteLocationNumberSegments
        /// </summary>
        /// <param name="node">The GPExecuteLocationNumberSegments AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 29, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteLocationNumberSegments(GPExecuteLocationNumberSegments node, TContext ctx)
        {
            // This forwards to the shared exit hook for execute locations and pairs with the enter
            // hook above.
            ExitNodeExternalTableExecuteLocationOption(node, ctx);
        }

        /// <summary>
        /// VisitExecuteLocationSegment
        /// </summary>
        /// <param name="node">The GPExecuteLocationSegment AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 30, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitExecuteLocationSegment(GPExecuteLocationSegment node, TContext ctx)
        {
            // The single-segment location is passed to the shared execute-location hook.
            VisitExternalTableExecuteLocationOption(node, ctx);
        }

        /// <summary>
        /// VisitExecuteLocationSegment
        /// </summary>
        /// <param name="node">The GPExecuteLocationSegment AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 30, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteLocationSegment(GPExecuteLocationSegment node, TContext ctx)
        {
            // This forwards to the shared before-children hook for execute locations.
            BeforeChildrenExternalTableExecuteLocationOption(node, ctx);
        }

        /// <summary>
        /// VisitExecuteLocationSegment
        /// </summary>
        /// <param name="node">The GPExecuteLocationSegment AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 30, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteLocationSegment(GPExecuteLocationSegment node, TContext ctx)
        {
            // This forwards to the shared after-children hook for execute locations.
            AfterChildrenExternalTableExecuteLocationOption(node, ctx);
        }

        /// <summary>
        /// VisitExecuteLocationSegment
        /// </summary>
        /// <param name="node">The GPExecuteLocationSegment AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 30, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteLocationSegment(GPExecuteLocationSegment node, TContext ctx)
        {
            // This forwards to the shared enter hook for execute locations and pairs with the exit
            // hook below.
            EnterNodeExternalTableExecuteLocationOption(node, ctx);
        }

        /// <summary>
        /// VisitExecuteLocationSegment
        /// </summary>
        /// <param name="node">The GPExecuteLocationSegment AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 30, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteLocationSegment(GPExecuteLocationSegment node, TContext ctx)
        {
            // This forwards to the shared exit hook for execute locations and pairs with the enter
            // hook above.
            ExitNodeExternalTableExecuteLocationOption(node, ctx);
        }

        /// <summary>
        /// VisitExternalTableOnOption
        /// </summary>
        /// <param name="node">The GPExternalTableOnOption AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 31, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitExternalTableOnOption(GPExternalTableOnOption node, TContext ctx)
        {
            // This calls the parent's VisitCompound non-virtually, as the describe-function clause
            // hooks do. Subclass overrides of VisitCompound do not see this option; override this
            // hook to intercept it.
            base.VisitCompound(node, ctx);
        }

        /// <summary>
        /// VisitExternalTableOnOption
        /// </summary>
        /// <param name="node">The GPExternalTableOnOption AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 31, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExternalTableOnOption(GPExternalTableOnOption node, TContext ctx)
        {
            // The base qualifier skips any BeforeChildrenCompound override for this node kind.
            base.BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// VisitExternalTableOnOption
        /// </summary>
        /// <param name="node">The GPExternalTableOnOption AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 31, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExternalTableOnOption(GPExternalTableOnOption node, TContext ctx)
        {
            // The base qualifier skips any AfterChildrenCompound override for this node kind.
            base.AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// VisitExternalTableOnOption
        /// </summary>
        /// <param name="node">The GPExternalTableOnOption AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 31, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExternalTableOnOption(GPExternalTableOnOption node, TContext ctx)
        {
            // The base qualifier skips any EnterNodeCompound override. It is kept consistent with
            // the exit hook below so that enter and exit reach the same implementation.
            base.EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// VisitExternalTableOnOption
        /// </summary>
        /// <param name="node">The GPExternalTableOnOption AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 31, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExternalTableOnOption(GPExternalTableOnOption node, TContext ctx)
        {
            // This uses the parent's ExitNodeCompound directly and pairs with the enter hook
            // above.
            base.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// VisitFormatAsterisk
        /// </summary>
        /// <param name="node">The GPFormatAsterisk AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 32, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitFormatAsterisk(GPFormatAsterisk node, TContext ctx)
        {
            // The asterisk form is passed to the names-or-asterisk hook, so it is handled together
            // with the named-column form, not directly as a format option.
            VisitFormatNamesOrAsterisk(node, ctx);
        }

        /// <summary>
        /// VisitFormatAsterisk
        /// </summary>
        /// <param name="node">The GPFormatAsterisk AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 32, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFormatAsterisk(GPFormatAsterisk node, TContext ctx)
        {
            // This forwards to the names-or-asterisk before-children hook.
            BeforeChildrenFormatNamesOrAsterisk(node, ctx);
        }

        /// <summary>
        /// VisitFormatAsterisk
        /// </summary>
        /// <param name="node">The GPFormatAsterisk AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 32, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFormatAsterisk(GPFormatAsterisk node, TContext ctx)
        {
            // This forwards to the names-or-asterisk after-children hook.
            AfterChildrenFormatNamesOrAsterisk(node, ctx);
        }

        /// <summary>
        /// VisitFormatAsterisk
        /// </summary>
        /// <param name="node">The GPFormatAsterisk AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 32, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFormatAsterisk(GPFormatAsterisk node, TContext ctx)
        {
            // This forwards to the names-or-asterisk enter hook and pairs with the exit hook
            // below.
            EnterNodeFormatNamesOrAsterisk(node, ctx);
        }

        /// <summary>
        /// VisitFormatAsterisk
        /// </summary>
        /// <param name="node">The GPFormatAsterisk AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 32, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFormatAsterisk(GPFormatAsterisk node, TContext ctx)
        {
            // This forwards to the names-or-asterisk exit hook and pairs with the enter hook
            // above.
            ExitNodeFormatNamesOrAsterisk(node, ctx);
        }

        /// <summary>
        /// VisitFormatFill
        /// </summary>
        /// <param name="node">The GPFormatFill AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 33, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitFormatFill(GPFormatFill node, TContext ctx)
        {
            // The fill option is passed to the shared external-table format option hook.
            VisitExternalTableFormatOption(node, ctx);
        }

        /// <summary>
        /// VisitFormatFill
        /// </summary>
        /// <param name="node">The GPFormatFill AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 33, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFormatFill(GPFormatFill node, TContext ctx)
        {
            // This forwards to the shared before-children hook for format options.
            BeforeChildrenExternalTableFormatOption(node, ctx);
        }

        /// <summary>
        /// VisitFormatFill
        /// </summary>
        /// <param name="node">The GPFormatFill AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 33, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFormatFill(GPFormatFill node, TContext ctx)
        {
            // This forwards to the shared after-children hook for format options.
            AfterChildrenExternalTableFormatOption(node, ctx);
        }

        /// <summary>
        /// VisitFormatFill
        /// </summary>
        /// <param name="node">The GPFormatFill AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 33, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFormatFill(GPFormatFill node, TContext ctx)
        {
            // This forwards to the shared enter hook for format options and pairs with the exit
            // hook below.
            EnterNodeExternalTableFormatOption(node, ctx);
        }

        /// <summary>
        /// VisitFormatFill
        /// </summary>
        /// <param name="node">The GPFormatFill AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 33, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFormatFill(GPFormatFill node, TContext ctx)
        {
            // This forwards to the shared exit hook for format options and pairs with the enter
            // hook above.
            ExitNodeExternalTableFormatOption(node, ctx);
        }

        /// <summary>
        /// VisitFormatForceNotNull
        /// </summary>
        /// <param name="node">The GPFormatForceNotNull AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 34, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitFormatForceNotNull(GPFormatForceNotNull node, TContext ctx)
        {
            // The force-not-null option is passed to the shared format option hook.
            VisitExternalTableFormatOption(node, ctx);
        }

        /// <summary>
        /// VisitFormatForceNotNull
        /// </summary>
        /// <param name="node">The GPFormatForceNotNull AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 34, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFormatForceNotNull(GPFormatForceNotNull node, TContext ctx)
        {
            // This forwards to the shared before-children hook for format options.
            BeforeChildrenExternalTableFormatOption(node, ctx);
        }

        /// <summary>
        /// VisitFormatForceNotNull
        /// </summary>
        /// <param name="node">The GPFormatForceNotNull AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 34, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFormatForceNotNull(GPFormatForceNotNull node, TContext ctx)
        {
            // This forwards to the shared after-children hook for format options.
            AfterChildrenExternalTableFormatOption(node, ctx);
        }

        /// <summary>
        /// VisitFormatForceNotNull
        /// </summary>
        /// <param name="node">The GPFormatForceNotNull AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 34, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFormatForceNotNull(GPFormatForceNotNull node, TContext ctx)
        {
            // This forwards to the shared enter hook for format options and pairs with the exit
            // hook below.
            EnterNodeExternalTableFormatOption(node, ctx);
        }

        /// <summary>
        /// VisitFormatForceNotNull
        /// </summary>
        /// <param name="node">The GPFormatForceNotNull AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 34, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFormatForceNotNull(GPFormatForceNotNull node, TContext ctx)
        {
            // This forwards to the shared exit hook for format options and pairs with the enter
            // hook above.
            ExitNodeExternalTableFormatOption(node, ctx);
        }

        /// <summary>
        /// VisitFormatForceQuote
        /// </summary>
        /// <param name="node">The GPFormatForceQuote AST node</param>
        /// <param name="ctx">The visitor context</param>
        [DelegateRequest(2, 35, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitFormatForceQuote(GPFormatForceQuote node, TContext ctx)
        {
            // The force-quote option is passed to the shared format option hook, the same as the
            // other format options.
            VisitExternalTableFormatOption(node, ctx);
        }
    }
}
