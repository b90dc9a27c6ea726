/*
 * Binds T-SQL syntax-tree node types to traversal hooks in a generic provider whose context type
 * is supplied by the caller. Each node type gets protected virtual hooks, one per VisitorRequest
 * kind, and each hook is tagged with a DelegateRequest attribute naming that kind and a number
 * shared by that node type's hooks. No hook does work of its own: each passes the same node and
 * the unchanged context to the hook of the same kind for a more general node type. Calls climb
 * that chain until one ends in a call on the base class.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Visitor;

namespace Miberia.Transact.Sql.Ast;

public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{

    #region ResultSetsDefinitionItem

    #region After_Children

    /// <summary>
    /// Every hook of this node type carries 625, and each other node type in this file has its own
    /// number; the first argument is 1 on every attribute here. The call goes through this, so it
    /// is a virtual call and picks up a subclass override of AfterChildrenCompound.
    /// </summary>
    [DelegateRequest(1, 625, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenResultSetsDefinitionItem(TSqlResultSetsDefinitionItem node, TContext ctx) 
        => this.AfterChildrenCompound(node, ctx);

    #endregion After_Children

    #region Enter_Node

    /// <summary>
    /// Entering a result-sets definition item adds nothing to what EnterNodeCompound does for the
    /// same node. An override here changes only this node type, while an override of
    /// EnterNodeCompound changes it together with every other type that forwards there.
    /// </summary>
    [DelegateRequest(1, 625, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeResultSetsDefinitionItem(TSqlResultSetsDefinitionItem node, TContext ctx) 
        => this.EnterNodeCompound(node, ctx);

    #endregion Enter_Node

    #region Exit_Node

    /// <summary>
    /// Each hook in this file forwards to a hook of its own kind and never to another kind:
    /// ExitNode goes to ExitNodeCompound, not to AfterChildren or Visit. The five request kinds
    /// therefore stay separate at every step of the chain.
    /// </summary>
    [DelegateRequest(1, 625, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeResultSetsDefinitionItem(TSqlResultSetsDefinitionItem node, TContext ctx) 
        => this.ExitNodeCompound(node, ctx);

    #endregion Exit_Node

    #endregion ResultSetsDefinitionItem

    #region PermissionKeywordValue

    #region Visit

    /// <summary>
    /// If the node converts to TSqlCompound, C# overload resolution prefers the VisitCompound
    /// overload declared in this class over any in the base. The call then lands in VisitCompound
    /// below, which hands the same node on to base.VisitCompound.
    /// </summary>
    [DelegateRequest(1, 626, VisitorRequest.Visit)]
    protected virtual void VisitPermissionKeywordValue(TSqlPermissionKeywordValue node, TContext ctx) 
        => this.VisitCompound(node, ctx);

    #endregion Visit

    #region Before_Children

    /// <summary>
    /// The attribute and the body are independent: the body never reads the attribute, so a
    /// mismatch between the tagged VisitorRequest kind and the hook it decorates would not show up
    /// here.
    /// </summary>
    [DelegateRequest(1, 626, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPermissionKeywordValue(TSqlPermissionKeywordValue node, TContext ctx) 
        => this.BeforeChildrenCompound(node, ctx);

    #endregion Before_Children

    #region After_Children

    [DelegateRequest(1, 626, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPermissionKeywordValue(TSqlPermissionKeywordValue node, TContext ctx) 
        => this.AfterChildrenCompound(node, ctx);

    #endregion After_Children

    #region Enter_Node

    /// <summary>
    /// Any per-node setup a subclass adds to EnterNodeCompound also runs for permission keyword
    /// values, because both EnterNode and ExitNode for this type climb the Compound chain.
    /// </summary>
    [DelegateRequest(1, 626, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePermissionKeywordValue(TSqlPermissionKeywordValue node, TContext ctx) 
        => this.EnterNodeCompound(node, ctx);

    #endregion Enter_Node

    #region Exit_Node

    [DelegateRequest(1, 626, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePermissionKeywordValue(TSqlPermissionKeywordValue node, TContext ctx) 
        => this.ExitNodeCompound(node, ctx);

    #endregion Exit_Node

    #endregion PermissionKeywordValue

    #region TableHint

    #region Visit

    /// <summary>
    /// Table hints reuse the generic compound handling unchanged. To give them their own behaviour,
    /// override these hooks rather than the Compound ones. An override of a Compound hook also
    /// changes permission keywords, query hints, wait-for items and the other types that forward
    /// there.
    /// </summary>
    [DelegateRequest(1, 627, VisitorRequest.Visit)]
    protected virtual void VisitTableHint(TSqlTableHint node, TContext ctx) 
        => this.VisitCompound(node, ctx);

    #endregion Visit

    #region Before_Children

    [DelegateRequest(1, 627, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableHint(TSqlTableHint node, TContext ctx) 
        => this.BeforeChildrenCompound(node, ctx);

    #endregion Before_Children

    #region After_Children

    [DelegateRequest(1, 627, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableHint(TSqlTableHint node, TContext ctx) 
        => this.AfterChildrenCompound(node, ctx);

    #endregion After_Children

    #region Enter_Node

    [DelegateRequest(1, 627, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableHint(TSqlTableHint node, TContext ctx) 
        => this.EnterNodeCompound(node, ctx);

    #endregion Enter_Node

    #region Exit_Node

    [DelegateRequest(1, 627, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableHint(TSqlTableHint node, TContext ctx) 
        => this.ExitNodeCompound(node, ctx);

    #endregion Exit_Node

    #endregion TableHint

    #region OptimizeForValue

    #region Visit

    /// <summary>
    /// The node is passed on as the same object, typed more broadly. An override further up the
    /// chain can still test its runtime type to tell an optimize-for value from other compound
    /// nodes.
    /// </summary>
    [DelegateRequest(1, 628, VisitorRequest.Visit)]
    protected virtual void VisitOptimizeForValue(TSqlOptimizeForValue node, TContext ctx) 
        => this.VisitCompound(node, ctx);

    #endregion Visit

    #region Before_Children

    [DelegateRequest(1, 628, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOptimizeForValue(TSqlOptimizeForValue node, TContext ctx) 
        => this.BeforeChildrenCompound(node, ctx);

    #endregion Before_Children

    #region After_Children

    [DelegateRequest(1, 628, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOptimizeForValue(TSqlOptimizeForValue node, TContext ctx) 
        => this.AfterChildrenCompound(node, ctx);

    #endregion After_Children

    #region Enter_Node

    [DelegateRequest(1, 628, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOptimizeForValue(TSqlOptimizeForValue node, TContext ctx) 
        => this.EnterNodeCompound(node, ctx);

    #endregion Enter_Node

    #region Exit_Node

    [DelegateRequest(1, 628, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOptimizeForValue(TSqlOptimizeForValue node, TContext ctx) 
        => this.ExitNodeCompound(node, ctx);

    #endregion Exit_Node

    #endregion OptimizeForValue

    #region QueryHint

    #region Visit

    /// <summary>
    /// Visiting a query hint runs VisitQueryHint(hint, ctx), then VisitCompound(hint, ctx), then
    /// base.VisitCompound(hint, ctx). It is two calls deep, with the same node object and context
    /// throughout.
    /// </summary>
    [DelegateRequest(1, 629, VisitorRequest.Visit)]
    protected virtual void VisitQueryHint(TSqlQueryHint node, TContext ctx) 
        => this.VisitCompound(node, ctx);

    #endregion Visit

    #region Before_Children

    [DelegateRequest(1, 629, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQueryHint(TSqlQueryHint node, TContext ctx) 
        => this.BeforeChildrenCompound(node, ctx);

    #endregion Before_Children

    #region After_Children

    [DelegateRequest(1, 629, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQueryHint(TSqlQueryHint node, TContext ctx) 
        => this.AfterChildrenCompound(node, ctx);

    #endregion After_Children

    #region Enter_Node

    [DelegateRequest(1, 629, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQueryHint(TSqlQueryHint node, TContext ctx) 
        => this.EnterNodeCompound(node, ctx);

    #endregion Enter_Node

    #region Exit_Node

    [DelegateRequest(1, 629, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQueryHint(TSqlQueryHint node, TContext ctx) 
        => this.ExitNodeCompound(node, ctx);

    #endregion Exit_Node

    #endregion QueryHint

    #region BinaryOperation

    #region Visit

    /// <summary>
    /// Binary operations leave the Compound chain and join the expression chain: each hook forwards
    /// to the Expr hook of the same kind. Because the call is made through this, a subclass
    /// override of that Expr hook applies.
    /// </summary>
    [DelegateRequest(1, 630, VisitorRequest.Visit)]
    protected virtual void VisitBinaryOperation(TSqlBinaryOperation node, TContext ctx) 
        => this.VisitExpr(node, ctx);

    #endregion Visit

    #region Before_Children

    [DelegateRequest(1, 630, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBinaryOperation(TSqlBinaryOperation node, TContext ctx) 
        => this.BeforeChildrenExpr(node, ctx);

    #endregion Before_Children

    #region After_Children

    [DelegateRequest(1, 630, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBinaryOperation(TSqlBinaryOperation node, TContext ctx) 
        => this.AfterChildrenExpr(node, ctx);

    #endregion After_Children

    #region Enter_Node

    [DelegateRequest(1, 630, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBinaryOperation(TSqlBinaryOperation node, TContext ctx) 
        => this.EnterNodeExpr(node, ctx);

    #endregion Enter_Node

    #region Exit_Node

    [DelegateRequest(1, 630, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBinaryOperation(TSqlBinaryOperation node, TContext ctx) 
        => this.ExitNodeExpr(node, ctx);

    #endregion Exit_Node

    #endregion BinaryOperation

    #region CalculationOperation

    #region Visit

    /// <summary>
    /// Calculation operations add one level: VisitCalculationOperation calls VisitBinaryOperation,
    /// which calls VisitExpr. An override of VisitBinaryOperation therefore runs for calculation
    /// and evaluation operations as well as plain binary ones, unless those hooks are overridden
    /// themselves.
    /// </summary>
    [DelegateRequest(1, 631, VisitorRequest.Visit)]
    protected virtual void VisitCalculationOperation(TSqlCalculationOperation node, TContext ctx) 
        => this.VisitBinaryOperation(node, ctx);

    #endregion Visit

    #region Before_Children

    [DelegateRequest(1, 631, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCalculationOperation(TSqlCalculationOperation node, TContext ctx) 
        => this.BeforeChildrenBinaryOperation(node, ctx);

    #endregion Before_Children

    #region After_Children

    /// <summary>
    /// Overriding only AfterChildrenCalculationOperation changes that one request kind for
    /// calculation operations. The other four kinds keep climbing through the BinaryOperation hooks
    /// to the Expr hooks.
    /// </summary>
    [DelegateRequest(1, 631, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCalculationOperation(TSqlCalculationOperation node, TContext ctx) 
        => this.AfterChildrenBinaryOperation(node, ctx);

    #endregion After_Children

    #region Enter_Node

    [DelegateRequest(1, 631, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCalculationOperation(TSqlCalculationOperation node, TContext ctx) 
        => this.EnterNodeBinaryOperation(node, ctx);

    #endregion Enter_Node

    #region Exit_Node

    [DelegateRequest(1, 631, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCalculationOperation(TSqlCalculationOperation node, TContext ctx) 
        => this.ExitNodeBinaryOperation(node, ctx);

    #endregion Exit_Node

    #endregion CalculationOperation

    #region EvaluationOperation

    #region Visit

    /// <summary>
    /// Evaluation operations share the BinaryOperation hooks with calculation operations and get
    /// the same handling unless one of these hooks is overridden. The object passed on is still the
    /// evaluation operation, so a shared hook can test its runtime type.
    /// </summary>
    [DelegateRequest(1, 632, VisitorRequest.Visit)]
    protected virtual void VisitEvaluationOperation(TSqlEvaluationOperation node, TContext ctx) 
        => this.VisitBinaryOperation(node, ctx);

    #endregion Visit

    #region Before_Children

    [DelegateRequest(1, 632, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEvaluationOperation(TSqlEvaluationOperation node, TContext ctx) 
        => this.BeforeChildrenBinaryOperation(node, ctx);

    #endregion Before_Children

    #region After_Children

    [DelegateRequest(1, 632, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEvaluationOperation(TSqlEvaluationOperation node, TContext ctx) 
        => this.AfterChildrenBinaryOperation(node, ctx);

    #endregion After_Children

    #region Enter_Node

    [DelegateRequest(1, 632, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEvaluationOperation(TSqlEvaluationOperation node, TContext ctx) 
        => this.EnterNodeBinaryOperation(node, ctx);

    #endregion Enter_Node

    #region Exit_Node

    [DelegateRequest(1, 632, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEvaluationOperation(TSqlEvaluationOperation node, TContext ctx) 
        => this.ExitNodeBinaryOperation(node, ctx);

    #endregion Exit_Node

    #endregion EvaluationOperation

    #region UnaryExpr

    #region Visit

    /// <summary>
    /// VisitUnaryExpr passes the node uncast, so overload resolution binds to whichever VisitExpr
    /// overload best matches TSqlUnaryExpr's static type.
    /// </summary>
    [DelegateRequest(1, 633, VisitorRequest.Visit)]
    protected virtual void VisitUnaryExpr(TSqlUnaryExpr node, TContext ctx) 
        => this.VisitExpr(node, ctx);

    #endregion Visit

    #region Before_Children

    /// <summary>
    /// The other four hooks cast to SqlExpr first. This makes the compiler choose the overload that
    /// accepts SqlExpr, even if a closer match for TSqlUnaryExpr exists. Visit and these four hooks
    /// can therefore bind to different overloads.
    /// </summary>
    [DelegateRequest(1, 633, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUnaryExpr(TSqlUnaryExpr node, TContext ctx) 
        => this.BeforeChildrenExpr((SqlExpr)node, ctx);

    #endregion Before_Children

    #region After_Children

    [DelegateRequest(1, 633, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUnaryExpr(TSqlUnaryExpr node, TContext ctx) 
        => this.AfterChildrenExpr((SqlExpr)node, ctx);

    #endregion After_Children

    #region Enter_Node

    [DelegateRequest(1, 633, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUnaryExpr(TSqlUnaryExpr node, TContext ctx) 
        => this.EnterNodeExpr((SqlExpr)node, ctx);

    #endregion Enter_Node

    #region Exit_Node

    [DelegateRequest(1, 633, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUnaryExpr(TSqlUnaryExpr node, TContext ctx) 
        => this.ExitNodeExpr((SqlExpr)node, ctx);

    #endregion Exit_Node

    #endregion UnaryExpr

    #region RestoreRecoveryOption

    #region Visit

    /// <summary>
    /// Recovery options forward to the RestoreOption hooks rather than to Compound, so they get
    /// whatever handling those hooks give restore options in general.
    /// </summary>
    [DelegateRequest(1, 634, VisitorRequest.Visit)]
    protected virtual void VisitRestoreRecoveryOption(TSqlRestoreRecoveryOption node, TContext ctx) 
        => this.VisitRestoreOption(node, ctx);

    #endregion Visit

    #region Before_Children

    [DelegateRequest(1, 634, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRestoreRecoveryOption(TSqlRestoreRecoveryOption node, TContext ctx) 
        => this.BeforeChildrenRestoreOption(node, ctx);

    #endregion Before_Children

    #region After_Children

    /// <summary>
    /// Each RestoreRecoveryOption hook forwards through this, so a subclass override of the
    /// matching RestoreOption hook applies to recovery options too.
    /// </summary>
    [DelegateRequest(1, 634, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRestoreRecoveryOption(TSqlRestoreRecoveryOption node, TContext ctx) 
        => this.AfterChildrenRestoreOption(node, ctx);

    #endregion After_Children

    #region Enter_Node

    [DelegateRequest(1, 634, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRestoreRecoveryOption(TSqlRestoreRecoveryOption node, TContext ctx) 
        => this.EnterNodeRestoreOption(node, ctx);

    #endregion Enter_Node

    #region Exit_Node

    [DelegateRequest(1, 634, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRestoreRecoveryOption(TSqlRestoreRecoveryOption node, TContext ctx) 
        => this.ExitNodeRestoreOption(node, ctx);

    #endregion Exit_Node

    #endregion RestoreRecoveryOption

    #region WaitForItem

    #region Visit

    /// <summary>
    /// Wait-for items begin a chain that WaitForStatement also uses: statements call these hooks,
    /// and these hooks call the Compound ones.
    /// </summary>
    [DelegateRequest(1, 635, VisitorRequest.Visit)]
    protected virtual void VisitWaitForItem(TSqlWaitForItem node, TContext ctx) 
        => this.VisitCompound(node, ctx);

    #endregion Visit

    #region Before_Children

    [DelegateRequest(1, 635, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWaitForItem(TSqlWaitForItem node, TContext ctx) 
        => this.BeforeChildrenCompound(node, ctx);

    #endregion Before_Children

    #region After_Children

    [DelegateRequest(1, 635, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWaitForItem(TSqlWaitForItem node, TContext ctx) 
        => this.AfterChildrenCompound(node, ctx);

    #endregion After_Children

    #region Enter_Node

    [DelegateRequest(1, 635, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWaitForItem(TSqlWaitForItem node, TContext ctx) 
        => this.EnterNodeCompound(node, ctx);

    #endregion Enter_Node

    #region Exit_Node

    [DelegateRequest(1, 635, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWaitForItem(TSqlWaitForItem node, TContext ctx) 
        => this.ExitNodeCompound(node, ctx);

    #endregion Exit_Node

    #endregion WaitForItem

    #region WaitForStatement

    #region Visit

    /// <summary>
    /// This chain is three levels deep: VisitWaitForStatement(s, ctx) runs VisitWaitForItem(s,
    /// ctx), then VisitCompound(s, ctx), then base.VisitCompound(s, ctx). Overriding a WaitForItem
    /// hook therefore changes wait-for statements as well.
    /// </summary>
    [DelegateRequest(1, 636, VisitorRequest.Visit)]
    protected virtual void VisitWaitForStatement(TSqlWaitForStatement node, TContext ctx) 
        => this.VisitWaitForItem(node, ctx);

    #endregion Visit

    #region Before_Children

    [DelegateRequest(1, 636, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWaitForStatement(TSqlWaitForStatement node, TContext ctx) 
        => this.BeforeChildrenWaitForItem(node, ctx);

    #endregion Before_Children

    #region After_Children

    [DelegateRequest(1, 636, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWaitForStatement(TSqlWaitForStatement node, TContext ctx) 
        => this.AfterChildrenWaitForItem(node, ctx);

    #endregion After_Children

    #region Enter_Node

    [DelegateRequest(1, 636, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWaitForStatement(TSqlWaitForStatement node, TContext ctx) 
        => this.EnterNodeWaitForItem(node, ctx);

    #endregion Enter_Node

    #region Exit_Node

    [DelegateRequest(1, 636, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWaitForStatement(TSqlWaitForStatement node, TContext ctx) 
        => this.ExitNodeWaitForItem(node, ctx);

    #endregion Exit_Node

    #endregion WaitForStatement

    #region Compound

    #region Visit

    /// <summary>
    /// Most chains in this file end here. The call uses base, which binds without virtual dispatch
    /// to the base class's method. That is why it cannot re-enter this overload, or a subclass
    /// override of it, and recurse.
    /// </summary>
    [DelegateRequest(1, 637, VisitorRequest.Visit)]
    protected virtual void VisitCompound(TSqlCompound node, TContext ctx) 
        => base.VisitCompound(node, ctx);

    #endregion Visit

    #region Before_Children

    /// <summary>
    /// Table hints, query hints, wait-for items, required atomic block settings and the other types
    /// that forward through this meet at these hooks before leaving the class. An override here
    /// affects all of them at once.
    /// </summary>
    [DelegateRequest(1, 637, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCompound(TSqlCompound node, TContext ctx) 
        => base.BeforeChildrenCompound(node, ctx);

    #endregion Before_Children

    #region After_Children

    [DelegateRequest(1, 637, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCompound(TSqlCompound node, TContext ctx) 
        => base.AfterChildrenCompound(node, ctx);

    #endregion After_Children

    #region Enter_Node

    [DelegateRequest(1, 637, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCompound(TSqlCompound node, TContext ctx) 
        => base.EnterNodeCompound(node, ctx);

    #endregion Enter_Node

    #region Exit_Node

    [DelegateRequest(1, 637, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCompound(TSqlCompound node, TContext ctx) 
        => base.ExitNodeCompound(node, ctx);

    #endregion Exit_Node

    #endregion Compound

    #region ForArgumentsMode

    #region Visit

    /// <summary>
    /// Unlike the other compound-like types, these hooks call base.VisitCompound and its siblings
    /// directly and skip this class's TSqlCompound hooks. A subclass override of a Compound hook
    /// therefore does not run for this node type.
    /// </summary>
    [DelegateRequest(1, 638, VisitorRequest.Visit)]
    protected virtual void VisitForArgumentsMode(TSqlForArgumentsMode node, TContext ctx)
        => base.VisitCompound(node, ctx);

    #endregion Visit

    #region Before_Children

    [DelegateRequest(1, 638, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenForArgumentsMode(TSqlForArgumentsMode node, TContext ctx)
        => base.BeforeChildrenCompound(node, ctx);

    #endregion Before_Children

    #region After_Children

    /// <summary>
    /// All five ForArgumentsMode hooks bind to the base class this way, not just Visit:
    /// AfterChildren here is base.AfterChildrenCompound, not the AfterChildrenCompound declared on
    /// this class.
    /// </summary>
    [DelegateRequest(1, 638, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenForArgumentsMode(TSqlForArgumentsMode node, TContext ctx)
        => base.AfterChildrenCompound(node, ctx);

    #endregion After_Children

    #region Enter_Node

    [DelegateRequest(1, 638, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeForArgumentsMode(TSqlForArgumentsMode node, TContext ctx)
        => base.EnterNodeCompound(node, ctx);

    #endregion Enter_Node

    #region Exit_Node

    [DelegateRequest(1, 638, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeForArgumentsMode(TSqlForArgumentsMode node, TContext ctx)
        => base.ExitNodeCompound(node, ctx);

    #endregion Exit_Node
    
    #endregion ForArgumentsMode

    #region RequiredAtomicBlockSetting

    #region Visit

    /// <summary>
    /// Required atomic block settings go through this.VisitCompound. Unlike ForArgumentsMode, they
    /// do pick up overrides of the Compound hooks.
    /// </summary>
    [DelegateRequest(1, 639, VisitorRequest.Visit)]
    protected virtual void VisitRequiredAtomicBlockSetting(TSqlRequiredAtomicBlockSetting node, TContext ctx) 
        => this.VisitCompound(node, ctx);

    #endregion Visit

    #region Before_Children

    [DelegateRequest(1, 639, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRequiredAtomicBlockSetting(TSqlRequiredAtomicBlockSetting node, TContext ctx) 
        => this.BeforeChildrenCompound(node, ctx);

    #endregion Before_Children

    #region After_Children

    [DelegateRequest(1, 639, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRequiredAtomicBlockSetting(TSqlRequiredAtomicBlockSetting node, TContext ctx) 
        => this.AfterChildrenCompound(node, ctx);

    #endregion After_Children

    #region Enter_Node

    [DelegateRequest(1, 639, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRequiredAtomicBlockSetting(TSqlRequiredAtomicBlockSetting node, TContext ctx) 
        => this.EnterNodeCompound(node, ctx);

    #endregion Enter_Node

    #region Exit_Node

    [DelegateRequest(1, 639, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRequiredAtomicBlockSetting(TSqlRequiredAtomicBlockSetting node, TContext ctx) 
        => this.ExitNodeCompound(node, ctx);

    #endregion Exit_Node

    #endregion RequiredAtomicBlockSetting

    #region SetStatement

    #region Visit

    /// <summary>
    /// Set statements end directly in the base class's statement hooks. base.VisitStat binds
    /// without virtual dispatch, so a subclass override of VisitStat does not run on this path;
    /// override these hooks instead.
    /// </summary>
    [DelegateRequest(1, 640, VisitorRequest.Visit)]
    protected virtual void VisitSetStatement(TSqlSetStatement node, TContext ctx) 
        => base.VisitStat(node, ctx);

    #endregion Visit

    #region Before_Children

    [DelegateRequest(1, 640, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSetStatement(TSqlSetStatement node, TContext ctx) 
        => base.BeforeChildrenStat(node, ctx);

    #endregion Before_Children

    #region After_Children

    [DelegateRequest(1, 640, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSetStatement(TSqlSetStatement node, TContext ctx) 
        => base.AfterChildrenStat(node, ctx);

    #endregion After_Children

    #region Enter_Node

    [DelegateRequest(1, 640, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSetStatement(TSqlSetStatement node, TContext ctx) 
        => base.EnterNodeStat(node, ctx);

    #endregion Enter_Node

    #region Exit_Node

    /// <summary>
    /// The node is passed as TSqlSetStatement, so the base overload chosen is whichever base
    /// ExitNodeStat overload best accepts that type.
    /// </summary>
    [DelegateRequest(1, 640, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSetStatement(TSqlSetStatement node, TContext ctx) 
        => base.ExitNodeStat(node, ctx);

    #endregion Exit_Node

    #endregion SetStatement

    #region Transaction

    #region Visit

    /// <summary>
    /// Transactions use the same base-bound statement path as set statements. They share no
    /// intermediate hook in this class, so changing both at once means overriding each type's own
    /// hooks.
    /// </summary>
    [DelegateRequest(1, 641, VisitorRequest.Visit)]
    protected virtual void VisitTransaction(TSqlTransaction node, TContext ctx) 
        => base.VisitStat(node, ctx);

    #endregion Visit

    #region Before_Children

    [DelegateRequest(1, 641, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTransaction(TSqlTransaction node, TContext ctx) 
        => base.BeforeChildrenStat(node, ctx);

    #endregion Before_Children

    #region After_Children

    [DelegateRequest(1, 641, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTransaction(TSqlTransaction node, TContext ctx) 
        => base.AfterChildrenStat(node, ctx);

    #endregion After_Children

    #region Enter_Node

    [DelegateRequest(1, 641, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTransaction(TSqlTransaction node, TContext ctx) 
        => base.EnterNodeStat(node, ctx);

    #endregion Enter_Node

    #region Exit_Node

    [DelegateRequest(1, 641, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTransaction(TSqlTransaction node, TContext ctx) 
        => base.ExitNodeStat(node, ctx);

    #endregion Exit_Node

    #endregion Transaction    

    #region UpdateStatisticsAfterName

    #region Visit

    /// <summary>
    /// Visiting this node runs VisitCompound and then base.VisitCompound, the same virtual path
    /// that table hints and query hints take.
    /// </summary>
    [DelegateRequest(1, 642, VisitorRequest.Visit)]
    protected virtual void VisitUpdateStatisticsAfterName(TSqlUpdateStatisticsAfterName node, TContext ctx) 
        => this.VisitCompound(node, ctx);

    #endregion Visit

    #endregion UpdateStatisticsAfterName


}
