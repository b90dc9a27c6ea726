/*
 * Routes tree-walk hooks for Oracle subpartition, table-partition item, OID, XMLType table and
 * statistics-trigger nodes to methods on the enclosing OraDelegateProvider. Each nested delegate
 * is bound to one node type through AstDelegate<T, TContext>. When one of its hooks is invoked, it
 * forwards the typed node and the unchanged context to the owner method whose name joins the hook
 * name and the node kind without its Ora prefix. The forwarding methods store nothing and return
 * nothing, so anything a walk accumulates must travel in the TContext value or live on the owner.
 * To change what happens for a node kind, change the owner's method, not the delegate.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
        private partial class ListSubpartitionDescDelegate : AstDelegate<Miberia.Ora.Sql.Ast.OraListSubpartitionDesc, TContext>
        {
            /// <summary>
            /// Relays BeforeChildren for an OraListSubpartitionDesc node to
            /// BeforeChildrenListSubpartitionDesc. The generic argument of AstDelegate already
            /// gives the node that static type, so the owner method needs no cast or type test.
            /// </summary>
            protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraListSubpartitionDesc node, TContext ctx)
            {
                owner.BeforeChildrenListSubpartitionDesc(node, ctx);

            }

            protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraListSubpartitionDesc node, TContext ctx)
            {
                owner.AfterChildrenListSubpartitionDesc(node, ctx);

            }

            /// <summary>
            /// The context is passed on as a plain argument, without ref. If TContext is a value
            /// type, changes the owner makes to its own copy are not seen by the caller once this
            /// returns, so state meant to last must sit in a reference type or on the owner.
            /// </summary>
            protected override void EnterNode(Miberia.Ora.Sql.Ast.OraListSubpartitionDesc node, TContext ctx)
            {
                owner.EnterNodeListSubpartitionDesc(node, ctx);

            }

            /// <summary>
            /// No try/catch surrounds the forwarded call, so an exception thrown by
            /// ExitNodeListSubpartitionDesc leaves this override and reaches whatever invoked the
            /// hook.
            /// </summary>
            protected override void ExitNode(Miberia.Ora.Sql.Ast.OraListSubpartitionDesc node, TContext ctx)
            {
                owner.ExitNodeListSubpartitionDesc(node, ctx);

            }





        }
        /// <summary>
        /// Handles the sequence node OraListSubpartitionDescSequence, not its
        /// OraListSubpartitionDesc entries. The sequence has its own owner methods, so logic for
        /// the list as a whole and logic per entry are overridden separately.
        /// </summary>
        private class ListSubpartitionDescSequenceDelegate : AstDelegate<Miberia.Ora.Sql.Ast.OraListSubpartitionDescSequence, TContext>
        {
            /// <summary>
            /// Set once in the constructor and readonly, so every hook of this delegate instance
            /// reaches the same provider. The delegate keeps no other field.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The VisitorRequest goes unchanged to the AstDelegate base constructor and is not
            /// read here. Nothing checks owner for null: a null owner is accepted, and the first
            /// forwarded hook then throws NullReferenceException.
            /// </summary>
            public ListSubpartitionDescSequenceDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Forwards to VisitListSubpartitionDescSequence with no work before or after it, so
            /// the delegate adds no behavior of its own for this node kind.
            /// </summary>
            protected override void Visit(Miberia.Ora.Sql.Ast.OraListSubpartitionDescSequence node, TContext ctx)
            {
                owner.VisitListSubpartitionDescSequence(node, ctx);

            }

            protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraListSubpartitionDescSequence node, TContext ctx)
            {
                owner.BeforeChildrenListSubpartitionDescSequence(node, ctx);

            }

            protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraListSubpartitionDescSequence node, TContext ctx)
            {
                owner.AfterChildrenListSubpartitionDescSequence(node, ctx);

            }

            protected override void EnterNode(Miberia.Ora.Sql.Ast.OraListSubpartitionDescSequence node, TContext ctx)
            {
                owner.EnterNodeListSubpartitionDescSequence(node, ctx);

            }

            protected override void ExitNode(Miberia.Ora.Sql.Ast.OraListSubpartitionDescSequence node, TContext ctx)
            {
                owner.ExitNodeListSubpartitionDescSequence(node, ctx);

            }





        }
        /// <summary>
        /// Range counterpart of the list subpartition description delegate. It forwards Visit,
        /// BeforeChildren, AfterChildren, EnterNode and ExitNode for OraRangeSubpartitionDesc to
        /// owner methods ending in RangeSubpartitionDesc.
        /// </summary>
        private class RangeSubpartitionDescDelegate : AstDelegate<Miberia.Ora.Sql.Ast.OraRangeSubpartitionDesc, TContext>
        {
            /// <summary>
            /// Because this class is nested inside OraDelegateProvider&lt;TContext&gt;, it may call
            /// the owner's private and protected members through this reference, which a separate
            /// top-level class could not.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;
            public RangeSubpartitionDescDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            protected override void Visit(Miberia.Ora.Sql.Ast.OraRangeSubpartitionDesc node, TContext ctx)
            {
                owner.VisitRangeSubpartitionDesc(node, ctx);

            }

            /// <summary>
            /// Each forwarding method returns void. The only effects of a hook are whatever the
            /// owner method does to itself, the node or ctx, and the delegate has no result to pass
            /// back.
            /// </summary>
            protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraRangeSubpartitionDesc node, TContext ctx)
            {
                owner.BeforeChildrenRangeSubpartitionDesc(node, ctx);

            }

            protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraRangeSubpartitionDesc node, TContext ctx)
            {
                owner.AfterChildrenRangeSubpartitionDesc(node, ctx);

            }

            protected override void EnterNode(Miberia.Ora.Sql.Ast.OraRangeSubpartitionDesc node, TContext ctx)
            {
                owner.EnterNodeRangeSubpartitionDesc(node, ctx);

            }

            protected override void ExitNode(Miberia.Ora.Sql.Ast.OraRangeSubpartitionDesc node, TContext ctx)
            {
                owner.ExitNodeRangeSubpartitionDesc(node, ctx);

            }





        }
        /// <summary>
        /// Sequence node for range subpartition descriptions. It is kept apart from
        /// RangeSubpartitionDescDelegate, so a handler for the whole collection and a handler for
        /// each description are separate owner methods.
        /// </summary>
        private class RangeSubpartitionDescSequenceDelegate : AstDelegate<Miberia.Ora.Sql.Ast.OraRangeSubpartitionDescSequence, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public RangeSubpartitionDescSequenceDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            /// <summary>
            /// The owner method is named as hook name plus node kind, here Visit plus
            /// RangeSubpartitionDescSequence. Searching the owner for that suffix finds every
            /// handler this delegate can reach.
            /// </summary>
            protected override void Visit(Miberia.Ora.Sql.Ast.OraRangeSubpartitionDescSequence node, TContext ctx)
            {
                owner.VisitRangeSubpartitionDescSequence(node, ctx);

            }

            protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraRangeSubpartitionDescSequence node, TContext ctx)
            {
                owner.BeforeChildrenRangeSubpartitionDescSequence(node, ctx);

            }

            protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraRangeSubpartitionDescSequence node, TContext ctx)
            {
                owner.AfterChildrenRangeSubpartitionDescSequence(node, ctx);

            }

            /// <summary>
            /// EnterNode and ExitNode go to separate owner methods. A handler that sets something
            /// up in one and tears it down in the other must override both, because the delegate
            /// does not pair them.
            /// </summary>
            protected override void EnterNode(Miberia.Ora.Sql.Ast.OraRangeSubpartitionDescSequence node, TContext ctx)
            {
                owner.EnterNodeRangeSubpartitionDescSequence(node, ctx);

            }

            protected override void ExitNode(Miberia.Ora.Sql.Ast.OraRangeSubpartitionDescSequence node, TContext ctx)
            {
                owner.ExitNodeRangeSubpartitionDescSequence(node, ctx);

            }





        }
        /// <summary>
        /// Binds OraSubpartitionByHash to its owner methods. The delegates for
        /// OraSubpartitionByList and OraSubpartitionByRange follow the same pattern, so the three
        /// subpartitioning methods reach three distinct sets of owner handlers.
        /// </summary>
        private class SubpartitionByHashDelegate : AstDelegate<Miberia.Ora.Sql.Ast.OraSubpartitionByHash, TContext>
        {
            /// <summary>
            /// Delegates built with the same provider reference share it. A field set on the owner
            /// while handling one node type is therefore visible while handling any other.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;
            public SubpartitionByHashDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Passes the node first and ctx second, matching the parameter order of every owner
            /// method called from these delegates.
            /// </summary>
            protected override void Visit(Miberia.Ora.Sql.Ast.OraSubpartitionByHash node, TContext ctx)
            {
                owner.VisitSubpartitionByHash(node, ctx);

            }

            protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraSubpartitionByHash node, TContext ctx)
            {
                owner.BeforeChildrenSubpartitionByHash(node, ctx);

            }

            protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraSubpartitionByHash node, TContext ctx)
            {
                owner.AfterChildrenSubpartitionByHash(node, ctx);

            }

            protected override void EnterNode(Miberia.Ora.Sql.Ast.OraSubpartitionByHash node, TContext ctx)
            {
                owner.EnterNodeSubpartitionByHash(node, ctx);

            }

            protected override void ExitNode(Miberia.Ora.Sql.Ast.OraSubpartitionByHash node, TContext ctx)
            {
                owner.ExitNodeSubpartitionByHash(node, ctx);

            }




        }
        /// <summary>
        /// OraSubpartitionByHashSubpartitions is its own node type with its own owner methods, so
        /// handlers written for OraSubpartitionByHash do not also run for this node.
        /// </summary>
        private class SubpartitionByHashSubpartitionsDelegate : AstDelegate<Miberia.Ora.Sql.Ast.OraSubpartitionByHashSubpartitions, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public SubpartitionByHashSubpartitionsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            /// <summary>
            /// The override's parameter type fixes the node as OraSubpartitionByHashSubpartitions.
            /// VisitSubpartitionByHashSubpartitions therefore receives exactly that static type.
            /// </summary>
            protected override void Visit(Miberia.Ora.Sql.Ast.OraSubpartitionByHashSubpartitions node, TContext ctx)
            {
                owner.VisitSubpartitionByHashSubpartitions(node, ctx);

            }

            protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraSubpartitionByHashSubpartitions node, TContext ctx)
            {
                owner.BeforeChildrenSubpartitionByHashSubpartitions(node, ctx);

            }

            protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraSubpartitionByHashSubpartitions node, TContext ctx)
            {
                owner.AfterChildrenSubpartitionByHashSubpartitions(node, ctx);

            }

            /// <summary>
            /// The delegate neither reads nor replaces ctx. It is handed to
            /// EnterNodeSubpartitionByHashSubpartitions exactly as received.
            /// </summary>
            protected override void EnterNode(Miberia.Ora.Sql.Ast.OraSubpartitionByHashSubpartitions node, TContext ctx)
            {
                owner.EnterNodeSubpartitionByHashSubpartitions(node, ctx);

            }

            protected override void ExitNode(Miberia.Ora.Sql.Ast.OraSubpartitionByHashSubpartitions node, TContext ctx)
            {
                owner.ExitNodeSubpartitionByHashSubpartitions(node, ctx);

            }




        }
        /// <summary>
        /// List-method subpartition clause, forwarding to owner methods ending in
        /// SubpartitionByList.
        /// </summary>
        private class SubpartitionByListDelegate : AstDelegate<Miberia.Ora.Sql.Ast.OraSubpartitionByList, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public SubpartitionByListDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            protected override void Visit(Miberia.Ora.Sql.Ast.OraSubpartitionByList node, TContext ctx)
            {
                owner.VisitSubpartitionByList(node, ctx);

            }

            /// <summary>
            /// The delegate does not touch the node's children itself. Anything done around them is
            /// up to BeforeChildrenSubpartitionByList and AfterChildrenSubpartitionByList on the
            /// owner.
            /// </summary>
            protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraSubpartitionByList node, TContext ctx)
            {
                owner.BeforeChildrenSubpartitionByList(node, ctx);

            }

            protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraSubpartitionByList node, TContext ctx)
            {
                owner.AfterChildrenSubpartitionByList(node, ctx);

            }

            protected override void EnterNode(Miberia.Ora.Sql.Ast.OraSubpartitionByList node, TContext ctx)
            {
                owner.EnterNodeSubpartitionByList(node, ctx);

            }

            protected override void ExitNode(Miberia.Ora.Sql.Ast.OraSubpartitionByList node, TContext ctx)
            {
                owner.ExitNodeSubpartitionByList(node, ctx);

            }




        }
        /// <summary>
        /// Range-method subpartition clause, the third of the by-hash, by-list and by-range
        /// delegates, forwarding to owner methods ending in SubpartitionByRange.
        /// </summary>
        private class SubpartitionByRangeDelegate : AstDelegate<Miberia.Ora.Sql.Ast.OraSubpartitionByRange, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// Takes the same two arguments, owner then request, as every other constructor in
            /// these delegates. Creating any of them needs the same pair of values.
            /// </summary>
            public SubpartitionByRangeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            protected override void Visit(Miberia.Ora.Sql.Ast.OraSubpartitionByRange node, TContext ctx)
            {
                owner.VisitSubpartitionByRange(node, ctx);

            }

            protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraSubpartitionByRange node, TContext ctx)
            {
                owner.BeforeChildrenSubpartitionByRange(node, ctx);

            }

            protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraSubpartitionByRange node, TContext ctx)
            {
                owner.AfterChildrenSubpartitionByRange(node, ctx);

            }

            protected override void EnterNode(Miberia.Ora.Sql.Ast.OraSubpartitionByRange node, TContext ctx)
            {
                owner.EnterNodeSubpartitionByRange(node, ctx);

            }

            /// <summary>
            /// Forwarded without condition. Even when the owner method does nothing, the call still
            /// happens each time this hook runs for an OraSubpartitionByRange node.
            /// </summary>
            protected override void ExitNode(Miberia.Ora.Sql.Ast.OraSubpartitionByRange node, TContext ctx)
            {
                owner.ExitNodeSubpartitionByRange(node, ctx);

            }




        }
        /// <summary>
        /// Node and owner method names keep the capital P of SubPartitionOption, unlike the
        /// Subpartition spelling of the neighbouring delegates. A case-sensitive search for
        /// Subpartition will not find these handlers.
        /// </summary>
        private class SubPartitionOptionDelegate : AstDelegate<Miberia.Ora.Sql.Ast.OraSubPartitionOption, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public SubPartitionOptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            /// <summary>
            /// VisitSubPartitionOption receives the node typed as OraSubPartitionOption. Any
            /// inspection of the option's contents happens there, since this delegate reads nothing
            /// from the node.
            /// </summary>
            protected override void Visit(Miberia.Ora.Sql.Ast.OraSubPartitionOption node, TContext ctx)
            {
                owner.VisitSubPartitionOption(node, ctx);

            }

            protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraSubPartitionOption node, TContext ctx)
            {
                owner.BeforeChildrenSubPartitionOption(node, ctx);

            }

            protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraSubPartitionOption node, TContext ctx)
            {
                owner.AfterChildrenSubPartitionOption(node, ctx);

            }

            protected override void EnterNode(Miberia.Ora.Sql.Ast.OraSubPartitionOption node, TContext ctx)
            {
                owner.EnterNodeSubPartitionOption(node, ctx);

            }

            protected override void ExitNode(Miberia.Ora.Sql.Ast.OraSubPartitionOption node, TContext ctx)
            {
                owner.ExitNodeSubPartitionOption(node, ctx);

            }




        }
        /// <summary>
        /// Forwards hooks for OraSubpartitionSequenceOptions. It is a different node type from
        /// OraSubPartitionOption, so a handler written for one option node does not run for the
        /// other.
        /// </summary>
        private class SubpartitionSequenceOptionsDelegate : AstDelegate<Miberia.Ora.Sql.Ast.OraSubpartitionSequenceOptions, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public SubpartitionSequenceOptionsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            protected override void Visit(Miberia.Ora.Sql.Ast.OraSubpartitionSequenceOptions node, TContext ctx)
            {
                owner.VisitSubpartitionSequenceOptions(node, ctx);

            }

            /// <summary>
            /// Goes to BeforeChildrenSubpartitionSequenceOptions, whose name joins the hook with
            /// the node kind in the same way as every other forwarding call here.
            /// </summary>
            protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraSubpartitionSequenceOptions node, TContext ctx)
            {
                owner.BeforeChildrenSubpartitionSequenceOptions(node, ctx);

            }

            protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraSubpartitionSequenceOptions node, TContext ctx)
            {
                owner.AfterChildrenSubpartitionSequenceOptions(node, ctx);

            }

            protected override void EnterNode(Miberia.Ora.Sql.Ast.OraSubpartitionSequenceOptions node, TContext ctx)
            {
                owner.EnterNodeSubpartitionSequenceOptions(node, ctx);

            }

            protected override void ExitNode(Miberia.Ora.Sql.Ast.OraSubpartitionSequenceOptions node, TContext ctx)
            {
                owner.ExitNodeSubpartitionSequenceOptions(node, ctx);

            }




        }
        /// <summary>
        /// One node type, OraSubpartitionsOrSubpartitionTemplate, with one set of owner methods.
        /// The delegate does not tell apart the two alternatives in its name, so any such
        /// distinction has to be made by the owner from the node itself.
        /// </summary>
        private class SubpartitionsOrSubpartitionTemplateDelegate : AstDelegate<Miberia.Ora.Sql.Ast.OraSubpartitionsOrSubpartitionTemplate, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public SubpartitionsOrSubpartitionTemplateDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Hands the node over without branching on its contents. Every
            /// OraSubpartitionsOrSubpartitionTemplate, whichever form it holds, reaches the same
            /// VisitSubpartitionsOrSubpartitionTemplate.
            /// </summary>
            protected override void Visit(Miberia.Ora.Sql.Ast.OraSubpartitionsOrSubpartitionTemplate node, TContext ctx)
            {
                owner.VisitSubpartitionsOrSubpartitionTemplate(node, ctx);

            }

            protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraSubpartitionsOrSubpartitionTemplate node, TContext ctx)
            {
                owner.BeforeChildrenSubpartitionsOrSubpartitionTemplate(node, ctx);

            }

            protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraSubpartitionsOrSubpartitionTemplate node, TContext ctx)
            {
                owner.AfterChildrenSubpartitionsOrSubpartitionTemplate(node, ctx);

            }

            protected override void EnterNode(Miberia.Ora.Sql.Ast.OraSubpartitionsOrSubpartitionTemplate node, TContext ctx)
            {
                owner.EnterNodeSubpartitionsOrSubpartitionTemplate(node, ctx);

            }

            protected override void ExitNode(Miberia.Ora.Sql.Ast.OraSubpartitionsOrSubpartitionTemplate node, TContext ctx)
            {
                owner.ExitNodeSubpartitionsOrSubpartitionTemplate(node, ctx);

            }




        }
        /// <summary>
        /// Handles OraSubpartitionTemplate. Its owner methods are separate from the
        /// SubpartitionsOrSubpartitionTemplate handlers, so overriding one set leaves the other
        /// unchanged.
        /// </summary>
        private class SubpartitionTemplateDelegate : AstDelegate<Miberia.Ora.Sql.Ast.OraSubpartitionTemplate, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public SubpartitionTemplateDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Forwards to VisitSubpartitionTemplate. The delegate holds no flag to skip or repeat
            /// the call.
            /// </summary>
            protected override void Visit(Miberia.Ora.Sql.Ast.OraSubpartitionTemplate node, TContext ctx)
            {
                owner.VisitSubpartitionTemplate(node, ctx);

            }

            protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraSubpartitionTemplate node, TContext ctx)
            {
                owner.BeforeChildrenSubpartitionTemplate(node, ctx);

            }

            protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraSubpartitionTemplate node, TContext ctx)
            {
                owner.AfterChildrenSubpartitionTemplate(node, ctx);

            }

            protected override void EnterNode(Miberia.Ora.Sql.Ast.OraSubpartitionTemplate node, TContext ctx)
            {
                owner.EnterNodeSubpartitionTemplate(node, ctx);

            }

            protected override void ExitNode(Miberia.Ora.Sql.Ast.OraSubpartitionTemplate node, TContext ctx)
            {
                owner.ExitNodeSubpartitionTemplate(node, ctx);

            }




        }
        /// <summary>
        /// Forwards the hooks of OraTableSubpartitioningClause. Like the other delegates here it
        /// has no logic of its own, so its behavior is entirely that of the five owner methods
        /// ending in TableSubpartitioningClause.
        /// </summary>
        private class TableSubpartitioningClauseDelegate : AstDelegate<Miberia.Ora.Sql.Ast.OraTableSubpartitioningClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public TableSubpartitioningClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Uses the owner reference stored by the constructor. No provider instance is looked
            /// up or created per call.
            /// </summary>
            protected override void Visit(Miberia.Ora.Sql.Ast.OraTableSubpartitioningClause node, TContext ctx)
            {
                owner.VisitTableSubpartitioningClause(node, ctx);

            }

            protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraTableSubpartitioningClause node, TContext ctx)
            {
                owner.BeforeChildrenTableSubpartitioningClause(node, ctx);

            }

            protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraTableSubpartitioningClause node, TContext ctx)
            {
                owner.AfterChildrenTableSubpartitioningClause(node, ctx);

            }

            protected override void EnterNode(Miberia.Ora.Sql.Ast.OraTableSubpartitioningClause node, TContext ctx)
            {
                owner.EnterNodeTableSubpartitioningClause(node, ctx);

            }

            protected override void ExitNode(Miberia.Ora.Sql.Ast.OraTableSubpartitioningClause node, TContext ctx)
            {
                owner.ExitNodeTableSubpartitioningClause(node, ctx);

            }




        }
        /// <summary>
        /// First of eight table-partition item delegates. Each is bound to one node type whose name
        /// ends in Item and forwards to owner methods named after it, and the eight differ only in
        /// node type and target method names.
        /// </summary>
        private class TablePartitionDeferredSegmentItemDelegate : AstDelegate<Miberia.Ora.Sql.Ast.OraTablePartitionDeferredSegmentItem, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public TablePartitionDeferredSegmentItemDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Forwards to VisitTablePartitionDeferredSegmentItem. The delegate neither copies nor
            /// wraps the node, so the owner sees the same object reference the hook received.
            /// </summary>
            protected override void Visit(Miberia.Ora.Sql.Ast.OraTablePartitionDeferredSegmentItem node, TContext ctx)
            {
                owner.VisitTablePartitionDeferredSegmentItem(node, ctx);

            }

            protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraTablePartitionDeferredSegmentItem node, TContext ctx)
            {
                owner.BeforeChildrenTablePartitionDeferredSegmentItem(node, ctx);

            }

            protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraTablePartitionDeferredSegmentItem node, TContext ctx)
            {
                owner.AfterChildrenTablePartitionDeferredSegmentItem(node, ctx);

            }

            protected override void EnterNode(Miberia.Ora.Sql.Ast.OraTablePartitionDeferredSegmentItem node, TContext ctx)
            {
                owner.EnterNodeTablePartitionDeferredSegmentItem(node, ctx);

            }

            protected override void ExitNode(Miberia.Ora.Sql.Ast.OraTablePartitionDeferredSegmentItem node, TContext ctx)
            {
                owner.ExitNodeTablePartitionDeferredSegmentItem(node, ctx);

            }




        }
        /// <summary>
        /// Item delegate for OraTablePartitionDescriptionOptionItem, forwarding to owner methods
        /// ending in TablePartitionDescriptionOptionItem.
        /// </summary>
        private class TablePartitionDescriptionOptionItemDelegate : AstDelegate<Miberia.Ora.Sql.Ast.OraTablePartitionDescriptionOptionItem, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public TablePartitionDescriptionOptionItemDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            protected override void Visit(Miberia.Ora.Sql.Ast.OraTablePartitionDescriptionOptionItem node, TContext ctx)
            {
                owner.VisitTablePartitionDescriptionOptionItem(node, ctx);

            }

            /// <summary>
            /// A handler added here must use the owner's
            /// BeforeChildrenTablePartitionDescriptionOptionItem. Editing this relay alone would
            /// separate it from the owner's other hooks for the same node.
            /// </summary>
            protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraTablePartitionDescriptionOptionItem node, TContext ctx)
            {
                owner.BeforeChildrenTablePartitionDescriptionOptionItem(node, ctx);

            }

            protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraTablePartitionDescriptionOptionItem node, TContext ctx)
            {
                owner.AfterChildrenTablePartitionDescriptionOptionItem(node, ctx);

            }

            protected override void EnterNode(Miberia.Ora.Sql.Ast.OraTablePartitionDescriptionOptionItem node, TContext ctx)
            {
                owner.EnterNodeTablePartitionDescriptionOptionItem(node, ctx);

            }

            protected override void ExitNode(Miberia.Ora.Sql.Ast.OraTablePartitionDescriptionOptionItem node, TContext ctx)
            {
                owner.ExitNodeTablePartitionDescriptionOptionItem(node, ctx);

            }




        }
        /// <summary>
        /// Item delegate for OraTablePartitionIlmClauseItem. Its owner methods keep the Ilm
        /// spelling of the node name.
        /// </summary>
        private class TablePartitionIlmClauseItemDelegate : AstDelegate<Miberia.Ora.Sql.Ast.OraTablePartitionIlmClauseItem, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public TablePartitionIlmClauseItemDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            protected override void Visit(Miberia.Ora.Sql.Ast.OraTablePartitionIlmClauseItem node, TContext ctx)
            {
                owner.VisitTablePartitionIlmClauseItem(node, ctx);

            }

            protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraTablePartitionIlmClauseItem node, TContext ctx)
            {
                owner.BeforeChildrenTablePartitionIlmClauseItem(node, ctx);

            }

            protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraTablePartitionIlmClauseItem node, TContext ctx)
            {
                owner.AfterChildrenTablePartitionIlmClauseItem(node, ctx);

            }

            protected override void EnterNode(Miberia.Ora.Sql.Ast.OraTablePartitionIlmClauseItem node, TContext ctx)
            {
                owner.EnterNodeTablePartitionIlmClauseItem(node, ctx);

            }

            /// <summary>
            /// Goes to ExitNodeTablePartitionIlmClauseItem with the same ctx that EnterNode
            /// received, unless the caller passes a different one. The delegate keeps no copy
            /// between the two calls.
            /// </summary>
            protected override void ExitNode(Miberia.Ora.Sql.Ast.OraTablePartitionIlmClauseItem node, TContext ctx)
            {
                owner.ExitNodeTablePartitionIlmClauseItem(node, ctx);

            }




        }
        /// <summary>
        /// Item delegate for OraTablePartitionIndexingClauseItem, forwarding to owner methods
        /// ending in TablePartitionIndexingClauseItem.
        /// </summary>
        private class TablePartitionIndexingClauseItemDelegate : AstDelegate<Miberia.Ora.Sql.Ast.OraTablePartitionIndexingClauseItem, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public TablePartitionIndexingClauseItemDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Forwarding happens on every call, with no caching or deduplication. If the same node
            /// is visited twice, VisitTablePartitionIndexingClauseItem runs twice.
            /// </summary>
            protected override void Visit(Miberia.Ora.Sql.Ast.OraTablePartitionIndexingClauseItem node, TContext ctx)
            {
                owner.VisitTablePartitionIndexingClauseItem(node, ctx);

            }

            protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraTablePartitionIndexingClauseItem node, TContext ctx)
            {
                owner.BeforeChildrenTablePartitionIndexingClauseItem(node, ctx);

            }

            protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraTablePartitionIndexingClauseItem node, TContext ctx)
            {
                owner.AfterChildrenTablePartitionIndexingClauseItem(node, ctx);

            }

            protected override void EnterNode(Miberia.Ora.Sql.Ast.OraTablePartitionIndexingClauseItem node, TContext ctx)
            {
                owner.EnterNodeTablePartitionIndexingClauseItem(node, ctx);

            }

            protected override void ExitNode(Miberia.Ora.Sql.Ast.OraTablePartitionIndexingClauseItem node, TContext ctx)
            {
                owner.ExitNodeTablePartitionIndexingClauseItem(node, ctx);

            }




        }
        /// <summary>
        /// Item delegate for OraTablePartitionInmemoryClauseItem. Owner method names keep the
        /// Inmemory spelling as the node type has it.
        /// </summary>
        private class TablePartitionInmemoryClauseItemDelegate : AstDelegate<Miberia.Ora.Sql.Ast.OraTablePartitionInmemoryClauseItem, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public TablePartitionInmemoryClauseItemDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            protected override void Visit(Miberia.Ora.Sql.Ast.OraTablePartitionInmemoryClauseItem node, TContext ctx)
            {
                owner.VisitTablePartitionInmemoryClauseItem(node, ctx);

            }

            protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraTablePartitionInmemoryClauseItem node, TContext ctx)
            {
                owner.BeforeChildrenTablePartitionInmemoryClauseItem(node, ctx);

            }

            /// <summary>
            /// Goes to AfterChildrenTablePartitionInmemoryClauseItem, which is separate from the
            /// BeforeChildren handler for the same node.
            /// </summary>
            protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraTablePartitionInmemoryClauseItem node, TContext ctx)
            {
                owner.AfterChildrenTablePartitionInmemoryClauseItem(node, ctx);

            }

            protected override void EnterNode(Miberia.Ora.Sql.Ast.OraTablePartitionInmemoryClauseItem node, TContext ctx)
            {
                owner.EnterNodeTablePartitionInmemoryClauseItem(node, ctx);

            }

            protected override void ExitNode(Miberia.Ora.Sql.Ast.OraTablePartitionInmemoryClauseItem node, TContext ctx)
            {
                owner.ExitNodeTablePartitionInmemoryClauseItem(node, ctx);

            }




        }
        /// <summary>
        /// Item delegate for OraTablePartitionInternalExternalItem. A single node type and a single
        /// set of owner methods serve both words in its name.
        /// </summary>
        private class TablePartitionInternalExternalItemDelegate : AstDelegate<Miberia.Ora.Sql.Ast.OraTablePartitionInternalExternalItem, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public TablePartitionInternalExternalItemDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Any choice between the two alternatives in the node's name is made by
            /// VisitTablePartitionInternalExternalItem. The delegate does not branch.
            /// </summary>
            protected override void Visit(Miberia.Ora.Sql.Ast.OraTablePartitionInternalExternalItem node, TContext ctx)
            {
                owner.VisitTablePartitionInternalExternalItem(node, ctx);

            }

            protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraTablePartitionInternalExternalItem node, TContext ctx)
            {
                owner.BeforeChildrenTablePartitionInternalExternalItem(node, ctx);

            }

            protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraTablePartitionInternalExternalItem node, TContext ctx)
            {
                owner.AfterChildrenTablePartitionInternalExternalItem(node, ctx);

            }

            protected override void EnterNode(Miberia.Ora.Sql.Ast.OraTablePartitionInternalExternalItem node, TContext ctx)
            {
                owner.EnterNodeTablePartitionInternalExternalItem(node, ctx);

            }

            protected override void ExitNode(Miberia.Ora.Sql.Ast.OraTablePartitionInternalExternalItem node, TContext ctx)
            {
                owner.ExitNodeTablePartitionInternalExternalItem(node, ctx);

            }




        }
        /// <summary>
        /// Item delegate for OraTablePartitionReadOnlyClauseItem, forwarding to owner methods
        /// ending in TablePartitionReadOnlyClauseItem.
        /// </summary>
        private class TablePartitionReadOnlyClauseItemDelegate : AstDelegate<Miberia.Ora.Sql.Ast.OraTablePartitionReadOnlyClauseItem, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public TablePartitionReadOnlyClauseItemDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            protected override void Visit(Miberia.Ora.Sql.Ast.OraTablePartitionReadOnlyClauseItem node, TContext ctx)
            {
                owner.VisitTablePartitionReadOnlyClauseItem(node, ctx);

            }

            protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraTablePartitionReadOnlyClauseItem node, TContext ctx)
            {
                owner.BeforeChildrenTablePartitionReadOnlyClauseItem(node, ctx);

            }

            protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraTablePartitionReadOnlyClauseItem node, TContext ctx)
            {
                owner.AfterChildrenTablePartitionReadOnlyClauseItem(node, ctx);

            }

            /// <summary>
            /// Relays EnterNode only. Work meant to run on leaving the node belongs in
            /// ExitNodeTablePartitionReadOnlyClauseItem.
            /// </summary>
            protected override void EnterNode(Miberia.Ora.Sql.Ast.OraTablePartitionReadOnlyClauseItem node, TContext ctx)
            {
                owner.EnterNodeTablePartitionReadOnlyClauseItem(node, ctx);

            }

            protected override void ExitNode(Miberia.Ora.Sql.Ast.OraTablePartitionReadOnlyClauseItem node, TContext ctx)
            {
                owner.ExitNodeTablePartitionReadOnlyClauseItem(node, ctx);

            }




        }
        /// <summary>
        /// Last of the eight table-partition item delegates, for
        /// OraTablePartitionSegmentAttributesItem.
        /// </summary>
        private class TablePartitionSegmentAttributesItemDelegate : AstDelegate<Miberia.Ora.Sql.Ast.OraTablePartitionSegmentAttributesItem, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public TablePartitionSegmentAttributesItemDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Exceptions from VisitTablePartitionSegmentAttributesItem are not caught here and
            /// propagate to the caller of the hook.
            /// </summary>
            protected override void Visit(Miberia.Ora.Sql.Ast.OraTablePartitionSegmentAttributesItem node, TContext ctx)
            {
                owner.VisitTablePartitionSegmentAttributesItem(node, ctx);

            }

            protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraTablePartitionSegmentAttributesItem node, TContext ctx)
            {
                owner.BeforeChildrenTablePartitionSegmentAttributesItem(node, ctx);

            }

            protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraTablePartitionSegmentAttributesItem node, TContext ctx)
            {
                owner.AfterChildrenTablePartitionSegmentAttributesItem(node, ctx);

            }

            protected override void EnterNode(Miberia.Ora.Sql.Ast.OraTablePartitionSegmentAttributesItem node, TContext ctx)
            {
                owner.EnterNodeTablePartitionSegmentAttributesItem(node, ctx);

            }

            protected override void ExitNode(Miberia.Ora.Sql.Ast.OraTablePartitionSegmentAttributesItem node, TContext ctx)
            {
                owner.ExitNodeTablePartitionSegmentAttributesItem(node, ctx);

            }




        }
        /// <summary>
        /// Forwards hooks for OraOidClause. It is separate from OidIndexClauseDelegate, so OID
        /// clause handlers and OID index clause handlers are distinct owner methods.
        /// </summary>
        private class OidClauseDelegate : AstDelegate<Miberia.Ora.Sql.Ast.OraOidClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public OidClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            /// <summary>
            /// The owner's VisitOidClause receives the node typed as OraOidClause, with ctx passed
            /// on unchanged.
            /// </summary>
            protected override void Visit(Miberia.Ora.Sql.Ast.OraOidClause node, TContext ctx)
            {
                owner.VisitOidClause(node, ctx);

            }

            protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraOidClause node, TContext ctx)
            {
                owner.BeforeChildrenOidClause(node, ctx);

            }

            protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraOidClause node, TContext ctx)
            {
                owner.AfterChildrenOidClause(node, ctx);

            }

            protected override void EnterNode(Miberia.Ora.Sql.Ast.OraOidClause node, TContext ctx)
            {
                owner.EnterNodeOidClause(node, ctx);

            }

            protected override void ExitNode(Miberia.Ora.Sql.Ast.OraOidClause node, TContext ctx)
            {
                owner.ExitNodeOidClause(node, ctx);

            }




        }
        /// <summary>
        /// Forwards hooks for OraOidIndexClause to owner methods ending in OidIndexClause.
        /// </summary>
        private class OidIndexClauseDelegate : AstDelegate<Miberia.Ora.Sql.Ast.OraOidIndexClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public OidIndexClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            protected override void Visit(Miberia.Ora.Sql.Ast.OraOidIndexClause node, TContext ctx)
            {
                owner.VisitOidIndexClause(node, ctx);

            }

            /// <summary>
            /// BeforeChildrenOidIndexClause is the only place where behavior for this hook can be
            /// added. The relay itself does nothing else.
            /// </summary>
            protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraOidIndexClause node, TContext ctx)
            {
                owner.BeforeChildrenOidIndexClause(node, ctx);

            }

            protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraOidIndexClause node, TContext ctx)
            {
                owner.AfterChildrenOidIndexClause(node, ctx);

            }

            protected override void EnterNode(Miberia.Ora.Sql.Ast.OraOidIndexClause node, TContext ctx)
            {
                owner.EnterNodeOidIndexClause(node, ctx);

            }

            protected override void ExitNode(Miberia.Ora.Sql.Ast.OraOidIndexClause node, TContext ctx)
            {
                owner.ExitNodeOidIndexClause(node, ctx);

            }






        }
        /// <summary>
        /// Forwards hooks for OraXmlTypeTable to owner methods ending in XmlTypeTable. It is
        /// distinct from XmlTypeWithStorageDelegate.
        /// </summary>
        private class XmlTypeTableDelegate : AstDelegate<Miberia.Ora.Sql.Ast.OraXmlTypeTable, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public XmlTypeTableDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Relays to VisitXmlTypeTable. The delegate reads nothing from the node, so any
            /// inspection of the table's parts happens in the owner.
            /// </summary>
            protected override void Visit(Miberia.Ora.Sql.Ast.OraXmlTypeTable node, TContext ctx)
            {
                owner.VisitXmlTypeTable(node, ctx);

            }

            protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraXmlTypeTable node, TContext ctx)
            {
                owner.BeforeChildrenXmlTypeTable(node, ctx);

            }

            protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraXmlTypeTable node, TContext ctx)
            {
                owner.AfterChildrenXmlTypeTable(node, ctx);

            }

            protected override void EnterNode(Miberia.Ora.Sql.Ast.OraXmlTypeTable node, TContext ctx)
            {
                owner.EnterNodeXmlTypeTable(node, ctx);

            }

            protected override void ExitNode(Miberia.Ora.Sql.Ast.OraXmlTypeTable node, TContext ctx)
            {
                owner.ExitNodeXmlTypeTable(node, ctx);

            }






        }
        /// <summary>
        /// Forwards hooks for OraXmlTypeWithStorage. It has its own owner methods, so handling the
        /// storage node does not depend on the XmlTypeTable handlers.
        /// </summary>
        private class XmlTypeWithStorageDelegate : AstDelegate<Miberia.Ora.Sql.Ast.OraXmlTypeWithStorage, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public XmlTypeWithStorageDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            protected override void Visit(Miberia.Ora.Sql.Ast.OraXmlTypeWithStorage node, TContext ctx)
            {
                owner.VisitXmlTypeWithStorage(node, ctx);

            }

            protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraXmlTypeWithStorage node, TContext ctx)
            {
                owner.BeforeChildrenXmlTypeWithStorage(node, ctx);

            }

            protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraXmlTypeWithStorage node, TContext ctx)
            {
                owner.AfterChildrenXmlTypeWithStorage(node, ctx);

            }

            protected override void EnterNode(Miberia.Ora.Sql.Ast.OraXmlTypeWithStorage node, TContext ctx)
            {
                owner.EnterNodeXmlTypeWithStorage(node, ctx);

            }

            /// <summary>
            /// Goes to ExitNodeXmlTypeWithStorage. Pairing this with EnterNodeXmlTypeWithStorage,
            /// if a handler needs both, is the owner's concern.
            /// </summary>
            protected override void ExitNode(Miberia.Ora.Sql.Ast.OraXmlTypeWithStorage node, TContext ctx)
            {
                owner.ExitNodeXmlTypeWithStorage(node, ctx);

            }




        }




        private partial class AssociatesStatisticsTriggerEventDelegate : AstDelegate<Miberia.Ora.Sql.Ast.OraAssociatesStatisticsTriggerEvent, TContext>
        {
            /// <summary>
            /// Holds the provider that receives this delegate's calls. It is readonly, so it cannot
            /// be swapped after construction.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// Passes request to the AstDelegate base and keeps owner. A null owner is not rejected
            /// and would make the first forwarded hook throw NullReferenceException.
            /// </summary>
            public AssociatesStatisticsTriggerEventDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Forwards OraAssociatesStatisticsTriggerEvent nodes to
            /// VisitAssociatesStatisticsTriggerEvent, with the node already typed, so no cast is
            /// needed.
            /// </summary>
            protected override void Visit(Miberia.Ora.Sql.Ast.OraAssociatesStatisticsTriggerEvent node, TContext ctx)
            {
                owner.VisitAssociatesStatisticsTriggerEvent(node, ctx);

            }

            /// <summary>
            /// Relays to BeforeChildrenAssociatesStatisticsTriggerEvent. As with every hook in
            /// these delegates, the call returns nothing and its effects are whatever the owner
            /// does.
            /// </summary>
            protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraAssociatesStatisticsTriggerEvent node, TContext ctx)
            {
                owner.BeforeChildrenAssociatesStatisticsTriggerEvent(node, ctx);

            }




        }



    }
}
