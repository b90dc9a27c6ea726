/*
 * Connects syntax-tree node types to the enclosing OraDelegateProvider<TContext>, with one nested
 * AstDelegate<TNode, TContext> subclass per node type. Every hook override here does nothing but
 * call the owner method named after the hook and the node, passing node and context on unchanged.
 * The overrides are Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode, so Visit in
 * PlIteratorDelegate ends up in VisitPlIterator. When a hook fires is decided by AstDelegate and
 * the VisitorRequest given to each constructor, not here. The delegates keep no traversal data, so
 * anything one hook leaves for a later one has to live in TContext, in the node or in the
 * provider.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        partial class PlIterationOfControlExprDelegate : AstDelegate<OraPlIterationOfControlExpr, TContext>
        {

            /// <summary>
            /// Does no work before or after the call to BeforeChildrenPlIterationOfControlExpr.
            /// What that provider method changes, or any exception it throws, is therefore exactly
            /// what this hook does.
            /// </summary>
            protected override void BeforeChildren(OraPlIterationOfControlExpr node, TContext ctx)
            {
                // The hook returns void. Whatever the provider method works out must be stored in
                // ctx, on the node or in the provider if a later hook is to see it.
                owner.BeforeChildrenPlIterationOfControlExpr(node, ctx);
            }

            /// <summary>
            /// On the closing side, the node and ctx given to AfterChildrenPlIterationOfControlExpr
            /// are the same arguments this override received, passed on without change.
            /// </summary>
            protected override void AfterChildren(OraPlIterationOfControlExpr node, TContext ctx)
            {
                owner.AfterChildrenPlIterationOfControlExpr(node, ctx);
            }

            /// <summary>
            /// EnterNode and ExitNode reach their own provider methods, separate from the
            /// BeforeChildren and AfterChildren pair. Code put in one pair's provider methods does
            /// not run when the other pair is called.
            /// </summary>
            protected override void EnterNode(OraPlIterationOfControlExpr node, TContext ctx)
            {
                owner.EnterNodePlIterationOfControlExpr(node, ctx);
            }

            protected override void ExitNode(OraPlIterationOfControlExpr node, TContext ctx)
            {
                // Last of the four hooks for this node type. It ends in
                // ExitNodePlIterationOfControlExpr with no cleanup of its own.
                owner.ExitNodePlIterationOfControlExpr(node, ctx);
            }
        }

        /// <summary>
        /// Declared inside the provider without an access modifier, so C# makes this class private.
        /// Only code in OraDelegateProvider&lt;TContext&gt; and its nested types can construct it.
        /// </summary>
        class PlIterationOfControlParenthesizeDelegate : AstDelegate<OraPlIterationOfControlParenthesize, TContext>
        {
            /// <summary>
            /// Readonly and assigned only in the constructor. Every hook of one delegate instance
            /// therefore reaches the same provider for the life of that instance.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes straight to the AstDelegate base constructor and is not kept in
            /// this class. Whatever the base does with it happens there.
            /// </summary>
            public PlIterationOfControlParenthesizeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit forwards to VisitPlIterationOfControlParenthesize. That is a provider method
            /// separate from the four child and node hooks below, so logic placed in one of them
            /// does not run for the others.
            /// </summary>
            protected override void Visit(OraPlIterationOfControlParenthesize node, TContext ctx)
            {
                owner.VisitPlIterationOfControlParenthesize(node, ctx);
            }

            protected override void BeforeChildren(OraPlIterationOfControlParenthesize node, TContext ctx)
            {
                owner.BeforeChildrenPlIterationOfControlParenthesize(node, ctx);
            }

            protected override void AfterChildren(OraPlIterationOfControlParenthesize node, TContext ctx)
            {
                owner.AfterChildrenPlIterationOfControlParenthesize(node, ctx);
            }

            /// <summary>
            /// Like every forward in this class, it hands the node and ctx on unchanged and adds no
            /// checks of its own.
            /// </summary>
            protected override void EnterNode(OraPlIterationOfControlParenthesize node, TContext ctx)
            {
                owner.EnterNodePlIterationOfControlParenthesize(node, ctx);
            }

            protected override void ExitNode(OraPlIterationOfControlParenthesize node, TContext ctx)
            {
                owner.ExitNodePlIterationOfControlParenthesize(node, ctx);
            }
        }

        /// <summary>
        /// The type argument OraPlIterationValueDynamicSql fixes the node type of all five
        /// overrides. The provider methods therefore get an already-typed node, and no cast is made
        /// here.
        /// </summary>
        class PlIterationValueDynamicSqlDelegate : AstDelegate<OraPlIterationValueDynamicSql, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public PlIterationValueDynamicSqlDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Trace: a visit of an OraPlIterationValueDynamicSql node arrives here and continues
            /// as owner.VisitPlIterationValueDynamicSql(node, ctx), with both arguments the same.
            /// </summary>
            protected override void Visit(OraPlIterationValueDynamicSql node, TContext ctx)
            {
                owner.VisitPlIterationValueDynamicSql(node, ctx);
            }

            protected override void BeforeChildren(OraPlIterationValueDynamicSql node, TContext ctx)
            {
                owner.BeforeChildrenPlIterationValueDynamicSql(node, ctx);
            }

            protected override void AfterChildren(OraPlIterationValueDynamicSql node, TContext ctx)
            {
                owner.AfterChildrenPlIterationValueDynamicSql(node, ctx);
            }

            /// <summary>
            /// EnterNode and ExitNode for this node type go to EnterNodePlIterationValueDynamicSql
            /// and ExitNodePlIterationValueDynamicSql. Nothing links the two calls on this side.
            /// </summary>
            protected override void EnterNode(OraPlIterationValueDynamicSql node, TContext ctx)
            {
                owner.EnterNodePlIterationValueDynamicSql(node, ctx);
            }

            protected override void ExitNode(OraPlIterationValueDynamicSql node, TContext ctx)
            {
                owner.ExitNodePlIterationValueDynamicSql(node, ctx);
            }
        }

        /// <summary>
        /// Same routing for OraPlIterationValueExpr. The provider methods reached are
        /// VisitPlIterationValueExpr, BeforeChildrenPlIterationValueExpr,
        /// AfterChildrenPlIterationValueExpr, EnterNodePlIterationValueExpr and
        /// ExitNodePlIterationValueExpr.
        /// </summary>
        class PlIterationValueExprDelegate : AstDelegate<OraPlIterationValueExpr, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// The owner argument is stored as given, with no null check. A null owner is accepted
            /// here, and the first hook call then throws NullReferenceException.
            /// </summary>
            public PlIterationValueExprDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The override's parameter types match the provider method exactly, so the forward
            /// compiles only while VisitPlIterationValueExpr keeps this signature.
            /// </summary>
            protected override void Visit(OraPlIterationValueExpr node, TContext ctx)
            {
                owner.VisitPlIterationValueExpr(node, ctx);
            }

            protected override void BeforeChildren(OraPlIterationValueExpr node, TContext ctx)
            {
                owner.BeforeChildrenPlIterationValueExpr(node, ctx);
            }

            protected override void AfterChildren(OraPlIterationValueExpr node, TContext ctx)
            {
                owner.AfterChildrenPlIterationValueExpr(node, ctx);
            }

            protected override void EnterNode(OraPlIterationValueExpr node, TContext ctx)
            {
                owner.EnterNodePlIterationValueExpr(node, ctx);
            }

            protected override void ExitNode(OraPlIterationValueExpr node, TContext ctx)
            {
                owner.ExitNodePlIterationValueExpr(node, ctx);
            }
        }

        /// <summary>
        /// Handles OraPlIterationValueStat nodes. TContext is the outer class's type parameter, so
        /// this delegate and its provider always agree on the context type.
        /// </summary>
        class PlIterationValueStatDelegate : AstDelegate<OraPlIterationValueStat, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public PlIterationValueStatDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// If TContext is a value type, each forward passes a copy of ctx, and changes the
            /// provider method makes to that value are not seen by the caller. With a reference
            /// type, all hooks share one object.
            /// </summary>
            protected override void Visit(OraPlIterationValueStat node, TContext ctx)
            {
                owner.VisitPlIterationValueStat(node, ctx);
            }

            protected override void BeforeChildren(OraPlIterationValueStat node, TContext ctx)
            {
                owner.BeforeChildrenPlIterationValueStat(node, ctx);
            }

            protected override void AfterChildren(OraPlIterationValueStat node, TContext ctx)
            {
                owner.AfterChildrenPlIterationValueStat(node, ctx);
            }

            /// <summary>
            /// The node-level pair for OraPlIterationValueStat is forwarded as is; any scoping
            /// between EnterNode and ExitNode belongs to the provider methods.
            /// </summary>
            protected override void EnterNode(OraPlIterationValueStat node, TContext ctx)
            {
                owner.EnterNodePlIterationValueStat(node, ctx);
            }

            protected override void ExitNode(OraPlIterationValueStat node, TContext ctx)
            {
                owner.ExitNodePlIterationValueStat(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for OraPlIterator nodes. Its five overrides map one to one onto the provider
        /// methods ending in PlIterator, in the same arrangement as the delegates above.
        /// </summary>
        class PlIteratorDelegate : AstDelegate<OraPlIterator, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public PlIteratorDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPlIterator node, TContext ctx)
            {
                owner.VisitPlIterator(node, ctx);
            }

            /// <summary>
            /// BeforeChildren and AfterChildren are separate provider calls. Nothing here pairs or
            /// balances them, so any setup and teardown across the children has to be handled by
            /// the provider methods.
            /// </summary>
            protected override void BeforeChildren(OraPlIterator node, TContext ctx)
            {
                owner.BeforeChildrenPlIterator(node, ctx);
            }

            protected override void AfterChildren(OraPlIterator node, TContext ctx)
            {
                owner.AfterChildrenPlIterator(node, ctx);
            }

            protected override void EnterNode(OraPlIterator node, TContext ctx)
            {
                owner.EnterNodePlIterator(node, ctx);
            }

            protected override void ExitNode(OraPlIterator node, TContext ctx)
            {
                owner.ExitNodePlIterator(node, ctx);
            }
        }

        /// <summary>
        /// The When and While predicate-clause node types get separate delegates because a class
        /// can derive from only one AstDelegate&lt;TNode, TContext&gt;. One class cannot serve both
        /// node types.
        /// </summary>
        class PlPredClauseSeqWhenDelegate : AstDelegate<OraPlPredClauseSeqWhen, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public PlPredClauseSeqWhenDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitPlPredClauseSeqWhen, never to the While methods, even though the
            /// two node names differ only in their last word.
            /// </summary>
            protected override void Visit(OraPlPredClauseSeqWhen node, TContext ctx)
            {
                owner.VisitPlPredClauseSeqWhen(node, ctx);
            }

            protected override void BeforeChildren(OraPlPredClauseSeqWhen node, TContext ctx)
            {
                owner.BeforeChildrenPlPredClauseSeqWhen(node, ctx);
            }

            protected override void AfterChildren(OraPlPredClauseSeqWhen node, TContext ctx)
            {
                owner.AfterChildrenPlPredClauseSeqWhen(node, ctx);
            }

            protected override void EnterNode(OraPlPredClauseSeqWhen node, TContext ctx)
            {
                owner.EnterNodePlPredClauseSeqWhen(node, ctx);
            }

            protected override void ExitNode(OraPlPredClauseSeqWhen node, TContext ctx)
            {
                owner.ExitNodePlPredClauseSeqWhen(node, ctx);
            }
        }

        /// <summary>
        /// Mirrors the When delegate above for OraPlPredClauseSeqWhile. Neither delegate calls the
        /// other's provider methods.
        /// </summary>
        class PlPredClauseSeqWhileDelegate : AstDelegate<OraPlPredClauseSeqWhile, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public PlPredClauseSeqWhileDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Trace: an OraPlPredClauseSeqWhile node visited here continues as
            /// owner.VisitPlPredClauseSeqWhile(node, ctx).
            /// </summary>
            protected override void Visit(OraPlPredClauseSeqWhile node, TContext ctx)
            {
                owner.VisitPlPredClauseSeqWhile(node, ctx);
            }

            protected override void BeforeChildren(OraPlPredClauseSeqWhile node, TContext ctx)
            {
                owner.BeforeChildrenPlPredClauseSeqWhile(node, ctx);
            }

            protected override void AfterChildren(OraPlPredClauseSeqWhile node, TContext ctx)
            {
                owner.AfterChildrenPlPredClauseSeqWhile(node, ctx);
            }

            protected override void EnterNode(OraPlPredClauseSeqWhile node, TContext ctx)
            {
                owner.EnterNodePlPredClauseSeqWhile(node, ctx);
            }

            protected override void ExitNode(OraPlPredClauseSeqWhile node, TContext ctx)
            {
                owner.ExitNodePlPredClauseSeqWhile(node, ctx);
            }
        }

        /// <summary>
        /// Forwards the OraPlQualIterationCtl hooks. Another hook override added here would follow
        /// the same pattern and call a provider method ending in PlQualIterationCtl.
        /// </summary>
        class PlQualIterationCtlDelegate : AstDelegate<OraPlQualIterationCtl, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public PlQualIterationCtlDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit is the entry for this node type; it passes on to VisitPlQualIterationCtl with
            /// no filtering.
            /// </summary>
            protected override void Visit(OraPlQualIterationCtl node, TContext ctx)
            {
                owner.VisitPlQualIterationCtl(node, ctx);
            }

            protected override void BeforeChildren(OraPlQualIterationCtl node, TContext ctx)
            {
                owner.BeforeChildrenPlQualIterationCtl(node, ctx);
            }

            protected override void AfterChildren(OraPlQualIterationCtl node, TContext ctx)
            {
                owner.AfterChildrenPlQualIterationCtl(node, ctx);
            }

            protected override void EnterNode(OraPlQualIterationCtl node, TContext ctx)
            {
                owner.EnterNodePlQualIterationCtl(node, ctx);
            }

            protected override void ExitNode(OraPlQualIterationCtl node, TContext ctx)
            {
                owner.ExitNodePlQualIterationCtl(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for OraPlRepeatExpr. Its constructor and field follow the same shape as the
        /// others: one owner, set once, plus a request handed to the base.
        /// </summary>
        class PlRepeatExprDelegate : AstDelegate<OraPlRepeatExpr, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public PlRepeatExprDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPlRepeatExpr node, TContext ctx)
            {
                owner.VisitPlRepeatExpr(node, ctx);
            }

            /// <summary>
            /// Children-side hooks for OraPlRepeatExpr go to BeforeChildrenPlRepeatExpr and
            /// AfterChildrenPlRepeatExpr with no added state.
            /// </summary>
            protected override void BeforeChildren(OraPlRepeatExpr node, TContext ctx)
            {
                owner.BeforeChildrenPlRepeatExpr(node, ctx);
            }

            protected override void AfterChildren(OraPlRepeatExpr node, TContext ctx)
            {
                owner.AfterChildrenPlRepeatExpr(node, ctx);
            }

            protected override void EnterNode(OraPlRepeatExpr node, TContext ctx)
            {
                owner.EnterNodePlRepeatExpr(node, ctx);
            }

            protected override void ExitNode(OraPlRepeatExpr node, TContext ctx)
            {
                owner.ExitNodePlRepeatExpr(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for OraPlSteppedControl nodes, keeping the same one-to-one mapping of hook name
        /// plus node name onto provider methods.
        /// </summary>
        class PlSteppedControlDelegate : AstDelegate<OraPlSteppedControl, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public PlSteppedControlDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The call passes this node and ctx to VisitPlSteppedControl and returns nothing.
            /// Skipping or repeating work for this node type is left to the provider or the base
            /// class.
            /// </summary>
            protected override void Visit(OraPlSteppedControl node, TContext ctx)
            {
                owner.VisitPlSteppedControl(node, ctx);
            }

            protected override void BeforeChildren(OraPlSteppedControl node, TContext ctx)
            {
                owner.BeforeChildrenPlSteppedControl(node, ctx);
            }

            protected override void AfterChildren(OraPlSteppedControl node, TContext ctx)
            {
                owner.AfterChildrenPlSteppedControl(node, ctx);
            }

            protected override void EnterNode(OraPlSteppedControl node, TContext ctx)
            {
                owner.EnterNodePlSteppedControl(node, ctx);
            }

            protected override void ExitNode(OraPlSteppedControl node, TContext ctx)
            {
                owner.ExitNodePlSteppedControl(node, ctx);
            }
        }

        /// <summary>
        /// From here on, the delegates serve node types whose names end in Clause, Argument or
        /// TypeDefinition. The routing code is the same as for the iteration nodes above.
        /// </summary>
        class PlDeterministicClauseDelegate : AstDelegate<OraPlDeterministicClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public PlDeterministicClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitPlDeterministicClause. Since this delegate has no logic of its own,
            /// what happens for an OraPlDeterministicClause node depends on that provider method.
            /// </summary>
            protected override void Visit(OraPlDeterministicClause node, TContext ctx)
            {
                owner.VisitPlDeterministicClause(node, ctx);
            }

            protected override void BeforeChildren(OraPlDeterministicClause node, TContext ctx)
            {
                owner.BeforeChildrenPlDeterministicClause(node, ctx);
            }

            protected override void AfterChildren(OraPlDeterministicClause node, TContext ctx)
            {
                owner.AfterChildrenPlDeterministicClause(node, ctx);
            }

            protected override void EnterNode(OraPlDeterministicClause node, TContext ctx)
            {
                owner.EnterNodePlDeterministicClause(node, ctx);
            }

            protected override void ExitNode(OraPlDeterministicClause node, TContext ctx)
            {
                owner.ExitNodePlDeterministicClause(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for OraPlParallelEnableClause nodes. A change for this node type goes in the
        /// provider methods ending in PlParallelEnableClause, not in this class.
        /// </summary>
        class PlParallelEnableClauseDelegate : AstDelegate<OraPlParallelEnableClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public PlParallelEnableClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPlParallelEnableClause node, TContext ctx)
            {
                owner.VisitPlParallelEnableClause(node, ctx);
            }

            /// <summary>
            /// BeforeChildrenPlParallelEnableClause receives the node unchanged. This class does
            /// not read or walk the node's children.
            /// </summary>
            protected override void BeforeChildren(OraPlParallelEnableClause node, TContext ctx)
            {
                owner.BeforeChildrenPlParallelEnableClause(node, ctx);
            }

            protected override void AfterChildren(OraPlParallelEnableClause node, TContext ctx)
            {
                owner.AfterChildrenPlParallelEnableClause(node, ctx);
            }

            protected override void EnterNode(OraPlParallelEnableClause node, TContext ctx)
            {
                owner.EnterNodePlParallelEnableClause(node, ctx);
            }

            protected override void ExitNode(OraPlParallelEnableClause node, TContext ctx)
            {
                owner.ExitNodePlParallelEnableClause(node, ctx);
            }
        }

        /// <summary>
        /// OraPlPartitionArgumentBy has its own delegate, separate from the Any, HashRange and
        /// ValueColumn delegates that follow. Each of the four reaches only provider methods
        /// carrying its own full node name.
        /// </summary>
        class PlPartitionArgumentByDelegate : AstDelegate<OraPlPartitionArgumentBy, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public PlPartitionArgumentByDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Trace: visiting an OraPlPartitionArgumentBy node here calls
            /// owner.VisitPlPartitionArgumentBy(node, ctx), not any of the Any, HashRange or
            /// ValueColumn methods.
            /// </summary>
            protected override void Visit(OraPlPartitionArgumentBy node, TContext ctx)
            {
                owner.VisitPlPartitionArgumentBy(node, ctx);
            }

            protected override void BeforeChildren(OraPlPartitionArgumentBy node, TContext ctx)
            {
                owner.BeforeChildrenPlPartitionArgumentBy(node, ctx);
            }

            protected override void AfterChildren(OraPlPartitionArgumentBy node, TContext ctx)
            {
                owner.AfterChildrenPlPartitionArgumentBy(node, ctx);
            }

            protected override void EnterNode(OraPlPartitionArgumentBy node, TContext ctx)
            {
                owner.EnterNodePlPartitionArgumentBy(node, ctx);
            }

            protected override void ExitNode(OraPlPartitionArgumentBy node, TContext ctx)
            {
                owner.ExitNodePlPartitionArgumentBy(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for OraPlPartitionArgumentByAny, kept apart from the other PartitionArgumentBy
        /// variants so each can have its own provider methods.
        /// </summary>
        class PlPartitionArgumentByAnyDelegate : AstDelegate<OraPlPartitionArgumentByAny, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public PlPartitionArgumentByAnyDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPlPartitionArgumentByAny node, TContext ctx)
            {
                owner.VisitPlPartitionArgumentByAny(node, ctx);
            }

            protected override void BeforeChildren(OraPlPartitionArgumentByAny node, TContext ctx)
            {
                owner.BeforeChildrenPlPartitionArgumentByAny(node, ctx);
            }

            protected override void AfterChildren(OraPlPartitionArgumentByAny node, TContext ctx)
            {
                owner.AfterChildrenPlPartitionArgumentByAny(node, ctx);
            }

            protected override void EnterNode(OraPlPartitionArgumentByAny node, TContext ctx)
            {
                owner.EnterNodePlPartitionArgumentByAny(node, ctx);
            }

            protected override void ExitNode(OraPlPartitionArgumentByAny node, TContext ctx)
            {
                owner.ExitNodePlPartitionArgumentByAny(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for OraPlPartitionArgumentByHashRange. Its hooks end in the provider methods
        /// ending in PlPartitionArgumentByHashRange.
        /// </summary>
        class PlPartitionArgumentByHashRangeDelegate : AstDelegate<OraPlPartitionArgumentByHashRange, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public PlPartitionArgumentByHashRangeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPlPartitionArgumentByHashRange node, TContext ctx)
            {
                owner.VisitPlPartitionArgumentByHashRange(node, ctx);
            }

            protected override void BeforeChildren(OraPlPartitionArgumentByHashRange node, TContext ctx)
            {
                owner.BeforeChildrenPlPartitionArgumentByHashRange(node, ctx);
            }

            /// <summary>
            /// AfterChildrenPlPartitionArgumentByHashRange gets the same node and context that
            /// BeforeChildren received for this node, provided the base passes the same values to
            /// both.
            /// </summary>
            protected override void AfterChildren(OraPlPartitionArgumentByHashRange node, TContext ctx)
            {
                owner.AfterChildrenPlPartitionArgumentByHashRange(node, ctx);
            }

            protected override void EnterNode(OraPlPartitionArgumentByHashRange node, TContext ctx)
            {
                owner.EnterNodePlPartitionArgumentByHashRange(node, ctx);
            }

            protected override void ExitNode(OraPlPartitionArgumentByHashRange node, TContext ctx)
            {
                owner.ExitNodePlPartitionArgumentByHashRange(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for OraPlPartitionArgumentByValueColumn, the last of the four
        /// PartitionArgumentBy variants in this group.
        /// </summary>
        class PlPartitionArgumentByValueColumnDelegate : AstDelegate<OraPlPartitionArgumentByValueColumn, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public PlPartitionArgumentByValueColumnDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPlPartitionArgumentByValueColumn node, TContext ctx)
            {
                owner.VisitPlPartitionArgumentByValueColumn(node, ctx);
            }

            protected override void BeforeChildren(OraPlPartitionArgumentByValueColumn node, TContext ctx)
            {
                owner.BeforeChildrenPlPartitionArgumentByValueColumn(node, ctx);
            }

            protected override void AfterChildren(OraPlPartitionArgumentByValueColumn node, TContext ctx)
            {
                owner.AfterChildrenPlPartitionArgumentByValueColumn(node, ctx);
            }

            protected override void EnterNode(OraPlPartitionArgumentByValueColumn node, TContext ctx)
            {
                owner.EnterNodePlPartitionArgumentByValueColumn(node, ctx);
            }

            protected override void ExitNode(OraPlPartitionArgumentByValueColumn node, TContext ctx)
            {
                owner.ExitNodePlPartitionArgumentByValueColumn(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for OraPlPipelinedClause. Its five forwards keep the usual order of
        /// declaration, which has no effect on the order in which they run.
        /// </summary>
        class PlPipelinedClauseDelegate : AstDelegate<OraPlPipelinedClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public PlPipelinedClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes on to VisitPlPipelinedClause; an exception thrown there leaves this override
            /// unhandled and reaches the caller of Visit.
            /// </summary>
            protected override void Visit(OraPlPipelinedClause node, TContext ctx)
            {
                owner.VisitPlPipelinedClause(node, ctx);
            }

            protected override void BeforeChildren(OraPlPipelinedClause node, TContext ctx)
            {
                owner.BeforeChildrenPlPipelinedClause(node, ctx);
            }

            protected override void AfterChildren(OraPlPipelinedClause node, TContext ctx)
            {
                owner.AfterChildrenPlPipelinedClause(node, ctx);
            }

            protected override void EnterNode(OraPlPipelinedClause node, TContext ctx)
            {
                owner.EnterNodePlPipelinedClause(node, ctx);
            }

            protected override void ExitNode(OraPlPipelinedClause node, TContext ctx)
            {
                owner.ExitNodePlPipelinedClause(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for OraPlRowTablePolymorphic nodes, with the name taken as it stands into each
        /// provider method it calls.
        /// </summary>
        class PlRowTablePolymorphicDelegate : AstDelegate<OraPlRowTablePolymorphic, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public PlRowTablePolymorphicDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPlRowTablePolymorphic node, TContext ctx)
            {
                owner.VisitPlRowTablePolymorphic(node, ctx);
            }

            protected override void BeforeChildren(OraPlRowTablePolymorphic node, TContext ctx)
            {
                owner.BeforeChildrenPlRowTablePolymorphic(node, ctx);
            }

            protected override void AfterChildren(OraPlRowTablePolymorphic node, TContext ctx)
            {
                owner.AfterChildrenPlRowTablePolymorphic(node, ctx);
            }

            /// <summary>
            /// EnterNodePlRowTablePolymorphic is reached only through this override for this node
            /// type.
            /// </summary>
            protected override void EnterNode(OraPlRowTablePolymorphic node, TContext ctx)
            {
                owner.EnterNodePlRowTablePolymorphic(node, ctx);
            }

            protected override void ExitNode(OraPlRowTablePolymorphic node, TContext ctx)
            {
                owner.ExitNodePlRowTablePolymorphic(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for OraPlStreamingClause. Like the clause delegates before it, it holds only
        /// the provider reference.
        /// </summary>
        class PlStreamingClauseDelegate : AstDelegate<OraPlStreamingClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public PlStreamingClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPlStreamingClause node, TContext ctx)
            {
                owner.VisitPlStreamingClause(node, ctx);
            }

            protected override void BeforeChildren(OraPlStreamingClause node, TContext ctx)
            {
                owner.BeforeChildrenPlStreamingClause(node, ctx);
            }

            protected override void AfterChildren(OraPlStreamingClause node, TContext ctx)
            {
                owner.AfterChildrenPlStreamingClause(node, ctx);
            }

            protected override void EnterNode(OraPlStreamingClause node, TContext ctx)
            {
                owner.EnterNodePlStreamingClause(node, ctx);
            }

            protected override void ExitNode(OraPlStreamingClause node, TContext ctx)
            {
                owner.ExitNodePlStreamingClause(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for OraPlUsingSchemaImplementation. Its constructor takes the provider first
        /// and the request second, the same order used by all constructors here.
        /// </summary>
        class PlUsingSchemaImplementationDelegate : AstDelegate<OraPlUsingSchemaImplementation, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public PlUsingSchemaImplementationDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPlUsingSchemaImplementation node, TContext ctx)
            {
                owner.VisitPlUsingSchemaImplementation(node, ctx);
            }

            protected override void BeforeChildren(OraPlUsingSchemaImplementation node, TContext ctx)
            {
                owner.BeforeChildrenPlUsingSchemaImplementation(node, ctx);
            }

            protected override void AfterChildren(OraPlUsingSchemaImplementation node, TContext ctx)
            {
                owner.AfterChildrenPlUsingSchemaImplementation(node, ctx);
            }

            protected override void EnterNode(OraPlUsingSchemaImplementation node, TContext ctx)
            {
                owner.EnterNodePlUsingSchemaImplementation(node, ctx);
            }

            protected override void ExitNode(OraPlUsingSchemaImplementation node, TContext ctx)
            {
                owner.ExitNodePlUsingSchemaImplementation(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for OraPlItemMemberError. It forwards like any other delegate here and gives
        /// this node type no special handling.
        /// </summary>
        class PlItemMemberErrorDelegate : AstDelegate<OraPlItemMemberError, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public PlItemMemberErrorDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// VisitPlItemMemberError receives the node as is; this class neither reports nor
            /// alters anything about it.
            /// </summary>
            protected override void Visit(OraPlItemMemberError node, TContext ctx)
            {
                owner.VisitPlItemMemberError(node, ctx);
            }

            protected override void BeforeChildren(OraPlItemMemberError node, TContext ctx)
            {
                owner.BeforeChildrenPlItemMemberError(node, ctx);
            }

            protected override void AfterChildren(OraPlItemMemberError node, TContext ctx)
            {
                owner.AfterChildrenPlItemMemberError(node, ctx);
            }

            protected override void EnterNode(OraPlItemMemberError node, TContext ctx)
            {
                owner.EnterNodePlItemMemberError(node, ctx);
            }

            protected override void ExitNode(OraPlItemMemberError node, TContext ctx)
            {
                owner.ExitNodePlItemMemberError(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for OraPlAssociateArrayIndexByClause, routing its hooks to the provider methods
        /// with the PlAssociateArrayIndexByClause suffix.
        /// </summary>
        class PlAssociateArrayIndexByClauseDelegate : AstDelegate<OraPlAssociateArrayIndexByClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public PlAssociateArrayIndexByClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPlAssociateArrayIndexByClause node, TContext ctx)
            {
                owner.VisitPlAssociateArrayIndexByClause(node, ctx);
            }

            protected override void BeforeChildren(OraPlAssociateArrayIndexByClause node, TContext ctx)
            {
                owner.BeforeChildrenPlAssociateArrayIndexByClause(node, ctx);
            }

            protected override void AfterChildren(OraPlAssociateArrayIndexByClause node, TContext ctx)
            {
                owner.AfterChildrenPlAssociateArrayIndexByClause(node, ctx);
            }

            protected override void EnterNode(OraPlAssociateArrayIndexByClause node, TContext ctx)
            {
                owner.EnterNodePlAssociateArrayIndexByClause(node, ctx);
            }

            protected override void ExitNode(OraPlAssociateArrayIndexByClause node, TContext ctx)
            {
                owner.ExitNodePlAssociateArrayIndexByClause(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for OraPlCollectionTypeDefinition. It starts the type-definition delegates,
        /// which follow the same five-hook pattern.
        /// </summary>
        class PlCollectionTypeDefinitionDelegate : AstDelegate<OraPlCollectionTypeDefinition, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public PlCollectionTypeDefinitionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPlCollectionTypeDefinition node, TContext ctx)
            {
                owner.VisitPlCollectionTypeDefinition(node, ctx);
            }

            protected override void BeforeChildren(OraPlCollectionTypeDefinition node, TContext ctx)
            {
                owner.BeforeChildrenPlCollectionTypeDefinition(node, ctx);
            }

            protected override void AfterChildren(OraPlCollectionTypeDefinition node, TContext ctx)
            {
                owner.AfterChildrenPlCollectionTypeDefinition(node, ctx);
            }

            protected override void EnterNode(OraPlCollectionTypeDefinition node, TContext ctx)
            {
                owner.EnterNodePlCollectionTypeDefinition(node, ctx);
            }

            protected override void ExitNode(OraPlCollectionTypeDefinition node, TContext ctx)
            {
                owner.ExitNodePlCollectionTypeDefinition(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for OraPlFieldDefinition. Each field-definition node gets its own forward
        /// calls, independent of the record delegate that follows.
        /// </summary>
        class PlFieldDefinitionDelegate : AstDelegate<OraPlFieldDefinition, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public PlFieldDefinitionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPlFieldDefinition node, TContext ctx)
            {
                owner.VisitPlFieldDefinition(node, ctx);
            }

            protected override void BeforeChildren(OraPlFieldDefinition node, TContext ctx)
            {
                owner.BeforeChildrenPlFieldDefinition(node, ctx);
            }

            protected override void AfterChildren(OraPlFieldDefinition node, TContext ctx)
            {
                owner.AfterChildrenPlFieldDefinition(node, ctx);
            }

            protected override void EnterNode(OraPlFieldDefinition node, TContext ctx)
            {
                owner.EnterNodePlFieldDefinition(node, ctx);
            }

            protected override void ExitNode(OraPlFieldDefinition node, TContext ctx)
            {
                owner.ExitNodePlFieldDefinition(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for OraPlRecordTypeDefinition. Since the field delegate above never calls these
        /// methods, combining field and record handling happens only in the provider or the
        /// traversal.
        /// </summary>
        class PlRecordTypeDefinitionDelegate : AstDelegate<OraPlRecordTypeDefinition, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public PlRecordTypeDefinitionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPlRecordTypeDefinition node, TContext ctx)
            {
                owner.VisitPlRecordTypeDefinition(node, ctx);
            }

            protected override void BeforeChildren(OraPlRecordTypeDefinition node, TContext ctx)
            {
                owner.BeforeChildrenPlRecordTypeDefinition(node, ctx);
            }

            protected override void AfterChildren(OraPlRecordTypeDefinition node, TContext ctx)
            {
                owner.AfterChildrenPlRecordTypeDefinition(node, ctx);
            }

            protected override void EnterNode(OraPlRecordTypeDefinition node, TContext ctx)
            {
                owner.EnterNodePlRecordTypeDefinition(node, ctx);
            }

            protected override void ExitNode(OraPlRecordTypeDefinition node, TContext ctx)
            {
                owner.ExitNodePlRecordTypeDefinition(node, ctx);
            }
        }

        partial class PlRefCursorTypeDefinitionDelegate : AstDelegate<OraPlRefCursorTypeDefinition, TContext>
        {
            /// <summary>
            /// The only member that reads this field in this class is the Visit override below. Set
            /// once in the constructor, it holds the same provider for every call.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Same construction contract as the other delegates: the request goes to AstDelegate,
            /// and owner is kept without a null check.
            /// </summary>
            public PlRefCursorTypeDefinitionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// In this class, Visit is the only hook overridden here. Its forward to
            /// VisitPlRefCursorTypeDefinition passes the node and ctx on unchanged.
            /// </summary>
            protected override void Visit(OraPlRefCursorTypeDefinition node, TContext ctx)
            {
                owner.VisitPlRefCursorTypeDefinition(node, ctx);
            }
        }
    }
}
