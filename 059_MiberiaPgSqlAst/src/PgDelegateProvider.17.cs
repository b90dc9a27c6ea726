using Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        #region Auto Generated PgStrictBelowOperator Delegates

        /// <summary>
        /// The Exit hook is handed to the shared binary-operator exit, so any override of
        /// ExitNodeBinaryOperatorBase also runs for this operator unless this method is overridden
        /// too.
        /// </summary>
        [DelegateRequest(typeof(PgStrictBelowOperator), VisitorRequest.Exit)]
        protected virtual void ExitNodeStrictBelowOperator(PgStrictBelowOperator node, TContext ctx) => ExitNodeBinaryOperatorBase(node, ctx);
        #endregion
        #region Auto Generated PgSubNetLeftEqualOperator Delegates

        /// <summary>
        /// Every hook for this operator forwards to its BinaryOperatorBase counterpart. A subclass
        /// that handles all binary operators in one place sees this node there, while one that
        /// overrides only this method takes it out of that shared handling for Visit alone.
        /// </summary>
        [DelegateRequest(typeof(PgSubNetLeftEqualOperator), VisitorRequest.Visit)]
        protected virtual void VisitSubNetLeftEqualOperator(PgSubNetLeftEqualOperator node, TContext ctx) => VisitBinaryOperatorBase(node, ctx);
        /// <summary>
        /// Before-children and after-children are separate hooks. Overriding one of them leaves the
        /// other still forwarding to the binary-operator base.
        /// </summary>
        [DelegateRequest(typeof(PgSubNetLeftEqualOperator), VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSubNetLeftEqualOperator(PgSubNetLeftEqualOperator node, TContext ctx) => BeforeChildrenBinaryOperatorBase(node, ctx);
        [DelegateRequest(typeof(PgSubNetLeftEqualOperator), VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSubNetLeftEqualOperator(PgSubNetLeftEqualOperator node, TContext ctx) => AfterChildrenBinaryOperatorBase(node, ctx);
        [DelegateRequest(typeof(PgSubNetLeftEqualOperator), VisitorRequest.Enter)]
        protected virtual void EnterNodeSubNetLeftEqualOperator(PgSubNetLeftEqualOperator node, TContext ctx) => EnterNodeBinaryOperatorBase(node, ctx);
        [DelegateRequest(typeof(PgSubNetLeftEqualOperator), VisitorRequest.Exit)]
        protected virtual void ExitNodeSubNetLeftEqualOperator(PgSubNetLeftEqualOperator node, TContext ctx) => ExitNodeBinaryOperatorBase(node, ctx);
        #endregion
        #region Auto Generated PgSubNetRightEqualOperator Delegates

        /// <summary>
        /// This operator forwards exactly like the left-equal variant. The two differ only in node
        /// type, so a rule that must treat both alike has to be written once at the
        /// BinaryOperatorBase level or twice here.
        /// </summary>
        [DelegateRequest(typeof(PgSubNetRightEqualOperator), VisitorRequest.Visit)]
        protected virtual void VisitSubNetRightEqualOperator(PgSubNetRightEqualOperator node, TContext ctx) => VisitBinaryOperatorBase(node, ctx);
        [DelegateRequest(typeof(PgSubNetRightEqualOperator), VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSubNetRightEqualOperator(PgSubNetRightEqualOperator node, TContext ctx) => BeforeChildrenBinaryOperatorBase(node, ctx);
        [DelegateRequest(typeof(PgSubNetRightEqualOperator), VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSubNetRightEqualOperator(PgSubNetRightEqualOperator node, TContext ctx) => AfterChildrenBinaryOperatorBase(node, ctx);
        [DelegateRequest(typeof(PgSubNetRightEqualOperator), VisitorRequest.Enter)]
        protected virtual void EnterNodeSubNetRightEqualOperator(PgSubNetRightEqualOperator node, TContext ctx) => EnterNodeBinaryOperatorBase(node, ctx);
        [DelegateRequest(typeof(PgSubNetRightEqualOperator), VisitorRequest.Exit)]
        protected virtual void ExitNodeSubNetRightEqualOperator(PgSubNetRightEqualOperator node, TContext ctx) => ExitNodeBinaryOperatorBase(node, ctx);
        #endregion
        #region Auto Generated PgUserDefinedOperation Delegates

        /// <summary>
        /// A user-defined operation is routed as a binary operator, so code placed in the
        /// BinaryOperatorBase hooks also runs for operators this tree does not model by a dedicated
        /// node type.
        /// </summary>
        [DelegateRequest(typeof(PgUserDefinedOperation), VisitorRequest.Visit)]
        protected virtual void VisitUserDefinedOperation(PgUserDefinedOperation node, TContext ctx) => VisitBinaryOperatorBase(node, ctx);
        [DelegateRequest(typeof(PgUserDefinedOperation), VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUserDefinedOperation(PgUserDefinedOperation node, TContext ctx) => BeforeChildrenBinaryOperatorBase(node, ctx);
        [DelegateRequest(typeof(PgUserDefinedOperation), VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUserDefinedOperation(PgUserDefinedOperation node, TContext ctx) => AfterChildrenBinaryOperatorBase(node, ctx);
        [DelegateRequest(typeof(PgUserDefinedOperation), VisitorRequest.Enter)]
        protected virtual void EnterNodeUserDefinedOperation(PgUserDefinedOperation node, TContext ctx) => EnterNodeBinaryOperatorBase(node, ctx);
        [DelegateRequest(typeof(PgUserDefinedOperation), VisitorRequest.Exit)]
        protected virtual void ExitNodeUserDefinedOperation(PgUserDefinedOperation node, TContext ctx) => ExitNodeBinaryOperatorBase(node, ctx);
        #endregion
        #region Auto Generated PgAbsoluteOperator Delegates

        /// <summary>
        /// Prefix operators forward to the UnaryExpr hooks rather than the binary ones. Handlers
        /// written for BinaryOperatorBase never see these nodes.
        /// </summary>
        [DelegateRequest(typeof(PgAbsoluteOperator), VisitorRequest.Visit)]
        protected virtual void VisitAbsoluteOperator(PgAbsoluteOperator node, TContext ctx) => VisitUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgAbsoluteOperator), VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAbsoluteOperator(PgAbsoluteOperator node, TContext ctx) => BeforeChildrenUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgAbsoluteOperator), VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAbsoluteOperator(PgAbsoluteOperator node, TContext ctx) => AfterChildrenUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgAbsoluteOperator), VisitorRequest.Enter)]
        protected virtual void EnterNodeAbsoluteOperator(PgAbsoluteOperator node, TContext ctx) => EnterNodeUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgAbsoluteOperator), VisitorRequest.Exit)]
        protected virtual void ExitNodeAbsoluteOperator(PgAbsoluteOperator node, TContext ctx) => ExitNodeUnaryExpr(node, ctx);
        #endregion
        #region Auto Generated PgCenterPointOperator Delegates

        [DelegateRequest(typeof(PgCenterPointOperator), VisitorRequest.Visit)]
        protected virtual void VisitCenterPointOperator(PgCenterPointOperator node, TContext ctx) => VisitUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgCenterPointOperator), VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCenterPointOperator(PgCenterPointOperator node, TContext ctx) => BeforeChildrenUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgCenterPointOperator), VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCenterPointOperator(PgCenterPointOperator node, TContext ctx) => AfterChildrenUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgCenterPointOperator), VisitorRequest.Enter)]
        protected virtual void EnterNodeCenterPointOperator(PgCenterPointOperator node, TContext ctx) => EnterNodeUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgCenterPointOperator), VisitorRequest.Exit)]
        protected virtual void ExitNodeCenterPointOperator(PgCenterPointOperator node, TContext ctx) => ExitNodeUnaryExpr(node, ctx);
        #endregion
        #region Auto Generated PgCubeRootOperator Delegates

        /// <summary>
        /// The same UnaryExpr forwarding applies, so cube root, square root and absolute value are
        /// indistinguishable to a handler that only overrides the UnaryExpr hooks.
        /// </summary>
        [DelegateRequest(typeof(PgCubeRootOperator), VisitorRequest.Visit)]
        protected virtual void VisitCubeRootOperator(PgCubeRootOperator node, TContext ctx) => VisitUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgCubeRootOperator), VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCubeRootOperator(PgCubeRootOperator node, TContext ctx) => BeforeChildrenUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgCubeRootOperator), VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCubeRootOperator(PgCubeRootOperator node, TContext ctx) => AfterChildrenUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgCubeRootOperator), VisitorRequest.Enter)]
        protected virtual void EnterNodeCubeRootOperator(PgCubeRootOperator node, TContext ctx) => EnterNodeUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgCubeRootOperator), VisitorRequest.Exit)]
        protected virtual void ExitNodeCubeRootOperator(PgCubeRootOperator node, TContext ctx) => ExitNodeUnaryExpr(node, ctx);
        #endregion
        #region Auto Generated PgIsHorizontalOperator Delegates

        [DelegateRequest(typeof(PgIsHorizontalOperator), VisitorRequest.Visit)]
        protected virtual void VisitIsHorizontalOperator(PgIsHorizontalOperator node, TContext ctx) => VisitUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgIsHorizontalOperator), VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIsHorizontalOperator(PgIsHorizontalOperator node, TContext ctx) => BeforeChildrenUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgIsHorizontalOperator), VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIsHorizontalOperator(PgIsHorizontalOperator node, TContext ctx) => AfterChildrenUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgIsHorizontalOperator), VisitorRequest.Enter)]
        protected virtual void EnterNodeIsHorizontalOperator(PgIsHorizontalOperator node, TContext ctx) => EnterNodeUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgIsHorizontalOperator), VisitorRequest.Exit)]
        protected virtual void ExitNodeIsHorizontalOperator(PgIsHorizontalOperator node, TContext ctx) => ExitNodeUnaryExpr(node, ctx);
        #endregion
        #region Auto Generated PgIsVerticalOperator Delegates

        [DelegateRequest(typeof(PgIsVerticalOperator), VisitorRequest.Visit)]
        protected virtual void VisitIsVerticalOperator(PgIsVerticalOperator node, TContext ctx) => VisitUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgIsVerticalOperator), VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIsVerticalOperator(PgIsVerticalOperator node, TContext ctx) => BeforeChildrenUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgIsVerticalOperator), VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIsVerticalOperator(PgIsVerticalOperator node, TContext ctx) => AfterChildrenUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgIsVerticalOperator), VisitorRequest.Enter)]
        protected virtual void EnterNodeIsVerticalOperator(PgIsVerticalOperator node, TContext ctx) => EnterNodeUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgIsVerticalOperator), VisitorRequest.Exit)]
        protected virtual void ExitNodeIsVerticalOperator(PgIsVerticalOperator node, TContext ctx) => ExitNodeUnaryExpr(node, ctx);
        #endregion
        #region Auto Generated PgNegatesQueryOperator Delegates

        /// <summary>
        /// This node is routed as a plain unary expression even though its operand is a query
        /// operand. A handler that needs to treat it differently must override these hooks
        /// directly.
        /// </summary>
        [DelegateRequest(typeof(PgNegatesQueryOperator), VisitorRequest.Visit)]
        protected virtual void VisitNegatesQueryOperator(PgNegatesQueryOperator node, TContext ctx) => VisitUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgNegatesQueryOperator), VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNegatesQueryOperator(PgNegatesQueryOperator node, TContext ctx) => BeforeChildrenUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgNegatesQueryOperator), VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNegatesQueryOperator(PgNegatesQueryOperator node, TContext ctx) => AfterChildrenUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgNegatesQueryOperator), VisitorRequest.Enter)]
        protected virtual void EnterNodeNegatesQueryOperator(PgNegatesQueryOperator node, TContext ctx) => EnterNodeUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgNegatesQueryOperator), VisitorRequest.Exit)]
        protected virtual void ExitNodeNegatesQueryOperator(PgNegatesQueryOperator node, TContext ctx) => ExitNodeUnaryExpr(node, ctx);
        #endregion
        #region Auto Generated PgNumberOfPointsOperator Delegates

        [DelegateRequest(typeof(PgNumberOfPointsOperator), VisitorRequest.Visit)]
        protected virtual void VisitNumberOfPointsOperator(PgNumberOfPointsOperator node, TContext ctx) => VisitUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgNumberOfPointsOperator), VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNumberOfPointsOperator(PgNumberOfPointsOperator node, TContext ctx) => BeforeChildrenUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgNumberOfPointsOperator), VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNumberOfPointsOperator(PgNumberOfPointsOperator node, TContext ctx) => AfterChildrenUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgNumberOfPointsOperator), VisitorRequest.Enter)]
        protected virtual void EnterNodeNumberOfPointsOperator(PgNumberOfPointsOperator node, TContext ctx) => EnterNodeUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgNumberOfPointsOperator), VisitorRequest.Exit)]
        protected virtual void ExitNodeNumberOfPointsOperator(PgNumberOfPointsOperator node, TContext ctx) => ExitNodeUnaryExpr(node, ctx);
        #endregion
        #region Auto Generated PgSquareRootOperator Delegates

        [DelegateRequest(typeof(PgSquareRootOperator), VisitorRequest.Visit)]
        protected virtual void VisitSquareRootOperator(PgSquareRootOperator node, TContext ctx) => VisitUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgSquareRootOperator), VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSquareRootOperator(PgSquareRootOperator node, TContext ctx) => BeforeChildrenUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgSquareRootOperator), VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSquareRootOperator(PgSquareRootOperator node, TContext ctx) => AfterChildrenUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgSquareRootOperator), VisitorRequest.Enter)]
        protected virtual void EnterNodeSquareRootOperator(PgSquareRootOperator node, TContext ctx) => EnterNodeUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgSquareRootOperator), VisitorRequest.Exit)]
        protected virtual void ExitNodeSquareRootOperator(PgSquareRootOperator node, TContext ctx) => ExitNodeUnaryExpr(node, ctx);
        #endregion
        #region Auto Generated PgTotalLengthOperator Delegates

        [DelegateRequest(typeof(PgTotalLengthOperator), VisitorRequest.Visit)]
        protected virtual void VisitTotalLengthOperator(PgTotalLengthOperator node, TContext ctx) => VisitUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgTotalLengthOperator), VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTotalLengthOperator(PgTotalLengthOperator node, TContext ctx) => BeforeChildrenUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgTotalLengthOperator), VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTotalLengthOperator(PgTotalLengthOperator node, TContext ctx) => AfterChildrenUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgTotalLengthOperator), VisitorRequest.Enter)]
        protected virtual void EnterNodeTotalLengthOperator(PgTotalLengthOperator node, TContext ctx) => EnterNodeUnaryExpr(node, ctx);
        [DelegateRequest(typeof(PgTotalLengthOperator), VisitorRequest.Exit)]
        protected virtual void ExitNodeTotalLengthOperator(PgTotalLengthOperator node, TContext ctx) => ExitNodeUnaryExpr(node, ctx);
        #endregion
        #region Auto Generated PgAliasParameter Delegates

        /// <summary>
        /// Alias parameters fall back to the generic Compound hooks, which is the most general
        /// routing in this class. Overriding VisitCompound in a subclass therefore also catches
        /// this node.
        /// </summary>
        [DelegateRequest(typeof(PgAliasParameter), VisitorRequest.Visit)]
        protected virtual void VisitAliasParameter(PgAliasParameter node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(typeof(PgAliasParameter), VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAliasParameter(PgAliasParameter node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(typeof(PgAliasParameter), VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAliasParameter(PgAliasParameter node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(typeof(PgAliasParameter), VisitorRequest.Enter)]
        protected virtual void EnterNodeAliasParameter(PgAliasParameter node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(typeof(PgAliasParameter), VisitorRequest.Exit)]
        protected virtual void ExitNodeAliasParameter(PgAliasParameter node, TContext ctx) => ExitNodeCompound(node, ctx);
        #endregion
        #region Auto Generated PgArgumentAssignment Delegates

        /// <summary>
        /// Argument assignments use the virtual Compound call, so a subclass override of the
        /// Compound hooks applies here as well.
        /// </summary>
        [DelegateRequest(typeof(PgArgumentAssignment), VisitorRequest.Visit)]
        protected virtual void VisitArgumentAssignment(PgArgumentAssignment node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(typeof(PgArgumentAssignment), VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArgumentAssignment(PgArgumentAssignment node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(typeof(PgArgumentAssignment), VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArgumentAssignment(PgArgumentAssignment node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(typeof(PgArgumentAssignment), VisitorRequest.Enter)]
        protected virtual void EnterNodeArgumentAssignment(PgArgumentAssignment node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(typeof(PgArgumentAssignment), VisitorRequest.Exit)]
        protected virtual void ExitNodeArgumentAssignment(PgArgumentAssignment node, TContext ctx) => ExitNodeCompound(node, ctx);
        #endregion
        #region Auto Generated PgAssignmentExpression Delegates

        /// <summary>
        /// Unlike the nodes above, this node calls base.VisitCompound, which binds to the
        /// SqlDelegateProvider implementation without virtual dispatch. An override of
        /// VisitCompound in PgDelegateProvider or any subclass is skipped for this node. To change
        /// its handling, override this method itself.
        /// </summary>
        [DelegateRequest(typeof(PgAssignmentExpression), VisitorRequest.Visit)]
        protected virtual void VisitAssignmentExpression(PgAssignmentExpression node, TContext ctx) => base.VisitCompound(node, ctx);
        /// <summary>
        /// The base-bound call applies to every hook of this node. Before-children likewise
        /// bypasses any subclass override of BeforeChildrenCompound.
        /// </summary>
        [DelegateRequest(typeof(PgAssignmentExpression), VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAssignmentExpression(PgAssignmentExpression node, TContext ctx) => base.BeforeChildrenCompound(node, ctx);
        [DelegateRequest(typeof(PgAssignmentExpression), VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAssignmentExpression(PgAssignmentExpression node, TContext ctx) => base.AfterChildrenCompound(node, ctx);
        /// <summary>
        /// Enter and Exit also bind to the SqlDelegateProvider versions. Scope tracking that a
        /// subclass keeps in EnterNodeCompound/ExitNodeCompound does not see this node unless these
        /// methods are overridden too.
        /// </summary>
        [DelegateRequest(typeof(PgAssignmentExpression), VisitorRequest.Enter)]
        protected virtual void EnterNodeAssignmentExpression(PgAssignmentExpression node, TContext ctx) => base.EnterNodeCompound(node, ctx);
        [DelegateRequest(typeof(PgAssignmentExpression), VisitorRequest.Exit)]
        protected virtual void ExitNodeAssignmentExpression(PgAssignmentExpression node, TContext ctx) => base.ExitNodeCompound(node, ctx);
        #endregion
        #region Auto Generated PgAssignStat Delegates

        /// <summary>
        /// The assignment statement forwards to base.VisitStat, so it always receives the
        /// SqlDelegateProvider statement handling. Overrides of the Stat hooks below that level are
        /// not reached from here.
        /// </summary>
        [DelegateRequest(typeof(PgAssignStat), VisitorRequest.Visit)]
        protected virtual void VisitAssignStat(PgAssignStat node, TContext ctx) => base.VisitStat(node, ctx);
        /// <summary>
        /// The before-children, after-children, enter and exit hooks of this statement are all
        /// bound to base in the same way. Keep them consistent if one is changed, or enter and exit
        /// handling can diverge for the same node.
        /// </summary>
        [DelegateRequest(typeof(PgAssignStat), VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAssignStat(PgAssignStat node, TContext ctx) => base.BeforeChildrenStat(node, ctx);
        [DelegateRequest(typeof(PgAssignStat), VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAssignStat(PgAssignStat node, TContext ctx) => base.AfterChildrenStat(node, ctx);
        [DelegateRequest(typeof(PgAssignStat), VisitorRequest.Enter)]
        protected virtual void EnterNodeAssignStat(PgAssignStat node, TContext ctx) => base.EnterNodeStat(node, ctx);
        [DelegateRequest(typeof(PgAssignStat), VisitorRequest.Exit)]
        protected virtual void ExitNodeAssignStat(PgAssignStat node, TContext ctx) => base.ExitNodeStat(node, ctx);
        #endregion
        #region Auto Generated PgColumnCompression Delegates

        /// <summary>
        /// Column compression uses the base-bound Compound calls as well, so subclass overrides of
        /// the Compound hooks do not apply to it.
        /// </summary>
        [DelegateRequest(typeof(PgColumnCompression), VisitorRequest.Visit)]
        protected virtual void VisitColumnCompression(PgColumnCompression node, TContext ctx) => base.VisitCompound(node, ctx);
        [DelegateRequest(typeof(PgColumnCompression), VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnCompression(PgColumnCompression node, TContext ctx) => base.BeforeChildrenCompound(node, ctx);
        [DelegateRequest(typeof(PgColumnCompression), VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnCompression(PgColumnCompression node, TContext ctx) => base.AfterChildrenCompound(node, ctx);
        /// <summary>
        /// The Enter hook is bound to base.EnterNodeCompound. Any pairing logic kept between a
        /// subclass's Enter and Exit Compound overrides will not observe this node on entry.
        /// </summary>
        [DelegateRequest(typeof(PgColumnCompression), VisitorRequest.Enter)]
        protected virtual void EnterNodeColumnCompression(PgColumnCompression node, TContext ctx) => base.EnterNodeCompound(node, ctx);
        #endregion
    }
}
