/*
 * Connects visitor callbacks for a run of Pg AST node types to shared handlers for broader node
 * categories, as one part of the partial PgDelegateProvider<TContext> class. Each node type gets
 * up to five virtual hooks, named Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode.
 * Each hook carries a DelegateRequest attribute holding 1, a value shared by that node type's
 * hooks, and the matching VisitorRequest kind. Every hook passes the node and the context
 * unchanged to one category handler: binary operator base, unary expression, compound or
 * statement. A subclass can change one node type by overriding its hook, or a whole category by
 * overriding the category handler, though the base-qualified calls near the end skip such
 * overrides.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        #region Auto Generated PgStrictBelowOperator Delegates

        /// <summary>
        /// This exit hook for PgStrictBelowOperator hands the node to ExitNodeBinaryOperatorBase,
        /// so leaving such a node runs the shared binary-operator exit logic unless a subclass
        /// overrides this method. Overriding here affects only this node type. Overriding
        /// ExitNodeBinaryOperatorBase would also change the exit step of the other binary operators
        /// routed there in this file.
        /// </summary>
        [DelegateRequest(1, 249, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStrictBelowOperator(PgStrictBelowOperator node, TContext ctx) => ExitNodeBinaryOperatorBase(node, ctx);
        #endregion
        #region Auto Generated PgSubNetLeftEqualOperator Delegates

        /// <summary>
        /// All five SubNetLeftEqual hooks feed the BinaryOperatorBase handlers. Passing node
        /// straight through compiles only because PgSubNetLeftEqualOperator converts implicitly to
        /// those handlers' node parameter type, so changing that type's base class would break all
        /// five forwards at once. The value 250 is shared by these five hooks and by no other node
        /// type here.
        /// </summary>
        [DelegateRequest(1, 250, VisitorRequest.Visit)]
        protected virtual void VisitSubNetLeftEqualOperator(PgSubNetLeftEqualOperator node, TContext ctx) => VisitBinaryOperatorBase(node, ctx);
        /// <summary>
        /// ctx is forwarded unchanged. If TContext is a reference type, whatever the shared
        /// BeforeChildren handler records in it is visible to later hooks using the same object. If
        /// TContext is a struct, the callee gets a copy, and its changes do not come back to the
        /// caller.
        /// </summary>
        [DelegateRequest(1, 250, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSubNetLeftEqualOperator(PgSubNetLeftEqualOperator node, TContext ctx) => BeforeChildrenBinaryOperatorBase(node, ctx);
        /// <summary>
        /// Each hook can be overridden on its own. Overriding only this one leaves Visit,
        /// BeforeChildren, EnterNode and ExitNode for this node type on the shared binary-operator
        /// handlers.
        /// </summary>
        [DelegateRequest(1, 250, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSubNetLeftEqualOperator(PgSubNetLeftEqualOperator node, TContext ctx) => AfterChildrenBinaryOperatorBase(node, ctx);
        /// <summary>
        /// No hook here returns a value or inspects the node. Any effect therefore comes from the
        /// category handler or from an override.
        /// </summary>
        [DelegateRequest(1, 250, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSubNetLeftEqualOperator(PgSubNetLeftEqualOperator node, TContext ctx) => EnterNodeBinaryOperatorBase(node, ctx);
        /// <summary>
        /// This exit hook ends in ExitNodeBinaryOperatorBase, the same path as the StrictBelow exit
        /// hook at the top, so both node types share one exit behaviour until either method is
        /// overridden.
        /// </summary>
        [DelegateRequest(1, 250, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSubNetLeftEqualOperator(PgSubNetLeftEqualOperator node, TContext ctx) => ExitNodeBinaryOperatorBase(node, ctx);
        #endregion
        #region Auto Generated PgSubNetRightEqualOperator Delegates

        /// <summary>
        /// PgSubNetRightEqualOperator mirrors the left-equal region with its own value, 251.
        /// Because its hooks are separate methods, a subclass can handle the right-equal form
        /// differently from the left-equal form without touching the shared binary handlers.
        /// </summary>
        [DelegateRequest(1, 251, VisitorRequest.Visit)]
        protected virtual void VisitSubNetRightEqualOperator(PgSubNetRightEqualOperator node, TContext ctx) => VisitBinaryOperatorBase(node, ctx);
        [DelegateRequest(1, 251, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSubNetRightEqualOperator(PgSubNetRightEqualOperator node, TContext ctx) => BeforeChildrenBinaryOperatorBase(node, ctx);
        [DelegateRequest(1, 251, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSubNetRightEqualOperator(PgSubNetRightEqualOperator node, TContext ctx) => AfterChildrenBinaryOperatorBase(node, ctx);
        [DelegateRequest(1, 251, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSubNetRightEqualOperator(PgSubNetRightEqualOperator node, TContext ctx) => EnterNodeBinaryOperatorBase(node, ctx);
        /// <summary>
        /// Like every unqualified forward in this file, this call uses normal dispatch. If
        /// ExitNodeBinaryOperatorBase is virtual and a subclass overrides it, that override is what
        /// runs here.
        /// </summary>
        [DelegateRequest(1, 251, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSubNetRightEqualOperator(PgSubNetRightEqualOperator node, TContext ctx) => ExitNodeBinaryOperatorBase(node, ctx);
        #endregion
        #region Auto Generated PgUserDefinedOperation Delegates

        /// <summary>
        /// PgUserDefinedOperation is routed to the same BinaryOperatorBase handlers as the
        /// operators above. By default it gets the shared binary-operator handling with no step of
        /// its own. Its value is 252.
        /// </summary>
        [DelegateRequest(1, 252, VisitorRequest.Visit)]
        protected virtual void VisitUserDefinedOperation(PgUserDefinedOperation node, TContext ctx) => VisitBinaryOperatorBase(node, ctx);
        [DelegateRequest(1, 252, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUserDefinedOperation(PgUserDefinedOperation node, TContext ctx) => BeforeChildrenBinaryOperatorBase(node, ctx);
        [DelegateRequest(1, 252, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUserDefinedOperation(PgUserDefinedOperation node, TContext ctx) => AfterChildrenBinaryOperatorBase(node, ctx);
        [DelegateRequest(1, 252, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUserDefinedOperation(PgUserDefinedOperation node, TContext ctx) => EnterNodeBinaryOperatorBase(node, ctx);
        /// <summary>
        /// This is the last binary-operator hook here. From the next region on, the forwards go to
        /// the UnaryExpr family of handlers.
        /// </summary>
        [DelegateRequest(1, 252, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUserDefinedOperation(PgUserDefinedOperation node, TContext ctx) => ExitNodeBinaryOperatorBase(node, ctx);
        #endregion
        #region Auto Generated PgAbsoluteOperator Delegates

        /// <summary>
        /// PgAbsoluteOperator and the eight node types after it (values 253 to 261) forward to the
        /// UnaryExpr handlers. Overriding a UnaryExpr handler therefore changes all nine together,
        /// while overriding one of these hooks changes only its own node type.
        /// </summary>
        [DelegateRequest(1, 253, VisitorRequest.Visit)]
        protected virtual void VisitAbsoluteOperator(PgAbsoluteOperator node, TContext ctx) => VisitUnaryExpr(node, ctx);
        [DelegateRequest(1, 253, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAbsoluteOperator(PgAbsoluteOperator node, TContext ctx) => BeforeChildrenUnaryExpr(node, ctx);
        [DelegateRequest(1, 253, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAbsoluteOperator(PgAbsoluteOperator node, TContext ctx) => AfterChildrenUnaryExpr(node, ctx);
        [DelegateRequest(1, 253, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAbsoluteOperator(PgAbsoluteOperator node, TContext ctx) => EnterNodeUnaryExpr(node, ctx);
        [DelegateRequest(1, 253, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAbsoluteOperator(PgAbsoluteOperator node, TContext ctx) => ExitNodeUnaryExpr(node, ctx);
        #endregion
        #region Auto Generated PgCenterPointOperator Delegates

        /// <summary>
        /// The shared handler receives the node as its own parameter type, so it sees only what
        /// that type exposes. Handling particular to PgCenterPointOperator needs an override of
        /// this hook, where the node's own type is still known.
        /// </summary>
        [DelegateRequest(1, 254, VisitorRequest.Visit)]
        protected virtual void VisitCenterPointOperator(PgCenterPointOperator node, TContext ctx) => VisitUnaryExpr(node, ctx);
        [DelegateRequest(1, 254, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCenterPointOperator(PgCenterPointOperator node, TContext ctx) => BeforeChildrenUnaryExpr(node, ctx);
        [DelegateRequest(1, 254, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCenterPointOperator(PgCenterPointOperator node, TContext ctx) => AfterChildrenUnaryExpr(node, ctx);
        [DelegateRequest(1, 254, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCenterPointOperator(PgCenterPointOperator node, TContext ctx) => EnterNodeUnaryExpr(node, ctx);
        [DelegateRequest(1, 254, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCenterPointOperator(PgCenterPointOperator node, TContext ctx) => ExitNodeUnaryExpr(node, ctx);
        #endregion
        #region Auto Generated PgCubeRootOperator Delegates

        /// <summary>
        /// In every hook shown, the VisitorRequest argument matches the prefix of the method name:
        /// Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. CubeRoot follows this with
        /// value 255.
        /// </summary>
        [DelegateRequest(1, 255, VisitorRequest.Visit)]
        protected virtual void VisitCubeRootOperator(PgCubeRootOperator node, TContext ctx) => VisitUnaryExpr(node, ctx);
        [DelegateRequest(1, 255, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCubeRootOperator(PgCubeRootOperator node, TContext ctx) => BeforeChildrenUnaryExpr(node, ctx);
        [DelegateRequest(1, 255, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCubeRootOperator(PgCubeRootOperator node, TContext ctx) => AfterChildrenUnaryExpr(node, ctx);
        [DelegateRequest(1, 255, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCubeRootOperator(PgCubeRootOperator node, TContext ctx) => EnterNodeUnaryExpr(node, ctx);
        [DelegateRequest(1, 255, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCubeRootOperator(PgCubeRootOperator node, TContext ctx) => ExitNodeUnaryExpr(node, ctx);
        #endregion
        #region Auto Generated PgIsHorizontalOperator Delegates

        [DelegateRequest(1, 256, VisitorRequest.Visit)]
        protected virtual void VisitIsHorizontalOperator(PgIsHorizontalOperator node, TContext ctx) => VisitUnaryExpr(node, ctx);
        /// <summary>
        /// BeforeChildren and AfterChildren each forward to their own UnaryExpr counterpart. Both
        /// targets accept the same (node, ctx) arguments, so swapping them would move the handlers
        /// to the opposite step with no compile error.
        /// </summary>
        [DelegateRequest(1, 256, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIsHorizontalOperator(PgIsHorizontalOperator node, TContext ctx) => BeforeChildrenUnaryExpr(node, ctx);
        [DelegateRequest(1, 256, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIsHorizontalOperator(PgIsHorizontalOperator node, TContext ctx) => AfterChildrenUnaryExpr(node, ctx);
        [DelegateRequest(1, 256, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIsHorizontalOperator(PgIsHorizontalOperator node, TContext ctx) => EnterNodeUnaryExpr(node, ctx);
        [DelegateRequest(1, 256, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIsHorizontalOperator(PgIsHorizontalOperator node, TContext ctx) => ExitNodeUnaryExpr(node, ctx);
        #endregion
        #region Auto Generated PgIsVerticalOperator Delegates

        /// <summary>
        /// IsVertical has the same shape as IsHorizontal but uses value 257 and its own methods.
        /// The two can therefore diverge in a subclass, even though both reach the same UnaryExpr
        /// handlers by default.
        /// </summary>
        [DelegateRequest(1, 257, VisitorRequest.Visit)]
        protected virtual void VisitIsVerticalOperator(PgIsVerticalOperator node, TContext ctx) => VisitUnaryExpr(node, ctx);
        [DelegateRequest(1, 257, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIsVerticalOperator(PgIsVerticalOperator node, TContext ctx) => BeforeChildrenUnaryExpr(node, ctx);
        [DelegateRequest(1, 257, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIsVerticalOperator(PgIsVerticalOperator node, TContext ctx) => AfterChildrenUnaryExpr(node, ctx);
        [DelegateRequest(1, 257, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIsVerticalOperator(PgIsVerticalOperator node, TContext ctx) => EnterNodeUnaryExpr(node, ctx);
        [DelegateRequest(1, 257, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIsVerticalOperator(PgIsVerticalOperator node, TContext ctx) => ExitNodeUnaryExpr(node, ctx);
        #endregion
        #region Auto Generated PgNegatesQueryOperator Delegates

        [DelegateRequest(1, 258, VisitorRequest.Visit)]
        protected virtual void VisitNegatesQueryOperator(PgNegatesQueryOperator node, TContext ctx) => VisitUnaryExpr(node, ctx);
        [DelegateRequest(1, 258, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNegatesQueryOperator(PgNegatesQueryOperator node, TContext ctx) => BeforeChildrenUnaryExpr(node, ctx);
        [DelegateRequest(1, 258, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNegatesQueryOperator(PgNegatesQueryOperator node, TContext ctx) => AfterChildrenUnaryExpr(node, ctx);
        [DelegateRequest(1, 258, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNegatesQueryOperator(PgNegatesQueryOperator node, TContext ctx) => EnterNodeUnaryExpr(node, ctx);
        [DelegateRequest(1, 258, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNegatesQueryOperator(PgNegatesQueryOperator node, TContext ctx) => ExitNodeUnaryExpr(node, ctx);
        #endregion
        #region Auto Generated PgNumberOfPointsOperator Delegates

        [DelegateRequest(1, 259, VisitorRequest.Visit)]
        protected virtual void VisitNumberOfPointsOperator(PgNumberOfPointsOperator node, TContext ctx) => VisitUnaryExpr(node, ctx);
        [DelegateRequest(1, 259, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNumberOfPointsOperator(PgNumberOfPointsOperator node, TContext ctx) => BeforeChildrenUnaryExpr(node, ctx);
        [DelegateRequest(1, 259, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNumberOfPointsOperator(PgNumberOfPointsOperator node, TContext ctx) => AfterChildrenUnaryExpr(node, ctx);
        [DelegateRequest(1, 259, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNumberOfPointsOperator(PgNumberOfPointsOperator node, TContext ctx) => EnterNodeUnaryExpr(node, ctx);
        [DelegateRequest(1, 259, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNumberOfPointsOperator(PgNumberOfPointsOperator node, TContext ctx) => ExitNodeUnaryExpr(node, ctx);
        #endregion
        #region Auto Generated PgSquareRootOperator Delegates

        /// <summary>
        /// SquareRoot (260) and TotalLength (261) close the unary group. Their hooks differ from
        /// the ones above only in node type and value.
        /// </summary>
        [DelegateRequest(1, 260, VisitorRequest.Visit)]
        protected virtual void VisitSquareRootOperator(PgSquareRootOperator node, TContext ctx) => VisitUnaryExpr(node, ctx);
        [DelegateRequest(1, 260, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSquareRootOperator(PgSquareRootOperator node, TContext ctx) => BeforeChildrenUnaryExpr(node, ctx);
        [DelegateRequest(1, 260, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSquareRootOperator(PgSquareRootOperator node, TContext ctx) => AfterChildrenUnaryExpr(node, ctx);
        [DelegateRequest(1, 260, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSquareRootOperator(PgSquareRootOperator node, TContext ctx) => EnterNodeUnaryExpr(node, ctx);
        [DelegateRequest(1, 260, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSquareRootOperator(PgSquareRootOperator node, TContext ctx) => ExitNodeUnaryExpr(node, ctx);
        #endregion
        #region Auto Generated PgTotalLengthOperator Delegates

        [DelegateRequest(1, 261, VisitorRequest.Visit)]
        protected virtual void VisitTotalLengthOperator(PgTotalLengthOperator node, TContext ctx) => VisitUnaryExpr(node, ctx);
        [DelegateRequest(1, 261, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTotalLengthOperator(PgTotalLengthOperator node, TContext ctx) => BeforeChildrenUnaryExpr(node, ctx);
        [DelegateRequest(1, 261, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTotalLengthOperator(PgTotalLengthOperator node, TContext ctx) => AfterChildrenUnaryExpr(node, ctx);
        [DelegateRequest(1, 261, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTotalLengthOperator(PgTotalLengthOperator node, TContext ctx) => EnterNodeUnaryExpr(node, ctx);
        [DelegateRequest(1, 261, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTotalLengthOperator(PgTotalLengthOperator node, TContext ctx) => ExitNodeUnaryExpr(node, ctx);
        #endregion
        #region Auto Generated PgAliasParameter Delegates

        /// <summary>
        /// PgAliasParameter and PgArgumentAssignment call the Compound handlers without a base
        /// qualifier. If those handlers are virtual and a subclass overrides them, these two node
        /// types reach the override. For example, a subclass whose VisitCompound override counts
        /// nodes would count alias parameters here.
        /// </summary>
        [DelegateRequest(1, 262, VisitorRequest.Visit)]
        protected virtual void VisitAliasParameter(PgAliasParameter node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 262, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAliasParameter(PgAliasParameter node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 262, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAliasParameter(PgAliasParameter node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 262, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAliasParameter(PgAliasParameter node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 262, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAliasParameter(PgAliasParameter node, TContext ctx) => ExitNodeCompound(node, ctx);
        #endregion
        #region Auto Generated PgArgumentAssignment Delegates

        /// <summary>
        /// ArgumentAssignment uses value 263 and the same unqualified routing to the Compound
        /// handlers as the alias-parameter hooks above.
        /// </summary>
        [DelegateRequest(1, 263, VisitorRequest.Visit)]
        protected virtual void VisitArgumentAssignment(PgArgumentAssignment node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 263, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArgumentAssignment(PgArgumentAssignment node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 263, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArgumentAssignment(PgArgumentAssignment node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 263, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArgumentAssignment(PgArgumentAssignment node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 263, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArgumentAssignment(PgArgumentAssignment node, TContext ctx) => ExitNodeCompound(node, ctx);
        #endregion
        #region Auto Generated PgAssignmentExpression Delegates

        /// <summary>
        /// From here on, the forwards are written as base calls, which C# binds non-virtually to
        /// the implementation SqlDelegateProvider has. An override of VisitCompound in this class
        /// or any subclass is skipped for PgAssignmentExpression. With a counting VisitCompound
        /// override, PgArgumentAssignment nodes are counted but PgAssignmentExpression nodes are
        /// not. Dropping the base qualifier would change which code runs.
        /// </summary>
        [DelegateRequest(1, 264, VisitorRequest.Visit)]
        protected virtual void VisitAssignmentExpression(PgAssignmentExpression node, TContext ctx) => base.VisitCompound(node, ctx);
        [DelegateRequest(1, 264, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAssignmentExpression(PgAssignmentExpression node, TContext ctx) => base.BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 264, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAssignmentExpression(PgAssignmentExpression node, TContext ctx) => base.AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 264, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAssignmentExpression(PgAssignmentExpression node, TContext ctx) => base.EnterNodeCompound(node, ctx);
        /// <summary>
        /// ExitNode also uses base.ExitNodeCompound, so all five assignment-expression steps bypass
        /// Compound overrides together.
        /// </summary>
        [DelegateRequest(1, 264, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAssignmentExpression(PgAssignmentExpression node, TContext ctx) => base.ExitNodeCompound(node, ctx);
        #endregion
        #region Auto Generated PgAssignStat Delegates

        /// <summary>
        /// PgAssignStat goes to the Stat handlers instead of Compound, again base-qualified. An
        /// override of VisitStat in this class or below is not reached for this node type, but a
        /// subclass can still override VisitAssignStat itself.
        /// </summary>
        [DelegateRequest(1, 265, VisitorRequest.Visit)]
        protected virtual void VisitAssignStat(PgAssignStat node, TContext ctx) => base.VisitStat(node, ctx);
        [DelegateRequest(1, 265, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAssignStat(PgAssignStat node, TContext ctx) => base.BeforeChildrenStat(node, ctx);
        [DelegateRequest(1, 265, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAssignStat(PgAssignStat node, TContext ctx) => base.AfterChildrenStat(node, ctx);
        [DelegateRequest(1, 265, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAssignStat(PgAssignStat node, TContext ctx) => base.EnterNodeStat(node, ctx);
        [DelegateRequest(1, 265, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAssignStat(PgAssignStat node, TContext ctx) => base.ExitNodeStat(node, ctx);
        #endregion
        #region Auto Generated PgColumnCompression Delegates

        /// <summary>
        /// PgColumnCompression uses base-qualified Compound handlers, like PgAssignmentExpression,
        /// so it bypasses Compound overrides in the same way. Its value is 266.
        /// </summary>
        [DelegateRequest(1, 266, VisitorRequest.Visit)]
        protected virtual void VisitColumnCompression(PgColumnCompression node, TContext ctx) => base.VisitCompound(node, ctx);
        [DelegateRequest(1, 266, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnCompression(PgColumnCompression node, TContext ctx) => base.BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 266, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnCompression(PgColumnCompression node, TContext ctx) => base.AfterChildrenCompound(node, ctx);
        /// <summary>
        /// To give column compression nodes the behaviour of an overridden Compound handler, a
        /// subclass has to override this hook and its siblings directly, because the base calls
        /// never reach such an override.
        /// </summary>
        [DelegateRequest(1, 266, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnCompression(PgColumnCompression node, TContext ctx) => base.EnterNodeCompound(node, ctx);
        #endregion
    }
}
