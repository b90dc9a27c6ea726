/*
 * Connects the constraint, constraint-state, index-attribute and related clause node kinds of this
 * SQL AST to the owning provider's per-kind hook methods. Each nested delegate is an AstDelegate
 * bound to one node type and the provider's TContext. It keeps the provider that built it in a
 * readonly owner field. Each traversal hook it overrides passes the node and context straight to
 * the owner method whose name joins the hook name with the node kind. When the hooks fire is set
 * by the AstDelegate base and the VisitorRequest it receives, so the delegates add no checks or
 * ordering and all behaviour lives in the owner's methods.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {

        private partial class ColumnInlineConstraintDelegate : AstDelegate<OraColumnInlineConstraint, TContext>
        {
            /// <summary>
            /// Forwards the exit hook for OraColumnInlineConstraint nodes to the owner's
            /// ExitNodeColumnInlineConstraint. The node and ctx are passed exactly as received, so
            /// the provider sees the same arguments the traversal supplied.
            /// </summary>
            protected override void ExitNode(OraColumnInlineConstraint node, TContext ctx)
            {
                owner.ExitNodeColumnInlineConstraint(node, ctx);
            }          
        }

        /// <summary>
        /// Binds OraColumnOutOfLineConstraint nodes to the provider. Each of the five overridden
        /// hooks calls the owner method named by the hook plus ColumnOutOfLineConstraint; for
        /// example, the exit hook for node n becomes owner.ExitNodeColumnOutOfLineConstraint(n,
        /// ctx). The class adds no state beyond owner.
        /// </summary>
        private class ColumnOutOfLineConstraintDelegate : AstDelegate<OraColumnOutOfLineConstraint, TContext>
        {
            /// <summary>
            /// Set once by the constructor and never reassigned, so every hook of this delegate
            /// reaches the same provider instance. Nothing checks it for null, so a null owner
            /// would show up only as a NullReferenceException at the first hook call.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes untouched to the AstDelegate base constructor, and the delegate
            /// keeps no copy of it. The only thing this class records itself is the owner.
            /// </summary>
            public ColumnOutOfLineConstraintDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The generic parameter already fixes the node type, so the owner receives an
            /// OraColumnOutOfLineConstraint with no cast or type test here.
            /// </summary>
            protected override void Visit(OraColumnOutOfLineConstraint node, TContext ctx)
            {
                owner.VisitColumnOutOfLineConstraint(node, ctx);
            }

            /// <summary>
            /// BeforeChildren and AfterChildren go to separate owner methods. This lets the
            /// provider tell the two hooks apart for the same node without inspecting any flag.
            /// </summary>
            protected override void BeforeChildren(OraColumnOutOfLineConstraint node, TContext ctx)
            {
                owner.BeforeChildrenColumnOutOfLineConstraint(node, ctx);
            }

            protected override void AfterChildren(OraColumnOutOfLineConstraint node, TContext ctx)
            {
                owner.AfterChildrenColumnOutOfLineConstraint(node, ctx);
            }

            /// <summary>
            /// Nothing runs before or after the forwarded call. Whatever happens at EnterNode and
            /// ExitNode for this kind is therefore decided entirely by the owner's
            /// EnterNodeColumnOutOfLineConstraint and ExitNodeColumnOutOfLineConstraint, and
            /// changing behaviour means changing those methods, not this class.
            /// </summary>
            protected override void EnterNode(OraColumnOutOfLineConstraint node, TContext ctx)
            {
                owner.EnterNodeColumnOutOfLineConstraint(node, ctx);
            }

            protected override void ExitNode(OraColumnOutOfLineConstraint node, TContext ctx)
            {
                owner.ExitNodeColumnOutOfLineConstraint(node, ctx);
            }
            
        }

        /// <summary>
        /// Routes traversal hooks for OraForeignKeyConstraint nodes to the five owner methods
        /// ending in ForeignKeyConstraint. Because the class is nested inside the provider, these
        /// calls can reach the owner's methods even if they are not public.
        /// </summary>
        private class ForeignKeyConstraintDelegate : AstDelegate<OraForeignKeyConstraint, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public ForeignKeyConstraintDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// An exception thrown by VisitForeignKeyConstraint passes straight out of this hook,
            /// since no override in this delegate catches anything.
            /// </summary>
            protected override void Visit(OraForeignKeyConstraint node, TContext ctx)
            {
                owner.VisitForeignKeyConstraint(node, ctx);
            }

            protected override void BeforeChildren(OraForeignKeyConstraint node, TContext ctx)
            {
                owner.BeforeChildrenForeignKeyConstraint(node, ctx);
            }

            protected override void AfterChildren(OraForeignKeyConstraint node, TContext ctx)
            {
                owner.AfterChildrenForeignKeyConstraint(node, ctx);
            }

            protected override void EnterNode(OraForeignKeyConstraint node, TContext ctx)
            {
                owner.EnterNodeForeignKeyConstraint(node, ctx);
            }

            protected override void ExitNode(OraForeignKeyConstraint node, TContext ctx)
            {
                owner.ExitNodeForeignKeyConstraint(node, ctx);
            }
            
        }

        /// <summary>
        /// Follows the same pattern for OraRefConstraint. Visit, BeforeChildren, AfterChildren,
        /// EnterNode and ExitNode each hand the node and ctx to the owner method ending in
        /// RefConstraint, with no filtering, so every OraRefConstraint dispatched to this delegate
        /// reaches the provider.
        /// </summary>
        private class RefConstraintDelegate : AstDelegate<OraRefConstraint, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public RefConstraintDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraRefConstraint node, TContext ctx)
            {
                owner.VisitRefConstraint(node, ctx);
            }

            protected override void BeforeChildren(OraRefConstraint node, TContext ctx)
            {
                owner.BeforeChildrenRefConstraint(node, ctx);
            }

            protected override void AfterChildren(OraRefConstraint node, TContext ctx)
            {
                owner.AfterChildrenRefConstraint(node, ctx);
            }

            protected override void EnterNode(OraRefConstraint node, TContext ctx)
            {
                owner.EnterNodeRefConstraint(node, ctx);
            }

            protected override void ExitNode(OraRefConstraint node, TContext ctx)
            {
                owner.ExitNodeRefConstraint(node, ctx);
            }
            
        }

        /// <summary>
        /// Adapter for OraScopeForConstraint nodes. Each override returns void and ignores nothing
        /// from the owner, so an owner method can report back only through ctx, the node itself, or
        /// the provider's own state.
        /// </summary>
        private class ScopeForConstraintDelegate : AstDelegate<OraScopeForConstraint, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public ScopeForConstraintDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraScopeForConstraint node, TContext ctx)
            {
                owner.VisitScopeForConstraint(node, ctx);
            }

            protected override void BeforeChildren(OraScopeForConstraint node, TContext ctx)
            {
                owner.BeforeChildrenScopeForConstraint(node, ctx);
            }

            protected override void AfterChildren(OraScopeForConstraint node, TContext ctx)
            {
                owner.AfterChildrenScopeForConstraint(node, ctx);
            }

            protected override void EnterNode(OraScopeForConstraint node, TContext ctx)
            {
                owner.EnterNodeScopeForConstraint(node, ctx);
            }

            protected override void ExitNode(OraScopeForConstraint node, TContext ctx)
            {
                owner.ExitNodeScopeForConstraint(node, ctx);
            }
            
        }

        /// <summary>
        /// Delegate for OraConstraintState nodes, whose hooks go to owner methods ending in
        /// ConstraintState. The more specific ConstraintStateEnableDisable,
        /// ConstraintStateRelyNoRely and similar kinds below have their own delegates and owner
        /// methods, so a change to one kind's handling does not touch the others.
        /// </summary>
        private class ConstraintStateDelegate : AstDelegate<OraConstraintState, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public ConstraintStateDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Only the Visit hook maps to VisitConstraintState. The owner cannot tell from this
            /// call alone which other hooks have already run for the node.
            /// </summary>
            protected override void Visit(OraConstraintState node, TContext ctx)
            {
                owner.VisitConstraintState(node, ctx);
            }

            protected override void BeforeChildren(OraConstraintState node, TContext ctx)
            {
                owner.BeforeChildrenConstraintState(node, ctx);
            }

            protected override void AfterChildren(OraConstraintState node, TContext ctx)
            {
                owner.AfterChildrenConstraintState(node, ctx);
            }

            protected override void EnterNode(OraConstraintState node, TContext ctx)
            {
                owner.EnterNodeConstraintState(node, ctx);
            }

            protected override void ExitNode(OraConstraintState node, TContext ctx)
            {
                owner.ExitNodeConstraintState(node, ctx);
            }
            
        }

        /// <summary>
        /// Forwards hooks for OraInitially nodes to VisitInitially, BeforeChildrenInitially,
        /// AfterChildrenInitially, EnterNodeInitially and ExitNodeInitially. The owner reference is
        /// the delegate's only path back to a provider, so a delegate built with a different
        /// provider sends its hooks there instead.
        /// </summary>
        private class InitiallyDelegate : AstDelegate<OraInitially, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public InitiallyDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraInitially node, TContext ctx)
            {
                owner.VisitInitially(node, ctx);
            }

            protected override void BeforeChildren(OraInitially node, TContext ctx)
            {
                owner.BeforeChildrenInitially(node, ctx);
            }

            protected override void AfterChildren(OraInitially node, TContext ctx)
            {
                owner.AfterChildrenInitially(node, ctx);
            }

            protected override void EnterNode(OraInitially node, TContext ctx)
            {
                owner.EnterNodeInitially(node, ctx);
            }

            protected override void ExitNode(OraInitially node, TContext ctx)
            {
                owner.ExitNodeInitially(node, ctx);
            }
            
        }

        /// <summary>
        /// Connects OraNotDeferrable nodes to the provider. ctx is handed on exactly as received,
        /// so whatever context the traversal passes into this hook is what the owner's
        /// NotDeferrable methods see.
        /// </summary>
        private class NotDeferrableDelegate : AstDelegate<OraNotDeferrable, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public NotDeferrableDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraNotDeferrable node, TContext ctx)
            {
                owner.VisitNotDeferrable(node, ctx);
            }

            protected override void BeforeChildren(OraNotDeferrable node, TContext ctx)
            {
                owner.BeforeChildrenNotDeferrable(node, ctx);
            }

            protected override void AfterChildren(OraNotDeferrable node, TContext ctx)
            {
                owner.AfterChildrenNotDeferrable(node, ctx);
            }

            protected override void EnterNode(OraNotDeferrable node, TContext ctx)
            {
                owner.EnterNodeNotDeferrable(node, ctx);
            }

            protected override void ExitNode(OraNotDeferrable node, TContext ctx)
            {
                owner.ExitNodeNotDeferrable(node, ctx);
            }
            
        }

        /// <summary>
        /// For OraConstraintStateEnableDisable nodes, each hook goes to the owner method that has
        /// the same hook prefix and the ConstraintStateEnableDisable suffix. For a node n,
        /// BeforeChildren(n, ctx) becomes owner.BeforeChildrenConstraintStateEnableDisable(n, ctx).
        /// </summary>
        private class ConstraintStateEnableDisableDelegate : AstDelegate<OraConstraintStateEnableDisable, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public ConstraintStateEnableDisableDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraConstraintStateEnableDisable node, TContext ctx)
            {
                owner.VisitConstraintStateEnableDisable(node, ctx);
            }

            protected override void BeforeChildren(OraConstraintStateEnableDisable node, TContext ctx)
            {
                owner.BeforeChildrenConstraintStateEnableDisable(node, ctx);
            }

            protected override void AfterChildren(OraConstraintStateEnableDisable node, TContext ctx)
            {
                owner.AfterChildrenConstraintStateEnableDisable(node, ctx);
            }

            protected override void EnterNode(OraConstraintStateEnableDisable node, TContext ctx)
            {
                owner.EnterNodeConstraintStateEnableDisable(node, ctx);
            }

            protected override void ExitNode(OraConstraintStateEnableDisable node, TContext ctx)
            {
                owner.ExitNodeConstraintStateEnableDisable(node, ctx);
            }
            
        }

        /// <summary>
        /// Handles OraConstraintStateExceptionClause nodes. This is distinct from
        /// ExceptionsClauseDelegate further down, which serves OraExceptionsClause; the two kinds
        /// reach different owner methods, so each must be changed separately.
        /// </summary>
        private class ConstraintStateExceptionClauseDelegate : AstDelegate<OraConstraintStateExceptionClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public ConstraintStateExceptionClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraConstraintStateExceptionClause node, TContext ctx)
            {
                owner.VisitConstraintStateExceptionClause(node, ctx);
            }

            protected override void BeforeChildren(OraConstraintStateExceptionClause node, TContext ctx)
            {
                owner.BeforeChildrenConstraintStateExceptionClause(node, ctx);
            }

            protected override void AfterChildren(OraConstraintStateExceptionClause node, TContext ctx)
            {
                owner.AfterChildrenConstraintStateExceptionClause(node, ctx);
            }

            protected override void EnterNode(OraConstraintStateExceptionClause node, TContext ctx)
            {
                owner.EnterNodeConstraintStateExceptionClause(node, ctx);
            }

            protected override void ExitNode(OraConstraintStateExceptionClause node, TContext ctx)
            {
                owner.ExitNodeConstraintStateExceptionClause(node, ctx);
            }
            
        }

        /// <summary>
        /// Passes OraConstraintStateRelyNoRely hooks to the provider's methods ending in
        /// ConstraintStateRelyNoRely. The overrides are declared on the concrete node type, so the
        /// compiler, not a runtime check here, ensures only that type or a subtype can be passed
        /// in.
        /// </summary>
        private class ConstraintStateRelyNoRelyDelegate : AstDelegate<OraConstraintStateRelyNoRely, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public ConstraintStateRelyNoRelyDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraConstraintStateRelyNoRely node, TContext ctx)
            {
                owner.VisitConstraintStateRelyNoRely(node, ctx);
            }

            protected override void BeforeChildren(OraConstraintStateRelyNoRely node, TContext ctx)
            {
                owner.BeforeChildrenConstraintStateRelyNoRely(node, ctx);
            }

            protected override void AfterChildren(OraConstraintStateRelyNoRely node, TContext ctx)
            {
                owner.AfterChildrenConstraintStateRelyNoRely(node, ctx);
            }

            protected override void EnterNode(OraConstraintStateRelyNoRely node, TContext ctx)
            {
                owner.EnterNodeConstraintStateRelyNoRely(node, ctx);
            }

            protected override void ExitNode(OraConstraintStateRelyNoRely node, TContext ctx)
            {
                owner.ExitNodeConstraintStateRelyNoRely(node, ctx);
            }
            
        }

        /// <summary>
        /// Forwarding delegate for OraConstraintStateUsingIndex. The owner methods for this kind
        /// are reached through the readonly owner field, so the pairing between this delegate and
        /// its provider cannot change after construction.
        /// </summary>
        private class ConstraintStateUsingIndexDelegate : AstDelegate<OraConstraintStateUsingIndex, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public ConstraintStateUsingIndexDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The node is handed over as is. Anything the owner needs from it, such as child nodes
            /// or properties, must be read inside VisitConstraintStateUsingIndex.
            /// </summary>
            protected override void Visit(OraConstraintStateUsingIndex node, TContext ctx)
            {
                owner.VisitConstraintStateUsingIndex(node, ctx);
            }

            protected override void BeforeChildren(OraConstraintStateUsingIndex node, TContext ctx)
            {
                owner.BeforeChildrenConstraintStateUsingIndex(node, ctx);
            }

            protected override void AfterChildren(OraConstraintStateUsingIndex node, TContext ctx)
            {
                owner.AfterChildrenConstraintStateUsingIndex(node, ctx);
            }

            protected override void EnterNode(OraConstraintStateUsingIndex node, TContext ctx)
            {
                owner.EnterNodeConstraintStateUsingIndex(node, ctx);
            }

            protected override void ExitNode(OraConstraintStateUsingIndex node, TContext ctx)
            {
                owner.ExitNodeConstraintStateUsingIndex(node, ctx);
            }
            
        }

        /// <summary>
        /// Relays OraConstraintStateValidateNoValidate hooks to the owner. Each override is a
        /// single call, so when and in what order the hooks run comes entirely from AstDelegate and
        /// the VisitorRequest given at construction.
        /// </summary>
        private class ConstraintStateValidateNoValidateDelegate : AstDelegate<OraConstraintStateValidateNoValidate, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public ConstraintStateValidateNoValidateDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraConstraintStateValidateNoValidate node, TContext ctx)
            {
                owner.VisitConstraintStateValidateNoValidate(node, ctx);
            }

            protected override void BeforeChildren(OraConstraintStateValidateNoValidate node, TContext ctx)
            {
                owner.BeforeChildrenConstraintStateValidateNoValidate(node, ctx);
            }

            protected override void AfterChildren(OraConstraintStateValidateNoValidate node, TContext ctx)
            {
                owner.AfterChildrenConstraintStateValidateNoValidate(node, ctx);
            }

            protected override void EnterNode(OraConstraintStateValidateNoValidate node, TContext ctx)
            {
                owner.EnterNodeConstraintStateValidateNoValidate(node, ctx);
            }

            protected override void ExitNode(OraConstraintStateValidateNoValidate node, TContext ctx)
            {
                owner.ExitNodeConstraintStateValidateNoValidate(node, ctx);
            }
            
        }

        /// <summary>
        /// Relays hooks for OraIndexAttibuteOnline nodes to owner methods spelled the same way,
        /// ending in IndexAttibuteOnline. The node type name and the owner method names must match
        /// exactly as written for this class to compile.
        /// </summary>
        private class IndexAttibuteOnlineDelegate : AstDelegate<OraIndexAttibuteOnline, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public IndexAttibuteOnlineDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraIndexAttibuteOnline node, TContext ctx)
            {
                owner.VisitIndexAttibuteOnline(node, ctx);
            }

            protected override void BeforeChildren(OraIndexAttibuteOnline node, TContext ctx)
            {
                owner.BeforeChildrenIndexAttibuteOnline(node, ctx);
            }

            protected override void AfterChildren(OraIndexAttibuteOnline node, TContext ctx)
            {
                owner.AfterChildrenIndexAttibuteOnline(node, ctx);
            }

            protected override void EnterNode(OraIndexAttibuteOnline node, TContext ctx)
            {
                owner.EnterNodeIndexAttibuteOnline(node, ctx);
            }

            protected override void ExitNode(OraIndexAttibuteOnline node, TContext ctx)
            {
                owner.ExitNodeIndexAttibuteOnline(node, ctx);
            }
            
        }

        /// <summary>
        /// Serves OraIndexAttributeReverse nodes. Like its neighbours, it adds no logic of its own
        /// and calls the owner's method ending in IndexAttributeReverse for each of the five hooks.
        /// </summary>
        private class IndexAttributeReverseDelegate : AstDelegate<OraIndexAttributeReverse, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public IndexAttributeReverseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraIndexAttributeReverse node, TContext ctx)
            {
                owner.VisitIndexAttributeReverse(node, ctx);
            }

            protected override void BeforeChildren(OraIndexAttributeReverse node, TContext ctx)
            {
                owner.BeforeChildrenIndexAttributeReverse(node, ctx);
            }

            protected override void AfterChildren(OraIndexAttributeReverse node, TContext ctx)
            {
                owner.AfterChildrenIndexAttributeReverse(node, ctx);
            }

            protected override void EnterNode(OraIndexAttributeReverse node, TContext ctx)
            {
                owner.EnterNodeIndexAttributeReverse(node, ctx);
            }

            protected override void ExitNode(OraIndexAttributeReverse node, TContext ctx)
            {
                owner.ExitNodeIndexAttributeReverse(node, ctx);
            }
            
        }

        /// <summary>
        /// Delegate for OraIndexAttributeSortNoSort. For a node n, AfterChildren(n, ctx) calls
        /// owner.AfterChildrenIndexAttributeSortNoSort(n, ctx) and nothing else, and the other four
        /// hooks map the same way onto their own owner methods.
        /// </summary>
        private class IndexAttributeSortNoSortDelegate : AstDelegate<OraIndexAttributeSortNoSort, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public IndexAttributeSortNoSortDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The forwarded call is the whole body, so a Visit on this kind has no effect unless
            /// VisitIndexAttributeSortNoSort does something.
            /// </summary>
            protected override void Visit(OraIndexAttributeSortNoSort node, TContext ctx)
            {
                owner.VisitIndexAttributeSortNoSort(node, ctx);
            }

            protected override void BeforeChildren(OraIndexAttributeSortNoSort node, TContext ctx)
            {
                owner.BeforeChildrenIndexAttributeSortNoSort(node, ctx);
            }

            protected override void AfterChildren(OraIndexAttributeSortNoSort node, TContext ctx)
            {
                owner.AfterChildrenIndexAttributeSortNoSort(node, ctx);
            }

            protected override void EnterNode(OraIndexAttributeSortNoSort node, TContext ctx)
            {
                owner.EnterNodeIndexAttributeSortNoSort(node, ctx);
            }

            protected override void ExitNode(OraIndexAttributeSortNoSort node, TContext ctx)
            {
                owner.ExitNodeIndexAttributeSortNoSort(node, ctx);
            }
            
        }

        /// <summary>
        /// Forwards OraIndexAttributeTablespace hooks. Because TContext is the provider's own type
        /// parameter, ctx here already has the type the owner's IndexAttributeTablespace methods
        /// take, so no conversion is made.
        /// </summary>
        private class IndexAttributeTablespaceDelegate : AstDelegate<OraIndexAttributeTablespace, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public IndexAttributeTablespaceDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraIndexAttributeTablespace node, TContext ctx)
            {
                owner.VisitIndexAttributeTablespace(node, ctx);
            }

            protected override void BeforeChildren(OraIndexAttributeTablespace node, TContext ctx)
            {
                owner.BeforeChildrenIndexAttributeTablespace(node, ctx);
            }

            protected override void AfterChildren(OraIndexAttributeTablespace node, TContext ctx)
            {
                owner.AfterChildrenIndexAttributeTablespace(node, ctx);
            }

            protected override void EnterNode(OraIndexAttributeTablespace node, TContext ctx)
            {
                owner.EnterNodeIndexAttributeTablespace(node, ctx);
            }

            protected override void ExitNode(OraIndexAttributeTablespace node, TContext ctx)
            {
                owner.ExitNodeIndexAttributeTablespace(node, ctx);
            }
            
        }

        /// <summary>
        /// Ties OraIndexAttributeVisibleInvisible nodes to the owner methods ending in
        /// IndexAttributeVisibleInvisible. Each of the five overrides uses the one stored owner and
        /// the ctx of that call, and nothing is carried between calls.
        /// </summary>
        private class IndexAttributeVisibleInvisibleDelegate : AstDelegate<OraIndexAttributeVisibleInvisible, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public IndexAttributeVisibleInvisibleDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraIndexAttributeVisibleInvisible node, TContext ctx)
            {
                owner.VisitIndexAttributeVisibleInvisible(node, ctx);
            }

            protected override void BeforeChildren(OraIndexAttributeVisibleInvisible node, TContext ctx)
            {
                owner.BeforeChildrenIndexAttributeVisibleInvisible(node, ctx);
            }

            protected override void AfterChildren(OraIndexAttributeVisibleInvisible node, TContext ctx)
            {
                owner.AfterChildrenIndexAttributeVisibleInvisible(node, ctx);
            }

            protected override void EnterNode(OraIndexAttributeVisibleInvisible node, TContext ctx)
            {
                owner.EnterNodeIndexAttributeVisibleInvisible(node, ctx);
            }

            protected override void ExitNode(OraIndexAttributeVisibleInvisible node, TContext ctx)
            {
                owner.ExitNodeIndexAttributeVisibleInvisible(node, ctx);
            }
            
        }

        /// <summary>
        /// Adapter for OraIndexPropertySequence. The delegate never walks the node's children
        /// itself; it only forwards the BeforeChildren and AfterChildren hooks around them, along
        /// with the other three hooks.
        /// </summary>
        private class IndexPropertySequenceDelegate : AstDelegate<OraIndexPropertySequence, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public IndexPropertySequenceDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraIndexPropertySequence node, TContext ctx)
            {
                owner.VisitIndexPropertySequence(node, ctx);
            }

            protected override void BeforeChildren(OraIndexPropertySequence node, TContext ctx)
            {
                owner.BeforeChildrenIndexPropertySequence(node, ctx);
            }

            protected override void AfterChildren(OraIndexPropertySequence node, TContext ctx)
            {
                owner.AfterChildrenIndexPropertySequence(node, ctx);
            }

            protected override void EnterNode(OraIndexPropertySequence node, TContext ctx)
            {
                owner.EnterNodeIndexPropertySequence(node, ctx);
            }

            protected override void ExitNode(OraIndexPropertySequence node, TContext ctx)
            {
                owner.ExitNodeIndexPropertySequence(node, ctx);
            }
            
        }

        /// <summary>
        /// Routes OraIndexType nodes to VisitIndexType, BeforeChildrenIndexType,
        /// AfterChildrenIndexType, EnterNodeIndexType and ExitNodeIndexType on the owner. Node and
        /// ctx are passed in the same argument order the hook received them.
        /// </summary>
        private class IndexTypeDelegate : AstDelegate<OraIndexType, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public IndexTypeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The owner method receives an OraIndexType already typed. Any branching on the kind
            /// of index it describes therefore happens inside VisitIndexType, not in the delegate.
            /// </summary>
            protected override void Visit(OraIndexType node, TContext ctx)
            {
                owner.VisitIndexType(node, ctx);
            }

            protected override void BeforeChildren(OraIndexType node, TContext ctx)
            {
                owner.BeforeChildrenIndexType(node, ctx);
            }

            protected override void AfterChildren(OraIndexType node, TContext ctx)
            {
                owner.AfterChildrenIndexType(node, ctx);
            }

            protected override void EnterNode(OraIndexType node, TContext ctx)
            {
                owner.EnterNodeIndexType(node, ctx);
            }

            protected override void ExitNode(OraIndexType node, TContext ctx)
            {
                owner.ExitNodeIndexType(node, ctx);
            }
            
        }

        /// <summary>
        /// Forwards OraCacheNoCacheClause hooks to the owner. As a private nested type, it can only
        /// be created by code inside OraDelegateProvider&lt;TContext&gt; or its nested types.
        /// </summary>
        private class CacheNoCacheClauseDelegate : AstDelegate<OraCacheNoCacheClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public CacheNoCacheClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraCacheNoCacheClause node, TContext ctx)
            {
                owner.VisitCacheNoCacheClause(node, ctx);
            }

            protected override void BeforeChildren(OraCacheNoCacheClause node, TContext ctx)
            {
                owner.BeforeChildrenCacheNoCacheClause(node, ctx);
            }

            protected override void AfterChildren(OraCacheNoCacheClause node, TContext ctx)
            {
                owner.AfterChildrenCacheNoCacheClause(node, ctx);
            }

            protected override void EnterNode(OraCacheNoCacheClause node, TContext ctx)
            {
                owner.EnterNodeCacheNoCacheClause(node, ctx);
            }

            protected override void ExitNode(OraCacheNoCacheClause node, TContext ctx)
            {
                owner.ExitNodeCacheNoCacheClause(node, ctx);
            }
            
        }

        /// <summary>
        /// Delegate for OraComputeStatistics nodes, forwarding each hook to the owner method ending
        /// in ComputeStatistics. No null check is made on node or ctx here, so any such check
        /// belongs to the owner.
        /// </summary>
        private class ComputeStatisticsDelegate : AstDelegate<OraComputeStatistics, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public ComputeStatisticsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraComputeStatistics node, TContext ctx)
            {
                owner.VisitComputeStatistics(node, ctx);
            }

            protected override void BeforeChildren(OraComputeStatistics node, TContext ctx)
            {
                owner.BeforeChildrenComputeStatistics(node, ctx);
            }

            protected override void AfterChildren(OraComputeStatistics node, TContext ctx)
            {
                owner.AfterChildrenComputeStatistics(node, ctx);
            }

            protected override void EnterNode(OraComputeStatistics node, TContext ctx)
            {
                owner.EnterNodeComputeStatistics(node, ctx);
            }

            protected override void ExitNode(OraComputeStatistics node, TContext ctx)
            {
                owner.ExitNodeComputeStatistics(node, ctx);
            }
            
        }

        /// <summary>
        /// Passes OraCreateIndexWithParenthesis hooks to the provider. For node n, Visit(n, ctx)
        /// becomes owner.VisitCreateIndexWithParenthesis(n, ctx), and EnterNode and ExitNode map to
        /// EnterNodeCreateIndexWithParenthesis and ExitNodeCreateIndexWithParenthesis.
        /// </summary>
        private class CreateIndexWithParenthesisDelegate : AstDelegate<OraCreateIndexWithParenthesis, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public CreateIndexWithParenthesisDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraCreateIndexWithParenthesis node, TContext ctx)
            {
                owner.VisitCreateIndexWithParenthesis(node, ctx);
            }

            protected override void BeforeChildren(OraCreateIndexWithParenthesis node, TContext ctx)
            {
                owner.BeforeChildrenCreateIndexWithParenthesis(node, ctx);
            }

            protected override void AfterChildren(OraCreateIndexWithParenthesis node, TContext ctx)
            {
                owner.AfterChildrenCreateIndexWithParenthesis(node, ctx);
            }

            protected override void EnterNode(OraCreateIndexWithParenthesis node, TContext ctx)
            {
                owner.EnterNodeCreateIndexWithParenthesis(node, ctx);
            }

            protected override void ExitNode(OraCreateIndexWithParenthesis node, TContext ctx)
            {
                owner.ExitNodeCreateIndexWithParenthesis(node, ctx);
            }
            
        }

        /// <summary>
        /// Forwards OraDeferredSegmentCreation hooks. Each delegate class pairs one node type with
        /// one set of owner methods, so the delegate chosen for a node decides which owner methods
        /// see it.
        /// </summary>
        private class DeferredSegmentCreationDelegate : AstDelegate<OraDeferredSegmentCreation, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public DeferredSegmentCreationDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// No result comes back from VisitDeferredSegmentCreation. Any effect of visiting this
            /// node must be recorded in ctx or in the provider.
            /// </summary>
            protected override void Visit(OraDeferredSegmentCreation node, TContext ctx)
            {
                owner.VisitDeferredSegmentCreation(node, ctx);
            }

            protected override void BeforeChildren(OraDeferredSegmentCreation node, TContext ctx)
            {
                owner.BeforeChildrenDeferredSegmentCreation(node, ctx);
            }

            protected override void AfterChildren(OraDeferredSegmentCreation node, TContext ctx)
            {
                owner.AfterChildrenDeferredSegmentCreation(node, ctx);
            }

            protected override void EnterNode(OraDeferredSegmentCreation node, TContext ctx)
            {
                owner.EnterNodeDeferredSegmentCreation(node, ctx);
            }

            protected override void ExitNode(OraDeferredSegmentCreation node, TContext ctx)
            {
                owner.ExitNodeDeferredSegmentCreation(node, ctx);
            }
            
        }

        /// <summary>
        /// Hooks on OraExceptionsClause nodes go to the owner methods ending in ExceptionsClause,
        /// not to the ConstraintStateExceptionClause methods used for the similarly named
        /// constraint-state kind.
        /// </summary>
        private class ExceptionsClauseDelegate : AstDelegate<OraExceptionsClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public ExceptionsClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraExceptionsClause node, TContext ctx)
            {
                owner.VisitExceptionsClause(node, ctx);
            }

            protected override void BeforeChildren(OraExceptionsClause node, TContext ctx)
            {
                owner.BeforeChildrenExceptionsClause(node, ctx);
            }

            protected override void AfterChildren(OraExceptionsClause node, TContext ctx)
            {
                owner.AfterChildrenExceptionsClause(node, ctx);
            }

            protected override void EnterNode(OraExceptionsClause node, TContext ctx)
            {
                owner.EnterNodeExceptionsClause(node, ctx);
            }

            protected override void ExitNode(OraExceptionsClause node, TContext ctx)
            {
                owner.ExitNodeExceptionsClause(node, ctx);
            }
            
        }

        /// <summary>
        /// Relays OraLoggingClause hooks. The owner argument given at construction is stored as is,
        /// so all five overrides call into that one provider.
        /// </summary>
        private class LoggingClauseDelegate : AstDelegate<OraLoggingClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public LoggingClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraLoggingClause node, TContext ctx)
            {
                owner.VisitLoggingClause(node, ctx);
            }

            protected override void BeforeChildren(OraLoggingClause node, TContext ctx)
            {
                owner.BeforeChildrenLoggingClause(node, ctx);
            }

            protected override void AfterChildren(OraLoggingClause node, TContext ctx)
            {
                owner.AfterChildrenLoggingClause(node, ctx);
            }

            protected override void EnterNode(OraLoggingClause node, TContext ctx)
            {
                owner.EnterNodeLoggingClause(node, ctx);
            }

            protected override void ExitNode(OraLoggingClause node, TContext ctx)
            {
                owner.ExitNodeLoggingClause(node, ctx);
            }
            
        }

        /// <summary>
        /// Forwarding delegate for OraMaxSizeClause nodes, built the same way as the others: the
        /// owner is kept here and the request is passed to the AstDelegate base.
        /// </summary>
        private class MaxSizeClauseDelegate : AstDelegate<OraMaxSizeClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public MaxSizeClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraMaxSizeClause node, TContext ctx)
            {
                owner.VisitMaxSizeClause(node, ctx);
            }

            protected override void BeforeChildren(OraMaxSizeClause node, TContext ctx)
            {
                owner.BeforeChildrenMaxSizeClause(node, ctx);
            }

            protected override void AfterChildren(OraMaxSizeClause node, TContext ctx)
            {
                owner.AfterChildrenMaxSizeClause(node, ctx);
            }

            protected override void EnterNode(OraMaxSizeClause node, TContext ctx)
            {
                owner.EnterNodeMaxSizeClause(node, ctx);
            }

            protected override void ExitNode(OraMaxSizeClause node, TContext ctx)
            {
                owner.ExitNodeMaxSizeClause(node, ctx);
            }
            
        }

        private partial class MonitoringNoMonitoringClauseDelegate : AstDelegate<OraMonitoringNoMonitoringClause, TContext>
        {
            /// <summary>
            /// Provider that receives this delegate's OraMonitoringNoMonitoringClause hooks. It is
            /// assigned once in the constructor and read by each override below.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            public MonitoringNoMonitoringClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit hands the clause node to VisitMonitoringNoMonitoringClause with ctx unchanged.
            /// </summary>
            protected override void Visit(OraMonitoringNoMonitoringClause node, TContext ctx)
            {
                owner.VisitMonitoringNoMonitoringClause(node, ctx);
            }

            /// <summary>
            /// BeforeChildren goes to BeforeChildrenMonitoringNoMonitoringClause. That owner method
            /// is the place for any per-node work that must happen at this hook for this kind.
            /// </summary>
            protected override void BeforeChildren(OraMonitoringNoMonitoringClause node, TContext ctx)
            {
                owner.BeforeChildrenMonitoringNoMonitoringClause(node, ctx);
            }
        }
    }
}
