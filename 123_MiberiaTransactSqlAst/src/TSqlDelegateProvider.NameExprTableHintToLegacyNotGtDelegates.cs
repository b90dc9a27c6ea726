/*
 * Routes the visitor's hook calls for individual T-SQL AST node types to per-type handler methods
 * on the enclosing TSqlDelegateProvider. Each nested class derives from AstDelegate for one node
 * type and overrides hook methods such as Visit, BeforeChildren, AfterChildren, EnterNode and
 * ExitNode. Each override only calls the owner's method named after the hook and the node type,
 * passing the node and context through. The classes that declare a constructor take the owning
 * provider and a VisitorRequest; they keep the provider in a readonly field and hand the request
 * to the AstDelegate base. When and in what order the hooks fire is decided by AstDelegate, not by
 * anything here.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
        private partial class NameExprTableHintDelegate : AstDelegate<TSqlNameExprTableHint, TContext>
        {
            /// <summary>
            /// TSqlNameExprTableHint nodes reach the provider through this delegate. Each override
            /// pairs a hook with the handler of the same prefix, so Visit goes to
            /// VisitNameExprTableHint and to no other node type's handler.
            /// </summary>
            protected override void Visit(TSqlNameExprTableHint node, TContext ctx)
            {
                this.owner.VisitNameExprTableHint(node, ctx);
            }

            /// <summary>
            /// Apart from the hook name, this and its sibling overrides have the same body, so they
            /// differ only in which provider handler receives the node.
            /// </summary>
            protected override void BeforeChildren(TSqlNameExprTableHint node, TContext ctx)
            {
                this.owner.BeforeChildrenNameExprTableHint(node, ctx);
            }

            protected override void AfterChildren(TSqlNameExprTableHint node, TContext ctx)
            {
                this.owner.AfterChildrenNameExprTableHint(node, ctx);
            }

            /// <summary>
            /// The node and ctx go to EnterNodeNameExprTableHint as they are, so the provider
            /// handler sees exactly what the base class passed in.
            /// </summary>
            protected override void EnterNode(TSqlNameExprTableHint node, TContext ctx)
            {
                this.owner.EnterNodeNameExprTableHint(node, ctx);
            }

            protected override void ExitNode(TSqlNameExprTableHint node, TContext ctx)
            {
                this.owner.ExitNodeNameExprTableHint(node, ctx);
            }
        }

        /// <summary>
        /// Binds TSqlNoExpandHint to the provider's NoExpandHint handlers. It has the same shape as
        /// every other constructor-bearing delegate here: one owner field, a constructor and hook
        /// overrides.
        /// </summary>
        private class NoExpandHintDelegate : AstDelegate<TSqlNoExpandHint, TContext>
        {
            /// <summary>
            /// Readonly, so after construction the delegate always forwards to the same provider
            /// instance.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The owner supplies the handlers. The request is not used here beyond being passed to
            /// the AstDelegate base constructor.
            /// </summary>
            public NoExpandHintDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// A direct call to VisitNoExpandHint, with no null check or type test before it.
            /// </summary>
            protected override void Visit(TSqlNoExpandHint node, TContext ctx)
            {
                this.owner.VisitNoExpandHint(node, ctx);
            }

            protected override void BeforeChildren(TSqlNoExpandHint node, TContext ctx)
            {
                this.owner.BeforeChildrenNoExpandHint(node, ctx);
            }

            protected override void AfterChildren(TSqlNoExpandHint node, TContext ctx)
            {
                this.owner.AfterChildrenNoExpandHint(node, ctx);
            }

            protected override void EnterNode(TSqlNoExpandHint node, TContext ctx)
            {
                this.owner.EnterNodeNoExpandHint(node, ctx);
            }

            protected override void ExitNode(TSqlNoExpandHint node, TContext ctx)
            {
                this.owner.ExitNodeNoExpandHint(node, ctx);
            }
        }

        /// <summary>
        /// Connects TSqlNoExpandValue nodes to the provider's NoExpandValue handlers; the delegate
        /// holds no state of its own beyond the owner reference.
        /// </summary>
        private class NoExpandValueDelegate : AstDelegate<TSqlNoExpandValue, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider for later hook calls. Because every override goes through owner,
            /// a delegate built with a null owner would fail at its first hook call rather than
            /// here.
            /// </summary>
            public NoExpandValueDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitNoExpandValue. Only the generic node type TSqlNoExpandValue is
            /// accepted, as fixed by the AstDelegate type argument.
            /// </summary>
            protected override void Visit(TSqlNoExpandValue node, TContext ctx)
            {
                this.owner.VisitNoExpandValue(node, ctx);
            }

            protected override void BeforeChildren(TSqlNoExpandValue node, TContext ctx)
            {
                this.owner.BeforeChildrenNoExpandValue(node, ctx);
            }

            protected override void AfterChildren(TSqlNoExpandValue node, TContext ctx)
            {
                this.owner.AfterChildrenNoExpandValue(node, ctx);
            }

            protected override void EnterNode(TSqlNoExpandValue node, TContext ctx)
            {
                this.owner.EnterNodeNoExpandValue(node, ctx);
            }

            protected override void ExitNode(TSqlNoExpandValue node, TContext ctx)
            {
                this.owner.ExitNodeNoExpandValue(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlStandAloneTableHint. Each of its overrides maps to the
        /// StandAloneTableHint handler with the same hook prefix.
        /// </summary>
        private class StandAloneTableHintDelegate : AstDelegate<TSqlStandAloneTableHint, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Same binding as the other delegates: the provider is kept for forwarding, and the
            /// request goes to the base.
            /// </summary>
            public StandAloneTableHintDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlStandAloneTableHint node, TContext ctx)
            {
                this.owner.VisitStandAloneTableHint(node, ctx);
            }

            /// <summary>
            /// BeforeChildren and AfterChildren are separate overrides here, so the provider can
            /// act at both points for this node type.
            /// </summary>
            protected override void BeforeChildren(TSqlStandAloneTableHint node, TContext ctx)
            {
                this.owner.BeforeChildrenStandAloneTableHint(node, ctx);
            }

            protected override void AfterChildren(TSqlStandAloneTableHint node, TContext ctx)
            {
                this.owner.AfterChildrenStandAloneTableHint(node, ctx);
            }

            protected override void EnterNode(TSqlStandAloneTableHint node, TContext ctx)
            {
                this.owner.EnterNodeStandAloneTableHint(node, ctx);
            }

            protected override void ExitNode(TSqlStandAloneTableHint node, TContext ctx)
            {
                this.owner.ExitNodeStandAloneTableHint(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlGroupHint that forwards every override to the provider's GroupHint
        /// handlers.
        /// </summary>
        private class GroupHintDelegate : AstDelegate<TSqlGroupHint, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The provider becomes the single forwarding target for all hooks of this delegate.
            /// </summary>
            public GroupHintDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlGroupHint node, TContext ctx)
            {
                this.owner.VisitGroupHint(node, ctx);
            }

            protected override void BeforeChildren(TSqlGroupHint node, TContext ctx)
            {
                this.owner.BeforeChildrenGroupHint(node, ctx);
            }

            protected override void AfterChildren(TSqlGroupHint node, TContext ctx)
            {
                this.owner.AfterChildrenGroupHint(node, ctx);
            }

            /// <summary>
            /// EnterNode and ExitNode each reach their own provider handler, EnterNodeGroupHint and
            /// ExitNodeGroupHint.
            /// </summary>
            protected override void EnterNode(TSqlGroupHint node, TContext ctx)
            {
                this.owner.EnterNodeGroupHint(node, ctx);
            }

            protected override void ExitNode(TSqlGroupHint node, TContext ctx)
            {
                this.owner.ExitNodeGroupHint(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlNameExprQueryHint; the provider handlers follow the pattern hook name
        /// plus NameExprQueryHint.
        /// </summary>
        private class NameExprQueryHintDelegate : AstDelegate<TSqlNameExprQueryHint, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Keeps the provider reference; nothing else is set up in the constructor.
            /// </summary>
            public NameExprQueryHintDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlNameExprQueryHint node, TContext ctx)
            {
                this.owner.VisitNameExprQueryHint(node, ctx);
            }

            /// <summary>
            /// Forwards without adding any work before or after the provider call, so any behavior
            /// for this hook lives entirely in the provider.
            /// </summary>
            protected override void BeforeChildren(TSqlNameExprQueryHint node, TContext ctx)
            {
                this.owner.BeforeChildrenNameExprQueryHint(node, ctx);
            }

            protected override void AfterChildren(TSqlNameExprQueryHint node, TContext ctx)
            {
                this.owner.AfterChildrenNameExprQueryHint(node, ctx);
            }

            protected override void EnterNode(TSqlNameExprQueryHint node, TContext ctx)
            {
                this.owner.EnterNodeNameExprQueryHint(node, ctx);
            }

            protected override void ExitNode(TSqlNameExprQueryHint node, TContext ctx)
            {
                this.owner.ExitNodeNameExprQueryHint(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlOptimizeForQueryHint. Like its neighbors, it passes nodes and context
        /// unchanged to same-named provider methods.
        /// </summary>
        private class OptimizeForQueryHintDelegate : AstDelegate<TSqlOptimizeForQueryHint, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Captures the provider and forwards the request to the base AstDelegate constructor.
            /// </summary>
            public OptimizeForQueryHintDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlOptimizeForQueryHint node, TContext ctx)
            {
                this.owner.VisitOptimizeForQueryHint(node, ctx);
            }

            protected override void BeforeChildren(TSqlOptimizeForQueryHint node, TContext ctx)
            {
                this.owner.BeforeChildrenOptimizeForQueryHint(node, ctx);
            }

            /// <summary>
            /// Calls AfterChildrenOptimizeForQueryHint. Whether child nodes have actually been
            /// visited at this point depends on how AstDelegate drives the hooks.
            /// </summary>
            protected override void AfterChildren(TSqlOptimizeForQueryHint node, TContext ctx)
            {
                this.owner.AfterChildrenOptimizeForQueryHint(node, ctx);
            }

            protected override void EnterNode(TSqlOptimizeForQueryHint node, TContext ctx)
            {
                this.owner.EnterNodeOptimizeForQueryHint(node, ctx);
            }

            protected override void ExitNode(TSqlOptimizeForQueryHint node, TContext ctx)
            {
                this.owner.ExitNodeOptimizeForQueryHint(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlOptimizeForUnknown. Each override targets the OptimizeForUnknown
        /// handler with the matching hook prefix.
        /// </summary>
        private class OptimizeForUnknownDelegate : AstDelegate<TSqlOptimizeForUnknown, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The provider passed here receives every hook call made on this delegate.
            /// </summary>
            public OptimizeForUnknownDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The context is passed by value of its reference or struct exactly as received; this
            /// override does not copy or replace it.
            /// </summary>
            protected override void Visit(TSqlOptimizeForUnknown node, TContext ctx)
            {
                this.owner.VisitOptimizeForUnknown(node, ctx);
            }

            protected override void BeforeChildren(TSqlOptimizeForUnknown node, TContext ctx)
            {
                this.owner.BeforeChildrenOptimizeForUnknown(node, ctx);
            }

            protected override void AfterChildren(TSqlOptimizeForUnknown node, TContext ctx)
            {
                this.owner.AfterChildrenOptimizeForUnknown(node, ctx);
            }

            protected override void EnterNode(TSqlOptimizeForUnknown node, TContext ctx)
            {
                this.owner.EnterNodeOptimizeForUnknown(node, ctx);
            }

            protected override void ExitNode(TSqlOptimizeForUnknown node, TContext ctx)
            {
                this.owner.ExitNodeOptimizeForUnknown(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlOptimizeForVariable; its items have a separate delegate below, so each
        /// level of the tree gets its own provider handlers.
        /// </summary>
        private class OptimizeForVariableDelegate : AstDelegate<TSqlOptimizeForVariable, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider so that all five overrides share one forwarding target.
            /// </summary>
            public OptimizeForVariableDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlOptimizeForVariable node, TContext ctx)
            {
                this.owner.VisitOptimizeForVariable(node, ctx);
            }

            protected override void BeforeChildren(TSqlOptimizeForVariable node, TContext ctx)
            {
                this.owner.BeforeChildrenOptimizeForVariable(node, ctx);
            }

            protected override void AfterChildren(TSqlOptimizeForVariable node, TContext ctx)
            {
                this.owner.AfterChildrenOptimizeForVariable(node, ctx);
            }

            /// <summary>
            /// Forwards EnterNode for this node type only; entry into its
            /// TSqlOptimizeForVariableItem children is handled by OptimizeForVariableItemDelegate.
            /// </summary>
            protected override void EnterNode(TSqlOptimizeForVariable node, TContext ctx)
            {
                this.owner.EnterNodeOptimizeForVariable(node, ctx);
            }

            protected override void ExitNode(TSqlOptimizeForVariable node, TContext ctx)
            {
                this.owner.ExitNodeOptimizeForVariable(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlOptimizeForVariableItem. It forwards to the OptimizeForVariableItem
        /// handlers in the same way the parent delegate does.
        /// </summary>
        private class OptimizeForVariableItemDelegate : AstDelegate<TSqlOptimizeForVariableItem, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Same constructor contract as the others: the owner is retained, and the request goes
            /// to AstDelegate.
            /// </summary>
            public OptimizeForVariableItemDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlOptimizeForVariableItem node, TContext ctx)
            {
                this.owner.VisitOptimizeForVariableItem(node, ctx);
            }

            protected override void BeforeChildren(TSqlOptimizeForVariableItem node, TContext ctx)
            {
                this.owner.BeforeChildrenOptimizeForVariableItem(node, ctx);
            }

            /// <summary>
            /// Calls AfterChildrenOptimizeForVariableItem with the unchanged node and context.
            /// </summary>
            protected override void AfterChildren(TSqlOptimizeForVariableItem node, TContext ctx)
            {
                this.owner.AfterChildrenOptimizeForVariableItem(node, ctx);
            }

            protected override void EnterNode(TSqlOptimizeForVariableItem node, TContext ctx)
            {
                this.owner.EnterNodeOptimizeForVariableItem(node, ctx);
            }

            protected override void ExitNode(TSqlOptimizeForVariableItem node, TContext ctx)
            {
                this.owner.ExitNodeOptimizeForVariableItem(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlTableQueryHint, mapping each hook to the provider method of the form
        /// hook name plus TableQueryHint.
        /// </summary>
        private class TableQueryHintDelegate : AstDelegate<TSqlTableQueryHint, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Binds the delegate to one provider; the readonly field prevents rebinding later.
            /// </summary>
            public TableQueryHintDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlTableQueryHint node, TContext ctx)
            {
                this.owner.VisitTableQueryHint(node, ctx);
            }

            protected override void BeforeChildren(TSqlTableQueryHint node, TContext ctx)
            {
                this.owner.BeforeChildrenTableQueryHint(node, ctx);
            }

            protected override void AfterChildren(TSqlTableQueryHint node, TContext ctx)
            {
                this.owner.AfterChildrenTableQueryHint(node, ctx);
            }

            protected override void EnterNode(TSqlTableQueryHint node, TContext ctx)
            {
                this.owner.EnterNodeTableQueryHint(node, ctx);
            }

            /// <summary>
            /// Forwards ExitNode to ExitNodeTableQueryHint with no extra work around the call.
            /// </summary>
            protected override void ExitNode(TSqlTableQueryHint node, TContext ctx)
            {
                this.owner.ExitNodeTableQueryHint(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlUnionJoinHint that forwards to the provider's UnionJoinHint handlers.
        /// </summary>
        private class UnionJoinHintDelegate : AstDelegate<TSqlUnionJoinHint, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Keeps the provider and passes the request on to the base.
            /// </summary>
            public UnionJoinHintDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit goes to VisitUnionJoinHint; an exception thrown there propagates out of this
            /// override unhandled.
            /// </summary>
            protected override void Visit(TSqlUnionJoinHint node, TContext ctx)
            {
                this.owner.VisitUnionJoinHint(node, ctx);
            }

            protected override void BeforeChildren(TSqlUnionJoinHint node, TContext ctx)
            {
                this.owner.BeforeChildrenUnionJoinHint(node, ctx);
            }

            protected override void AfterChildren(TSqlUnionJoinHint node, TContext ctx)
            {
                this.owner.AfterChildrenUnionJoinHint(node, ctx);
            }

            protected override void EnterNode(TSqlUnionJoinHint node, TContext ctx)
            {
                this.owner.EnterNodeUnionJoinHint(node, ctx);
            }

            protected override void ExitNode(TSqlUnionJoinHint node, TContext ctx)
            {
                this.owner.ExitNodeUnionJoinHint(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlUseHintName, forwarding every hook to its UseHintName counterpart on
        /// the provider.
        /// </summary>
        private class UseHintNameDelegate : AstDelegate<TSqlUseHintName, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Keeps the provider as the forwarding target; the request is handed to AstDelegate.
            /// </summary>
            public UseHintNameDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlUseHintName node, TContext ctx)
            {
                this.owner.VisitUseHintName(node, ctx);
            }

            protected override void BeforeChildren(TSqlUseHintName node, TContext ctx)
            {
                this.owner.BeforeChildrenUseHintName(node, ctx);
            }

            /// <summary>
            /// Calls AfterChildrenUseHintName, passing the node and context through directly.
            /// </summary>
            protected override void AfterChildren(TSqlUseHintName node, TContext ctx)
            {
                this.owner.AfterChildrenUseHintName(node, ctx);
            }

            protected override void EnterNode(TSqlUseHintName node, TContext ctx)
            {
                this.owner.EnterNodeUseHintName(node, ctx);
            }

            protected override void ExitNode(TSqlUseHintName node, TContext ctx)
            {
                this.owner.ExitNodeUseHintName(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlUsePlanN. Its handler names are formed by adding UsePlanN to each hook
        /// name.
        /// </summary>
        private class UsePlanNDelegate : AstDelegate<TSqlUsePlanN, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Binds the owner; the request is passed to the base unchanged.
            /// </summary>
            public UsePlanNDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlUsePlanN node, TContext ctx)
            {
                this.owner.VisitUsePlanN(node, ctx);
            }

            /// <summary>
            /// Forwards BeforeChildren to BeforeChildrenUsePlanN.
            /// </summary>
            protected override void BeforeChildren(TSqlUsePlanN node, TContext ctx)
            {
                this.owner.BeforeChildrenUsePlanN(node, ctx);
            }

            protected override void AfterChildren(TSqlUsePlanN node, TContext ctx)
            {
                this.owner.AfterChildrenUsePlanN(node, ctx);
            }

            protected override void EnterNode(TSqlUsePlanN node, TContext ctx)
            {
                this.owner.EnterNodeUsePlanN(node, ctx);
            }

            protected override void ExitNode(TSqlUsePlanN node, TContext ctx)
            {
                this.owner.ExitNodeUsePlanN(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlQueryHintOption, forwarding to the QueryHintOption handlers on the
        /// provider.
        /// </summary>
        private class QueryHintOptionDelegate : AstDelegate<TSqlQueryHintOption, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider reference used by every override below.
            /// </summary>
            public QueryHintOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlQueryHintOption node, TContext ctx)
            {
                this.owner.VisitQueryHintOption(node, ctx);
            }

            protected override void BeforeChildren(TSqlQueryHintOption node, TContext ctx)
            {
                this.owner.BeforeChildrenQueryHintOption(node, ctx);
            }

            protected override void AfterChildren(TSqlQueryHintOption node, TContext ctx)
            {
                this.owner.AfterChildrenQueryHintOption(node, ctx);
            }

            protected override void EnterNode(TSqlQueryHintOption node, TContext ctx)
            {
                this.owner.EnterNodeQueryHintOption(node, ctx);
            }

            /// <summary>
            /// ExitNode goes to ExitNodeQueryHintOption without any extra work.
            /// </summary>
            protected override void ExitNode(TSqlQueryHintOption node, TContext ctx)
            {
                this.owner.ExitNodeQueryHintOption(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlInsertBodyStatement. InsertIntoBodyStatement has a separate delegate
        /// below, so the two node types reach different provider handlers.
        /// </summary>
        private class InsertBodyStatementDelegate : AstDelegate<TSqlInsertBodyStatement, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Keeps the owner; the request goes to AstDelegate.
            /// </summary>
            public InsertBodyStatementDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit to VisitInsertBodyStatement with the node typed as
            /// TSqlInsertBodyStatement.
            /// </summary>
            protected override void Visit(TSqlInsertBodyStatement node, TContext ctx)
            {
                this.owner.VisitInsertBodyStatement(node, ctx);
            }

            protected override void BeforeChildren(TSqlInsertBodyStatement node, TContext ctx)
            {
                this.owner.BeforeChildrenInsertBodyStatement(node, ctx);
            }

            protected override void AfterChildren(TSqlInsertBodyStatement node, TContext ctx)
            {
                this.owner.AfterChildrenInsertBodyStatement(node, ctx);
            }

            protected override void EnterNode(TSqlInsertBodyStatement node, TContext ctx)
            {
                this.owner.EnterNodeInsertBodyStatement(node, ctx);
            }

            protected override void ExitNode(TSqlInsertBodyStatement node, TContext ctx)
            {
                this.owner.ExitNodeInsertBodyStatement(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlInsertIntoBodyStatement, mapping each hook to the
        /// InsertIntoBodyStatement handler of the same prefix.
        /// </summary>
        private class InsertIntoBodyStatementDelegate : AstDelegate<TSqlInsertIntoBodyStatement, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Binds the provider for this delegate's lifetime.
            /// </summary>
            public InsertIntoBodyStatementDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlInsertIntoBodyStatement node, TContext ctx)
            {
                this.owner.VisitInsertIntoBodyStatement(node, ctx);
            }

            protected override void BeforeChildren(TSqlInsertIntoBodyStatement node, TContext ctx)
            {
                this.owner.BeforeChildrenInsertIntoBodyStatement(node, ctx);
            }

            protected override void AfterChildren(TSqlInsertIntoBodyStatement node, TContext ctx)
            {
                this.owner.AfterChildrenInsertIntoBodyStatement(node, ctx);
            }

            /// <summary>
            /// Calls EnterNodeInsertIntoBodyStatement, passing the node and context on directly.
            /// </summary>
            protected override void EnterNode(TSqlInsertIntoBodyStatement node, TContext ctx)
            {
                this.owner.EnterNodeInsertIntoBodyStatement(node, ctx);
            }

            protected override void ExitNode(TSqlInsertIntoBodyStatement node, TContext ctx)
            {
                this.owner.ExitNodeInsertIntoBodyStatement(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlInsertIntoExecute that forwards every hook to the provider's
        /// InsertIntoExecute handlers.
        /// </summary>
        private class InsertIntoExecuteDelegate : AstDelegate<TSqlInsertIntoExecute, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner and passes the request on to the base constructor.
            /// </summary>
            public InsertIntoExecuteDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlInsertIntoExecute node, TContext ctx)
            {
                this.owner.VisitInsertIntoExecute(node, ctx);
            }

            protected override void BeforeChildren(TSqlInsertIntoExecute node, TContext ctx)
            {
                this.owner.BeforeChildrenInsertIntoExecute(node, ctx);
            }

            /// <summary>
            /// AfterChildren goes to AfterChildrenInsertIntoExecute.
            /// </summary>
            protected override void AfterChildren(TSqlInsertIntoExecute node, TContext ctx)
            {
                this.owner.AfterChildrenInsertIntoExecute(node, ctx);
            }

            protected override void EnterNode(TSqlInsertIntoExecute node, TContext ctx)
            {
                this.owner.EnterNodeInsertIntoExecute(node, ctx);
            }

            protected override void ExitNode(TSqlInsertIntoExecute node, TContext ctx)
            {
                this.owner.ExitNodeInsertIntoExecute(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlInsertIntoValues. Unlike the other delegates, every override casts the
        /// node to SqlInsertIntoValues before forwarding, so its provider handlers work on the
        /// SqlInsertIntoValues type rather than the TSql-prefixed one.
        /// </summary>
        private class InsertIntoValuesDelegate : AstDelegate<TSqlInsertIntoValues, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Same binding as the others: the owner is kept, and the request goes to AstDelegate.
            /// </summary>
            public InsertIntoValuesDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The cast to SqlInsertIntoValues makes this call bind to the provider's
            /// VisitInsertIntoValues that accepts that type. If the cast were removed, the call
            /// would need an overload taking TSqlInsertIntoValues.
            /// </summary>
            protected override void Visit(TSqlInsertIntoValues node, TContext ctx)
            {
                this.owner.VisitInsertIntoValues((SqlInsertIntoValues)node, ctx);
            }

            /// <summary>
            /// Uses the same cast as Visit, so all hooks for this node hand the provider a node of
            /// the same static type.
            /// </summary>
            protected override void BeforeChildren(TSqlInsertIntoValues node, TContext ctx)
            {
                this.owner.BeforeChildrenInsertIntoValues((SqlInsertIntoValues)node, ctx);
            }

            /// <summary>
            /// Casts again before AfterChildrenInsertIntoValues; each override casts on its own,
            /// with no shared cached value.
            /// </summary>
            protected override void AfterChildren(TSqlInsertIntoValues node, TContext ctx)
            {
                this.owner.AfterChildrenInsertIntoValues((SqlInsertIntoValues)node, ctx);
            }

            /// <summary>
            /// EnterNode forwards the cast node, keeping it consistent with the other hooks of this
            /// delegate.
            /// </summary>
            protected override void EnterNode(TSqlInsertIntoValues node, TContext ctx)
            {
                this.owner.EnterNodeInsertIntoValues((SqlInsertIntoValues)node, ctx);
            }

            /// <summary>
            /// ExitNode uses the same SqlInsertIntoValues cast before calling
            /// ExitNodeInsertIntoValues.
            /// </summary>
            protected override void ExitNode(TSqlInsertIntoValues node, TContext ctx)
            {
                this.owner.ExitNodeInsertIntoValues((SqlInsertIntoValues)node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlInsertionTargetVariable that forwards to the InsertionTargetVariable
        /// handlers, with no cast.
        /// </summary>
        private class InsertionTargetVariableDelegate : AstDelegate<TSqlInsertionTargetVariable, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Keeps the owner; the request goes to the base.
            /// </summary>
            public InsertionTargetVariableDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlInsertionTargetVariable node, TContext ctx)
            {
                this.owner.VisitInsertionTargetVariable(node, ctx);
            }

            protected override void BeforeChildren(TSqlInsertionTargetVariable node, TContext ctx)
            {
                this.owner.BeforeChildrenInsertionTargetVariable(node, ctx);
            }

            protected override void AfterChildren(TSqlInsertionTargetVariable node, TContext ctx)
            {
                this.owner.AfterChildrenInsertionTargetVariable(node, ctx);
            }

            /// <summary>
            /// Calls EnterNodeInsertionTargetVariable with the node and context as received.
            /// </summary>
            protected override void EnterNode(TSqlInsertionTargetVariable node, TContext ctx)
            {
                this.owner.EnterNodeInsertionTargetVariable(node, ctx);
            }

            protected override void ExitNode(TSqlInsertionTargetVariable node, TContext ctx)
            {
                this.owner.ExitNodeInsertionTargetVariable(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlAtName, mapping each hook to the provider method of the form hook name
        /// plus AtName.
        /// </summary>
        private class AtNameDelegate : AstDelegate<TSqlAtName, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Binds the provider used by every override of this delegate.
            /// </summary>
            public AtNameDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlAtName node, TContext ctx)
            {
                this.owner.VisitAtName(node, ctx);
            }

            protected override void BeforeChildren(TSqlAtName node, TContext ctx)
            {
                this.owner.BeforeChildrenAtName(node, ctx);
            }

            protected override void AfterChildren(TSqlAtName node, TContext ctx)
            {
                this.owner.AfterChildrenAtName(node, ctx);
            }

            /// <summary>
            /// Forwards EnterNode to EnterNodeAtName.
            /// </summary>
            protected override void EnterNode(TSqlAtName node, TContext ctx)
            {
                this.owner.EnterNodeAtName(node, ctx);
            }

            protected override void ExitNode(TSqlAtName node, TContext ctx)
            {
                this.owner.ExitNodeAtName(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlBracketedIdent that forwards to the BracketedIdent handlers on the
        /// provider.
        /// </summary>
        private class BracketedIdentDelegate : AstDelegate<TSqlBracketedIdent, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Keeps the owner and passes the request on to AstDelegate.
            /// </summary>
            public BracketedIdentDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlBracketedIdent node, TContext ctx)
            {
                this.owner.VisitBracketedIdent(node, ctx);
            }

            protected override void BeforeChildren(TSqlBracketedIdent node, TContext ctx)
            {
                this.owner.BeforeChildrenBracketedIdent(node, ctx);
            }

            /// <summary>
            /// AfterChildren goes to AfterChildrenBracketedIdent without any extra work.
            /// </summary>
            protected override void AfterChildren(TSqlBracketedIdent node, TContext ctx)
            {
                this.owner.AfterChildrenBracketedIdent(node, ctx);
            }

            protected override void EnterNode(TSqlBracketedIdent node, TContext ctx)
            {
                this.owner.EnterNodeBracketedIdent(node, ctx);
            }

            protected override void ExitNode(TSqlBracketedIdent node, TContext ctx)
            {
                this.owner.ExitNodeBracketedIdent(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlDotSimpleName, forwarding each hook to its DotSimpleName counterpart.
        /// </summary>
        private class DotSimpleNameDelegate : AstDelegate<TSqlDotSimpleName, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider; nothing else is initialized here.
            /// </summary>
            public DotSimpleNameDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlDotSimpleName node, TContext ctx)
            {
                this.owner.VisitDotSimpleName(node, ctx);
            }

            protected override void BeforeChildren(TSqlDotSimpleName node, TContext ctx)
            {
                this.owner.BeforeChildrenDotSimpleName(node, ctx);
            }

            protected override void AfterChildren(TSqlDotSimpleName node, TContext ctx)
            {
                this.owner.AfterChildrenDotSimpleName(node, ctx);
            }

            protected override void EnterNode(TSqlDotSimpleName node, TContext ctx)
            {
                this.owner.EnterNodeDotSimpleName(node, ctx);
            }

            /// <summary>
            /// ExitNode goes to ExitNodeDotSimpleName.
            /// </summary>
            protected override void ExitNode(TSqlDotSimpleName node, TContext ctx)
            {
                this.owner.ExitNodeDotSimpleName(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlStringLiteralAliasIdent that forwards every hook to the
        /// StringLiteralAliasIdent handlers.
        /// </summary>
        private class StringLiteralAliasIdentDelegate : AstDelegate<TSqlStringLiteralAliasIdent, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Binds the owner and passes the request on to the base constructor.
            /// </summary>
            public StringLiteralAliasIdentDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit goes to VisitStringLiteralAliasIdent with the node and context unchanged.
            /// </summary>
            protected override void Visit(TSqlStringLiteralAliasIdent node, TContext ctx)
            {
                this.owner.VisitStringLiteralAliasIdent(node, ctx);
            }

            protected override void BeforeChildren(TSqlStringLiteralAliasIdent node, TContext ctx)
            {
                this.owner.BeforeChildrenStringLiteralAliasIdent(node, ctx);
            }

            protected override void AfterChildren(TSqlStringLiteralAliasIdent node, TContext ctx)
            {
                this.owner.AfterChildrenStringLiteralAliasIdent(node, ctx);
            }

            protected override void EnterNode(TSqlStringLiteralAliasIdent node, TContext ctx)
            {
                this.owner.EnterNodeStringLiteralAliasIdent(node, ctx);
            }

            protected override void ExitNode(TSqlStringLiteralAliasIdent node, TContext ctx)
            {
                this.owner.ExitNodeStringLiteralAliasIdent(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlSysName, mapping each hook to the provider's SysName handler of the
        /// same prefix.
        /// </summary>
        private class SysNameDelegate : AstDelegate<TSqlSysName, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Keeps the provider; the request is handed to AstDelegate.
            /// </summary>
            public SysNameDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlSysName node, TContext ctx)
            {
                this.owner.VisitSysName(node, ctx);
            }

            protected override void BeforeChildren(TSqlSysName node, TContext ctx)
            {
                this.owner.BeforeChildrenSysName(node, ctx);
            }

            /// <summary>
            /// Forwards AfterChildren to AfterChildrenSysName.
            /// </summary>
            protected override void AfterChildren(TSqlSysName node, TContext ctx)
            {
                this.owner.AfterChildrenSysName(node, ctx);
            }

            protected override void EnterNode(TSqlSysName node, TContext ctx)
            {
                this.owner.EnterNodeSysName(node, ctx);
            }

            protected override void ExitNode(TSqlSysName node, TContext ctx)
            {
                this.owner.ExitNodeSysName(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlCompoundAssignmentOperator that forwards to the
        /// CompoundAssignmentOperator handlers on the provider.
        /// </summary>
        private class CompoundAssignmentOperatorDelegate : AstDelegate<TSqlCompoundAssignmentOperator, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner so the five overrides below can call into the provider.
            /// </summary>
            public CompoundAssignmentOperatorDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlCompoundAssignmentOperator node, TContext ctx)
            {
                this.owner.VisitCompoundAssignmentOperator(node, ctx);
            }

            protected override void BeforeChildren(TSqlCompoundAssignmentOperator node, TContext ctx)
            {
                this.owner.BeforeChildrenCompoundAssignmentOperator(node, ctx);
            }

            protected override void AfterChildren(TSqlCompoundAssignmentOperator node, TContext ctx)
            {
                this.owner.AfterChildrenCompoundAssignmentOperator(node, ctx);
            }

            protected override void EnterNode(TSqlCompoundAssignmentOperator node, TContext ctx)
            {
                this.owner.EnterNodeCompoundAssignmentOperator(node, ctx);
            }

            /// <summary>
            /// ExitNode goes to ExitNodeCompoundAssignmentOperator with no extra work.
            /// </summary>
            protected override void ExitNode(TSqlCompoundAssignmentOperator node, TContext ctx)
            {
                this.owner.ExitNodeCompoundAssignmentOperator(node, ctx);
            }
        }

        private partial class LegacyNotGtDelegate : AstDelegate<TSqlLegacyNotGt, TContext>
        {
            /// <summary>
            /// Owner reference for the TSqlLegacyNotGt delegate. In this declaration it backs four
            /// overrides, Visit, BeforeChildren, AfterChildren and EnterNode, each calling the
            /// LegacyNotGt handler with the matching prefix.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Binds the provider for the LegacyNotGt hooks; the request goes to AstDelegate as in
            /// the other delegates.
            /// </summary>
            public LegacyNotGtDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit to VisitLegacyNotGt with the node and context unchanged.
            /// </summary>
            protected override void Visit(TSqlLegacyNotGt node, TContext ctx)
            {
                this.owner.VisitLegacyNotGt(node, ctx);
            }

            protected override void BeforeChildren(TSqlLegacyNotGt node, TContext ctx)
            {
                this.owner.BeforeChildrenLegacyNotGt(node, ctx);
            }

            protected override void AfterChildren(TSqlLegacyNotGt node, TContext ctx)
            {
                this.owner.AfterChildrenLegacyNotGt(node, ctx);
            }

            /// <summary>
            /// EnterNode goes to EnterNodeLegacyNotGt. No ExitNode override is declared in this
            /// body, so this is the last LegacyNotGt hook defined here.
            /// </summary>
            protected override void EnterNode(TSqlLegacyNotGt node, TContext ctx)
            {
                this.owner.EnterNodeLegacyNotGt(node, ctx);
            }
        }
    }
}
