/*
 * Connects the visitor's per-node hooks to a PostgreSQL delegate provider. Each PostgreSQL node
 * type has a private nested class derived from AstDelegate for that node type and TContext. Most
 * of these classes keep a readonly reference to the owning PgDelegateProvider and override Visit,
 * BeforeChildren, AfterChildren, EnterNode and ExitNode, with each override calling the owner
 * method named by joining the hook name and the node name. The node and context pass through
 * unchanged, so the delegates hold no state beyond the owner and all real handling lives in the
 * provider. Some delegates cast the node to an ANSI Sql type first, which routes those nodes to
 * the owner's Sql-typed methods.
 */
namespace Miberia.Pg.Sql.Ast
{
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Visitor;

  using Miberia.AnsiSql.AST;
  using System.Diagnostics.CodeAnalysis;

  public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext>
  {
    private partial class RowsFromStatementDelegate : AstDelegate<PgRowsFromStatement, TContext>
    {
      /// <summary>
      /// Forwards the exit hook for a PgRowsFromStatement to the owner's ExitNodeRowsFromStatement,
      /// with the node and context exactly as the base class supplied them.
      /// </summary>
      protected override void ExitNode(PgRowsFromStatement node, TContext ctx)
      {
        owner.ExitNodeRowsFromStatement(node, ctx);
      }
    }
    /// <summary>
    /// Delegate for PgSetClause nodes. It has no logic of its own, so to change how a SET clause is
    /// handled, change the owner's SetClause methods rather than this class.
    /// </summary>
    private class SetClauseDelegate : AstDelegate<PgSetClause, TContext>
    {
      /// <summary>
      /// Every forwarded call goes to this provider. Because the field is readonly and set only in
      /// the constructor, a delegate stays bound to the provider that created it for its whole
      /// life.
      /// </summary>
      private readonly PgDelegateProvider<TContext> owner;
      /// <summary>
      /// The owner is stored without a null check, so a null owner only shows up at the first hook
      /// call, which then throws NullReferenceException. The request goes to the AstDelegate base
      /// constructor, and this class keeps nothing else from it.
      /// </summary>
      public SetClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
      {
        this.owner = owner;
      }
      /// <summary>
      /// The node is passed with its own PgSetClause type, so the call binds to the owner's
      /// VisitSetClause overload for that type.
      /// </summary>
      protected override void Visit(PgSetClause node, TContext ctx)
      {
        owner.VisitSetClause(node, ctx);
      }
      /// <summary>
      /// The before- and after-children hooks map one to one onto the owner's
      /// BeforeChildrenSetClause and AfterChildrenSetClause. Neither touches the node's children
      /// here; anything done around the children is up to the owner.
      /// </summary>
      protected override void BeforeChildren(PgSetClause node, TContext ctx)
      {
        owner.BeforeChildrenSetClause(node, ctx);
      }
      protected override void AfterChildren(PgSetClause node, TContext ctx)
      {
        owner.AfterChildrenSetClause(node, ctx);
      }
      /// <summary>
      /// The same ctx instance the base passes in is handed on to every owner method. That makes
      /// ctx the place where the owner can carry data from EnterNodeSetClause to ExitNodeSetClause
      /// for one clause.
      /// </summary>
      protected override void EnterNode(PgSetClause node, TContext ctx)
      {
        owner.EnterNodeSetClause(node, ctx);
      }
      protected override void ExitNode(PgSetClause node, TContext ctx)
      {
        owner.ExitNodeSetClause(node, ctx);
      }
    }
    /// <summary>
    /// Delegate for PgSetData nodes, with the same forwarding shape: each of the five overrides
    /// calls the owner method formed from the hook name and SetData.
    /// </summary>
    private class SetDataDelegate : AstDelegate<PgSetData, TContext>
    {
      private readonly PgDelegateProvider<TContext> owner;
      /// <summary>
      /// The owner reference is kept for the forwarding below, and the request goes only to the
      /// base. This matches every other delegate constructor in the provider.
      /// </summary>
      public SetDataDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
      {
        this.owner = owner;
      }
      protected override void Visit(PgSetData node, TContext ctx)
      {
        owner.VisitSetData(node, ctx);
      }
      protected override void BeforeChildren(PgSetData node, TContext ctx)
      {
        owner.BeforeChildrenSetData(node, ctx);
      }
      protected override void AfterChildren(PgSetData node, TContext ctx)
      {
        owner.AfterChildrenSetData(node, ctx);
      }
      protected override void EnterNode(PgSetData node, TContext ctx)
      {
        owner.EnterNodeSetData(node, ctx);
      }
      protected override void ExitNode(PgSetData node, TContext ctx)
      {
        owner.ExitNodeSetData(node, ctx);
      }
    }
    /// <summary>
    /// Delegate for PgSetResetExpression nodes. Its hooks pass the node to the owner's
    /// SetResetExpression methods without inspecting or converting it.
    /// </summary>
    private class SetResetExpressionDelegate : AstDelegate<PgSetResetExpression, TContext>
    {
      private readonly PgDelegateProvider<TContext> owner;
      public SetResetExpressionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
      {
        this.owner = owner;
      }
      /// <summary>
      /// Visit sends the node to VisitSetResetExpression typed as PgSetResetExpression, so no
      /// ANSI-level method is involved here.
      /// </summary>
      protected override void Visit(PgSetResetExpression node, TContext ctx)
      {
        owner.VisitSetResetExpression(node, ctx);
      }
      protected override void BeforeChildren(PgSetResetExpression node, TContext ctx)
      {
        owner.BeforeChildrenSetResetExpression(node, ctx);
      }
      protected override void AfterChildren(PgSetResetExpression node, TContext ctx)
      {
        owner.AfterChildrenSetResetExpression(node, ctx);
      }
      protected override void EnterNode(PgSetResetExpression node, TContext ctx)
      {
        owner.EnterNodeSetResetExpression(node, ctx);
      }
      protected override void ExitNode(PgSetResetExpression node, TContext ctx)
      {
        owner.ExitNodeSetResetExpression(node, ctx);
      }
    }
    /// <summary>
    /// Delegate for PgSkipLocked nodes. All five hooks reach the owner's SkipLocked methods, even
    /// where a node may have no children to visit between BeforeChildren and AfterChildren.
    /// </summary>
    private class SkipLockedDelegate : AstDelegate<PgSkipLocked, TContext>
    {
      private readonly PgDelegateProvider<TContext> owner;
      public SkipLockedDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
      {
        this.owner = owner;
      }
      protected override void Visit(PgSkipLocked node, TContext ctx)
      {
        owner.VisitSkipLocked(node, ctx);
      }
      protected override void BeforeChildren(PgSkipLocked node, TContext ctx)
      {
        owner.BeforeChildrenSkipLocked(node, ctx);
      }
      protected override void AfterChildren(PgSkipLocked node, TContext ctx)
      {
        owner.AfterChildrenSkipLocked(node, ctx);
      }
      protected override void EnterNode(PgSkipLocked node, TContext ctx)
      {
        owner.EnterNodeSkipLocked(node, ctx);
      }
      protected override void ExitNode(PgSkipLocked node, TContext ctx)
      {
        owner.ExitNodeSkipLocked(node, ctx);
      }
    }

    /// <summary>
    /// Unlike the delegates above, this one casts each PgStat node to SqlStat before forwarding.
    /// The owner's Stat methods therefore receive the node through its SqlStat type.
    /// </summary>
    private class StatDelegate : AstDelegate<PgStat, TContext>
    {
      private readonly PgDelegateProvider<TContext> owner;
      public StatDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
      {
        this.owner = owner;
      }
      protected override void Visit(PgStat node, TContext ctx)
      {
        // The explicit cast decides overload resolution: VisitStat is bound to the method taking
        // SqlStat, so a PgStat is handled by the same owner method as any other SqlStat.
        owner.VisitStat((SqlStat)node, ctx);
      }
      protected override void BeforeChildren(PgStat node, TContext ctx)
      {
        owner.BeforeChildrenStat((SqlStat)node, ctx);
      }
      protected override void AfterChildren(PgStat node, TContext ctx)
      {
        owner.AfterChildrenStat((SqlStat)node, ctx);
      }
      protected override void EnterNode(PgStat node, TContext ctx)
      {
        // Enter and exit use the same SqlStat cast as the other three hooks. Keeping the cast on
        // all five keeps a statement's hooks bound to one consistently typed family of owner
        // methods.
        owner.EnterNodeStat((SqlStat)node, ctx);
      }
      protected override void ExitNode(PgStat node, TContext ctx)
      {
        owner.ExitNodeStat((SqlStat)node, ctx);
      }
    }
    /// <summary>
    /// Delegate for PgTableClause nodes. It forwards each hook with the PostgreSQL node type and no
    /// conversion.
    /// </summary>
    private class TableClauseDelegate : AstDelegate<PgTableClause, TContext>
    {
      private readonly PgDelegateProvider<TContext> owner;
      public TableClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
      {
        this.owner = owner;
      }
      protected override void Visit(PgTableClause node, TContext ctx)
      {
        owner.VisitTableClause(node, ctx);
      }
      protected override void BeforeChildren(PgTableClause node, TContext ctx)
      {
        owner.BeforeChildrenTableClause(node, ctx);
      }
      protected override void AfterChildren(PgTableClause node, TContext ctx)
      {
        owner.AfterChildrenTableClause(node, ctx);
      }
      protected override void EnterNode(PgTableClause node, TContext ctx)
      {
        owner.EnterNodeTableClause(node, ctx);
      }
      protected override void ExitNode(PgTableClause node, TContext ctx)
      {
        owner.ExitNodeTableClause(node, ctx);
      }
    }
    /// <summary>
    /// Delegate for PgTimestampLiteral nodes. Every hook casts the node to SqlTimestampLiteral, so
    /// the owner's TimestampLiteral methods for the Sql type handle PostgreSQL timestamp literals.
    /// </summary>
    private class TimestampLiteralDelegate : AstDelegate<PgTimestampLiteral, TContext>
    {
      private readonly PgDelegateProvider<TContext> owner;
      public TimestampLiteralDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
      {
        this.owner = owner;
      }
      protected override void Visit(PgTimestampLiteral node, TContext ctx)
      {
        // Because of the cast, VisitTimestampLiteral is bound to its SqlTimestampLiteral parameter
        // type rather than the PostgreSQL node type.
        owner.VisitTimestampLiteral((SqlTimestampLiteral)node, ctx);
      }
      protected override void BeforeChildren(PgTimestampLiteral node, TContext ctx)
      {
        owner.BeforeChildrenTimestampLiteral((SqlTimestampLiteral)node, ctx);
      }
      protected override void AfterChildren(PgTimestampLiteral node, TContext ctx)
      {
        owner.AfterChildrenTimestampLiteral((SqlTimestampLiteral)node, ctx);
      }
      protected override void EnterNode(PgTimestampLiteral node, TContext ctx)
      {
        owner.EnterNodeTimestampLiteral((SqlTimestampLiteral)node, ctx);
      }
      protected override void ExitNode(PgTimestampLiteral node, TContext ctx)
      {
        owner.ExitNodeTimestampLiteral((SqlTimestampLiteral)node, ctx);
      }
    }
    /// <summary>
    /// Delegate for PgTriggerExecuteFunction nodes. It forwards the node as is to the owner's
    /// TriggerExecuteFunction methods.
    /// </summary>
    private class TriggerExecuteFunctionDelegate : AstDelegate<PgTriggerExecuteFunction, TContext>
    {
      private readonly PgDelegateProvider<TContext> owner;
      public TriggerExecuteFunctionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
      {
        this.owner = owner;
      }
      protected override void Visit(PgTriggerExecuteFunction node, TContext ctx)
      {
        // Only the owner reacts to the visit; this override adds no behaviour before or after the
        // call.
        owner.VisitTriggerExecuteFunction(node, ctx);
      }
      protected override void BeforeChildren(PgTriggerExecuteFunction node, TContext ctx)
      {
        owner.BeforeChildrenTriggerExecuteFunction(node, ctx);
      }
      protected override void AfterChildren(PgTriggerExecuteFunction node, TContext ctx)
      {
        owner.AfterChildrenTriggerExecuteFunction(node, ctx);
      }
      protected override void EnterNode(PgTriggerExecuteFunction node, TContext ctx)
      {
        owner.EnterNodeTriggerExecuteFunction(node, ctx);
      }
      protected override void ExitNode(PgTriggerExecuteFunction node, TContext ctx)
      {
        owner.ExitNodeTriggerExecuteFunction(node, ctx);
      }
    }
    /// <summary>
    /// Delegate for PgUsingIndex nodes. Its structure is identical to the other uncast delegates,
    /// and each hook reaches the owner's UsingIndex method of the same hook name.
    /// </summary>
    private class UsingIndexDelegate : AstDelegate<PgUsingIndex, TContext>
    {
      private readonly PgDelegateProvider<TContext> owner;
      public UsingIndexDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
      {
        this.owner = owner;
      }
      protected override void Visit(PgUsingIndex node, TContext ctx)
      {
        owner.VisitUsingIndex(node, ctx);
      }
      protected override void BeforeChildren(PgUsingIndex node, TContext ctx)
      {
        owner.BeforeChildrenUsingIndex(node, ctx);
      }
      protected override void AfterChildren(PgUsingIndex node, TContext ctx)
      {
        owner.AfterChildrenUsingIndex(node, ctx);
      }
      protected override void EnterNode(PgUsingIndex node, TContext ctx)
      {
        owner.EnterNodeUsingIndex(node, ctx);
      }
      protected override void ExitNode(PgUsingIndex node, TContext ctx)
      {
        owner.ExitNodeUsingIndex(node, ctx);
      }
    }
    /// <summary>
    /// Delegate for PgUsingItem nodes. All five hooks cast to SqlUsingItem, so the Sql-typed
    /// UsingItem methods on the owner receive these nodes.
    /// </summary>
    private class UsingItemDelegate : AstDelegate<PgUsingItem, TContext>
    {
      private readonly PgDelegateProvider<TContext> owner;
      public UsingItemDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
      {
        this.owner = owner;
      }
      protected override void Visit(PgUsingItem node, TContext ctx)
      {
        // The SqlUsingItem cast fixes which VisitUsingItem overload is called. The same cast is
        // repeated in every hook below so that all of them agree.
        owner.VisitUsingItem((SqlUsingItem)node, ctx);
      }
      protected override void BeforeChildren(PgUsingItem node, TContext ctx)
      {
        owner.BeforeChildrenUsingItem((SqlUsingItem)node, ctx);
      }
      protected override void AfterChildren(PgUsingItem node, TContext ctx)
      {
        owner.AfterChildrenUsingItem((SqlUsingItem)node, ctx);
      }
      protected override void EnterNode(PgUsingItem node, TContext ctx)
      {
        owner.EnterNodeUsingItem((SqlUsingItem)node, ctx);
      }
      protected override void ExitNode(PgUsingItem node, TContext ctx)
      {
        owner.ExitNodeUsingItem((SqlUsingItem)node, ctx);
      }
    }
    /// <summary>
    /// Delegate for PgUsingOperator nodes. It forwards without a cast to the owner's UsingOperator
    /// methods.
    /// </summary>
    private class UsingOperatorDelegate : AstDelegate<PgUsingOperator, TContext>
    {
      private readonly PgDelegateProvider<TContext> owner;
      public UsingOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
      {
        this.owner = owner;
      }
      protected override void Visit(PgUsingOperator node, TContext ctx)
      {
        owner.VisitUsingOperator(node, ctx);
      }
      protected override void BeforeChildren(PgUsingOperator node, TContext ctx)
      {
        owner.BeforeChildrenUsingOperator(node, ctx);
      }
      protected override void AfterChildren(PgUsingOperator node, TContext ctx)
      {
        owner.AfterChildrenUsingOperator(node, ctx);
      }
      protected override void EnterNode(PgUsingOperator node, TContext ctx)
      {
        owner.EnterNodeUsingOperator(node, ctx);
      }
      protected override void ExitNode(PgUsingOperator node, TContext ctx)
      {
        owner.ExitNodeUsingOperator(node, ctx);
      }
    }
    /// <summary>
    /// Delegate for PgUsingOperatorProcessor nodes. Despite the similar name, its hooks go to the
    /// owner's UsingOperatorProcessor methods, not to the UsingOperator ones used by the delegate
    /// above.
    /// </summary>
    private class UsingOperatorProcessorDelegate : AstDelegate<PgUsingOperatorProcessor, TContext>
    {
      private readonly PgDelegateProvider<TContext> owner;
      public UsingOperatorProcessorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
      {
        this.owner = owner;
      }
      protected override void Visit(PgUsingOperatorProcessor node, TContext ctx)
      {
        owner.VisitUsingOperatorProcessor(node, ctx);
      }
      protected override void BeforeChildren(PgUsingOperatorProcessor node, TContext ctx)
      {
        owner.BeforeChildrenUsingOperatorProcessor(node, ctx);
      }
      protected override void AfterChildren(PgUsingOperatorProcessor node, TContext ctx)
      {
        owner.AfterChildrenUsingOperatorProcessor(node, ctx);
      }
      protected override void EnterNode(PgUsingOperatorProcessor node, TContext ctx)
      {
        owner.EnterNodeUsingOperatorProcessor(node, ctx);
      }
      protected override void ExitNode(PgUsingOperatorProcessor node, TContext ctx)
      {
        owner.ExitNodeUsingOperatorProcessor(node, ctx);
      }
    }
    /// <summary>
    /// Delegate for PgValuesQuery nodes. It forwards each hook with the node's own type to the
    /// owner's ValuesQuery methods.
    /// </summary>
    private class ValuesQueryDelegate : AstDelegate<PgValuesQuery, TContext>
    {
      private readonly PgDelegateProvider<TContext> owner;
      public ValuesQueryDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
      {
        this.owner = owner;
      }
      /// <summary>
      /// Visit hands the node to VisitValuesQuery together with the context it received, and
      /// returns nothing to the base class.
      /// </summary>
      protected override void Visit(PgValuesQuery node, TContext ctx)
      {
        owner.VisitValuesQuery(node, ctx);
      }
      protected override void BeforeChildren(PgValuesQuery node, TContext ctx)
      {
        owner.BeforeChildrenValuesQuery(node, ctx);
      }
      protected override void AfterChildren(PgValuesQuery node, TContext ctx)
      {
        owner.AfterChildrenValuesQuery(node, ctx);
      }
      protected override void EnterNode(PgValuesQuery node, TContext ctx)
      {
        owner.EnterNodeValuesQuery(node, ctx);
      }
      protected override void ExitNode(PgValuesQuery node, TContext ctx)
      {
        owner.ExitNodeValuesQuery(node, ctx);
      }
    }
    /// <summary>
    /// Delegate for PgVariadicParameterMode nodes. Its hooks reach the owner's
    /// VariadicParameterMode methods without any conversion.
    /// </summary>
    private class VariadicParameterModeDelegate : AstDelegate<PgVariadicParameterMode, TContext>
    {
      private readonly PgDelegateProvider<TContext> owner;
      public VariadicParameterModeDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
      {
        this.owner = owner;
      }
      protected override void Visit(PgVariadicParameterMode node, TContext ctx)
      {
        owner.VisitVariadicParameterMode(node, ctx);
      }
      protected override void BeforeChildren(PgVariadicParameterMode node, TContext ctx)
      {
        owner.BeforeChildrenVariadicParameterMode(node, ctx);
      }
      protected override void AfterChildren(PgVariadicParameterMode node, TContext ctx)
      {
        owner.AfterChildrenVariadicParameterMode(node, ctx);
      }
      protected override void EnterNode(PgVariadicParameterMode node, TContext ctx)
      {
        owner.EnterNodeVariadicParameterMode(node, ctx);
      }
      protected override void ExitNode(PgVariadicParameterMode node, TContext ctx)
      {
        owner.ExitNodeVariadicParameterMode(node, ctx);
      }
    }
    /// <summary>
    /// Delegate for PgWhenClause nodes. It forwards each hook to the owner's WhenClause method of
    /// the same hook name.
    /// </summary>
    private class WhenClauseDelegate : AstDelegate<PgWhenClause, TContext>
    {
      private readonly PgDelegateProvider<TContext> owner;
      public WhenClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
      {
        this.owner = owner;
      }
      protected override void Visit(PgWhenClause node, TContext ctx)
      {
        owner.VisitWhenClause(node, ctx);
      }
      protected override void BeforeChildren(PgWhenClause node, TContext ctx)
      {
        owner.BeforeChildrenWhenClause(node, ctx);
      }
      protected override void AfterChildren(PgWhenClause node, TContext ctx)
      {
        owner.AfterChildrenWhenClause(node, ctx);
      }
      protected override void EnterNode(PgWhenClause node, TContext ctx)
      {
        owner.EnterNodeWhenClause(node, ctx);
      }
      protected override void ExitNode(PgWhenClause node, TContext ctx)
      {
        owner.ExitNodeWhenClause(node, ctx);
      }
    }

    /// <summary>
    /// Delegate for PgBetweenPredicatePart2 nodes. Every hook casts the node to
    /// SqlBetweenPredicatePart2, so these nodes arrive at the owner through the Sql type.
    /// </summary>
    private class BetweenPredicatePart2Delegate : AstDelegate<PgBetweenPredicatePart2, TContext>
    {
      private readonly PgDelegateProvider<TContext> owner;
      public BetweenPredicatePart2Delegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
      {
        this.owner = owner;
      }
      protected override void Visit(PgBetweenPredicatePart2 node, TContext ctx)
      {
        // The cast binds VisitBetweenPredicatePart2 to the overload whose parameter is
        // SqlBetweenPredicatePart2.
        owner.VisitBetweenPredicatePart2((SqlBetweenPredicatePart2)node, ctx);
      }
      protected override void BeforeChildren(PgBetweenPredicatePart2 node, TContext ctx)
      {
        owner.BeforeChildrenBetweenPredicatePart2((SqlBetweenPredicatePart2)node, ctx);
      }
      protected override void AfterChildren(PgBetweenPredicatePart2 node, TContext ctx)
      {
        owner.AfterChildrenBetweenPredicatePart2((SqlBetweenPredicatePart2)node, ctx);
      }
      protected override void EnterNode(PgBetweenPredicatePart2 node, TContext ctx)
      {
        owner.EnterNodeBetweenPredicatePart2((SqlBetweenPredicatePart2)node, ctx);
      }
      protected override void ExitNode(PgBetweenPredicatePart2 node, TContext ctx)
      {
        owner.ExitNodeBetweenPredicatePart2((SqlBetweenPredicatePart2)node, ctx);
      }
    }
    /// <summary>
    /// PgLikePredicate is forwarded with its own type, while PgPredicate below is cast to
    /// SqlPredicate. The two delegates therefore reach owner methods with different parameter
    /// types.
    /// </summary>
    private class LikePredicateDelegate : AstDelegate<PgLikePredicate, TContext>
    {
      private readonly PgDelegateProvider<TContext> owner;
      public LikePredicateDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
      {
        this.owner = owner;
      }
      protected override void Visit(PgLikePredicate node, TContext ctx)
      {
        owner.VisitLikePredicate(node, ctx);
      }
      protected override void BeforeChildren(PgLikePredicate node, TContext ctx)
      {
        owner.BeforeChildrenLikePredicate(node, ctx);
      }
      protected override void AfterChildren(PgLikePredicate node, TContext ctx)
      {
        owner.AfterChildrenLikePredicate(node, ctx);
      }
      protected override void EnterNode(PgLikePredicate node, TContext ctx)
      {
        owner.EnterNodeLikePredicate(node, ctx);
      }
      protected override void ExitNode(PgLikePredicate node, TContext ctx)
      {
        owner.ExitNodeLikePredicate(node, ctx);
      }
    }
    /// <summary>
    /// Delegate for PgPredicate nodes. Each hook casts to SqlPredicate, so predicate handling is
    /// done by the owner's SqlPredicate-typed methods.
    /// </summary>
    private class PredicateDelegate : AstDelegate<PgPredicate, TContext>
    {
      private readonly PgDelegateProvider<TContext> owner;
      public PredicateDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
      {
        this.owner = owner;
      }
      protected override void Visit(PgPredicate node, TContext ctx)
      {
        // Because of the SqlPredicate cast, VisitPredicate is bound to its Sql-typed overload.
        owner.VisitPredicate((SqlPredicate)node, ctx);
      }
      protected override void BeforeChildren(PgPredicate node, TContext ctx)
      {
        owner.BeforeChildrenPredicate((SqlPredicate)node, ctx);
      }
      protected override void AfterChildren(PgPredicate node, TContext ctx)
      {
        owner.AfterChildrenPredicate((SqlPredicate)node, ctx);
      }
      protected override void EnterNode(PgPredicate node, TContext ctx)
      {
        owner.EnterNodePredicate((SqlPredicate)node, ctx);
      }
      protected override void ExitNode(PgPredicate node, TContext ctx)
      {
        owner.ExitNodePredicate((SqlPredicate)node, ctx);
      }
    }

    /// <summary>
    /// Delegate for PgAtomicProcedureBody nodes. It forwards the node unchanged to the owner's
    /// AtomicProcedureBody methods.
    /// </summary>
    private class AtomicProcedureBodyDelegate : AstDelegate<PgAtomicProcedureBody, TContext>
    {
      private readonly PgDelegateProvider<TContext> owner;
      public AtomicProcedureBodyDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
      {
        this.owner = owner;
      }
      protected override void Visit(PgAtomicProcedureBody node, TContext ctx)
      {
        owner.VisitAtomicProcedureBody(node, ctx);
      }
      protected override void BeforeChildren(PgAtomicProcedureBody node, TContext ctx)
      {
        owner.BeforeChildrenAtomicProcedureBody(node, ctx);
      }
      protected override void AfterChildren(PgAtomicProcedureBody node, TContext ctx)
      {
        owner.AfterChildrenAtomicProcedureBody(node, ctx);
      }
      protected override void EnterNode(PgAtomicProcedureBody node, TContext ctx)
      {
        owner.EnterNodeAtomicProcedureBody(node, ctx);
      }
      protected override void ExitNode(PgAtomicProcedureBody node, TContext ctx)
      {
        owner.ExitNodeAtomicProcedureBody(node, ctx);
      }
    }
    /// <summary>
    /// Delegate for PgCompoundStat nodes. Every hook casts to SqlCompoundStat, in the same way the
    /// Stat delegate casts to SqlStat.
    /// </summary>
    private class CompoundStatDelegate : AstDelegate<PgCompoundStat, TContext>
    {
      private readonly PgDelegateProvider<TContext> owner;
      public CompoundStatDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
      {
        this.owner = owner;
      }
      protected override void Visit(PgCompoundStat node, TContext ctx)
      {
        // With the SqlCompoundStat cast, VisitCompoundStat is bound to the Sql-typed overload.
        owner.VisitCompoundStat((SqlCompoundStat)node, ctx);
      }
      protected override void BeforeChildren(PgCompoundStat node, TContext ctx)
      {
        owner.BeforeChildrenCompoundStat((SqlCompoundStat)node, ctx);
      }
      protected override void AfterChildren(PgCompoundStat node, TContext ctx)
      {
        owner.AfterChildrenCompoundStat((SqlCompoundStat)node, ctx);
      }
      protected override void EnterNode(PgCompoundStat node, TContext ctx)
      {
        owner.EnterNodeCompoundStat((SqlCompoundStat)node, ctx);
      }
      protected override void ExitNode(PgCompoundStat node, TContext ctx)
      {
        owner.ExitNodeCompoundStat((SqlCompoundStat)node, ctx);
      }
    }
    /// <summary>
    /// Delegate for PgCreateProcedure nodes. Each hook casts to SqlCreateProcedure before calling
    /// the owner.
    /// </summary>
    private class CreateProcedureDelegate : AstDelegate<PgCreateProcedure, TContext>
    {
      private readonly PgDelegateProvider<TContext> owner;
      public CreateProcedureDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
      {
        this.owner = owner;
      }
      protected override void Visit(PgCreateProcedure node, TContext ctx)
      {
        // The cast routes VisitCreateProcedure to the owner method whose parameter type is
        // SqlCreateProcedure.
        owner.VisitCreateProcedure((SqlCreateProcedure)node, ctx);
      }
      protected override void BeforeChildren(PgCreateProcedure node, TContext ctx)
      {
        owner.BeforeChildrenCreateProcedure((SqlCreateProcedure)node, ctx);
      }
      protected override void AfterChildren(PgCreateProcedure node, TContext ctx)
      {
        owner.AfterChildrenCreateProcedure((SqlCreateProcedure)node, ctx);
      }
      protected override void EnterNode(PgCreateProcedure node, TContext ctx)
      {
        owner.EnterNodeCreateProcedure((SqlCreateProcedure)node, ctx);
      }
      protected override void ExitNode(PgCreateProcedure node, TContext ctx)
      {
        owner.ExitNodeCreateProcedure((SqlCreateProcedure)node, ctx);
      }
    }
    /// <summary>
    /// Delegate for PgExternalSecurityClause nodes. It forwards each hook uncast to the owner's
    /// ExternalSecurityClause methods.
    /// </summary>
    private class ExternalSecurityClauseDelegate : AstDelegate<PgExternalSecurityClause, TContext>
    {
      private readonly PgDelegateProvider<TContext> owner;
      public ExternalSecurityClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
      {
        this.owner = owner;
      }
      protected override void Visit(PgExternalSecurityClause node, TContext ctx)
      {
        owner.VisitExternalSecurityClause(node, ctx);
      }
      protected override void BeforeChildren(PgExternalSecurityClause node, TContext ctx)
      {
        owner.BeforeChildrenExternalSecurityClause(node, ctx);
      }
      protected override void AfterChildren(PgExternalSecurityClause node, TContext ctx)
      {
        owner.AfterChildrenExternalSecurityClause(node, ctx);
      }
      protected override void EnterNode(PgExternalSecurityClause node, TContext ctx)
      {
        owner.EnterNodeExternalSecurityClause(node, ctx);
      }
      protected override void ExitNode(PgExternalSecurityClause node, TContext ctx)
      {
        owner.ExitNodeExternalSecurityClause(node, ctx);
      }
    }
    /// <summary>
    /// Delegate for PgSetClauseRoutineCharacteristic nodes. Its hooks call the owner's
    /// SetClauseRoutineCharacteristic methods, which are separate from the SetClause methods used
    /// by SetClauseDelegate.
    /// </summary>
    private class SetClauseRoutineCharacteristicDelegate : AstDelegate<PgSetClauseRoutineCharacteristic, TContext>
    {
      private readonly PgDelegateProvider<TContext> owner;
      public SetClauseRoutineCharacteristicDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
      {
        this.owner = owner;
      }
      protected override void Visit(PgSetClauseRoutineCharacteristic node, TContext ctx)
      {
        // Visit forwards the node with its own type to VisitSetClauseRoutineCharacteristic.
        owner.VisitSetClauseRoutineCharacteristic(node, ctx);
      }
      protected override void BeforeChildren(PgSetClauseRoutineCharacteristic node, TContext ctx)
      {
        owner.BeforeChildrenSetClauseRoutineCharacteristic(node, ctx);
      }
      protected override void AfterChildren(PgSetClauseRoutineCharacteristic node, TContext ctx)
      {
        owner.AfterChildrenSetClauseRoutineCharacteristic(node, ctx);
      }
      protected override void EnterNode(PgSetClauseRoutineCharacteristic node, TContext ctx)
      {
        owner.EnterNodeSetClauseRoutineCharacteristic(node, ctx);
      }
      protected override void ExitNode(PgSetClauseRoutineCharacteristic node, TContext ctx)
      {
        owner.ExitNodeSetClauseRoutineCharacteristic(node, ctx);
      }
    }
    /// <summary>
    /// Delegate for PgTransformClause nodes. It forwards each hook without conversion to the
    /// owner's TransformClause methods.
    /// </summary>
    private class TransformClauseDelegate : AstDelegate<PgTransformClause, TContext>
    {
      private readonly PgDelegateProvider<TContext> owner;
      public TransformClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
      {
        this.owner = owner;
      }
      protected override void Visit(PgTransformClause node, TContext ctx)
      {
        owner.VisitTransformClause(node, ctx);
      }
      protected override void BeforeChildren(PgTransformClause node, TContext ctx)
      {
        owner.BeforeChildrenTransformClause(node, ctx);
      }
      protected override void AfterChildren(PgTransformClause node, TContext ctx)
      {
        owner.AfterChildrenTransformClause(node, ctx);
      }
      protected override void EnterNode(PgTransformClause node, TContext ctx)
      {
        owner.EnterNodeTransformClause(node, ctx);
      }
      protected override void ExitNode(PgTransformClause node, TContext ctx)
      {
        owner.ExitNodeTransformClause(node, ctx);
      }
    }
    private partial class RaiseStatDelegate : AstDelegate<PgRaiseStat, TContext>
    {
      /// <summary>
      /// Holds the provider that this delegate forwards PgRaiseStat hooks to. Because the field is
      /// readonly, it can only be assigned in a RaiseStatDelegate constructor or field initializer.
      /// </summary>
      private readonly PgDelegateProvider<TContext> owner;
    }
  }
}
