using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

/// <summary>
/// Abstract delegate provider for the Ora AST.
/// Provides overridable per-node delegates; a concrete subclass should implement context-specific behavior.
/// </summary>
public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// ExitNodeConstraintStateEnableDisable delegate - Exit.
    /// </summary>
    /// <param name="node">Node type OraConstraintStateEnableDisable to process</param>
    [DelegateRequest(1, 83, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeConstraintStateEnableDisable(OraConstraintStateEnableDisable node, TContext ctx) { ExitNodeConstraintStateItem(node, ctx); }

    /// <summary>
    /// VisitConstraintStateExceptionClause delegate - Visit.
    /// </summary>
    /// <param name="node">Node type OraConstraintStateExceptionClause to process</param>
    [DelegateRequest(1, 84, VisitorRequest.Visit)]
    protected virtual void VisitConstraintStateExceptionClause(OraConstraintStateExceptionClause node, TContext ctx) { VisitConstraintStateItem(node, ctx); }

    /// <summary>
    /// BeforeChildrenConstraintStateExceptionClause delegate - BeforeChildren.
    /// </summary>
    /// <param name="node">Node type OraConstraintStateExceptionClause to process</param>
    [DelegateRequest(1, 84, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenConstraintStateExceptionClause(OraConstraintStateExceptionClause node, TContext ctx) { BeforeChildrenConstraintStateItem(node, ctx); }

    /// <summary>
    /// AfterChildrenConstraintStateExceptionClause delegate - AfterChildren.
    /// </summary>
    /// <param name="node">Node type OraConstraintStateExceptionClause to process</param>
    [DelegateRequest(1, 84, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenConstraintStateExceptionClause(OraConstraintStateExceptionClause node, TContext ctx) { AfterChildrenConstraintStateItem(node, ctx); }

    /// <summary>
    /// EnterNodeConstraintStateExceptionClause delegate - Enter.
    /// </summary>
    /// <param name="node">Node type OraConstraintStateExceptionClause to process</param>
    [DelegateRequest(1, 84, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeConstraintStateExceptionClause(OraConstraintStateExceptionClause node, TContext ctx) { EnterNodeConstraintStateItem(node, ctx); }

    /// <summary>
    /// ExitNodeConstraintStateExceptionClause delegate - Exit.
    /// </summary>
    /// <param name="node">Node type OraConstraintStateExceptionClause to process</param>
    [DelegateRequest(1, 84, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeConstraintStateExceptionClause(OraConstraintStateExceptionClause node, TContext ctx) { ExitNodeConstraintStateItem(node, ctx); }

    /// <summary>
    /// VisitConstraintStateRelyNoRely delegate - Visit.
    /// </summary>
    /// <param name="node">Node type OraConstraintStateRelyNoRely to process</param>
    [DelegateRequest(1, 85, VisitorRequest.Visit)]
    protected virtual void VisitConstraintStateRelyNoRely(OraConstraintStateRelyNoRely node, TContext ctx) { VisitConstraintStateItem(node, ctx); }

    /// <summary>
    /// BeforeChildrenConstraintStateRelyNoRely delegate - BeforeChildren.
    /// </summary>
    /// <param name="node">Node type OraConstraintStateRelyNoRely to process</param>
    [DelegateRequest(1, 85, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenConstraintStateRelyNoRely(OraConstraintStateRelyNoRely node, TContext ctx) { BeforeChildrenConstraintStateItem(node, ctx); }

    /// <summary>
    /// AfterChildrenConstraintStateRelyNoRely delegate - AfterChildren.
    /// </summary>
    /// <param name="node">Node type OraConstraintStateRelyNoRely to process</param>
    [DelegateRequest(1, 85, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenConstraintStateRelyNoRely(OraConstraintStateRelyNoRely node, TContext ctx) { AfterChildrenConstraintStateItem(node, ctx); }

    /// <summary>
    /// EnterNodeConstraintStateRelyNoRely delegate - Enter.
    /// </summary>
    /// <param name="node">Node type OraConstraintStateRelyNoRely to process</param>
    [DelegateRequest(1, 85, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeConstraintStateRelyNoRely(OraConstraintStateRelyNoRely node, TContext ctx) { EnterNodeConstraintStateItem(node, ctx); }

    /// <summary>
    /// ExitNodeConstraintStateRelyNoRely delegate - Exit.
    /// </summary>
    /// <param name="node">Node type OraConstraintStateRelyNoRely to process</param>
    [DelegateRequest(1, 85, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeConstraintStateRelyNoRely(OraConstraintStateRelyNoRely node, TContext ctx) { ExitNodeConstraintStateItem(node, ctx); }

    /// <summary>
    /// VisitConstraintStateUsingIndex delegate - Visit.
    /// </summary>
    /// <param name="node">Node type OraConstraintStateUsingIndex to process</param>
    [DelegateRequest(1, 86, VisitorRequest.Visit)]
    protected virtual void VisitConstraintStateUsingIndex(OraConstraintStateUsingIndex node, TContext ctx) { VisitConstraintStateItem(node, ctx); }

    /// <summary>
    /// BeforeChildrenConstraintStateUsingIndex delegate - BeforeChildren.
    /// </summary>
    /// <param name="node">Node type OraConstraintStateUsingIndex to process</param>
    [DelegateRequest(1, 86, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenConstraintStateUsingIndex(OraConstraintStateUsingIndex node, TContext ctx) { BeforeChildrenConstraintStateItem(node, ctx); }

    /// <summary>
    /// AfterChildrenConstraintStateUsingIndex delegate - AfterChildren.
    /// </summary>
    /// <param name="node">Node type OraConstraintStateUsingIndex to process</param>
    [DelegateRequest(1, 86, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenConstraintStateUsingIndex(OraConstraintStateUsingIndex node, TContext ctx) { AfterChildrenConstraintStateItem(node, ctx); }

    /// <summary>
    /// EnterNodeConstraintStateUsingIndex delegate - Enter.
    /// </summary>
    /// <param name="node">Node type OraConstraintStateUsingIndex to process</param>
    [DelegateRequest(1, 86, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeConstraintStateUsingIndex(OraConstraintStateUsingIndex node, TContext ctx) { EnterNodeConstraintStateItem(node, ctx); }

    /// <summary>
    /// ExitNodeConstraintStateUsingIndex delegate - Exit.
    /// </summary>
    /// <param name="node">Node type OraConstraintStateUsingIndex to process</param>
    [DelegateRequest(1, 86, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeConstraintStateUsingIndex(OraConstraintStateUsingIndex node, TContext ctx) { ExitNodeConstraintStateItem(node, ctx); }

    /// <summary>
    /// VisitConstraintStateValidateNoValidate delegate - Visit.
    /// </summary>
    /// <param name="node">Node type OraConstraintStateValidateNoValidate to process</param>
    [DelegateRequest(1, 87, VisitorRequest.Visit)]
    protected virtual void VisitConstraintStateValidateNoValidate(OraConstraintStateValidateNoValidate node, TContext ctx) { VisitConstraintStateItem(node, ctx); }

    /// <summary>
    /// BeforeChildrenConstraintStateValidateNoValidate delegate - BeforeChildren.
    /// </summary>
    /// <param name="node">Node type OraConstraintStateValidateNoValidate to process</param>
    [DelegateRequest(1, 87, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenConstraintStateValidateNoValidate(OraConstraintStateValidateNoValidate node, TContext ctx) { BeforeChildrenConstraintStateItem(node, ctx); }

    /// <summary>
    /// AfterChildrenConstraintStateValidateNoValidate delegate - AfterChildren.
    /// </summary>
    /// <param name="node">Node type OraConstraintStateValidateNoValidate to process</param>
    [DelegateRequest(1, 87, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenConstraintStateValidateNoValidate(OraConstraintStateValidateNoValidate node, TContext ctx) { AfterChildrenConstraintStateItem(node, ctx); }

    /// <summary>
    /// EnterNodeConstraintStateValidateNoValidate delegate - Enter.
    /// </summary>
    /// <param name="node">Node type OraConstraintStateValidateNoValidate to process</param>
    [DelegateRequest(1, 87, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeConstraintStateValidateNoValidate(OraConstraintStateValidateNoValidate node, TContext ctx) { EnterNodeConstraintStateItem(node, ctx); }

    /// <summary>
    /// ExitNodeConstraintStateValidateNoValidate delegate - Exit.
    /// </summary>
    /// <param name="node">Node type OraConstraintStateValidateNoValidate to process</param>
    [DelegateRequest(1, 87, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeConstraintStateValidateNoValidate(OraConstraintStateValidateNoValidate node, TContext ctx) { ExitNodeConstraintStateItem(node, ctx); }

    /// <summary>
    /// VisitIndexAttibuteOnline delegate - Visit.
    /// </summary>
    /// <param name="node">Node type OraIndexAttibuteOnline to process</param>
    [DelegateRequest(1, 88, VisitorRequest.Visit)]
    protected virtual void VisitIndexAttibuteOnline(OraIndexAttibuteOnline node, TContext ctx) { VisitIndexAttribute(node, ctx); }

    /// <summary>
    /// BeforeChildrenIndexAttibuteOnline delegate - BeforeChildren.
    /// </summary>
    /// <param name="node">Node type OraIndexAttibuteOnline to process</param>
    [DelegateRequest(1, 88, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIndexAttibuteOnline(OraIndexAttibuteOnline node, TContext ctx) { BeforeChildrenIndexAttribute(node, ctx); }

    /// <summary>
    /// AfterChildrenIndexAttibuteOnline delegate - AfterChildren.
    /// </summary>
    /// <param name="node">Node type OraIndexAttibuteOnline to process</param>
    [DelegateRequest(1, 88, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIndexAttibuteOnline(OraIndexAttibuteOnline node, TContext ctx) { AfterChildrenIndexAttribute(node, ctx); }

    /// <summary>
    /// EnterNodeIndexAttibuteOnline delegate - Enter.
    /// </summary>
    /// <param name="node">Node type OraIndexAttibuteOnline to process</param>
    [DelegateRequest(1, 88, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIndexAttibuteOnline(OraIndexAttibuteOnline node, TContext ctx) { EnterNodeIndexAttribute(node, ctx); }

    /// <summary>
    /// ExitNodeIndexAttibuteOnline delegate - Exit.
    /// </summary>
    /// <param name="node">Node type OraIndexAttibuteOnline to process</param>
    [DelegateRequest(1, 88, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIndexAttibuteOnline(OraIndexAttibuteOnline node, TContext ctx) { ExitNodeIndexAttribute(node, ctx); }

    /// <summary>
    /// VisitIndexAttributeReverse delegate - Visit.
    /// </summary>
    /// <param name="node">Node type OraIndexAttributeReverse to process</param>
    [DelegateRequest(1, 89, VisitorRequest.Visit)]
    protected virtual void VisitIndexAttributeReverse(OraIndexAttributeReverse node, TContext ctx) { VisitIndexAttribute(node, ctx); }

    /// <summary>
    /// BeforeChildrenIndexAttributeReverse delegate - BeforeChildren.
    /// </summary>
    /// <param name="node">Node type OraIndexAttributeReverse to process</param>
    [DelegateRequest(1, 89, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIndexAttributeReverse(OraIndexAttributeReverse node, TContext ctx) { BeforeChildrenIndexAttribute(node, ctx); }

    /// <summary>
    /// AfterChildrenIndexAttributeReverse delegate - AfterChildren.
    /// </summary>
    /// <param name="node">Node type OraIndexAttributeReverse to process</param>
    [DelegateRequest(1, 89, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIndexAttributeReverse(OraIndexAttributeReverse node, TContext ctx) { AfterChildrenIndexAttribute(node, ctx); }

    /// <summary>
    /// EnterNodeIndexAttributeReverse delegate - Enter.
    /// </summary>
    /// <param name="node">Node type OraIndexAttributeReverse to process</param>
    [DelegateRequest(1, 89, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIndexAttributeReverse(OraIndexAttributeReverse node, TContext ctx) { EnterNodeIndexAttribute(node, ctx); }

    /// <summary>
    /// ExitNodeIndexAttributeReverse delegate - Exit.
    /// </summary>
    /// <param name="node">Node type OraIndexAttributeReverse to process</param>
    [DelegateRequest(1, 89, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIndexAttributeReverse(OraIndexAttributeReverse node, TContext ctx) { ExitNodeIndexAttribute(node, ctx); }

    /// <summary>
    /// VisitIndexAttributeSortNoSort delegate - Visit.
    /// </summary>
    /// <param name="node">Node type OraIndexAttributeSortNoSort to process</param>
    [DelegateRequest(1, 90, VisitorRequest.Visit)]
    protected virtual void VisitIndexAttributeSortNoSort(OraIndexAttributeSortNoSort node, TContext ctx) { VisitIndexAttribute(node, ctx); }

    /// <summary>
    /// BeforeChildrenIndexAttributeSortNoSort delegate - BeforeChildren.
    /// </summary>
    /// <param name="node">Node type OraIndexAttributeSortNoSort to process</param>
    [DelegateRequest(1, 90, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIndexAttributeSortNoSort(OraIndexAttributeSortNoSort node, TContext ctx) { BeforeChildrenIndexAttribute(node, ctx); }

    /// <summary>
    /// AfterChildrenIndexAttributeSortNoSort delegate - AfterChildren.
    /// </summary>
    /// <param name="node">Node type OraIndexAttributeSortNoSort to process</param>
    [DelegateRequest(1, 90, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIndexAttributeSortNoSort(OraIndexAttributeSortNoSort node, TContext ctx) { AfterChildrenIndexAttribute(node, ctx); }

    /// <summary>
    /// EnterNodeIndexAttributeSortNoSort delegate - Enter.
    /// </summary>
    /// <param name="node">Node type OraIndexAttributeSortNoSort to process</param>
    [DelegateRequest(1, 90, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIndexAttributeSortNoSort(OraIndexAttributeSortNoSort node, TContext ctx) { EnterNodeIndexAttribute(node, ctx); }

    /// <summary>
    /// ExitNodeIndexAttributeSortNoSort delegate - Exit.
    /// </summary>
    /// <param name="node">Node type OraIndexAttributeSortNoSort to process</param>
    [DelegateRequest(1, 90, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIndexAttributeSortNoSort(OraIndexAttributeSortNoSort node, TContext ctx) { ExitNodeIndexAttribute(node, ctx); }

    /// <summary>
    /// VisitIndexAttributeTablespace delegate - Visit.
    /// </summary>
    /// <param name="node">Node type OraIndexAttributeTablespace to process</param>
    [DelegateRequest(1, 91, VisitorRequest.Visit)]
    protected virtual void VisitIndexAttributeTablespace(OraIndexAttributeTablespace node, TContext ctx) { VisitIndexAttribute(node, ctx); }

    /// <summary>
    /// BeforeChildrenIndexAttributeTablespace delegate - BeforeChildren.
    /// </summary>
    /// <param name="node">Node type OraIndexAttributeTablespace to process</param>
    [DelegateRequest(1, 91, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIndexAttributeTablespace(OraIndexAttributeTablespace node, TContext ctx) { BeforeChildrenIndexAttribute(node, ctx); }

    /// <summary>
    /// AfterChildrenIndexAttributeTablespace delegate - AfterChildren.
    /// </summary>
    /// <param name="node">Node type OraIndexAttributeTablespace to process</param>
    [DelegateRequest(1, 91, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIndexAttributeTablespace(OraIndexAttributeTablespace node, TContext ctx) { AfterChildrenIndexAttribute(node, ctx); }

    /// <summary>
    /// EnterNodeIndexAttributeTablespace delegate - Enter.
    /// </summary>
    /// <param name="node">Node type OraIndexAttributeTablespace to process</param>
    [DelegateRequest(1, 91, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIndexAttributeTablespace(OraIndexAttributeTablespace node, TContext ctx) { EnterNodeIndexAttribute(node, ctx); }

    /// <summary>
    /// ExitNodeIndexAttributeTablespace delegate - Exit.
    /// </summary>
    /// <param name="node">Node type OraIndexAttributeTablespace to process</param>
    [DelegateRequest(1, 91, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIndexAttributeTablespace(OraIndexAttributeTablespace node, TContext ctx) { ExitNodeIndexAttribute(node, ctx); }

    /// <summary>
    /// VisitIndexAttributeVisibleInvisible delegate - Visit.
    /// </summary>
    /// <param name="node">Node type OraIndexAttributeVisibleInvisible to process</param>
    [DelegateRequest(1, 92, VisitorRequest.Visit)]
    protected virtual void VisitIndexAttributeVisibleInvisible(OraIndexAttributeVisibleInvisible node, TContext ctx) { VisitIndexAttribute(node, ctx); }

    /// <summary>
    /// BeforeChildrenIndexAttributeVisibleInvisible delegate - BeforeChildren.
    /// </summary>
    /// <param name="node">Node type OraIndexAttributeVisibleInvisible to process</param>
    [DelegateRequest(1, 92, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIndexAttributeVisibleInvisible(OraIndexAttributeVisibleInvisible node, TContext ctx) { BeforeChildrenIndexAttribute(node, ctx); }

    /// <summary>
    /// AfterChildrenIndexAttributeVisibleInvisible delegate - AfterChildren.
    /// </summary>
    /// <param name="node">Node type OraIndexAttributeVisibleInvisible to process</param>
    [DelegateRequest(1, 92, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIndexAttributeVisibleInvisible(OraIndexAttributeVisibleInvisible node, TContext ctx) { AfterChildrenIndexAttribute(node, ctx); }

    /// <summary>
    /// EnterNodeIndexAttributeVisibleInvisible delegate - Enter.
    /// </summary>
    /// <param name="node">Node type OraIndexAttributeVisibleInvisible to process</param>
    [DelegateRequest(1, 92, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIndexAttributeVisibleInvisible(OraIndexAttributeVisibleInvisible node, TContext ctx) { EnterNodeIndexAttribute(node, ctx); }

    /// <summary>
    /// ExitNodeIndexAttributeVisibleInvisible delegate - Exit.
    /// </summary>
    /// <param name="node">Node type OraIndexAttributeVisibleInvisible to process</param>
    [DelegateRequest(1, 92, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIndexAttributeVisibleInvisible(OraIndexAttributeVisibleInvisible node, TContext ctx) { ExitNodeIndexAttribute(node, ctx); }

    /// <summary>
    /// VisitIndexPropertySequence delegate - Visit.
    /// </summary>
    /// <param name="node">Node type OraIndexPropertySequence to process</param>
    [DelegateRequest(1, 93, VisitorRequest.Visit)]
    protected virtual void VisitIndexPropertySequence(OraIndexPropertySequence node, TContext ctx) { VisitIndexProperties(node, ctx); }

    /// <summary>
    /// BeforeChildrenIndexPropertySequence delegate - BeforeChildren.
    /// </summary>
    /// <param name="node">Node type OraIndexPropertySequence to process</param>
    [DelegateRequest(1, 93, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIndexPropertySequence(OraIndexPropertySequence node, TContext ctx) { BeforeChildrenIndexProperties(node, ctx); }

    /// <summary>
    /// AfterChildrenIndexPropertySequence delegate - AfterChildren.
    /// </summary>
    /// <param name="node">Node type OraIndexPropertySequence to process</param>
    [DelegateRequest(1, 93, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIndexPropertySequence(OraIndexPropertySequence node, TContext ctx) { AfterChildrenIndexProperties(node, ctx); }

    /// <summary>
    /// EnterNodeIndexPropertySequence delegate - Enter.
    /// </summary>
    /// <param name="node">Node type OraIndexPropertySequence to process</param>
    [DelegateRequest(1, 93, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIndexPropertySequence(OraIndexPropertySequence node, TContext ctx) { EnterNodeIndexProperties(node, ctx); }

    /// <summary>
    /// ExitNodeIndexPropertySequence delegate - Exit.
    /// </summary>
    /// <param name="node">Node type OraIndexPropertySequence to process</param>
    [DelegateRequest(1, 93, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIndexPropertySequence(OraIndexPropertySequence node, TContext ctx) { ExitNodeIndexProperties(node, ctx); }

    /// <summary>
    /// VisitIndexType delegate - Visit.
    /// </summary>
    /// <param name="node">Node type OraIndexType to process</param>
    [DelegateRequest(1, 94, VisitorRequest.Visit)]
    protected virtual void VisitIndexType(OraIndexType node, TContext ctx) { VisitIndexProperties(node, ctx); }

    /// <summary>
    /// BeforeChildrenIndexType delegate - BeforeChildren.
    /// </summary>
    /// <param name="node">Node type OraIndexType to process</param>
    [DelegateRequest(1, 94, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIndexType(OraIndexType node, TContext ctx) { BeforeChildrenIndexProperties(node, ctx); }

    /// <summary>
    /// AfterChildrenIndexType delegate - AfterChildren.
    /// </summary>
    /// <param name="node">Node type OraIndexType to process</param>
    [DelegateRequest(1, 94, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIndexType(OraIndexType node, TContext ctx) { AfterChildrenIndexProperties(node, ctx); }

    /// <summary>
    /// EnterNodeIndexType delegate - Enter.
    /// </summary>
    /// <param name="node">Node type OraIndexType to process</param>
    [DelegateRequest(1, 94, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIndexType(OraIndexType node, TContext ctx) { EnterNodeIndexProperties(node, ctx); }

    /// <summary>
    /// ExitNodeIndexType delegate - Exit.
    /// </summary>
    /// <param name="node">Node type OraIndexType to process</param>
    [DelegateRequest(1, 94, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIndexType(OraIndexType node, TContext ctx) { ExitNodeIndexProperties(node, ctx); }

    /// <summary>
    /// VisitCacheNoCacheClause delegate - Visit.
    /// </summary>
    /// <param name="node">Node type OraCacheNoCacheClause to process</param>
    [DelegateRequest(1, 95, VisitorRequest.Visit)]
    protected virtual void VisitCacheNoCacheClause(OraCacheNoCacheClause node, TContext ctx) { VisitClause(node, ctx); }

    /// <summary>
    /// BeforeChildrenCacheNoCacheClause delegate - BeforeChildren.
    /// </summary>
    /// <param name="node">Node type OraCacheNoCacheClause to process</param>
    [DelegateRequest(1, 95, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCacheNoCacheClause(OraCacheNoCacheClause node, TContext ctx) { BeforeChildrenClause(node, ctx); }

    /// <summary>
    /// AfterChildrenCacheNoCacheClause delegate - AfterChildren.
    /// </summary>
    /// <param name="node">Node type OraCacheNoCacheClause to process</param>
    [DelegateRequest(1, 95, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCacheNoCacheClause(OraCacheNoCacheClause node, TContext ctx) { AfterChildrenClause(node, ctx); }

    /// <summary>
    /// EnterNodeCacheNoCacheClause delegate - Enter.
    /// </summary>
    /// <param name="node">Node type OraCacheNoCacheClause to process</param>
    [DelegateRequest(1, 95, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCacheNoCacheClause(OraCacheNoCacheClause node, TContext ctx) { EnterNodeClause(node, ctx); }

    /// <summary>
    /// ExitNodeCacheNoCacheClause delegate - Exit.
    /// </summary>
    /// <param name="node">Node type OraCacheNoCacheClause to process</param>
    [DelegateRequest(1, 95, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCacheNoCacheClause(OraCacheNoCacheClause node, TContext ctx) { ExitNodeClause(node, ctx); }

    /// <summary>
    /// VisitComputeStatistics delegate - Visit.
    /// </summary>
    /// <param name="node">Node type OraComputeStatistics to process</param>
    [DelegateRequest(1, 96, VisitorRequest.Visit)]
    protected virtual void VisitComputeStatistics(OraComputeStatistics node, TContext ctx) { VisitPhysicalAttributesItem(node, ctx); }

    /// <summary>
    /// BeforeChildrenComputeStatistics delegate - BeforeChildren.
    /// </summary>
    /// <param name="node">Node type OraComputeStatistics to process</param>
    [DelegateRequest(1, 96, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenComputeStatistics(OraComputeStatistics node, TContext ctx) { BeforeChildrenPhysicalAttributesItem(node, ctx); }

    /// <summary>
    /// AfterChildrenComputeStatistics delegate - AfterChildren.
    /// </summary>
    /// <param name="node">Node type OraComputeStatistics to process</param>
    [DelegateRequest(1, 96, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenComputeStatistics(OraComputeStatistics node, TContext ctx) { AfterChildrenPhysicalAttributesItem(node, ctx); }

    /// <summary>
    /// EnterNodeComputeStatistics delegate - Enter.
    /// </summary>
    /// <param name="node">Node type OraComputeStatistics to process</param>
    [DelegateRequest(1, 96, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeComputeStatistics(OraComputeStatistics node, TContext ctx) { EnterNodePhysicalAttributesItem(node, ctx); }

    /// <summary>
    /// ExitNodeComputeStatistics delegate - Exit.
    /// </summary>
    /// <param name="node">Node type OraComputeStatistics to process</param>
    [DelegateRequest(1, 96, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeComputeStatistics(OraComputeStatistics node, TContext ctx) { ExitNodePhysicalAttributesItem(node, ctx); }

    /// <summary>
    /// VisitCreateIndexWithParenthesis delegate - Visit.
    /// </summary>
    /// <param name="node">Node type OraCreateIndexWithParenthesis to process</param>
    [DelegateRequest(1, 97, VisitorRequest.Visit)]
    protected virtual void VisitCreateIndexWithParenthesis(OraCreateIndexWithParenthesis node, TContext ctx) { VisitUsingIndexElement(node, ctx); }

    /// <summary>
    /// BeforeChildrenCreateIndexWithParenthesis delegate - BeforeChildren.
    /// </summary>
    /// <param name="node">Node type OraCreateIndexWithParenthesis to process</param>
    [DelegateRequest(1, 97, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateIndexWithParenthesis(OraCreateIndexWithParenthesis node, TContext ctx) { BeforeChildrenUsingIndexElement(node, ctx); }

    /// <summary>
    /// AfterChildrenCreateIndexWithParenthesis delegate - AfterChildren.
    /// </summary>
    /// <param name="node">Node type OraCreateIndexWithParenthesis to process</param>
    [DelegateRequest(1, 97, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateIndexWithParenthesis(OraCreateIndexWithParenthesis node, TContext ctx) { AfterChildrenUsingIndexElement(node, ctx); }

    /// <summary>
    /// EnterNodeCreateIndexWithParenthesis delegate - Enter.
    /// </summary>
    /// <param name="node">Node type OraCreateIndexWithParenthesis to process</param>
    [DelegateRequest(1, 97, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateIndexWithParenthesis(OraCreateIndexWithParenthesis node, TContext ctx) { EnterNodeUsingIndexElement(node, ctx); }

    /// <summary>
    /// ExitNodeCreateIndexWithParenthesis delegate - Exit.
    /// </summary>
    /// <param name="node">Node type OraCreateIndexWithParenthesis to process</param>
    [DelegateRequest(1, 97, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateIndexWithParenthesis(OraCreateIndexWithParenthesis node, TContext ctx) { ExitNodeUsingIndexElement(node, ctx); }

    /// <summary>
    /// VisitDeferredSegmentCreation delegate - Visit.
    /// </summary>
    /// <param name="node">Node type OraDeferredSegmentCreation to process</param>
    [DelegateRequest(1, 98, VisitorRequest.Visit)]
    protected virtual void VisitDeferredSegmentCreation(OraDeferredSegmentCreation node, TContext ctx) { VisitClause(node, ctx); }

    /// <summary>
    /// BeforeChildrenDeferredSegmentCreation delegate - BeforeChildren.
    /// </summary>
    /// <param name="node">Node type OraDeferredSegmentCreation to process</param>
    [DelegateRequest(1, 98, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDeferredSegmentCreation(OraDeferredSegmentCreation node, TContext ctx) { BeforeChildrenClause(node, ctx); }

    /// <summary>
    /// AfterChildrenDeferredSegmentCreation delegate - AfterChildren.
    /// </summary>
    /// <param name="node">Node type OraDeferredSegmentCreation to process</param>
    [DelegateRequest(1, 98, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDeferredSegmentCreation(OraDeferredSegmentCreation node, TContext ctx) { AfterChildrenClause(node, ctx); }

    /// <summary>
    /// EnterNodeDeferredSegmentCreation delegate - Enter.
    /// </summary>
    /// <param name="node">Node type OraDeferredSegmentCreation to process</param>
    [DelegateRequest(1, 98, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDeferredSegmentCreation(OraDeferredSegmentCreation node, TContext ctx) { EnterNodeClause(node, ctx); }

    /// <summary>
    /// ExitNodeDeferredSegmentCreation delegate - Exit.
    /// </summary>
    /// <param name="node">Node type OraDeferredSegmentCreation to process</param>
    [DelegateRequest(1, 98, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDeferredSegmentCreation(OraDeferredSegmentCreation node, TContext ctx) { ExitNodeClause(node, ctx); }

    /// <summary>
    /// VisitExceptionsClause delegate - Visit.
    /// </summary>
    /// <param name="node">Node type OraExceptionsClause to process</param>
    [DelegateRequest(1, 99, VisitorRequest.Visit)]
    protected virtual void VisitExceptionsClause(OraExceptionsClause node, TContext ctx) { VisitCompound(node, ctx); }

    /// <summary>
    /// BeforeChildrenExceptionsClause delegate - BeforeChildren.
    /// </summary>
    /// <param name="node">Node type OraExceptionsClause to process</param>
    [DelegateRequest(1, 99, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExceptionsClause(OraExceptionsClause node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

    /// <summary>
    /// AfterChildrenExceptionsClause delegate - AfterChildren.
    /// </summary>
    /// <param name="node">Node type OraExceptionsClause to process</param>
    [DelegateRequest(1, 99, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExceptionsClause(OraExceptionsClause node, TContext ctx) { AfterChildrenCompound(node, ctx); }

    /// <summary>
    /// EnterNodeExceptionsClause delegate - Enter.
    /// </summary>
    /// <param name="node">Node type OraExceptionsClause to process</param>
    [DelegateRequest(1, 99, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExceptionsClause(OraExceptionsClause node, TContext ctx) { EnterNodeCompound(node, ctx); }

    /// <summary>
    /// ExitNodeExceptionsClause delegate - Exit.
    /// </summary>
    /// <param name="node">Node type OraExceptionsClause to process</param>
    [DelegateRequest(1, 99, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExceptionsClause(OraExceptionsClause node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// VisitLoggingClause delegate - Visit.
    /// </summary>
    /// <param name="node">Node type OraLoggingClause to process</param>
    [DelegateRequest(1, 100, VisitorRequest.Visit)]
    protected virtual void VisitLoggingClause(OraLoggingClause node, TContext ctx) { VisitSegmentAttributeItem(node, ctx); }

    /// <summary>
    /// BeforeChildrenLoggingClause delegate - BeforeChildren.
    /// </summary>
    /// <param name="node">Node type OraLoggingClause to process</param>
    [DelegateRequest(1, 100, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLoggingClause(OraLoggingClause node, TContext ctx) { BeforeChildrenSegmentAttributeItem(node, ctx); }

    /// <summary>
    /// AfterChildrenLoggingClause delegate - AfterChildren.
    /// </summary>
    /// <param name="node">Node type OraLoggingClause to process</param>
    [DelegateRequest(1, 100, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLoggingClause(OraLoggingClause node, TContext ctx) { AfterChildrenSegmentAttributeItem(node, ctx); }

    /// <summary>
    /// EnterNodeLoggingClause delegate - Enter.
    /// </summary>
    /// <param name="node">Node type OraLoggingClause to process</param>
    [DelegateRequest(1, 100, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLoggingClause(OraLoggingClause node, TContext ctx) { EnterNodeSegmentAttributeItem(node, ctx); }

    /// <summary>
    /// ExitNodeLoggingClause delegate - Exit.
    /// </summary>
    /// <param name="node">Node type OraLoggingClause to process</param>
    [DelegateRequest(1, 100, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLoggingClause(OraLoggingClause node, TContext ctx) { ExitNodeSegmentAttributeItem(node, ctx); }

    /// <summary>
    /// VisitMaxSizeClause delegate - Visit.
    /// </summary>
    /// <param name="node">Node type OraMaxSizeClause to process</param>
    [DelegateRequest(1, 101, VisitorRequest.Visit)]
    protected virtual void VisitMaxSizeClause(OraMaxSizeClause node, TContext ctx) { VisitCompound(node, ctx); }

    /// <summary>
    /// BeforeChildrenMaxSizeClause delegate - BeforeChildren.
    /// </summary>
    /// <param name="node">Node type OraMaxSizeClause to process</param>
    [DelegateRequest(1, 101, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMaxSizeClause(OraMaxSizeClause node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

    /// <summary>
    /// AfterChildrenMaxSizeClause delegate - AfterChildren.
    /// </summary>
    /// <param name="node">Node type OraMaxSizeClause to process</param>
    [DelegateRequest(1, 101, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMaxSizeClause(OraMaxSizeClause node, TContext ctx) { AfterChildrenCompound(node, ctx); }
}
