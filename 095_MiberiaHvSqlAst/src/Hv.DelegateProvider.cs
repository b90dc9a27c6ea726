/*
 * Routes visitor callbacks for the Hv-prefixed AST node types to the handlers the base SQL
 * provider already has for the more general node kinds they extend. For each node type, methods
 * tagged with DelegateRequest cover some or all of the five visitor requests (Visit,
 * BeforeChildren, AfterChildren, EnterNode, ExitNode). Every method only passes the node and the
 * context on to the handler for the same request on the general kind. By default, then, an Hv node
 * is processed exactly as its general form would be. All methods are protected virtual, so a
 * subclass can change one request for one node type and leave the rest on the default path.
 */
using System.Collections.Immutable;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
#pragma warning disable SYSLIB0046


namespace Miberia.Hv.Sql.Ast
{
    public abstract partial class HvDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
        
        /// <summary>
        /// Each attribute carries (byte)1, a second number and the VisitorRequest the method
        /// answers. The second number is shared by every hook of one node type (50 for this type)
        /// and steps up by one from each node type to the next, up to 65 at the end of the class.
        /// The not-symbol operator is handled as a unary expression, so its before-children,
        /// after-children, enter and exit requests reuse the unary-expression handlers.
        /// </summary>
        [DelegateRequest((byte)1, 50, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNotSymbolOperator(HvNotSymbolOperator node, TContext ctx)
{
// The node is passed without a cast and converts implicitly to the unary handler's parameter.
// Overriding this method changes behaviour only for this operator, and other unary expressions
// stay on the base path.
this.BeforeChildrenUnaryExpr(node, ctx);
}
        [DelegateRequest((byte)1, 50, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNotSymbolOperator(HvNotSymbolOperator node, TContext ctx)
{
this.AfterChildrenUnaryExpr(node, ctx);
}
        /// <summary>
        /// Entering and exiting follow the same forwarding, so any work the unary handlers do on
        /// entry and exit also happens for this operator.
        /// </summary>
        [DelegateRequest((byte)1, 50, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNotSymbolOperator(HvNotSymbolOperator node, TContext ctx)
{
this.EnterNodeUnaryExpr(node, ctx);
}
        [DelegateRequest((byte)1, 50, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNotSymbolOperator(HvNotSymbolOperator node, TContext ctx)
{
this.ExitNodeUnaryExpr(node, ctx);
}

        /// <summary>
        /// Alter-function starts (51) and replace-function starts (52) both reuse the
        /// function-definition-start handlers. Whatever those base handlers do therefore applies to
        /// both forms as well, unless the methods here are overridden.
        /// </summary>
        [DelegateRequest((byte)1, 51, VisitorRequest.Visit)]
        protected virtual void VisitAlterFunctionStart(HvAlterFunctionStart node, TContext ctx)
{
// The explicit cast fixes the overload the call binds to: the one whose parameter is
// SqlFunctionDefinitionStart.
this.VisitFunctionDefinitionStart((SqlFunctionDefinitionStart)node, ctx);
}
        [DelegateRequest((byte)1, 51, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterFunctionStart(HvAlterFunctionStart node, TContext ctx)
{
this.BeforeChildrenFunctionDefinitionStart((SqlFunctionDefinitionStart)node, ctx);
}
        [DelegateRequest((byte)1, 51, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterFunctionStart(HvAlterFunctionStart node, TContext ctx)
{
this.AfterChildrenFunctionDefinitionStart((SqlFunctionDefinitionStart)node, ctx);
}
        [DelegateRequest((byte)1, 51, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterFunctionStart(HvAlterFunctionStart node, TContext ctx)
{
this.EnterNodeFunctionDefinitionStart((SqlFunctionDefinitionStart)node, ctx);
}
        [DelegateRequest((byte)1, 51, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterFunctionStart(HvAlterFunctionStart node, TContext ctx)
{
this.ExitNodeFunctionDefinitionStart((SqlFunctionDefinitionStart)node, ctx);
}

        /// <summary>
        /// Identical to the alter-function group except for the shared number 52. The two node
        /// types differ only in which overrides a subclass gives them.
        /// </summary>
        [DelegateRequest((byte)1, 52, VisitorRequest.Visit)]
        protected virtual void VisitReplaceFunctionStart(HvReplaceFunctionStart node, TContext ctx)
{
this.VisitFunctionDefinitionStart((SqlFunctionDefinitionStart)node, ctx);
}
        [DelegateRequest((byte)1, 52, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReplaceFunctionStart(HvReplaceFunctionStart node, TContext ctx)
{
this.BeforeChildrenFunctionDefinitionStart((SqlFunctionDefinitionStart)node, ctx);
}
        [DelegateRequest((byte)1, 52, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReplaceFunctionStart(HvReplaceFunctionStart node, TContext ctx)
{
this.AfterChildrenFunctionDefinitionStart((SqlFunctionDefinitionStart)node, ctx);
}
        [DelegateRequest((byte)1, 52, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReplaceFunctionStart(HvReplaceFunctionStart node, TContext ctx)
{
this.EnterNodeFunctionDefinitionStart((SqlFunctionDefinitionStart)node, ctx);
}
        [DelegateRequest((byte)1, 52, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReplaceFunctionStart(HvReplaceFunctionStart node, TContext ctx)
{
this.ExitNodeFunctionDefinitionStart((SqlFunctionDefinitionStart)node, ctx);
}

        /// <summary>
        /// Compute-stats nodes are treated as generic compound nodes for all five requests. The
        /// node converts implicitly to the compound handlers' parameter, so no cast is written.
        /// </summary>
        [DelegateRequest((byte)1, 53, VisitorRequest.Visit)]
        protected virtual void VisitComputeStats(HvComputeStats node, TContext ctx)
{
// Any handling the compound path applies to its children runs here too. A subclass that overrides
// only this Visit method still gets the compound behaviour for the other four requests.
this.VisitCompound(node, ctx);
}
        [DelegateRequest((byte)1, 53, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComputeStats(HvComputeStats node, TContext ctx)
{
this.BeforeChildrenCompound(node, ctx);
}
        [DelegateRequest((byte)1, 53, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComputeStats(HvComputeStats node, TContext ctx)
{
this.AfterChildrenCompound(node, ctx);
}
        [DelegateRequest((byte)1, 53, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComputeStats(HvComputeStats node, TContext ctx)
{
this.EnterNodeCompound(node, ctx);
}
        [DelegateRequest((byte)1, 53, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComputeStats(HvComputeStats node, TContext ctx)
{
this.ExitNodeCompound(node, ctx);
}

        /// <summary>
        /// Invalidate-metadata nodes use the same compound forwarding. The first attribute argument
        /// is written as the literal 1 here, where other groups write (byte)1, and both give the
        /// same value.
        /// </summary>
        [DelegateRequest(1, 54, VisitorRequest.Visit)]
        protected virtual void VisitInvalidateMetadata(HvInvalidateMetadata node, TContext ctx)
{
this.VisitCompound(node, ctx);
}
        [DelegateRequest(1, 54, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInvalidateMetadata(HvInvalidateMetadata node, TContext ctx)
{
this.BeforeChildrenCompound(node, ctx);
}
        [DelegateRequest(1, 54, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInvalidateMetadata(HvInvalidateMetadata node, TContext ctx)
{
this.AfterChildrenCompound(node, ctx);
}
        [DelegateRequest(1, 54, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInvalidateMetadata(HvInvalidateMetadata node, TContext ctx)
{
this.EnterNodeCompound(node, ctx);
}
        [DelegateRequest(1, 54, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInvalidateMetadata(HvInvalidateMetadata node, TContext ctx)
{
this.ExitNodeCompound(node, ctx);
}

        /// <summary>
        /// Load-data nodes also go through the compound handlers, with 55 shared by all five hooks.
        /// </summary>
        [DelegateRequest(1, 55, VisitorRequest.Visit)]
        protected virtual void VisitLoadData(HvLoadData node, TContext ctx)
{
this.VisitCompound(node, ctx);
}
        [DelegateRequest(1, 55, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLoadData(HvLoadData node, TContext ctx)
{
this.BeforeChildrenCompound(node, ctx);
}
        [DelegateRequest(1, 55, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLoadData(HvLoadData node, TContext ctx)
{
this.AfterChildrenCompound(node, ctx);
}
        [DelegateRequest(1, 55, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLoadData(HvLoadData node, TContext ctx)
{
this.EnterNodeCompound(node, ctx);
}
        [DelegateRequest(1, 55, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLoadData(HvLoadData node, TContext ctx)
{
this.ExitNodeCompound(node, ctx);
}

        /// <summary>
        /// Refresh nodes use the compound handlers as well. Five node types share this route:
        /// compute-stats, invalidate-metadata, load-data, refresh and comment. A change to the
        /// compound handlers affects all of them.
        /// </summary>
        [DelegateRequest(1, 56, VisitorRequest.Visit)]
        protected virtual void VisitRefresh(HvRefresh node, TContext ctx)
{
this.VisitCompound(node, ctx);
}
        [DelegateRequest(1, 56, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRefresh(HvRefresh node, TContext ctx)
{
this.BeforeChildrenCompound(node, ctx);
}
        [DelegateRequest(1, 56, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRefresh(HvRefresh node, TContext ctx)
{
this.AfterChildrenCompound(node, ctx);
}
        [DelegateRequest(1, 56, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRefresh(HvRefresh node, TContext ctx)
{
this.EnterNodeCompound(node, ctx);
}
        [DelegateRequest(1, 56, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRefresh(HvRefresh node, TContext ctx)
{
this.ExitNodeCompound(node, ctx);
}

        /// <summary>
        /// Assignment statements are handled as plain statements. The cast selects the statement
        /// overload taking SqlStat for each of the five requests.
        /// </summary>
        [DelegateRequest((byte)1, 57, VisitorRequest.Visit)]
        protected virtual void VisitAssignmentStat(HvAssignmentStat node, TContext ctx)
{
this.VisitStat((SqlStat)node, ctx);
}
        [DelegateRequest((byte)1, 57, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAssignmentStat(HvAssignmentStat node, TContext ctx)
{
this.BeforeChildrenStat((SqlStat)node, ctx);
}
        [DelegateRequest((byte)1, 57, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAssignmentStat(HvAssignmentStat node, TContext ctx)
{
this.AfterChildrenStat((SqlStat)node, ctx);
}
        [DelegateRequest((byte)1, 57, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAssignmentStat(HvAssignmentStat node, TContext ctx)
{
this.EnterNodeStat((SqlStat)node, ctx);
}
        [DelegateRequest((byte)1, 57, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAssignmentStat(HvAssignmentStat node, TContext ctx)
{
this.ExitNodeStat((SqlStat)node, ctx);
}

        /// <summary>
        /// Column definitions reuse the base column-definition handlers, which share these methods'
        /// names.
        /// </summary>
        [DelegateRequest((byte)1, 58, VisitorRequest.Visit)]
        protected virtual void VisitColumnDefinition(HvColumnDefinition node, TContext ctx)
{
// The cast is required. Without it, the HvColumnDefinition overload declared here would be chosen,
// since C# does not consider base-class overloads while an applicable one exists in this class.
// The method would then call itself until the stack overflows. With the cast, the call goes to the
// overload taking SqlColumnDefinition. The same holds for the four methods below.
this.VisitColumnDefinition((SqlColumnDefinition)node, ctx);
}
        [DelegateRequest((byte)1, 58, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnDefinition(HvColumnDefinition node, TContext ctx)
{
// As with Visit, removing this cast makes the call bind back to this method.
this.BeforeChildrenColumnDefinition((SqlColumnDefinition)node, ctx);
}
        [DelegateRequest((byte)1, 58, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnDefinition(HvColumnDefinition node, TContext ctx)
{
this.AfterChildrenColumnDefinition((SqlColumnDefinition)node, ctx);
}
        [DelegateRequest((byte)1, 58, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnDefinition(HvColumnDefinition node, TContext ctx)
{
this.EnterNodeColumnDefinition((SqlColumnDefinition)node, ctx);
}
        [DelegateRequest((byte)1, 58, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnDefinition(HvColumnDefinition node, TContext ctx)
{
this.ExitNodeColumnDefinition((SqlColumnDefinition)node, ctx);
}

        /// <summary>
        /// Comment nodes are treated as compound nodes, the last of the five types routed through
        /// the compound handlers.
        /// </summary>
        [DelegateRequest(1, 59, VisitorRequest.Visit)]
        protected virtual void VisitComment(HvComment node, TContext ctx)
{
this.VisitCompound(node, ctx);
}
        [DelegateRequest(1, 59, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComment(HvComment node, TContext ctx)
{
this.BeforeChildrenCompound(node, ctx);
}
        [DelegateRequest(1, 59, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComment(HvComment node, TContext ctx)
{
this.AfterChildrenCompound(node, ctx);
}
        [DelegateRequest(1, 59, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComment(HvComment node, TContext ctx)
{
this.EnterNodeCompound(node, ctx);
}
        [DelegateRequest(1, 59, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComment(HvComment node, TContext ctx)
{
this.ExitNodeCompound(node, ctx);
}

        /// <summary>
        /// Distribute-by nodes reuse the select-body-clause handlers. The node reaches those
        /// handlers typed as SqlSelectBodyClause.
        /// </summary>
        [DelegateRequest((byte)1, 60, VisitorRequest.Visit)]
        protected virtual void VisitDistributeBy(HvDistributeBy node, TContext ctx)
{
// The cast binds to the overload taking SqlSelectBodyClause, the same target the lateral-view
// group below uses.
this.VisitSelectBodyClause((SqlSelectBodyClause)node, ctx);
}
        [DelegateRequest((byte)1, 60, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDistributeBy(HvDistributeBy node, TContext ctx)
{
this.BeforeChildrenSelectBodyClause((SqlSelectBodyClause)node, ctx);
}
        [DelegateRequest((byte)1, 60, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDistributeBy(HvDistributeBy node, TContext ctx)
{
this.AfterChildrenSelectBodyClause((SqlSelectBodyClause)node, ctx);
}
        [DelegateRequest((byte)1, 60, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDistributeBy(HvDistributeBy node, TContext ctx)
{
this.EnterNodeSelectBodyClause((SqlSelectBodyClause)node, ctx);
}
        [DelegateRequest((byte)1, 60, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDistributeBy(HvDistributeBy node, TContext ctx)
{
this.ExitNodeSelectBodyClause((SqlSelectBodyClause)node, ctx);
}

        /// <summary>
        /// An execute-body argument list is handled as an execute-body option. Its five hooks
        /// forward through a cast to SqlExecuteBodyOption.
        /// </summary>
        [DelegateRequest((byte)1, 61, VisitorRequest.Visit)]
        protected virtual void VisitExecuteBodyArgumentList(HvExecuteBodyArgumentList node, TContext ctx)
{
// Each of the five hooks casts to SqlExecuteBodyOption, so every request for this node reaches the
// option handlers.
this.VisitExecuteBodyOption((SqlExecuteBodyOption)node, ctx);
}
        [DelegateRequest((byte)1, 61, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteBodyArgumentList(HvExecuteBodyArgumentList node, TContext ctx)
{
this.BeforeChildrenExecuteBodyOption((SqlExecuteBodyOption)node, ctx);
}
        [DelegateRequest((byte)1, 61, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteBodyArgumentList(HvExecuteBodyArgumentList node, TContext ctx)
{
this.AfterChildrenExecuteBodyOption((SqlExecuteBodyOption)node, ctx);
}
        [DelegateRequest((byte)1, 61, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteBodyArgumentList(HvExecuteBodyArgumentList node, TContext ctx)
{
this.EnterNodeExecuteBodyOption((SqlExecuteBodyOption)node, ctx);
}
        [DelegateRequest((byte)1, 61, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteBodyArgumentList(HvExecuteBodyArgumentList node, TContext ctx)
{
this.ExitNodeExecuteBodyOption((SqlExecuteBodyOption)node, ctx);
}

        /// <summary>
        /// The in-and-out parameter mode is handled through the base parameter-mode handlers, using
        /// the number 62 for all five hooks.
        /// </summary>
        [DelegateRequest((byte)1, 62, VisitorRequest.Visit)]
        protected virtual void VisitInAndOutParameterMode(HvInAndOutParameterMode node, TContext ctx)
{
// The cast to SqlBaseParameterMode picks the base parameter-mode overload. This repeats in the
// hooks below.
this.VisitBaseParameterMode((SqlBaseParameterMode)node, ctx);
}
        [DelegateRequest((byte)1, 62, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInAndOutParameterMode(HvInAndOutParameterMode node, TContext ctx)
{
this.BeforeChildrenBaseParameterMode((SqlBaseParameterMode)node, ctx);
}
        [DelegateRequest((byte)1, 62, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInAndOutParameterMode(HvInAndOutParameterMode node, TContext ctx)
{
this.AfterChildrenBaseParameterMode((SqlBaseParameterMode)node, ctx);
}
        [DelegateRequest((byte)1, 62, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInAndOutParameterMode(HvInAndOutParameterMode node, TContext ctx)
{
this.EnterNodeBaseParameterMode((SqlBaseParameterMode)node, ctx);
}
        [DelegateRequest((byte)1, 62, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInAndOutParameterMode(HvInAndOutParameterMode node, TContext ctx)
{
this.ExitNodeBaseParameterMode((SqlBaseParameterMode)node, ctx);
}

        /// <summary>
        /// Lateral views, like distribute-by, go to the select-body-clause handlers. A change to
        /// those handlers affects both node types.
        /// </summary>
        [DelegateRequest((byte)1, 63, VisitorRequest.Visit)]
        protected virtual void VisitLateralView(HvLateralView node, TContext ctx)
{
this.VisitSelectBodyClause((SqlSelectBodyClause)node, ctx);
}
        [DelegateRequest((byte)1, 63, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLateralView(HvLateralView node, TContext ctx)
{
this.BeforeChildrenSelectBodyClause((SqlSelectBodyClause)node, ctx);
}
        [DelegateRequest((byte)1, 63, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLateralView(HvLateralView node, TContext ctx)
{
this.AfterChildrenSelectBodyClause((SqlSelectBodyClause)node, ctx);
}
        [DelegateRequest((byte)1, 63, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLateralView(HvLateralView node, TContext ctx)
{
this.EnterNodeSelectBodyClause((SqlSelectBodyClause)node, ctx);
}
        [DelegateRequest((byte)1, 63, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLateralView(HvLateralView node, TContext ctx)
{
this.ExitNodeSelectBodyClause((SqlSelectBodyClause)node, ctx);
}

        /// <summary>
        /// Left semi or anti joins are handled as join types. The join-type handlers receive the
        /// node through a cast to SqlJoinType.
        /// </summary>
        [DelegateRequest((byte)1, 64, VisitorRequest.Visit)]
        protected virtual void VisitLeftSemiOrAntiJoin(HvLeftSemiOrAntiJoin node, TContext ctx)
{
// Overriding only this method changes how these joins are visited, while other join types stay on
// the base join-type path.
this.VisitJoinType((SqlJoinType)node, ctx);
}
        [DelegateRequest((byte)1, 64, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLeftSemiOrAntiJoin(HvLeftSemiOrAntiJoin node, TContext ctx)
{
this.BeforeChildrenJoinType((SqlJoinType)node, ctx);
}
        [DelegateRequest((byte)1, 64, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLeftSemiOrAntiJoin(HvLeftSemiOrAntiJoin node, TContext ctx)
{
this.AfterChildrenJoinType((SqlJoinType)node, ctx);
}
        [DelegateRequest((byte)1, 64, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLeftSemiOrAntiJoin(HvLeftSemiOrAntiJoin node, TContext ctx)
{
this.EnterNodeJoinType((SqlJoinType)node, ctx);
}
        [DelegateRequest((byte)1, 64, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLeftSemiOrAntiJoin(HvLeftSemiOrAntiJoin node, TContext ctx)
{
this.ExitNodeJoinType((SqlJoinType)node, ctx);
}

        /// <summary>
        /// Local variable declarations reuse the base handlers of the same name, in the same way as
        /// column definitions. This is the last group, with the number 65.
        /// </summary>
        [DelegateRequest((byte)1, 65, VisitorRequest.Visit)]
        protected virtual void VisitLocalVariableDeclare(HvLocalVariableDeclare node, TContext ctx)
{
// The cast to SqlLocalVariableDeclare is essential. Without it, the call binds to this
// HvLocalVariableDeclare overload and recurses without end. The same applies to the
// BeforeChildren, AfterChildren, EnterNode and ExitNode methods that follow.
this.VisitLocalVariableDeclare((SqlLocalVariableDeclare)node, ctx);
}
        [DelegateRequest((byte)1, 65, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLocalVariableDeclare(HvLocalVariableDeclare node, TContext ctx)
{
this.BeforeChildrenLocalVariableDeclare((SqlLocalVariableDeclare)node, ctx);
}
        [DelegateRequest((byte)1, 65, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLocalVariableDeclare(HvLocalVariableDeclare node, TContext ctx)
{
this.AfterChildrenLocalVariableDeclare((SqlLocalVariableDeclare)node, ctx);
}
        [DelegateRequest((byte)1, 65, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLocalVariableDeclare(HvLocalVariableDeclare node, TContext ctx)
{
this.EnterNodeLocalVariableDeclare((SqlLocalVariableDeclare)node, ctx);
}
        [DelegateRequest((byte)1, 65, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLocalVariableDeclare(HvLocalVariableDeclare node, TContext ctx)
{
// Like every exit hook in this class, this one forwards without adding work of its own. Any
// cleanup at exit is whatever the base local-variable-declare handler does.
this.ExitNodeLocalVariableDeclare((SqlLocalVariableDeclare)node, ctx);
}

    }
}
#pragma warning restore SYSLIB0046
