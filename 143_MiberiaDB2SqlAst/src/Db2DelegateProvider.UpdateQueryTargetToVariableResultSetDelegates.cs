/*
 * Routes visitor traversal callbacks for Db2 UPDATE statement nodes, their option nodes and
 * several declaration nodes to the enclosing Db2DelegateProvider. Each nested class is an
 * AstDelegate bound to one node type; it keeps a reference to the provider and forwards each hook
 * it overrides to the provider method whose name joins the hook name with the node name, passing
 * the node and context along. The UpdateStatement and UpdateTargetName delegates first cast their
 * node to SqlUpdateStatement or SqlUpdateTargetName, so the provider handlers for those types are
 * the ones invoked. No delegate makes any decision of its own; all behaviour sits in the
 * provider's methods. The CA1822 analyzer warning, which suggests marking members static, is
 * suppressed from here to the restore at the end of the file.
 */
#pragma warning disable CA1822
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;


namespace Miberia.DB2.Sql.Ast
{
    public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        #region UpdateQueryTargetName delegates

        private partial class UpdateQueryTargetNameDelegate : AstDelegate<Db2UpdateQueryTargetName, TContext>
        {
            /// <summary>
            /// This exit hook is the one override in this delegate. It hands the
            /// Db2UpdateQueryTargetName node, without a cast, to the provider's
            /// ExitNodeUpdateQueryTargetName together with the traversal context.
            /// </summary>
            protected override void ExitNode(Db2UpdateQueryTargetName node, TContext ctx)
            {
                owner.ExitNodeUpdateQueryTargetName(node, ctx);
            }
        }
        #endregion UpdateQueryTargetName delegates

        #region UpdateStatement delegates

        /// <summary>
        /// Delegate for Db2UpdateStatement nodes. Unlike most delegates in this file, all five of
        /// its hooks cast the node to SqlUpdateStatement before forwarding, so the provider's
        /// UpdateStatement handlers receive the Db2 node typed as SqlUpdateStatement.
        /// </summary>
        private class UpdateStatementDelegate : AstDelegate<Db2UpdateStatement, TContext>
        {
            /// <summary>
            /// Provider that created this delegate. It is readonly, assigned once in the
            /// constructor and dereferenced by every hook, so a null owner would show up as a
            /// NullReferenceException on the first callback.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            /// <summary>
            /// The VisitorRequest goes straight to the AstDelegate base constructor; this
            /// constructor only records the owner.
            /// </summary>
            public UpdateStatementDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2UpdateStatement node, TContext ctx)
            {
                // The cast makes the call bind to a VisitUpdateStatement that accepts
                // SqlUpdateStatement. If the provider also declared an overload taking
                // Db2UpdateStatement, removing the cast would switch the call to that overload.
                owner.VisitUpdateStatement((SqlUpdateStatement)node, ctx);
            }

            protected override void BeforeChildren(Db2UpdateStatement node, TContext ctx)
            {
                // Same cast and forwarding pattern as Visit, applied to the before-children phase
                // of the update statement.
                owner.BeforeChildrenUpdateStatement((SqlUpdateStatement)node, ctx);
            }

            protected override void AfterChildren(Db2UpdateStatement node, TContext ctx)
            {
                owner.AfterChildrenUpdateStatement((SqlUpdateStatement)node, ctx);
            }

            protected override void EnterNode(Db2UpdateStatement node, TContext ctx)
            {
                owner.EnterNodeUpdateStatement((SqlUpdateStatement)node, ctx);
            }

            protected override void ExitNode(Db2UpdateStatement node, TContext ctx)
            {
                // Keep the cast identical across all five hooks, so every phase of an update
                // statement reaches handlers that see the same parameter type.
                owner.ExitNodeUpdateStatement((SqlUpdateStatement)node, ctx);
            }
        }
        #endregion UpdateStatement delegates

        #region UpdateTargetName delegates

        /// <summary>
        /// Delegate for Db2UpdateTargetName nodes. Like the UpdateStatement delegate, every hook
        /// casts to SqlUpdateTargetName, so the provider's UpdateTargetName handlers take the node
        /// through that type rather than the Db2 type.
        /// </summary>
        private class UpdateTargetNameDelegate : AstDelegate<Db2UpdateTargetName, TContext>
        {
            /// <summary>
            /// Set only by the constructor and never replaced, so every callback from this delegate
            /// reaches the same provider instance.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            public UpdateTargetNameDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2UpdateTargetName node, TContext ctx)
            {
                // The cast to SqlUpdateTargetName decides which VisitUpdateTargetName the call
                // binds to. Changing or dropping it changes which provider method runs for
                // target-name nodes.
                owner.VisitUpdateTargetName((SqlUpdateTargetName)node, ctx);
            }

            protected override void BeforeChildren(Db2UpdateTargetName node, TContext ctx)
            {
                owner.BeforeChildrenUpdateTargetName((SqlUpdateTargetName)node, ctx);
            }

            protected override void AfterChildren(Db2UpdateTargetName node, TContext ctx)
            {
                owner.AfterChildrenUpdateTargetName((SqlUpdateTargetName)node, ctx);
            }

            protected override void EnterNode(Db2UpdateTargetName node, TContext ctx)
            {
                owner.EnterNodeUpdateTargetName((SqlUpdateTargetName)node, ctx);
            }

            protected override void ExitNode(Db2UpdateTargetName node, TContext ctx)
            {
                // This exit hook casts as well, so enter and exit handlers for a target name see
                // the same parameter type.
                owner.ExitNodeUpdateTargetName((SqlUpdateTargetName)node, ctx);
            }
        }
        #endregion UpdateTargetName delegates

        #region UpdateTargetOnly delegates

        /// <summary>
        /// Delegate for Db2UpdateTargetOnly nodes. No cast happens here: each hook passes the
        /// Db2-typed node, so the provider's UpdateTargetOnly handlers work with the Db2 type
        /// directly.
        /// </summary>
        private class UpdateTargetOnlyDelegate : AstDelegate<Db2UpdateTargetOnly, TContext>
        {
            /// <summary>
            /// Back reference to the creating provider. All five hooks call through it, and it is
            /// never reassigned after construction.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            public UpdateTargetOnlyDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2UpdateTargetOnly node, TContext ctx)
            {
                // Forwards the node and context unchanged. Whatever the provider's
                // VisitUpdateTargetOnly does with them is the whole behaviour of this hook.
                owner.VisitUpdateTargetOnly(node, ctx);
            }

            protected override void BeforeChildren(Db2UpdateTargetOnly node, TContext ctx)
            {
                owner.BeforeChildrenUpdateTargetOnly(node, ctx);
            }

            protected override void AfterChildren(Db2UpdateTargetOnly node, TContext ctx)
            {
                owner.AfterChildrenUpdateTargetOnly(node, ctx);
            }

            protected override void EnterNode(Db2UpdateTargetOnly node, TContext ctx)
            {
                owner.EnterNodeUpdateTargetOnly(node, ctx);
            }

            protected override void ExitNode(Db2UpdateTargetOnly node, TContext ctx)
            {
                owner.ExitNodeUpdateTargetOnly(node, ctx);
            }
        }
        #endregion UpdateTargetOnly delegates

        #region UpdateFetchOption delegates

        /// <summary>
        /// Binds Db2UpdateFetchOption nodes to the provider's UpdateFetchOption handlers, with one
        /// forward per hook and the node and context passed through untouched.
        /// </summary>
        private class UpdateFetchOptionDelegate : AstDelegate<Db2UpdateFetchOption, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            /// <summary>
            /// Built with the provider that receives the callbacks; the request is used only by the
            /// base class.
            /// </summary>
            public UpdateFetchOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2UpdateFetchOption node, TContext ctx)
            {
                // If this override were removed, visits of fetch-option nodes would no longer
                // reach the provider's VisitUpdateFetchOption.
                owner.VisitUpdateFetchOption(node, ctx);
            }

            protected override void BeforeChildren(Db2UpdateFetchOption node, TContext ctx)
            {
                owner.BeforeChildrenUpdateFetchOption(node, ctx);
            }

            protected override void AfterChildren(Db2UpdateFetchOption node, TContext ctx)
            {
                owner.AfterChildrenUpdateFetchOption(node, ctx);
            }

            protected override void EnterNode(Db2UpdateFetchOption node, TContext ctx)
            {
                owner.EnterNodeUpdateFetchOption(node, ctx);
            }

            protected override void ExitNode(Db2UpdateFetchOption node, TContext ctx)
            {
                owner.ExitNodeUpdateFetchOption(node, ctx);
            }
        }
        #endregion UpdateFetchOption delegates

        #region UpdateNoWaitOption delegates

        /// <summary>
        /// Delegate for Db2UpdateNoWaitOption nodes. It mirrors the other option delegates and
        /// forwards each hook, without a cast, to the provider method of the matching name.
        /// </summary>
        private class UpdateNoWaitOptionDelegate : AstDelegate<Db2UpdateNoWaitOption, TContext>
        {
            /// <summary>
            /// Readonly provider reference shared by all of this delegate's hooks.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            public UpdateNoWaitOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2UpdateNoWaitOption node, TContext ctx)
            {
                owner.VisitUpdateNoWaitOption(node, ctx);
            }

            protected override void BeforeChildren(Db2UpdateNoWaitOption node, TContext ctx)
            {
                // The before-children and after-children hooks go to separate provider methods, so
                // code that must run around a node's children belongs in those handlers rather
                // than in Visit.
                owner.BeforeChildrenUpdateNoWaitOption(node, ctx);
            }

            protected override void AfterChildren(Db2UpdateNoWaitOption node, TContext ctx)
            {
                owner.AfterChildrenUpdateNoWaitOption(node, ctx);
            }

            protected override void EnterNode(Db2UpdateNoWaitOption node, TContext ctx)
            {
                owner.EnterNodeUpdateNoWaitOption(node, ctx);
            }

            protected override void ExitNode(Db2UpdateNoWaitOption node, TContext ctx)
            {
                owner.ExitNodeUpdateNoWaitOption(node, ctx);
            }
        }
        #endregion UpdateNoWaitOption delegates

        #region UpdateOffsetOption delegates

        /// <summary>
        /// Delegate for Db2UpdateOffsetOption nodes. Each hook forwards the uncast node and the
        /// context to the provider's OffsetOption method of the same phase.
        /// </summary>
        private class UpdateOffsetOptionDelegate : AstDelegate<Db2UpdateOffsetOption, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            /// <summary>
            /// Passes the request up to AstDelegate and stores the owner; no other setup is done,
            /// so the delegate is ready as soon as it is constructed.
            /// </summary>
            public UpdateOffsetOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2UpdateOffsetOption node, TContext ctx)
            {
                owner.VisitUpdateOffsetOption(node, ctx);
            }

            protected override void BeforeChildren(Db2UpdateOffsetOption node, TContext ctx)
            {
                owner.BeforeChildrenUpdateOffsetOption(node, ctx);
            }

            protected override void AfterChildren(Db2UpdateOffsetOption node, TContext ctx)
            {
                owner.AfterChildrenUpdateOffsetOption(node, ctx);
            }

            protected override void EnterNode(Db2UpdateOffsetOption node, TContext ctx)
            {
                owner.EnterNodeUpdateOffsetOption(node, ctx);
            }

            protected override void ExitNode(Db2UpdateOffsetOption node, TContext ctx)
            {
                // The exit forward is the last override in this delegate. Each phase here has
                // exactly one provider handler and nothing else runs.
                owner.ExitNodeUpdateOffsetOption(node, ctx);
            }
        }
        #endregion UpdateOffsetOption delegates

        #region UpdateOrderByOption delegates

        /// <summary>
        /// Delegate for Db2UpdateOrderByOption nodes. It adds no state beyond the owner and relays
        /// each of its five hooks to the provider.
        /// </summary>
        private class UpdateOrderByOptionDelegate : AstDelegate<Db2UpdateOrderByOption, TContext>
        {
            /// <summary>
            /// Holds the provider whose UpdateOrderByOption handlers are called; it cannot change
            /// once the constructor has run.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            public UpdateOrderByOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2UpdateOrderByOption node, TContext ctx)
            {
                // The node keeps its Db2UpdateOrderByOption type when it reaches
                // VisitUpdateOrderByOption; no conversion is applied.
                owner.VisitUpdateOrderByOption(node, ctx);
            }

            protected override void BeforeChildren(Db2UpdateOrderByOption node, TContext ctx)
            {
                owner.BeforeChildrenUpdateOrderByOption(node, ctx);
            }

            protected override void AfterChildren(Db2UpdateOrderByOption node, TContext ctx)
            {
                owner.AfterChildrenUpdateOrderByOption(node, ctx);
            }

            protected override void EnterNode(Db2UpdateOrderByOption node, TContext ctx)
            {
                owner.EnterNodeUpdateOrderByOption(node, ctx);
            }

            protected override void ExitNode(Db2UpdateOrderByOption node, TContext ctx)
            {
                owner.ExitNodeUpdateOrderByOption(node, ctx);
            }
        }
        #endregion UpdateOrderByOption delegates

        #region UpdateSkipLockedOption delegates

        /// <summary>
        /// Delegate for Db2UpdateSkipLockedOption nodes, forwarding each traversal hook to the
        /// provider's SkipLockedOption handlers with the node uncast.
        /// </summary>
        private class UpdateSkipLockedOptionDelegate : AstDelegate<Db2UpdateSkipLockedOption, TContext>
        {
            /// <summary>
            /// Owner reference used by all five hooks; a delegate built with a null owner fails on
            /// its first callback.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            public UpdateSkipLockedOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2UpdateSkipLockedOption node, TContext ctx)
            {
                owner.VisitUpdateSkipLockedOption(node, ctx);
            }

            protected override void BeforeChildren(Db2UpdateSkipLockedOption node, TContext ctx)
            {
                owner.BeforeChildrenUpdateSkipLockedOption(node, ctx);
            }

            protected override void AfterChildren(Db2UpdateSkipLockedOption node, TContext ctx)
            {
                owner.AfterChildrenUpdateSkipLockedOption(node, ctx);
            }

            protected override void EnterNode(Db2UpdateSkipLockedOption node, TContext ctx)
            {
                // The enter forward passes the context object the traversal supplied, so state the
                // provider keeps in it is shared with the other hooks for this node.
                owner.EnterNodeUpdateSkipLockedOption(node, ctx);
            }

            protected override void ExitNode(Db2UpdateSkipLockedOption node, TContext ctx)
            {
                owner.ExitNodeUpdateSkipLockedOption(node, ctx);
            }
        }
        #endregion UpdateSkipLockedOption delegates

        #region UpdateWaitForOption delegates

        /// <summary>
        /// Delegate for Db2UpdateWaitForOption nodes. Its hooks relay the node and context,
        /// unchanged, to the provider's WaitForOption methods.
        /// </summary>
        private class UpdateWaitForOptionDelegate : AstDelegate<Db2UpdateWaitForOption, TContext>
        {
            /// <summary>
            /// Set once from the constructor argument and used by every hook to reach the provider.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            public UpdateWaitForOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2UpdateWaitForOption node, TContext ctx)
            {
                owner.VisitUpdateWaitForOption(node, ctx);
            }

            protected override void BeforeChildren(Db2UpdateWaitForOption node, TContext ctx)
            {
                owner.BeforeChildrenUpdateWaitForOption(node, ctx);
            }

            protected override void AfterChildren(Db2UpdateWaitForOption node, TContext ctx)
            {
                owner.AfterChildrenUpdateWaitForOption(node, ctx);
            }

            protected override void EnterNode(Db2UpdateWaitForOption node, TContext ctx)
            {
                owner.EnterNodeUpdateWaitForOption(node, ctx);
            }

            protected override void ExitNode(Db2UpdateWaitForOption node, TContext ctx)
            {
                // As with the other delegates, the exit hook only forwards; any cleanup for a
                // wait-for option has to live in the provider's ExitNodeUpdateWaitForOption.
                owner.ExitNodeUpdateWaitForOption(node, ctx);
            }
        }
        #endregion UpdateWaitForOption delegates

        #region UpdateWaitTimeSecOption delegates

        /// <summary>
        /// Delegate for Db2UpdateWaitTimeSecOption nodes. It forwards each hook to the provider's
        /// WaitTimeSecOption handler of the same phase and passes the node as its Db2 type.
        /// </summary>
        private class UpdateWaitTimeSecOptionDelegate : AstDelegate<Db2UpdateWaitTimeSecOption, TContext>
        {
            /// <summary>
            /// Provider reference; readonly, so the routing target is fixed for the delegate's
            /// lifetime.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            public UpdateWaitTimeSecOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2UpdateWaitTimeSecOption node, TContext ctx)
            {
                // Any reading of values from the node happens in the provider's
                // VisitUpdateWaitTimeSecOption; this hook only hands it over.
                owner.VisitUpdateWaitTimeSecOption(node, ctx);
            }

            protected override void BeforeChildren(Db2UpdateWaitTimeSecOption node, TContext ctx)
            {
                owner.BeforeChildrenUpdateWaitTimeSecOption(node, ctx);
            }

            protected override void AfterChildren(Db2UpdateWaitTimeSecOption node, TContext ctx)
            {
                owner.AfterChildrenUpdateWaitTimeSecOption(node, ctx);
            }

            protected override void EnterNode(Db2UpdateWaitTimeSecOption node, TContext ctx)
            {
                owner.EnterNodeUpdateWaitTimeSecOption(node, ctx);
            }

            protected override void ExitNode(Db2UpdateWaitTimeSecOption node, TContext ctx)
            {
                owner.ExitNodeUpdateWaitTimeSecOption(node, ctx);
            }
        }
        #endregion UpdateWaitTimeSecOption delegates

        #region UpdateWithOption delegates

        /// <summary>
        /// Delegate for Db2UpdateWithOption nodes, relaying all five hooks, without a cast, to the
        /// provider's UpdateWithOption methods.
        /// </summary>
        private class UpdateWithOptionDelegate : AstDelegate<Db2UpdateWithOption, TContext>
        {
            /// <summary>
            /// Receives the provider that dispatches to this delegate and keeps it for every
            /// callback.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            public UpdateWithOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2UpdateWithOption node, TContext ctx)
            {
                owner.VisitUpdateWithOption(node, ctx);
            }

            protected override void BeforeChildren(Db2UpdateWithOption node, TContext ctx)
            {
                owner.BeforeChildrenUpdateWithOption(node, ctx);
            }

            protected override void AfterChildren(Db2UpdateWithOption node, TContext ctx)
            {
                owner.AfterChildrenUpdateWithOption(node, ctx);
            }

            protected override void EnterNode(Db2UpdateWithOption node, TContext ctx)
            {
                owner.EnterNodeUpdateWithOption(node, ctx);
            }

            protected override void ExitNode(Db2UpdateWithOption node, TContext ctx)
            {
                // The exit hook forwards the same node instance the earlier hooks received, so
                // provider handlers can match enter and exit calls by reference.
                owner.ExitNodeUpdateWithOption(node, ctx);
            }
        }
        #endregion UpdateWithOption delegates

        #region AssignConstant delegates

        /// <summary>
        /// Delegate for Db2AssignConstant nodes. The pattern continues past the update options:
        /// each hook calls the provider's AssignConstant handler of the same phase with the uncast
        /// node.
        /// </summary>
        private class AssignConstantDelegate : AstDelegate<Db2AssignConstant, TContext>
        {
            /// <summary>
            /// Readonly provider reference used by each of the five forwards below.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            public AssignConstantDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2AssignConstant node, TContext ctx)
            {
                // Passing the Db2AssignConstant type through means the provider's handler can use
                // members specific to that Db2 node type.
                owner.VisitAssignConstant(node, ctx);
            }

            protected override void BeforeChildren(Db2AssignConstant node, TContext ctx)
            {
                owner.BeforeChildrenAssignConstant(node, ctx);
            }

            protected override void AfterChildren(Db2AssignConstant node, TContext ctx)
            {
                owner.AfterChildrenAssignConstant(node, ctx);
            }

            protected override void EnterNode(Db2AssignConstant node, TContext ctx)
            {
                owner.EnterNodeAssignConstant(node, ctx);
            }

            protected override void ExitNode(Db2AssignConstant node, TContext ctx)
            {
                owner.ExitNodeAssignConstant(node, ctx);
            }
        }
        #endregion AssignConstant delegates

        #region ConditionDeclaration delegates

        /// <summary>
        /// Delegate for Db2ConditionDeclaration nodes. It forwards each hook to the matching
        /// ConditionDeclaration method on the provider.
        /// </summary>
        private class ConditionDeclarationDelegate : AstDelegate<Db2ConditionDeclaration, TContext>
        {
            /// <summary>
            /// Fixed at construction; every hook on this delegate reaches the same provider.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            public ConditionDeclarationDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2ConditionDeclaration node, TContext ctx)
            {
                owner.VisitConditionDeclaration(node, ctx);
            }

            protected override void BeforeChildren(Db2ConditionDeclaration node, TContext ctx)
            {
                owner.BeforeChildrenConditionDeclaration(node, ctx);
            }

            protected override void AfterChildren(Db2ConditionDeclaration node, TContext ctx)
            {
                owner.AfterChildrenConditionDeclaration(node, ctx);
            }

            protected override void EnterNode(Db2ConditionDeclaration node, TContext ctx)
            {
                // The enter forward pairs with ExitNodeConditionDeclaration further down, and both
                // receive the same node and context.
                owner.EnterNodeConditionDeclaration(node, ctx);
            }

            protected override void ExitNode(Db2ConditionDeclaration node, TContext ctx)
            {
                owner.ExitNodeConditionDeclaration(node, ctx);
            }
        }
        #endregion ConditionDeclaration delegates

        #region CursorParameterContainer delegates

        /// <summary>
        /// Delegate for Db2CursorParameterContainer nodes, relaying each hook to the provider's
        /// CursorParameterContainer handlers.
        /// </summary>
        private class CursorParameterContainerDelegate : AstDelegate<Db2CursorParameterContainer, TContext>
        {
            /// <summary>
            /// Provider reference that all five hooks call through.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            public CursorParameterContainerDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2CursorParameterContainer node, TContext ctx)
            {
                owner.VisitCursorParameterContainer(node, ctx);
            }

            protected override void BeforeChildren(Db2CursorParameterContainer node, TContext ctx)
            {
                // Handlers that need to act before the container's child nodes are traversed
                // receive the call through this hook.
                owner.BeforeChildrenCursorParameterContainer(node, ctx);
            }

            protected override void AfterChildren(Db2CursorParameterContainer node, TContext ctx)
            {
                owner.AfterChildrenCursorParameterContainer(node, ctx);
            }

            protected override void EnterNode(Db2CursorParameterContainer node, TContext ctx)
            {
                owner.EnterNodeCursorParameterContainer(node, ctx);
            }

            protected override void ExitNode(Db2CursorParameterContainer node, TContext ctx)
            {
                owner.ExitNodeCursorParameterContainer(node, ctx);
            }
        }
        #endregion CursorParameterContainer delegates

        #region CursorParameterDeclaration delegates

        /// <summary>
        /// Delegate for Db2CursorParameterDeclaration nodes. Each hook forwards the uncast node and
        /// context to the provider's handler of the same name.
        /// </summary>
        private class CursorParameterDeclarationDelegate : AstDelegate<Db2CursorParameterDeclaration, TContext>
        {
            /// <summary>
            /// Assigned once by the constructor; the delegate offers no way to swap the provider
            /// later.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            public CursorParameterDeclarationDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2CursorParameterDeclaration node, TContext ctx)
            {
                owner.VisitCursorParameterDeclaration(node, ctx);
            }

            protected override void BeforeChildren(Db2CursorParameterDeclaration node, TContext ctx)
            {
                owner.BeforeChildrenCursorParameterDeclaration(node, ctx);
            }

            protected override void AfterChildren(Db2CursorParameterDeclaration node, TContext ctx)
            {
                // The after-children forward gives the provider a place to act once the
                // declaration's children have been traversed.
                owner.AfterChildrenCursorParameterDeclaration(node, ctx);
            }

            protected override void EnterNode(Db2CursorParameterDeclaration node, TContext ctx)
            {
                owner.EnterNodeCursorParameterDeclaration(node, ctx);
            }

            protected override void ExitNode(Db2CursorParameterDeclaration node, TContext ctx)
            {
                owner.ExitNodeCursorParameterDeclaration(node, ctx);
            }
        }
        #endregion CursorParameterDeclaration delegates

        #region CursorValueConstructor delegates

        /// <summary>
        /// Delegate for Db2CursorValueConstructor nodes, forwarding all five traversal hooks to the
        /// provider without changing the node's type.
        /// </summary>
        private class CursorValueConstructorDelegate : AstDelegate<Db2CursorValueConstructor, TContext>
        {
            /// <summary>
            /// Readonly link to the provider whose CursorValueConstructor handlers receive every
            /// callback.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            public CursorValueConstructorDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2CursorValueConstructor node, TContext ctx)
            {
                // The node and context reach VisitCursorValueConstructor exactly as the traversal
                // supplied them.
                owner.VisitCursorValueConstructor(node, ctx);
            }

            protected override void BeforeChildren(Db2CursorValueConstructor node, TContext ctx)
            {
                owner.BeforeChildrenCursorValueConstructor(node, ctx);
            }

            protected override void AfterChildren(Db2CursorValueConstructor node, TContext ctx)
            {
                owner.AfterChildrenCursorValueConstructor(node, ctx);
            }

            protected override void EnterNode(Db2CursorValueConstructor node, TContext ctx)
            {
                owner.EnterNodeCursorValueConstructor(node, ctx);
            }

            protected override void ExitNode(Db2CursorValueConstructor node, TContext ctx)
            {
                owner.ExitNodeCursorValueConstructor(node, ctx);
            }
        }
        #endregion CursorValueConstructor delegates

        #region ReturnCodesDeclaration delegates

        /// <summary>
        /// Delegate for Db2ReturnCodesDeclaration nodes. Each hook relays to the provider's
        /// ReturnCodesDeclaration method for that phase.
        /// </summary>
        private class ReturnCodesDeclarationDelegate : AstDelegate<Db2ReturnCodesDeclaration, TContext>
        {
            /// <summary>
            /// Stores the provider given to the constructor; all hooks below depend on it being
            /// non-null.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            public ReturnCodesDeclarationDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2ReturnCodesDeclaration node, TContext ctx)
            {
                owner.VisitReturnCodesDeclaration(node, ctx);
            }

            protected override void BeforeChildren(Db2ReturnCodesDeclaration node, TContext ctx)
            {
                owner.BeforeChildrenReturnCodesDeclaration(node, ctx);
            }

            protected override void AfterChildren(Db2ReturnCodesDeclaration node, TContext ctx)
            {
                owner.AfterChildrenReturnCodesDeclaration(node, ctx);
            }

            protected override void EnterNode(Db2ReturnCodesDeclaration node, TContext ctx)
            {
                owner.EnterNodeReturnCodesDeclaration(node, ctx);
            }

            protected override void ExitNode(Db2ReturnCodesDeclaration node, TContext ctx)
            {
                // Exit forward for return-codes declarations. Like every hook here, it has no
                // logic of its own beyond the call.
                owner.ExitNodeReturnCodesDeclaration(node, ctx);
            }
        }
        #endregion ReturnCodesDeclaration delegates

        #region VariableDeclarationResultSet delegates

        /// <summary>
        /// Delegate for Db2VariableDeclarationResultSet nodes, the last in this file. It forwards
        /// each hook, without a cast, to the provider's VariableDeclarationResultSet handlers.
        /// </summary>
        private class VariableDeclarationResultSetDelegate : AstDelegate<Db2VariableDeclarationResultSet, TContext>
        {
            /// <summary>
            /// Provider reference; readonly and set in the constructor like the owner field of
            /// every other delegate in this file.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            public VariableDeclarationResultSetDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2VariableDeclarationResultSet node, TContext ctx)
            {
                // Hands the result-set variable declaration to the provider's visit handler
                // unchanged.
                owner.VisitVariableDeclarationResultSet(node, ctx);
            }

            protected override void BeforeChildren(Db2VariableDeclarationResultSet node, TContext ctx)
            {
                owner.BeforeChildrenVariableDeclarationResultSet(node, ctx);
            }

            protected override void AfterChildren(Db2VariableDeclarationResultSet node, TContext ctx)
            {
                owner.AfterChildrenVariableDeclarationResultSet(node, ctx);
            }

            protected override void EnterNode(Db2VariableDeclarationResultSet node, TContext ctx)
            {
                owner.EnterNodeVariableDeclarationResultSet(node, ctx);
            }

            protected override void ExitNode(Db2VariableDeclarationResultSet node, TContext ctx)
            {
                owner.ExitNodeVariableDeclarationResultSet(node, ctx);
            }
        }
        #endregion VariableDeclarationResultSet delegates
    }
}
#pragma warning restore CA1822
