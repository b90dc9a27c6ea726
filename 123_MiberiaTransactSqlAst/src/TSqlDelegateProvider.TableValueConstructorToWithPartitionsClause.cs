/*
 * Routes T-SQL syntax tree nodes to broader handlers. Each method is a virtual hook for one T-SQL
 * node type and one visitor request kind: visit, before children, after children, enter node or
 * exit node. Its only action is to pass the node and the context, unchanged, to the handler for
 * the same request kind in a wider category: compound, statement, table factor, update target,
 * isolation level or required atomic block setting. The DelegateRequestAttribute on each hook
 * names the request kind it serves. Within one node type the two numbers stay the same and only
 * the request kind changes.
 */
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public abstract partial class TSqlDelegateProvider<TContext>: SqlDelegateProvider<TContext>
   {
      /// <summary>
      /// TSqlTableValueConstructor is handled as a compound node. The four request kinds declared
      /// for it each forward to the compound handler of the same kind, so whatever that handler
      /// does for the request also happens for this node. To make this node behave unlike other
      /// compounds, a derived provider overrides only these hooks and leaves the compound handlers
      /// alone.
      /// </summary>
      [DelegateRequestAttribute(1, 495, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenTableValueConstructor(TSqlTableValueConstructor node, TContext ctx)
      {
         // No work is done before or after the delegation. An override that calls base therefore
         // keeps the compound behavior and can add its own steps before or after that call.
         BeforeChildrenCompound(node, ctx);
      }
      [DelegateRequestAttribute(1, 495, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenTableValueConstructor(TSqlTableValueConstructor node, TContext ctx)
      {
         // The hook is paired with the before-children one above; both use the same attribute
         // numbers and differ only in the request kind.
         AfterChildrenCompound(node, ctx);
      }
      [DelegateRequestAttribute(1, 495, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeTableValueConstructor(TSqlTableValueConstructor node, TContext ctx)
      {
         EnterNodeCompound(node, ctx);
      }
      [DelegateRequestAttribute(1, 495, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeTableValueConstructor(TSqlTableValueConstructor node, TContext ctx)
      {
         ExitNodeCompound(node, ctx);
      }
      /// <summary>
      /// The table factor built from a table value constructor is routed to the table factor
      /// handlers, not the compound ones. All five request kinds for it reach the matching table
      /// factor hook.
      /// </summary>
      [DelegateRequestAttribute(1, 496, VisitorRequest.Visit)]
      protected virtual void VisitTableValueConstructorTableFactor(TSqlTableValueConstructorTableFactor node, TContext ctx)
      {
         // The explicit upcast gives the argument the static type SqlTableFactor. The general
         // handler then receives the node through its base type and needs no knowledge of the
         // T-SQL subtype.
         VisitTableFactor((SqlTableFactor)node, ctx);
      }
      [DelegateRequestAttribute(1, 496, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenTableValueConstructorTableFactor(TSqlTableValueConstructorTableFactor node, TContext ctx)
      {
         // The node is cast the same way here, so every request kind for this node type sees it as
         // a SqlTableFactor.
         BeforeChildrenTableFactor((SqlTableFactor)node, ctx);
      }
      [DelegateRequestAttribute(1, 496, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenTableValueConstructorTableFactor(TSqlTableValueConstructorTableFactor node, TContext ctx)
      {
         AfterChildrenTableFactor((SqlTableFactor)node, ctx);
      }
      [DelegateRequestAttribute(1, 496, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeTableValueConstructorTableFactor(TSqlTableValueConstructorTableFactor node, TContext ctx)
      {
         EnterNodeTableFactor((SqlTableFactor)node, ctx);
      }
      [DelegateRequestAttribute(1, 496, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeTableValueConstructorTableFactor(TSqlTableValueConstructorTableFactor node, TContext ctx)
      {
         ExitNodeTableFactor((SqlTableFactor)node, ctx);
      }
      /// <summary>
      /// THROW nodes are treated as statements. Each of the five hooks maps directly onto the
      /// statement handler of the same kind; for example, EnterNodeThrowStatement calls
      /// EnterNodeStat with the same node and ctx.
      /// </summary>
      [DelegateRequestAttribute(1, 497, VisitorRequest.Visit)]
      protected virtual void VisitThrowStatement(TSqlThrowStatement node, TContext ctx)
      {
         this.VisitStat(node, ctx);
      }
      [DelegateRequestAttribute(1, 497, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenThrowStatement(TSqlThrowStatement node, TContext ctx)
      {
         // The ctx passed in is the same object the statement handler receives, so any change that
         // handler makes to it is visible to later hooks for this traversal.
         this.BeforeChildrenStat(node, ctx);
      }
      [DelegateRequestAttribute(1, 497, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenThrowStatement(TSqlThrowStatement node, TContext ctx)
      {
         this.AfterChildrenStat(node, ctx);
      }
      [DelegateRequestAttribute(1, 497, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeThrowStatement(TSqlThrowStatement node, TContext ctx)
      {
         this.EnterNodeStat(node, ctx);
      }
      [DelegateRequestAttribute(1, 497, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeThrowStatement(TSqlThrowStatement node, TContext ctx)
      {
         this.ExitNodeStat(node, ctx);
      }
      /// <summary>
      /// TSqlTopClause uses the compound handlers for all five request kinds. Any TOP-specific
      /// behavior has to come from overriding these hooks in a derived provider.
      /// </summary>
      [DelegateRequestAttribute(1, 498, VisitorRequest.Visit)]
      protected virtual void VisitTopClause(TSqlTopClause node, TContext ctx)
      {
         VisitCompound(node, ctx);
      }
      [DelegateRequestAttribute(1, 498, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenTopClause(TSqlTopClause node, TContext ctx)
      {
         BeforeChildrenCompound(node, ctx);
      }
      [DelegateRequestAttribute(1, 498, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenTopClause(TSqlTopClause node, TContext ctx)
      {
         AfterChildrenCompound(node, ctx);
      }
      [DelegateRequestAttribute(1, 498, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeTopClause(TSqlTopClause node, TContext ctx)
      {
         EnterNodeCompound(node, ctx);
      }
      [DelegateRequestAttribute(1, 498, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeTopClause(TSqlTopClause node, TContext ctx)
      {
         ExitNodeCompound(node, ctx);
      }
      /// <summary>
      /// A transaction isolation level node is forwarded to the required atomic block setting
      /// handlers, not to the isolation level handlers. The snapshot node further down takes the
      /// other route, so the two are not treated alike.
      /// </summary>
      [DelegateRequestAttribute(1, 499, VisitorRequest.Visit)]
      protected virtual void VisitTransactionIsolationLevel(TSqlTransactionIsolationLevel node, TContext ctx)
      {
         // The node is passed without a cast, so it binds to the VisitRequiredAtomicBlockSetting
         // overload that accepts it as declared.
         VisitRequiredAtomicBlockSetting(node, ctx);
      }
      [DelegateRequestAttribute(1, 499, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenTransactionIsolationLevel(TSqlTransactionIsolationLevel node, TContext ctx)
      {
         BeforeChildrenRequiredAtomicBlockSetting(node, ctx);
      }
      [DelegateRequestAttribute(1, 499, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenTransactionIsolationLevel(TSqlTransactionIsolationLevel node, TContext ctx)
      {
         AfterChildrenRequiredAtomicBlockSetting(node, ctx);
      }
      [DelegateRequestAttribute(1, 499, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeTransactionIsolationLevel(TSqlTransactionIsolationLevel node, TContext ctx)
      {
         EnterNodeRequiredAtomicBlockSetting(node, ctx);
      }
      [DelegateRequestAttribute(1, 499, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeTransactionIsolationLevel(TSqlTransactionIsolationLevel node, TContext ctx)
      {
         ExitNodeRequiredAtomicBlockSetting(node, ctx);
      }
      /// <summary>
      /// The snapshot isolation level node goes to the isolation level handlers. Each of its five
      /// hooks casts it to SqlIsolationLevel, so the general handler sees it only through that base
      /// type.
      /// </summary>
      [DelegateRequestAttribute(1, 500, VisitorRequest.Visit)]
      protected virtual void VisitTransactionIsolationLevelSnapshot(TSqlTransactionIsolationLevelSnapshot node, TContext ctx)
      {
         // For example, a visit request for this node ends up in VisitIsolationLevel. The node's
         // own type is not recovered unless an override of this hook handles it first.
         VisitIsolationLevel((SqlIsolationLevel)node, ctx);
      }
      [DelegateRequestAttribute(1, 500, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenTransactionIsolationLevelSnapshot(TSqlTransactionIsolationLevelSnapshot node, TContext ctx)
      {
         BeforeChildrenIsolationLevel((SqlIsolationLevel)node, ctx);
      }
      [DelegateRequestAttribute(1, 500, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenTransactionIsolationLevelSnapshot(TSqlTransactionIsolationLevelSnapshot node, TContext ctx)
      {
         AfterChildrenIsolationLevel((SqlIsolationLevel)node, ctx);
      }
      [DelegateRequestAttribute(1, 500, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeTransactionIsolationLevelSnapshot(TSqlTransactionIsolationLevelSnapshot node, TContext ctx)
      {
         EnterNodeIsolationLevel((SqlIsolationLevel)node, ctx);
      }
      [DelegateRequestAttribute(1, 500, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeTransactionIsolationLevelSnapshot(TSqlTransactionIsolationLevelSnapshot node, TContext ctx)
      {
         ExitNodeIsolationLevel((SqlIsolationLevel)node, ctx);
      }
      /// <summary>
      /// A TRY...CATCH node is treated as a statement. Its hooks cast to SqlStat and call the
      /// statement handler of the same request kind, so a statement-level override covers it too.
      /// </summary>
      [DelegateRequestAttribute(1, 501, VisitorRequest.Visit)]
      protected virtual void VisitTryCatchStatement(TSqlTryCatchStatement node, TContext ctx)
      {
         // The upcast means VisitStat receives the node typed as SqlStat. Any behavior specific to
         // the try and catch parts must be added by overriding this hook.
         this.VisitStat((SqlStat)node, ctx);
      }
      [DelegateRequestAttribute(1, 501, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenTryCatchStatement(TSqlTryCatchStatement node, TContext ctx)
      {
         this.BeforeChildrenStat((SqlStat)node, ctx);
      }
      [DelegateRequestAttribute(1, 501, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenTryCatchStatement(TSqlTryCatchStatement node, TContext ctx)
      {
         this.AfterChildrenStat((SqlStat)node, ctx);
      }
      [DelegateRequestAttribute(1, 501, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeTryCatchStatement(TSqlTryCatchStatement node, TContext ctx)
      {
         this.EnterNodeStat((SqlStat)node, ctx);
      }
      [DelegateRequestAttribute(1, 501, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeTryCatchStatement(TSqlTryCatchStatement node, TContext ctx)
      {
         this.ExitNodeStat((SqlStat)node, ctx);
      }
      /// <summary>
      /// A table-valued function call used as an update target is handled by the update target
      /// hooks. Each request kind casts it to SqlUpdateTarget before forwarding.
      /// </summary>
      [DelegateRequestAttribute(1, 502, VisitorRequest.Visit)]
      protected virtual void VisitUpdateTableValuedFunctionCall(TSqlUpdateTableValuedFunctionCall node, TContext ctx)
      {
         // With the cast, the update target handler sees this node the same way it sees any other
         // update target. Overriding only this method changes the visit behavior for function-call
         // targets and leaves other targets untouched.
         VisitUpdateTarget((SqlUpdateTarget)node, ctx);
      }
      [DelegateRequestAttribute(1, 502, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenUpdateTableValuedFunctionCall(TSqlUpdateTableValuedFunctionCall node, TContext ctx)
      {
         BeforeChildrenUpdateTarget((SqlUpdateTarget)node, ctx);
      }
      [DelegateRequestAttribute(1, 502, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenUpdateTableValuedFunctionCall(TSqlUpdateTableValuedFunctionCall node, TContext ctx)
      {
         AfterChildrenUpdateTarget((SqlUpdateTarget)node, ctx);
      }
      [DelegateRequestAttribute(1, 502, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeUpdateTableValuedFunctionCall(TSqlUpdateTableValuedFunctionCall node, TContext ctx)
      {
         EnterNodeUpdateTarget((SqlUpdateTarget)node, ctx);
      }
      [DelegateRequestAttribute(1, 502, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeUpdateTableValuedFunctionCall(TSqlUpdateTableValuedFunctionCall node, TContext ctx)
      {
         ExitNodeUpdateTarget((SqlUpdateTarget)node, ctx);
      }
      /// <summary>
      /// TSqlUpdatetext nodes are statements for dispatch purposes. The five hooks forward to
      /// VisitStat, BeforeChildrenStat, AfterChildrenStat, EnterNodeStat and ExitNodeStat in that
      /// order of request kinds.
      /// </summary>
      [DelegateRequestAttribute(1, 503, VisitorRequest.Visit)]
      protected virtual void VisitUpdatetext(TSqlUpdatetext node, TContext ctx)
      {
         this.VisitStat((SqlStat)node, ctx);
      }
      [DelegateRequestAttribute(1, 503, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenUpdatetext(TSqlUpdatetext node, TContext ctx)
      {
         this.BeforeChildrenStat((SqlStat)node, ctx);
      }
      [DelegateRequestAttribute(1, 503, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenUpdatetext(TSqlUpdatetext node, TContext ctx)
      {
         this.AfterChildrenStat((SqlStat)node, ctx);
      }
      [DelegateRequestAttribute(1, 503, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeUpdatetext(TSqlUpdatetext node, TContext ctx)
      {
         this.EnterNodeStat((SqlStat)node, ctx);
      }
      [DelegateRequestAttribute(1, 503, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeUpdatetext(TSqlUpdatetext node, TContext ctx)
      {
         this.ExitNodeStat((SqlStat)node, ctx);
      }
      /// <summary>
      /// A USE statement follows the same statement route as the other statement nodes in this
      /// class: an upcast to SqlStat, then the statement handler of the matching kind.
      /// </summary>
      [DelegateRequestAttribute(1, 504, VisitorRequest.Visit)]
      protected virtual void VisitUseStatement(TSqlUseStatement node, TContext ctx)
      {
         this.VisitStat((SqlStat)node, ctx);
      }
      [DelegateRequestAttribute(1, 504, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenUseStatement(TSqlUseStatement node, TContext ctx)
      {
         this.BeforeChildrenStat((SqlStat)node, ctx);
      }
      [DelegateRequestAttribute(1, 504, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenUseStatement(TSqlUseStatement node, TContext ctx)
      {
         this.AfterChildrenStat((SqlStat)node, ctx);
      }
      [DelegateRequestAttribute(1, 504, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeUseStatement(TSqlUseStatement node, TContext ctx)
      {
         this.EnterNodeStat((SqlStat)node, ctx);
      }
      [DelegateRequestAttribute(1, 504, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeUseStatement(TSqlUseStatement node, TContext ctx)
      {
         this.ExitNodeStat((SqlStat)node, ctx);
      }
      /// <summary>
      /// A table variable used as a source is handled as a table factor, like the
      /// table-value-constructor factor above. Both node types therefore share every table factor
      /// hook unless one of them is overridden here.
      /// </summary>
      [DelegateRequestAttribute(1, 505, VisitorRequest.Visit)]
      protected virtual void VisitVariableFactor(TSqlVariableFactor node, TContext ctx)
      {
         // Because the argument is upcast, VisitTableFactor gets the same static type for variable
         // factors and for constructor factors.
         VisitTableFactor((SqlTableFactor)node, ctx);
      }
      [DelegateRequestAttribute(1, 505, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenVariableFactor(TSqlVariableFactor node, TContext ctx)
      {
         BeforeChildrenTableFactor((SqlTableFactor)node, ctx);
      }
      [DelegateRequestAttribute(1, 505, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenVariableFactor(TSqlVariableFactor node, TContext ctx)
      {
         AfterChildrenTableFactor((SqlTableFactor)node, ctx);
      }
      [DelegateRequestAttribute(1, 505, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeVariableFactor(TSqlVariableFactor node, TContext ctx)
      {
         EnterNodeTableFactor((SqlTableFactor)node, ctx);
      }
      [DelegateRequestAttribute(1, 505, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeVariableFactor(TSqlVariableFactor node, TContext ctx)
      {
         ExitNodeTableFactor((SqlTableFactor)node, ctx);
      }
      /// <summary>
      /// A sequence of WITH expressions is a compound for dispatch purposes. Its five hooks forward
      /// to the compound handlers of the same kind.
      /// </summary>
      [DelegateRequestAttribute(1, 506, VisitorRequest.Visit)]
      protected virtual void VisitWithExprSequence(TSqlWithExprSequence node, TContext ctx)
      {
         VisitCompound(node, ctx);
      }
      [DelegateRequestAttribute(1, 506, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenWithExprSequence(TSqlWithExprSequence node, TContext ctx)
      {
         BeforeChildrenCompound(node, ctx);
      }
      [DelegateRequestAttribute(1, 506, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenWithExprSequence(TSqlWithExprSequence node, TContext ctx)
      {
         AfterChildrenCompound(node, ctx);
      }
      [DelegateRequestAttribute(1, 506, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeWithExprSequence(TSqlWithExprSequence node, TContext ctx)
      {
         EnterNodeCompound(node, ctx);
      }
      [DelegateRequestAttribute(1, 506, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeWithExprSequence(TSqlWithExprSequence node, TContext ctx)
      {
         ExitNodeCompound(node, ctx);
      }
      /// <summary>
      /// TSqlWithLog, TSqlWithMergeHint and TSqlWithNoDependents below all follow this pattern.
      /// Each request kind calls the compound handler of the same kind with the node and ctx
      /// unchanged.
      /// </summary>
      [DelegateRequestAttribute(1, 507, VisitorRequest.Visit)]
      protected virtual void VisitWithLog(TSqlWithLog node, TContext ctx)
      {
         VisitCompound(node, ctx);
      }
      [DelegateRequestAttribute(1, 507, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenWithLog(TSqlWithLog node, TContext ctx)
      {
         BeforeChildrenCompound(node, ctx);
      }
      [DelegateRequestAttribute(1, 507, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenWithLog(TSqlWithLog node, TContext ctx)
      {
         AfterChildrenCompound(node, ctx);
      }
      [DelegateRequestAttribute(1, 507, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeWithLog(TSqlWithLog node, TContext ctx)
      {
         EnterNodeCompound(node, ctx);
      }
      [DelegateRequestAttribute(1, 507, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeWithLog(TSqlWithLog node, TContext ctx)
      {
         ExitNodeCompound(node, ctx);
      }
      /// <summary>
      /// A merge hint node is forwarded with no cast, so it binds to the compound overload that
      /// accepts it. Its attribute numbers differ from the neighboring node types, which keeps each
      /// type's hooks apart.
      /// </summary>
      [DelegateRequestAttribute(1, 508, VisitorRequest.Visit)]
      protected virtual void VisitWithMergeHint(TSqlWithMergeHint node, TContext ctx)
      {
         VisitCompound(node, ctx);
      }
      [DelegateRequestAttribute(1, 508, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenWithMergeHint(TSqlWithMergeHint node, TContext ctx)
      {
         BeforeChildrenCompound(node, ctx);
      }
      [DelegateRequestAttribute(1, 508, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenWithMergeHint(TSqlWithMergeHint node, TContext ctx)
      {
         AfterChildrenCompound(node, ctx);
      }
      [DelegateRequestAttribute(1, 508, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeWithMergeHint(TSqlWithMergeHint node, TContext ctx)
      {
         EnterNodeCompound(node, ctx);
      }
      [DelegateRequestAttribute(1, 508, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeWithMergeHint(TSqlWithMergeHint node, TContext ctx)
      {
         ExitNodeCompound(node, ctx);
      }
      /// <summary>
      /// The no-dependents node takes the same compound route. A derived provider that needs to see
      /// these nodes specially overrides the hook for the one request kind it cares about.
      /// </summary>
      [DelegateRequestAttribute(1, 509, VisitorRequest.Visit)]
      protected virtual void VisitWithNoDependents(TSqlWithNoDependents node, TContext ctx)
      {
         VisitCompound(node, ctx);
      }
      [DelegateRequestAttribute(1, 509, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenWithNoDependents(TSqlWithNoDependents node, TContext ctx)
      {
         BeforeChildrenCompound(node, ctx);
      }
      [DelegateRequestAttribute(1, 509, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenWithNoDependents(TSqlWithNoDependents node, TContext ctx)
      {
         AfterChildrenCompound(node, ctx);
      }
      [DelegateRequestAttribute(1, 509, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeWithNoDependents(TSqlWithNoDependents node, TContext ctx)
      {
         EnterNodeCompound(node, ctx);
      }
      [DelegateRequestAttribute(1, 509, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeWithNoDependents(TSqlWithNoDependents node, TContext ctx)
      {
         ExitNodeCompound(node, ctx);
      }
      /// <summary>
      /// The partitions clause node is routed to the compound handlers. Its hooks are declared for
      /// the visit, before-children, after-children and enter-node request kinds, each under the
      /// same attribute numbers.
      /// </summary>
      [DelegateRequestAttribute(1, 510, VisitorRequest.Visit)]
      protected virtual void VisitWithPartitionsClause(TSqlWithPartitionsClause node, TContext ctx)
      {
         // The this qualifier does not change dispatch; the call resolves exactly as an
         // unqualified VisitCompound would.
         this.VisitCompound(node, ctx);
      }
      [DelegateRequestAttribute(1, 510, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenWithPartitionsClause(TSqlWithPartitionsClause node, TContext ctx)
      {
         this.BeforeChildrenCompound(node, ctx);
      }
      [DelegateRequestAttribute(1, 510, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenWithPartitionsClause(TSqlWithPartitionsClause node, TContext ctx)
      {
         this.AfterChildrenCompound(node, ctx);
      }
      /// <summary>
      /// The enter-node hook forwards to EnterNodeCompound. An override here affects only
      /// partitions clause nodes on entry; every other compound node keeps its own enter-node
      /// route.
      /// </summary>
      [DelegateRequestAttribute(1, 510, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeWithPartitionsClause(TSqlWithPartitionsClause node, TContext ctx)
      {
         this.EnterNodeCompound(node, ctx);
      }
   }
}
