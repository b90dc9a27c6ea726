/*
 * Routes visitor callbacks for each script AST node type to strongly typed methods on the
 * enclosing provider. Each nested class binds one node type to AstDelegate<TNode, TContext> and
 * keeps a reference to the provider it was built for. It overrides the five hooks Visit,
 * BeforeChildren, AfterChildren, EnterNode and ExitNode, and each one calls the owner method whose
 * name joins the hook name with the node type name. The VisitorRequest given at construction goes
 * straight to the base class. The delegates hold no state beyond the owner, so all per-traversal
 * data lives in the provider and in the TContext argument passed through every call.
 */
using Miberia.Ora.Sql.Ast;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Ora.Script.Ast;

/// <summary>
/// Strongly-typed provider and delegate implementations for <c>Miberia.Ora.Script</c> AST nodes.
/// </summary>
/// <typeparam name="TContext">The visit context/state object.</typeparam>
public abstract partial class OrasDelegateProvider<TContext> : OraDelegateProvider<TContext>
{
    private partial class AcceptDelegate : AstDelegate<OrasAccept, TContext>
    {
        /// <summary>
        /// Binds OrasAccept nodes to the provider. Unlike the classes that follow, this one is
        /// declared partial, but it is built the same way: the owner is kept for the hooks and the
        /// request goes unchanged to the AstDelegate base.
        /// </summary>
        public AcceptDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            // The owner is not checked for null. A null owner is stored as given and only fails,
            // with a NullReferenceException, when a hook first runs.
            this.owner = owner;
        }

        /// <summary>
        /// Visit does no work of its own. The node and context reach VisitAccept exactly as the
        /// base class supplied them, so any behaviour for this node type belongs in the provider.
        /// </summary>
        protected override void Visit(OrasAccept node, TContext ctx)
        {
            owner.VisitAccept(node, ctx);
        }

        /// <summary>
        /// BeforeChildren and AfterChildren are forwarded to separate owner methods, so the
        /// provider can act on either side of the node's children. This class never walks children
        /// itself.
        /// </summary>
        protected override void BeforeChildren(OrasAccept node, TContext ctx)
        {
            owner.BeforeChildrenAccept(node, ctx);
        }

        protected override void AfterChildren(OrasAccept node, TContext ctx)
        {
            owner.AfterChildrenAccept(node, ctx);
        }

        /// <summary>
        /// EnterNode and ExitNode get their own owner methods, apart from the Before/AfterChildren
        /// pair. A provider can therefore hook node boundaries and child boundaries independently.
        /// </summary>
        protected override void EnterNode(OrasAccept node, TContext ctx)
        {
            owner.EnterNodeAccept(node, ctx);
        }

        protected override void ExitNode(OrasAccept node, TContext ctx)
        {
            owner.ExitNodeAccept(node, ctx);
        }
    }

    /// <summary>
    /// Binds OrasAliasClause nodes. As a type nested in the generic provider, it shares the
    /// provider's TContext, so a delegate and its owner agree on the context type without a
    /// separate type argument.
    /// </summary>
    private class AliasClauseDelegate : AstDelegate<OrasAliasClause, TContext>
    {
        /// <summary>
        /// Readonly, so once built, the delegate stays tied to the single provider passed to its
        /// constructor for its whole life.
        /// </summary>
        private readonly OrasDelegateProvider<TContext> owner;

        /// <summary>
        /// As a nested type, it can call the provider's members whatever their declared access.
        /// This is what lets the hooks reach the owner's per-node methods.
        /// </summary>
        public AliasClauseDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// If TContext is a value type, ctx is passed by value. Changes the owner makes to its
        /// parameter do not come back to the caller of this hook.
        /// </summary>
        protected override void Visit(OrasAliasClause node, TContext ctx)
        {
            owner.VisitAliasClause(node, ctx);
        }

        protected override void BeforeChildren(OrasAliasClause node, TContext ctx)
        {
            owner.BeforeChildrenAliasClause(node, ctx);
        }

        protected override void AfterChildren(OrasAliasClause node, TContext ctx)
        {
            owner.AfterChildrenAliasClause(node, ctx);
        }

        protected override void EnterNode(OrasAliasClause node, TContext ctx)
        {
            owner.EnterNodeAliasClause(node, ctx);
        }

        protected override void ExitNode(OrasAliasClause node, TContext ctx)
        {
            owner.ExitNodeAliasClause(node, ctx);
        }
    }

    /// <summary>
    /// Binds OrasAppend nodes to VisitAppend and the four related owner methods, following the same
    /// five-hook pattern.
    /// </summary>
    private class AppendDelegate : AstDelegate<OrasAppend, TContext>
    {
        private readonly OrasDelegateProvider<TContext> owner;

        /// <summary>
        /// The constructor only stores references and makes no other calls, so building a delegate
        /// has no effect on the provider until a hook runs.
        /// </summary>
        public AppendDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The node reaching this hook is already typed as OrasAppend by the AstDelegate generic
        /// argument, so no cast happens here.
        /// </summary>
        protected override void Visit(OrasAppend node, TContext ctx)
        {
            owner.VisitAppend(node, ctx);
        }

        protected override void BeforeChildren(OrasAppend node, TContext ctx)
        {
            owner.BeforeChildrenAppend(node, ctx);
        }

        protected override void AfterChildren(OrasAppend node, TContext ctx)
        {
            owner.AfterChildrenAppend(node, ctx);
        }

        protected override void EnterNode(OrasAppend node, TContext ctx)
        {
            owner.EnterNodeAppend(node, ctx);
        }

        protected override void ExitNode(OrasAppend node, TContext ctx)
        {
            owner.ExitNodeAppend(node, ctx);
        }
    }

    /// <summary>
    /// Binds OrasArchiveLog nodes. Each hook is a single call on the owner and returns nothing, so
    /// results must be recorded through ctx or the provider.
    /// </summary>
    private class ArchiveLogDelegate : AstDelegate<OrasArchiveLog, TContext>
    {
        private readonly OrasDelegateProvider<TContext> owner;

        public ArchiveLogDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Exceptions thrown by VisitArchiveLog are not caught here. They propagate to whatever
        /// invoked the hook.
        /// </summary>
        protected override void Visit(OrasArchiveLog node, TContext ctx)
        {
            owner.VisitArchiveLog(node, ctx);
        }

        protected override void BeforeChildren(OrasArchiveLog node, TContext ctx)
        {
            owner.BeforeChildrenArchiveLog(node, ctx);
        }

        protected override void AfterChildren(OrasArchiveLog node, TContext ctx)
        {
            owner.AfterChildrenArchiveLog(node, ctx);
        }

        protected override void EnterNode(OrasArchiveLog node, TContext ctx)
        {
            owner.EnterNodeArchiveLog(node, ctx);
        }

        protected override void ExitNode(OrasArchiveLog node, TContext ctx)
        {
            owner.ExitNodeArchiveLog(node, ctx);
        }
    }

    /// <summary>
    /// Binds OrasAssignmentStatement nodes to the owner's AssignmentStatement methods.
    /// </summary>
    private class AssignmentStatementDelegate : AstDelegate<OrasAssignmentStatement, TContext>
    {
        private readonly OrasDelegateProvider<TContext> owner;

        public AssignmentStatementDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The call passes the same node reference it received, so the owner sees the AST instance
        /// itself and any change it makes to that node is visible to the rest of the traversal.
        /// </summary>
        protected override void Visit(OrasAssignmentStatement node, TContext ctx)
        {
            owner.VisitAssignmentStatement(node, ctx);
        }

        protected override void BeforeChildren(OrasAssignmentStatement node, TContext ctx)
        {
            owner.BeforeChildrenAssignmentStatement(node, ctx);
        }

        protected override void AfterChildren(OrasAssignmentStatement node, TContext ctx)
        {
            owner.AfterChildrenAssignmentStatement(node, ctx);
        }

        protected override void EnterNode(OrasAssignmentStatement node, TContext ctx)
        {
            owner.EnterNodeAssignmentStatement(node, ctx);
        }

        protected override void ExitNode(OrasAssignmentStatement node, TContext ctx)
        {
            owner.ExitNodeAssignmentStatement(node, ctx);
        }
    }

    /// <summary>
    /// Binds OrasAttribute nodes. As with every delegate here, the five overrides map one-to-one
    /// onto five owner methods and add no branching.
    /// </summary>
    private class AttributeDelegate : AstDelegate<OrasAttribute, TContext>
    {
        private readonly OrasDelegateProvider<TContext> owner;

        /// <summary>
        /// Several delegates can share one owner. Nothing here stops one provider from being
        /// referenced by many delegate instances at once.
        /// </summary>
        public AttributeDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(OrasAttribute node, TContext ctx)
        {
            owner.VisitAttribute(node, ctx);
        }

        protected override void BeforeChildren(OrasAttribute node, TContext ctx)
        {
            owner.BeforeChildrenAttribute(node, ctx);
        }

        protected override void AfterChildren(OrasAttribute node, TContext ctx)
        {
            owner.AfterChildrenAttribute(node, ctx);
        }

        protected override void EnterNode(OrasAttribute node, TContext ctx)
        {
            owner.EnterNodeAttribute(node, ctx);
        }

        protected override void ExitNode(OrasAttribute node, TContext ctx)
        {
            owner.ExitNodeAttribute(node, ctx);
        }
    }

    /// <summary>
    /// Binds OrasBreak nodes. OrasBreakAction is handled by a separate delegate and separate owner
    /// methods, so a provider handling one does not handle the other.
    /// </summary>
    private class BreakDelegate : AstDelegate<OrasBreak, TContext>
    {
        private readonly OrasDelegateProvider<TContext> owner;

        public BreakDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(OrasBreak node, TContext ctx)
        {
            // Forwards to VisitBreak only. A break-action node reaching a provider goes through
            // VisitBreakAction instead, never through this call.
            owner.VisitBreak(node, ctx);
        }

        protected override void BeforeChildren(OrasBreak node, TContext ctx)
        {
            owner.BeforeChildrenBreak(node, ctx);
        }

        protected override void AfterChildren(OrasBreak node, TContext ctx)
        {
            owner.AfterChildrenBreak(node, ctx);
        }

        protected override void EnterNode(OrasBreak node, TContext ctx)
        {
            owner.EnterNodeBreak(node, ctx);
        }

        protected override void ExitNode(OrasBreak node, TContext ctx)
        {
            owner.ExitNodeBreak(node, ctx);
        }
    }

    /// <summary>
    /// Binds OrasBreakAction nodes, kept distinct from OrasBreak so the two node types can be
    /// handled differently.
    /// </summary>
    private class BreakActionDelegate : AstDelegate<OrasBreakAction, TContext>
    {
        private readonly OrasDelegateProvider<TContext> owner;

        public BreakActionDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The owner method is chosen statically by name here, with no runtime type test on the
        /// node.
        /// </summary>
        protected override void Visit(OrasBreakAction node, TContext ctx)
        {
            owner.VisitBreakAction(node, ctx);
        }

        protected override void BeforeChildren(OrasBreakAction node, TContext ctx)
        {
            owner.BeforeChildrenBreakAction(node, ctx);
        }

        protected override void AfterChildren(OrasBreakAction node, TContext ctx)
        {
            owner.AfterChildrenBreakAction(node, ctx);
        }

        protected override void EnterNode(OrasBreakAction node, TContext ctx)
        {
            owner.EnterNodeBreakAction(node, ctx);
        }

        protected override void ExitNode(OrasBreakAction node, TContext ctx)
        {
            owner.ExitNodeBreakAction(node, ctx);
        }
    }

    /// <summary>
    /// Binds OrasBtitle nodes to the owner's Btitle methods, using the same five forwarding
    /// overrides.
    /// </summary>
    private class BtitleDelegate : AstDelegate<OrasBtitle, TContext>
    {
        private readonly OrasDelegateProvider<TContext> owner;

        public BtitleDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Nothing runs before or after the owner call, so the timing of VisitBtitle relative to
        /// the other hooks is set by the AstDelegate base.
        /// </summary>
        protected override void Visit(OrasBtitle node, TContext ctx)
        {
            owner.VisitBtitle(node, ctx);
        }

        protected override void BeforeChildren(OrasBtitle node, TContext ctx)
        {
            owner.BeforeChildrenBtitle(node, ctx);
        }

        protected override void AfterChildren(OrasBtitle node, TContext ctx)
        {
            owner.AfterChildrenBtitle(node, ctx);
        }

        protected override void EnterNode(OrasBtitle node, TContext ctx)
        {
            owner.EnterNodeBtitle(node, ctx);
        }

        protected override void ExitNode(OrasBtitle node, TContext ctx)
        {
            owner.ExitNodeBtitle(node, ctx);
        }
    }

    /// <summary>
    /// Binds OrasChange nodes to the owner's Change methods.
    /// </summary>
    private class ChangeDelegate : AstDelegate<OrasChange, TContext>
    {
        private readonly OrasDelegateProvider<TContext> owner;

        public ChangeDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards the node and context unchanged, so ctx is the only channel for passing data
        /// from one hook call to a later one.
        /// </summary>
        protected override void Visit(OrasChange node, TContext ctx)
        {
            owner.VisitChange(node, ctx);
        }

        protected override void BeforeChildren(OrasChange node, TContext ctx)
        {
            owner.BeforeChildrenChange(node, ctx);
        }

        protected override void AfterChildren(OrasChange node, TContext ctx)
        {
            owner.AfterChildrenChange(node, ctx);
        }

        protected override void EnterNode(OrasChange node, TContext ctx)
        {
            owner.EnterNodeChange(node, ctx);
        }

        protected override void ExitNode(OrasChange node, TContext ctx)
        {
            owner.ExitNodeChange(node, ctx);
        }
    }

    /// <summary>
    /// Binds OrasClear nodes. OrasClearClause has its own delegate below, and the two map to
    /// different owner method families.
    /// </summary>
    private class ClearDelegate : AstDelegate<OrasClear, TContext>
    {
        private readonly OrasDelegateProvider<TContext> owner;

        public ClearDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Calls VisitClear, not VisitClearClause. A clause nested under a clear node is dispatched
        /// separately through its own delegate, if the traversal reaches it.
        /// </summary>
        protected override void Visit(OrasClear node, TContext ctx)
        {
            owner.VisitClear(node, ctx);
        }

        protected override void BeforeChildren(OrasClear node, TContext ctx)
        {
            owner.BeforeChildrenClear(node, ctx);
        }

        protected override void AfterChildren(OrasClear node, TContext ctx)
        {
            owner.AfterChildrenClear(node, ctx);
        }

        protected override void EnterNode(OrasClear node, TContext ctx)
        {
            owner.EnterNodeClear(node, ctx);
        }

        protected override void ExitNode(OrasClear node, TContext ctx)
        {
            owner.ExitNodeClear(node, ctx);
        }
    }

    /// <summary>
    /// Binds OrasClearClause nodes to the owner's ClearClause methods.
    /// </summary>
    private class ClearClauseDelegate : AstDelegate<OrasClearClause, TContext>
    {
        private readonly OrasDelegateProvider<TContext> owner;

        public ClearClauseDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(OrasClearClause node, TContext ctx)
        {
            owner.VisitClearClause(node, ctx);
        }

        /// <summary>
        /// The BeforeChildren call for a clause happens in its own delegate. It is not merged into
        /// the parent OrasClear node's hooks.
        /// </summary>
        protected override void BeforeChildren(OrasClearClause node, TContext ctx)
        {
            owner.BeforeChildrenClearClause(node, ctx);
        }

        protected override void AfterChildren(OrasClearClause node, TContext ctx)
        {
            owner.AfterChildrenClearClause(node, ctx);
        }

        protected override void EnterNode(OrasClearClause node, TContext ctx)
        {
            owner.EnterNodeClearClause(node, ctx);
        }

        protected override void ExitNode(OrasClearClause node, TContext ctx)
        {
            owner.ExitNodeClearClause(node, ctx);
        }
    }

    /// <summary>
    /// Binds OrasColumn nodes to the owner's Column methods.
    /// </summary>
    private class ColumnDelegate : AstDelegate<OrasColumn, TContext>
    {
        private readonly OrasDelegateProvider<TContext> owner;

        public ColumnDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// A single statement with no guard. Whether the call does anything is decided entirely by
        /// the provider's VisitColumn.
        /// </summary>
        protected override void Visit(OrasColumn node, TContext ctx)
        {
            owner.VisitColumn(node, ctx);
        }

        protected override void BeforeChildren(OrasColumn node, TContext ctx)
        {
            owner.BeforeChildrenColumn(node, ctx);
        }

        protected override void AfterChildren(OrasColumn node, TContext ctx)
        {
            owner.AfterChildrenColumn(node, ctx);
        }

        protected override void EnterNode(OrasColumn node, TContext ctx)
        {
            owner.EnterNodeColumn(node, ctx);
        }

        protected override void ExitNode(OrasColumn node, TContext ctx)
        {
            owner.ExitNodeColumn(node, ctx);
        }
    }

    /// <summary>
    /// Binds OrasCompute nodes to the owner's Compute methods.
    /// </summary>
    private class ComputeDelegate : AstDelegate<OrasCompute, TContext>
    {
        private readonly OrasDelegateProvider<TContext> owner;

        public ComputeDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(OrasCompute node, TContext ctx)
        {
            owner.VisitCompute(node, ctx);
        }

        protected override void BeforeChildren(OrasCompute node, TContext ctx)
        {
            owner.BeforeChildrenCompute(node, ctx);
        }

        protected override void AfterChildren(OrasCompute node, TContext ctx)
        {
            owner.AfterChildrenCompute(node, ctx);
        }

        /// <summary>
        /// EnterNodeCompute receives the same node and ctx as the other four hooks for this node.
        /// The delegate keeps no record between these calls.
        /// </summary>
        protected override void EnterNode(OrasCompute node, TContext ctx)
        {
            owner.EnterNodeCompute(node, ctx);
        }

        protected override void ExitNode(OrasCompute node, TContext ctx)
        {
            owner.ExitNodeCompute(node, ctx);
        }
    }

    /// <summary>
    /// Binds OrasContinueClause nodes to the owner's ContinueClause methods.
    /// </summary>
    private class ContinueClauseDelegate : AstDelegate<OrasContinueClause, TContext>
    {
        private readonly OrasDelegateProvider<TContext> owner;

        public ContinueClauseDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The argument order (node, then ctx) matches every other owner call in this class family.
        /// </summary>
        protected override void Visit(OrasContinueClause node, TContext ctx)
        {
            owner.VisitContinueClause(node, ctx);
        }

        protected override void BeforeChildren(OrasContinueClause node, TContext ctx)
        {
            owner.BeforeChildrenContinueClause(node, ctx);
        }

        protected override void AfterChildren(OrasContinueClause node, TContext ctx)
        {
            owner.AfterChildrenContinueClause(node, ctx);
        }

        protected override void EnterNode(OrasContinueClause node, TContext ctx)
        {
            owner.EnterNodeContinueClause(node, ctx);
        }

        protected override void ExitNode(OrasContinueClause node, TContext ctx)
        {
            owner.ExitNodeContinueClause(node, ctx);
        }
    }

    /// <summary>
    /// Binds OrasDefine nodes to the owner's Define methods.
    /// </summary>
    private class DefineDelegate : AstDelegate<OrasDefine, TContext>
    {
        private readonly OrasDelegateProvider<TContext> owner;

        public DefineDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Any handling specific to define nodes belongs in VisitDefine on the provider. This
        /// override only dispatches.
        /// </summary>
        protected override void Visit(OrasDefine node, TContext ctx)
        {
            owner.VisitDefine(node, ctx);
        }

        protected override void BeforeChildren(OrasDefine node, TContext ctx)
        {
            owner.BeforeChildrenDefine(node, ctx);
        }

        protected override void AfterChildren(OrasDefine node, TContext ctx)
        {
            owner.AfterChildrenDefine(node, ctx);
        }

        protected override void EnterNode(OrasDefine node, TContext ctx)
        {
            owner.EnterNodeDefine(node, ctx);
        }

        protected override void ExitNode(OrasDefine node, TContext ctx)
        {
            owner.ExitNodeDefine(node, ctx);
        }
    }

    /// <summary>
    /// Binds OrasExitClause nodes. Its arguments are typed OrasExitClauseArgument and go through
    /// the next delegate, not this one.
    /// </summary>
    private class ExitClauseDelegate : AstDelegate<OrasExitClause, TContext>
    {
        private readonly OrasDelegateProvider<TContext> owner;

        public ExitClauseDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Calls VisitExitClause for the clause node itself. Argument nodes under it reach
        /// VisitExitClauseArgument through their own delegate.
        /// </summary>
        protected override void Visit(OrasExitClause node, TContext ctx)
        {
            owner.VisitExitClause(node, ctx);
        }

        protected override void BeforeChildren(OrasExitClause node, TContext ctx)
        {
            owner.BeforeChildrenExitClause(node, ctx);
        }

        protected override void AfterChildren(OrasExitClause node, TContext ctx)
        {
            owner.AfterChildrenExitClause(node, ctx);
        }

        protected override void EnterNode(OrasExitClause node, TContext ctx)
        {
            owner.EnterNodeExitClause(node, ctx);
        }

        protected override void ExitNode(OrasExitClause node, TContext ctx)
        {
            owner.ExitNodeExitClause(node, ctx);
        }
    }

    /// <summary>
    /// Binds OrasExitClauseArgument nodes to the owner's ExitClauseArgument methods.
    /// </summary>
    private class ExitClauseArgumentDelegate : AstDelegate<OrasExitClauseArgument, TContext>
    {
        private readonly OrasDelegateProvider<TContext> owner;

        public ExitClauseArgumentDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(OrasExitClauseArgument node, TContext ctx)
        {
            owner.VisitExitClauseArgument(node, ctx);
        }

        protected override void BeforeChildren(OrasExitClauseArgument node, TContext ctx)
        {
            owner.BeforeChildrenExitClauseArgument(node, ctx);
        }

        protected override void AfterChildren(OrasExitClauseArgument node, TContext ctx)
        {
            owner.AfterChildrenExitClauseArgument(node, ctx);
        }

        protected override void EnterNode(OrasExitClauseArgument node, TContext ctx)
        {
            owner.EnterNodeExitClauseArgument(node, ctx);
        }

        /// <summary>
        /// ExitNodeExitClauseArgument is the ExitNode hook for argument nodes. Its name comes from
        /// joining the hook name with the node type name, not from the parent clause.
        /// </summary>
        protected override void ExitNode(OrasExitClauseArgument node, TContext ctx)
        {
            owner.ExitNodeExitClauseArgument(node, ctx);
        }
    }

    /// <summary>
    /// Binds OrasFormatClause nodes to the owner's FormatClause methods.
    /// </summary>
    private class FormatClauseDelegate : AstDelegate<OrasFormatClause, TContext>
    {
        private readonly OrasDelegateProvider<TContext> owner;

        public FormatClauseDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Both node and ctx come typed from the AstDelegate base, so the owner methods are free to
        /// take the concrete OrasFormatClause type.
        /// </summary>
        protected override void Visit(OrasFormatClause node, TContext ctx)
        {
            owner.VisitFormatClause(node, ctx);
        }

        protected override void BeforeChildren(OrasFormatClause node, TContext ctx)
        {
            owner.BeforeChildrenFormatClause(node, ctx);
        }

        protected override void AfterChildren(OrasFormatClause node, TContext ctx)
        {
            owner.AfterChildrenFormatClause(node, ctx);
        }

        protected override void EnterNode(OrasFormatClause node, TContext ctx)
        {
            owner.EnterNodeFormatClause(node, ctx);
        }

        protected override void ExitNode(OrasFormatClause node, TContext ctx)
        {
            owner.ExitNodeFormatClause(node, ctx);
        }
    }

    /// <summary>
    /// Binds OrasHost nodes to the owner's Host methods.
    /// </summary>
    private class HostDelegate : AstDelegate<OrasHost, TContext>
    {
        private readonly OrasDelegateProvider<TContext> owner;

        public HostDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The owner method runs synchronously inside this call. The delegate neither stores nor
        /// defers it.
        /// </summary>
        protected override void Visit(OrasHost node, TContext ctx)
        {
            owner.VisitHost(node, ctx);
        }

        protected override void BeforeChildren(OrasHost node, TContext ctx)
        {
            owner.BeforeChildrenHost(node, ctx);
        }

        protected override void AfterChildren(OrasHost node, TContext ctx)
        {
            owner.AfterChildrenHost(node, ctx);
        }

        protected override void EnterNode(OrasHost node, TContext ctx)
        {
            owner.EnterNodeHost(node, ctx);
        }

        protected override void ExitNode(OrasHost node, TContext ctx)
        {
            owner.ExitNodeHost(node, ctx);
        }
    }

    /// <summary>
    /// Binds OrasLikeClause nodes to the owner's LikeClause methods.
    /// </summary>
    private class LikeClauseDelegate : AstDelegate<OrasLikeClause, TContext>
    {
        private readonly OrasDelegateProvider<TContext> owner;

        public LikeClauseDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards without inspecting the node, so a like clause whose fields are unset is passed
        /// through as is.
        /// </summary>
        protected override void Visit(OrasLikeClause node, TContext ctx)
        {
            owner.VisitLikeClause(node, ctx);
        }

        protected override void BeforeChildren(OrasLikeClause node, TContext ctx)
        {
            owner.BeforeChildrenLikeClause(node, ctx);
        }

        protected override void AfterChildren(OrasLikeClause node, TContext ctx)
        {
            owner.AfterChildrenLikeClause(node, ctx);
        }

        protected override void EnterNode(OrasLikeClause node, TContext ctx)
        {
            owner.EnterNodeLikeClause(node, ctx);
        }

        protected override void ExitNode(OrasLikeClause node, TContext ctx)
        {
            owner.ExitNodeLikeClause(node, ctx);
        }
    }

    /// <summary>
    /// Binds OrasLiteralExpr nodes to the owner's LiteralExpr methods.
    /// </summary>
    private class LiteralExprDelegate : AstDelegate<OrasLiteralExpr, TContext>
    {
        private readonly OrasDelegateProvider<TContext> owner;

        public LiteralExprDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Literal nodes go through all five hooks like any other node type. Skipping any of them
        /// is left to the base class or the provider.
        /// </summary>
        protected override void Visit(OrasLiteralExpr node, TContext ctx)
        {
            owner.VisitLiteralExpr(node, ctx);
        }

        protected override void BeforeChildren(OrasLiteralExpr node, TContext ctx)
        {
            owner.BeforeChildrenLiteralExpr(node, ctx);
        }

        protected override void AfterChildren(OrasLiteralExpr node, TContext ctx)
        {
            owner.AfterChildrenLiteralExpr(node, ctx);
        }

        protected override void EnterNode(OrasLiteralExpr node, TContext ctx)
        {
            owner.EnterNodeLiteralExpr(node, ctx);
        }

        protected override void ExitNode(OrasLiteralExpr node, TContext ctx)
        {
            owner.ExitNodeLiteralExpr(node, ctx);
        }
    }

    /// <summary>
    /// Binds OrasOnOffClause nodes to the owner's OnOffClause methods.
    /// </summary>
    private class OnOffClauseDelegate : AstDelegate<OrasOnOffClause, TContext>
    {
        private readonly OrasDelegateProvider<TContext> owner;

        public OnOffClauseDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The node's value is not read here. Interpreting it is the job of VisitOnOffClause.
        /// </summary>
        protected override void Visit(OrasOnOffClause node, TContext ctx)
        {
            owner.VisitOnOffClause(node, ctx);
        }

        protected override void BeforeChildren(OrasOnOffClause node, TContext ctx)
        {
            owner.BeforeChildrenOnOffClause(node, ctx);
        }

        protected override void AfterChildren(OrasOnOffClause node, TContext ctx)
        {
            owner.AfterChildrenOnOffClause(node, ctx);
        }

        protected override void EnterNode(OrasOnOffClause node, TContext ctx)
        {
            owner.EnterNodeOnOffClause(node, ctx);
        }

        protected override void ExitNode(OrasOnOffClause node, TContext ctx)
        {
            owner.ExitNodeOnOffClause(node, ctx);
        }
    }

    /// <summary>
    /// Binds OrasPrintSpecFormatOption nodes to the owner's PrintSpecFormatOption methods.
    /// </summary>
    private class PrintSpecFormatOptionDelegate : AstDelegate<OrasPrintSpecFormatOption, TContext>
    {
        private readonly OrasDelegateProvider<TContext> owner;

        public PrintSpecFormatOptionDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The owner method name repeats the full node type name after the hook prefix, so renaming
        /// the node type means renaming all five owner methods to match.
        /// </summary>
        protected override void Visit(OrasPrintSpecFormatOption node, TContext ctx)
        {
            owner.VisitPrintSpecFormatOption(node, ctx);
        }

        protected override void BeforeChildren(OrasPrintSpecFormatOption node, TContext ctx)
        {
            owner.BeforeChildrenPrintSpecFormatOption(node, ctx);
        }

        protected override void AfterChildren(OrasPrintSpecFormatOption node, TContext ctx)
        {
            owner.AfterChildrenPrintSpecFormatOption(node, ctx);
        }

        protected override void EnterNode(OrasPrintSpecFormatOption node, TContext ctx)
        {
            owner.EnterNodePrintSpecFormatOption(node, ctx);
        }

        protected override void ExitNode(OrasPrintSpecFormatOption node, TContext ctx)
        {
            owner.ExitNodePrintSpecFormatOption(node, ctx);
        }
    }

    /// <summary>
    /// Binds OrasPrompt nodes to the owner's Prompt methods.
    /// </summary>
    private class PromptDelegate : AstDelegate<OrasPrompt, TContext>
    {
        private readonly OrasDelegateProvider<TContext> owner;

        public PromptDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards with no return value, so the provider cannot signal a result back through this
        /// delegate except through ctx or its own state.
        /// </summary>
        protected override void Visit(OrasPrompt node, TContext ctx)
        {
            owner.VisitPrompt(node, ctx);
        }

        protected override void BeforeChildren(OrasPrompt node, TContext ctx)
        {
            owner.BeforeChildrenPrompt(node, ctx);
        }

        protected override void AfterChildren(OrasPrompt node, TContext ctx)
        {
            owner.AfterChildrenPrompt(node, ctx);
        }

        protected override void EnterNode(OrasPrompt node, TContext ctx)
        {
            owner.EnterNodePrompt(node, ctx);
        }

        protected override void ExitNode(OrasPrompt node, TContext ctx)
        {
            owner.ExitNodePrompt(node, ctx);
        }
    }

    /// <summary>
    /// Binds OrasRemark nodes to the owner's Remark methods.
    /// </summary>
    private class RemarkDelegate : AstDelegate<OrasRemark, TContext>
    {
        private readonly OrasDelegateProvider<TContext> owner;

        public RemarkDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Remark nodes are dispatched like executable ones. Ignoring them has to be done by the
        /// provider's methods.
        /// </summary>
        protected override void Visit(OrasRemark node, TContext ctx)
        {
            owner.VisitRemark(node, ctx);
        }

        protected override void BeforeChildren(OrasRemark node, TContext ctx)
        {
            owner.BeforeChildrenRemark(node, ctx);
        }

        protected override void AfterChildren(OrasRemark node, TContext ctx)
        {
            owner.AfterChildrenRemark(node, ctx);
        }

        protected override void EnterNode(OrasRemark node, TContext ctx)
        {
            owner.EnterNodeRemark(node, ctx);
        }

        protected override void ExitNode(OrasRemark node, TContext ctx)
        {
            owner.ExitNodeRemark(node, ctx);
        }
    }

    /// <summary>
    /// Binds OrasSet nodes. OrasSetArgument gets its own delegate below, with a separate set of
    /// owner methods.
    /// </summary>
    private class SetDelegate : AstDelegate<OrasSet, TContext>
    {
        private readonly OrasDelegateProvider<TContext> owner;

        public SetDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Calls VisitSet for the statement node. Its argument nodes reach VisitSetArgument through
        /// their own delegate when visited.
        /// </summary>
        protected override void Visit(OrasSet node, TContext ctx)
        {
            owner.VisitSet(node, ctx);
        }

        protected override void BeforeChildren(OrasSet node, TContext ctx)
        {
            owner.BeforeChildrenSet(node, ctx);
        }

        protected override void AfterChildren(OrasSet node, TContext ctx)
        {
            owner.AfterChildrenSet(node, ctx);
        }

        protected override void EnterNode(OrasSet node, TContext ctx)
        {
            owner.EnterNodeSet(node, ctx);
        }

        protected override void ExitNode(OrasSet node, TContext ctx)
        {
            owner.ExitNodeSet(node, ctx);
        }
    }

    /// <summary>
    /// Binds OrasSetArgument nodes to the owner's SetArgument methods.
    /// </summary>
    private class SetArgumentDelegate : AstDelegate<OrasSetArgument, TContext>
    {
        private readonly OrasDelegateProvider<TContext> owner;

        public SetArgumentDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(OrasSetArgument node, TContext ctx)
        {
            owner.VisitSetArgument(node, ctx);
        }

        /// <summary>
        /// BeforeChildrenSetArgument applies to the argument node's own children, not to the
        /// sibling arguments of the parent set node.
        /// </summary>
        protected override void BeforeChildren(OrasSetArgument node, TContext ctx)
        {
            owner.BeforeChildrenSetArgument(node, ctx);
        }

        protected override void AfterChildren(OrasSetArgument node, TContext ctx)
        {
            owner.AfterChildrenSetArgument(node, ctx);
        }

        protected override void EnterNode(OrasSetArgument node, TContext ctx)
        {
            owner.EnterNodeSetArgument(node, ctx);
        }

        protected override void ExitNode(OrasSetArgument node, TContext ctx)
        {
            owner.ExitNodeSetArgument(node, ctx);
        }
    }

    /// <summary>
    /// Binds OrasShow nodes to the owner's Show methods.
    /// </summary>
    private class ShowDelegate : AstDelegate<OrasShow, TContext>
    {
        private readonly OrasDelegateProvider<TContext> owner;

        public ShowDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// A single forwarding call. The owner's VisitShow is the only place where behaviour for
        /// show nodes is defined.
        /// </summary>
        protected override void Visit(OrasShow node, TContext ctx)
        {
            owner.VisitShow(node, ctx);
        }

        protected override void BeforeChildren(OrasShow node, TContext ctx)
        {
            owner.BeforeChildrenShow(node, ctx);
        }

        protected override void AfterChildren(OrasShow node, TContext ctx)
        {
            owner.AfterChildrenShow(node, ctx);
        }

        protected override void EnterNode(OrasShow node, TContext ctx)
        {
            owner.EnterNodeShow(node, ctx);
        }

        protected override void ExitNode(OrasShow node, TContext ctx)
        {
            owner.ExitNodeShow(node, ctx);
        }
    }

    /// <summary>
    /// Binds OrasSpool nodes to the owner's Spool methods.
    /// </summary>
    private class SpoolDelegate : AstDelegate<OrasSpool, TContext>
    {
        private readonly OrasDelegateProvider<TContext> owner;

        public SpoolDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The delegate passes the node reference and nothing else, so it keeps no spool-related
        /// state between visits.
        /// </summary>
        protected override void Visit(OrasSpool node, TContext ctx)
        {
            owner.VisitSpool(node, ctx);
        }

        protected override void BeforeChildren(OrasSpool node, TContext ctx)
        {
            owner.BeforeChildrenSpool(node, ctx);
        }

        protected override void AfterChildren(OrasSpool node, TContext ctx)
        {
            owner.AfterChildrenSpool(node, ctx);
        }

        protected override void EnterNode(OrasSpool node, TContext ctx)
        {
            owner.EnterNodeSpool(node, ctx);
        }

        protected override void ExitNode(OrasSpool node, TContext ctx)
        {
            owner.ExitNodeSpool(node, ctx);
        }
    }

    /// <summary>
    /// Binds OrasStart nodes to the owner's Start methods, in the same form as the delegates above.
    /// </summary>
    private class StartDelegate : AstDelegate<OrasStart, TContext>
    {
        private readonly OrasDelegateProvider<TContext> owner;

        public StartDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Like every hook here, it forwards the node and context unchanged. The provider's
        /// VisitStart decides what a start node means to the traversal.
        /// </summary>
        protected override void Visit(OrasStart node, TContext ctx)
        {
            owner.VisitStart(node, ctx);
        }

        protected override void BeforeChildren(OrasStart node, TContext ctx)
        {
            owner.BeforeChildrenStart(node, ctx);
        }

        protected override void AfterChildren(OrasStart node, TContext ctx)
        {
            owner.AfterChildrenStart(node, ctx);
        }

        protected override void EnterNode(OrasStart node, TContext ctx)
        {
            owner.EnterNodeStart(node, ctx);
        }

        /// <summary>
        /// ExitNodeStart is the last of the five per-node calls this delegate can make. Any cleanup
        /// tied to the node belongs in that owner method.
        /// </summary>
        protected override void ExitNode(OrasStart node, TContext ctx)
        {
            owner.ExitNodeStart(node, ctx);
        }
    }
}
