/*
 * Connects visitor hooks for a run of Ora SQL syntax-tree node kinds, including JSON table
 * columns, nested clauses, flashback clauses, lateral subqueries and cross joins, to handlers for
 * broader node kinds. Each method carries a DelegateRequest attribute that pairs a per-kind number
 * with one of five VisitorRequest stages: Visit, BeforeChildren, AfterChildren, EnterNode and
 * ExitNode. Most hooks pass the node and context unchanged to the hook for the same stage of a
 * more general kind, such as Compound, TableFactor or TableReference. Two kinds instead call the
 * base class member of the same name. No method here reads or changes state itself, so any state
 * shared between stages lives in the TContext value or in whatever the receiving handlers keep.
 * Because every hook is protected virtual, a subclass of this abstract provider can override one
 * kind at one stage, and everything it leaves alone keeps the broader handling.
 */
using System.Collections.Immutable;
using Miberia.Assessment.AssessmentMode;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    [DelegateProviderRoot(1, 1328)]
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        #region JsonTableNestedColumns methods

        /// <summary>
        /// All stages of one node kind share a request number, here 1090, and no two kinds in this
        /// file share one. The VisitorRequest value in the attribute selects the stage.
        /// </summary>
        [DelegateRequest(1090, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeJsonTableNestedColumns(OraJsonTableNestedColumns node, TContext ctx)
        {
            // Base access binds this call without virtual dispatch. It reaches the implementation
            // that SqlDelegateProvider declares or inherits under this name, even when a subclass
            // of this provider overrides that member.
            base.EnterNodeJsonTableNestedColumns(node, ctx);
        }
        /// <summary>
        /// Matches the EnterNode hook above, with the same request number and the same base-access
        /// routing. Any pairing of work between entering and leaving this node is therefore left to
        /// the base implementation.
        /// </summary>
        [DelegateRequest(1090, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeJsonTableNestedColumns(OraJsonTableNestedColumns node, TContext ctx)
        {
            // To change exit handling for this kind alone, override this method. Overriding the
            // base member does not take effect through this call.
            base.ExitNodeJsonTableNestedColumns(node, ctx);
        }
        #endregion
        #region JsonValueColumn methods

        /// <summary>
        /// At every stage, a JsonValueColumn is handled as a regular JSON table column definition.
        /// Each of the five hooks passes the same node and ctx to the matching
        /// RegularColumnDefinition hook. For example, an AfterChildren request tagged 1091 ends in
        /// AfterChildrenJsonTableRegularColumnDefinition with the unchanged node.
        /// </summary>
        [DelegateRequest(1091, VisitorRequest.Visit)] 
        protected virtual void VisitJsonValueColumn(OraJsonValueColumn node, TContext ctx)
        {
            // This call is not written with base, unlike the calls for JsonTableNestedColumns and
            // CrossJoin, so it binds like any ordinary member call made from this class.
            VisitJsonTableRegularColumnDefinition(node, ctx);
        }
        [DelegateRequest(1091, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenJsonValueColumn(OraJsonValueColumn node, TContext ctx)
        {
            // Node and ctx are forwarded as received. The receiving hook sees the node's real
            // runtime type and can still tell a value column apart from other regular column
            // definitions.
            BeforeChildrenJsonTableRegularColumnDefinition(node, ctx);
        }
        [DelegateRequest(1091, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenJsonValueColumn(OraJsonValueColumn node, TContext ctx)
        {
            AfterChildrenJsonTableRegularColumnDefinition(node, ctx);
        }
        [DelegateRequest(1091, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeJsonValueColumn(OraJsonValueColumn node, TContext ctx)
        {
            EnterNodeJsonTableRegularColumnDefinition(node, ctx);
        }
        [DelegateRequest(1091, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeJsonValueColumn(OraJsonValueColumn node, TContext ctx)
        {
            ExitNodeJsonTableRegularColumnDefinition(node, ctx);
        }
        #endregion
        #region NestedClause methods

        /// <summary>
        /// A nested clause is treated as a table reference. All five stages forward to the
        /// TableReference hooks, so whatever those hooks do with ctx also happens for nested
        /// clauses, unless a subclass overrides the hooks below.
        /// </summary>
        [DelegateRequest(1092, VisitorRequest.Visit)] 
        protected virtual void VisitNestedClause(OraNestedClause node, TContext ctx)
        {
            // Because the node is passed unchanged, its runtime type stays OraNestedClause. Code
            // in VisitTableReference that tests for that type can still single it out.
            VisitTableReference(node, ctx);
        }
        [DelegateRequest(1092, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenNestedClause(OraNestedClause node, TContext ctx)
        {
            BeforeChildrenTableReference(node, ctx);
        }
        [DelegateRequest(1092, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenNestedClause(OraNestedClause node, TContext ctx)
        {
            AfterChildrenTableReference(node, ctx);
        }
        [DelegateRequest(1092, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeNestedClause(OraNestedClause node, TContext ctx)
        {
            EnterNodeTableReference(node, ctx);
        }
        [DelegateRequest(1092, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeNestedClause(OraNestedClause node, TContext ctx)
        {
            ExitNodeTableReference(node, ctx);
        }
        #endregion
        #region NestedIdentifierPath methods

        /// <summary>
        /// Identifier paths forward stage by stage to the NestedIdentifierExt hooks. Request number
        /// 1093 groups these five methods.
        /// </summary>
        [DelegateRequest(1093, VisitorRequest.Visit)] 
        protected virtual void VisitNestedIdentifierPath(OraNestedIdentifierPath node, TContext ctx)
        {
            // Neither node nor ctx is altered before the call, so a nested identifier path gets
            // exactly the Visit handling of its broader kind.
            VisitNestedIdentifierExt(node, ctx);
        }
        [DelegateRequest(1093, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenNestedIdentifierPath(OraNestedIdentifierPath node, TContext ctx)
        {
            BeforeChildrenNestedIdentifierExt(node, ctx);
        }
        [DelegateRequest(1093, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenNestedIdentifierPath(OraNestedIdentifierPath node, TContext ctx)
        {
            AfterChildrenNestedIdentifierExt(node, ctx);
        }
        [DelegateRequest(1093, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeNestedIdentifierPath(OraNestedIdentifierPath node, TContext ctx)
        {
            EnterNodeNestedIdentifierExt(node, ctx);
        }
        [DelegateRequest(1093, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeNestedIdentifierPath(OraNestedIdentifierPath node, TContext ctx)
        {
            ExitNodeNestedIdentifierExt(node, ctx);
        }
        #endregion
        #region TrueBehavior methods

        /// <summary>
        /// The TrueBehavior kind is routed as the start of a JSON table behavior clause, with all
        /// five stages mapped to the JsonTableBehaviorStart hooks. If only VisitTrueBehavior is
        /// overridden, just the Visit stage changes, and the other four keep the shared handling.
        /// </summary>
        [DelegateRequest(1094, VisitorRequest.Visit)] 
        protected virtual void VisitTrueBehavior(OraTrueBehavior node, TContext ctx)
        {
            VisitJsonTableBehaviorStart(node, ctx);
        }
        [DelegateRequest(1094, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenTrueBehavior(OraTrueBehavior node, TContext ctx)
        {
            BeforeChildrenJsonTableBehaviorStart(node, ctx);
        }
        [DelegateRequest(1094, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenTrueBehavior(OraTrueBehavior node, TContext ctx)
        {
            AfterChildrenJsonTableBehaviorStart(node, ctx);
        }
        [DelegateRequest(1094, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeTrueBehavior(OraTrueBehavior node, TContext ctx)
        {
            EnterNodeJsonTableBehaviorStart(node, ctx);
        }
        [DelegateRequest(1094, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeTrueBehavior(OraTrueBehavior node, TContext ctx)
        {
            ExitNodeJsonTableBehaviorStart(node, ctx);
        }
        #endregion
        #region AggregateFunctionAs methods

        /// <summary>
        /// At each stage this kind falls back to the generic Compound hooks. Seven kinds in this
        /// file use that same target: AggregateFunctionAs, AnyKeywordAst, AnyKeywordSequence,
        /// ExprAliasSequence, ExprAndAlias, ModifiedExternalAccessParameters and
        /// ModifiedExternalTable. A change in a Compound hook reaches all seven at once.
        /// </summary>
        [DelegateRequest(1095, VisitorRequest.Visit)] 
        protected virtual void VisitAggregateFunctionAs(OraAggregateFunctionAs node, TContext ctx)
        {
            // The node keeps its own type when handed on, so VisitCompound receives the
            // OraAggregateFunctionAs itself rather than a copy or wrapper made here.
            VisitCompound(node, ctx);
        }
        [DelegateRequest(1095, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenAggregateFunctionAs(OraAggregateFunctionAs node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1095, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenAggregateFunctionAs(OraAggregateFunctionAs node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1095, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeAggregateFunctionAs(OraAggregateFunctionAs node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1095, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeAggregateFunctionAs(OraAggregateFunctionAs node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region AnyKeywordAst methods

        /// <summary>
        /// This kind has no handling of its own. To treat it specially, override one of these five
        /// hooks rather than the Compound hook, which would also change the six other
        /// Compound-routed kinds.
        /// </summary>
        [DelegateRequest(1096, VisitorRequest.Visit)] 
        protected virtual void VisitAnyKeywordAst(OraAnyKeywordAst node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(1096, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenAnyKeywordAst(OraAnyKeywordAst node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1096, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenAnyKeywordAst(OraAnyKeywordAst node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1096, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeAnyKeywordAst(OraAnyKeywordAst node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1096, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeAnyKeywordAst(OraAnyKeywordAst node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region AnyKeywordSequence methods

        /// <summary>
        /// Request number 1097. Each stage forwards to the Compound hook of the same stage, with
        /// node and ctx passed through unchanged.
        /// </summary>
        [DelegateRequest(1097, VisitorRequest.Visit)] 
        protected virtual void VisitAnyKeywordSequence(OraAnyKeywordSequence node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(1097, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenAnyKeywordSequence(OraAnyKeywordSequence node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1097, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenAnyKeywordSequence(OraAnyKeywordSequence node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1097, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeAnyKeywordSequence(OraAnyKeywordSequence node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1097, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeAnyKeywordSequence(OraAnyKeywordSequence node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region AsOfFlashback methods

        /// <summary>
        /// The AsOfFlashback kind uses the FlashbackQueryClause hooks at each stage. For a Visit
        /// request tagged 1098, the call chain is VisitAsOfFlashback, then
        /// VisitFlashbackQueryClause, with the same node and ctx.
        /// </summary>
        [DelegateRequest(1098, VisitorRequest.Visit)] 
        protected virtual void VisitAsOfFlashback(OraAsOfFlashback node, TContext ctx)
        {
            VisitFlashbackQueryClause(node, ctx);
        }
        [DelegateRequest(1098, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenAsOfFlashback(OraAsOfFlashback node, TContext ctx)
        {
            BeforeChildrenFlashbackQueryClause(node, ctx);
        }
        [DelegateRequest(1098, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenAsOfFlashback(OraAsOfFlashback node, TContext ctx)
        {
            AfterChildrenFlashbackQueryClause(node, ctx);
        }
        /// <summary>
        /// Entering this node runs exactly the FlashbackQueryClause entry work. Nothing specific to
        /// AsOfFlashback happens at this stage unless a subclass overrides it.
        /// </summary>
        [DelegateRequest(1098, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeAsOfFlashback(OraAsOfFlashback node, TContext ctx)
        {
            EnterNodeFlashbackQueryClause(node, ctx);
        }
        [DelegateRequest(1098, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeAsOfFlashback(OraAsOfFlashback node, TContext ctx)
        {
            ExitNodeFlashbackQueryClause(node, ctx);
        }
        #endregion
        #region ContainersClause methods

        /// <summary>
        /// This kind is routed to the TableFactor hooks, as are NameObjectReference and
        /// OnlyTableReference below.
        /// </summary>
        [DelegateRequest(1099, VisitorRequest.Visit)] 
        protected virtual void VisitContainersClause(OraContainersClause node, TContext ctx)
        {
            VisitTableFactor(node, ctx);
        }
        [DelegateRequest(1099, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenContainersClause(OraContainersClause node, TContext ctx)
        {
            BeforeChildrenTableFactor(node, ctx);
        }
        [DelegateRequest(1099, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenContainersClause(OraContainersClause node, TContext ctx)
        {
            AfterChildrenTableFactor(node, ctx);
        }
        [DelegateRequest(1099, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeContainersClause(OraContainersClause node, TContext ctx)
        {
            EnterNodeTableFactor(node, ctx);
        }
        [DelegateRequest(1099, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeContainersClause(OraContainersClause node, TContext ctx)
        {
            ExitNodeTableFactor(node, ctx);
        }
        #endregion
        #region CrossJoin methods

        /// <summary>
        /// As with JsonTableNestedColumns, every stage here calls the base class member of the same
        /// name through base access instead of a broader kind's hook. The CrossJoin handling of the
        /// base SqlDelegateProvider therefore applies to this kind. It is the only kind in this
        /// file that routes all five stages this way.
        /// </summary>
        [DelegateRequest(1100, VisitorRequest.Visit)] 
        protected virtual void VisitCrossJoin(OraCrossJoin node, TContext ctx)
        {
            // If the base member is virtual and overridden further down the hierarchy, this call
            // does not reach that override. To change cross-join handling, override this method
            // instead.
            base.VisitCrossJoin(node, ctx);
        }
        [DelegateRequest(1100, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenCrossJoin(OraCrossJoin node, TContext ctx)
        {
            base.BeforeChildrenCrossJoin(node, ctx);
        }
        [DelegateRequest(1100, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenCrossJoin(OraCrossJoin node, TContext ctx)
        {
            base.AfterChildrenCrossJoin(node, ctx);
        }
        [DelegateRequest(1100, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeCrossJoin(OraCrossJoin node, TContext ctx)
        {
            base.EnterNodeCrossJoin(node, ctx);
        }
        [DelegateRequest(1100, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeCrossJoin(OraCrossJoin node, TContext ctx)
        {
            // The exit stage follows the same pattern, so entry and exit stay handled by the same
            // base implementation.
            base.ExitNodeCrossJoin(node, ctx);
        }
        #endregion
        #region ExprAliasSequence methods

        /// <summary>
        /// Under request number 1101, each stage forwards to Compound.
        /// </summary>
        [DelegateRequest(1101, VisitorRequest.Visit)] 
        protected virtual void VisitExprAliasSequence(OraExprAliasSequence node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(1101, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenExprAliasSequence(OraExprAliasSequence node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1101, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenExprAliasSequence(OraExprAliasSequence node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1101, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeExprAliasSequence(OraExprAliasSequence node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1101, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeExprAliasSequence(OraExprAliasSequence node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region ExprAndAlias methods

        /// <summary>
        /// This kind forwards to Compound, like ExprAliasSequence just above. Both kinds share one
        /// handling unless one of them is overridden.
        /// </summary>
        [DelegateRequest(1102, VisitorRequest.Visit)] 
        protected virtual void VisitExprAndAlias(OraExprAndAlias node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(1102, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenExprAndAlias(OraExprAndAlias node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1102, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenExprAndAlias(OraExprAndAlias node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1102, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeExprAndAlias(OraExprAndAlias node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1102, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeExprAndAlias(OraExprAndAlias node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region LateralSubquery methods

        /// <summary>
        /// A lateral subquery is routed to the LateralTableFactor hooks rather than the plain
        /// TableFactor ones. It is the only kind in this file sent there.
        /// </summary>
        [DelegateRequest(1103, VisitorRequest.Visit)] 
        protected virtual void VisitLateralSubquery(OraLateralSubquery node, TContext ctx)
        {
            // The call passes the node on unchanged, so VisitLateralTableFactor receives the
            // OraLateralSubquery with its runtime type intact.
            VisitLateralTableFactor(node, ctx);
        }
        [DelegateRequest(1103, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenLateralSubquery(OraLateralSubquery node, TContext ctx)
        {
            BeforeChildrenLateralTableFactor(node, ctx);
        }
        [DelegateRequest(1103, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenLateralSubquery(OraLateralSubquery node, TContext ctx)
        {
            AfterChildrenLateralTableFactor(node, ctx);
        }
        [DelegateRequest(1103, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeLateralSubquery(OraLateralSubquery node, TContext ctx)
        {
            EnterNodeLateralTableFactor(node, ctx);
        }
        [DelegateRequest(1103, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeLateralSubquery(OraLateralSubquery node, TContext ctx)
        {
            ExitNodeLateralTableFactor(node, ctx);
        }
        #endregion
        #region ModifiedExternalAccessParameters methods

        /// <summary>
        /// Under request number 1104, all five stages are routed to Compound, with no work added
        /// before or after the forwarded call.
        /// </summary>
        [DelegateRequest(1104, VisitorRequest.Visit)] 
        protected virtual void VisitModifiedExternalAccessParameters(OraModifiedExternalAccessParameters node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(1104, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenModifiedExternalAccessParameters(OraModifiedExternalAccessParameters node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1104, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenModifiedExternalAccessParameters(OraModifiedExternalAccessParameters node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1104, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeModifiedExternalAccessParameters(OraModifiedExternalAccessParameters node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1104, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeModifiedExternalAccessParameters(OraModifiedExternalAccessParameters node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region ModifiedExternalTable methods

        /// <summary>
        /// Under request number 1105, this kind is routed to Compound in the same way. Its handling
        /// changes only if these hooks or the Compound hooks are overridden.
        /// </summary>
        [DelegateRequest(1105, VisitorRequest.Visit)] 
        protected virtual void VisitModifiedExternalTable(OraModifiedExternalTable node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(1105, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenModifiedExternalTable(OraModifiedExternalTable node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1105, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenModifiedExternalTable(OraModifiedExternalTable node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1105, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeModifiedExternalTable(OraModifiedExternalTable node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1105, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeModifiedExternalTable(OraModifiedExternalTable node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region NameObjectReference methods

        /// <summary>
        /// This kind forwards to TableFactor at all five stages under request number 1106, so it
        /// shares table-factor handling with ContainersClause.
        /// </summary>
        [DelegateRequest(1106, VisitorRequest.Visit)] 
        protected virtual void VisitNameObjectReference(OraNameObjectReference node, TContext ctx)
        {
            VisitTableFactor(node, ctx);
        }
        [DelegateRequest(1106, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenNameObjectReference(OraNameObjectReference node, TContext ctx)
        {
            BeforeChildrenTableFactor(node, ctx);
        }
        [DelegateRequest(1106, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenNameObjectReference(OraNameObjectReference node, TContext ctx)
        {
            AfterChildrenTableFactor(node, ctx);
        }
        [DelegateRequest(1106, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeNameObjectReference(OraNameObjectReference node, TContext ctx)
        {
            EnterNodeTableFactor(node, ctx);
        }
        [DelegateRequest(1106, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeNameObjectReference(OraNameObjectReference node, TContext ctx)
        {
            ExitNodeTableFactor(node, ctx);
        }
        #endregion
        #region OnlyTableReference methods

        /// <summary>
        /// This region holds the Visit stage for request number 1107. It forwards to
        /// VisitTableFactor, giving this kind the same Visit handling as ContainersClause and
        /// NameObjectReference.
        /// </summary>
        [DelegateRequest(1107, VisitorRequest.Visit)] 
        protected virtual void VisitOnlyTableReference(OraOnlyTableReference node, TContext ctx)
        {
            // Node and ctx pass through unchanged. The TableFactor hook receives the
            // OraOnlyTableReference itself, and any effect it has comes through ctx, the node or
            // the provider.
            VisitTableFactor(node, ctx);
        }
        #endregion
    }
}
