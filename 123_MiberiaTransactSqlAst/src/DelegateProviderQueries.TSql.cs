/*
 * Gives each T-SQL syntax tree node type five overridable hooks, one per VisitorRequest value
 * (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode). Each hook is tagged with a
 * DelegateRequest attribute, and by default it forwards the node and the unchanged context to the
 * same-phase hook of a more general node kind, such as compound, statement, table hint or
 * transaction. The five hooks of one node type all carry the same second attribute number, so that
 * number groups them by node type. A subclass overrides only the hooks it cares about. Any hook it
 * leaves alone falls through to the general handler, so a general override still reaches these
 * T-SQL nodes.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast;

public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Check constraint definitions forward to the overload of the same name that takes
    /// SqlCheckConstraintDefinition. The cast is required: without it the argument's static type
    /// would be TSqlCheckConstraintDefinition, overload resolution would pick this exact-match
    /// method again, and the call would recurse into itself until the stack overflowed. The same
    /// reasoning applies to all five hooks numbered 420.
    /// </summary>
    [DelegateRequest(1, 420, VisitorRequest.Visit)]
    protected virtual void VisitCheckConstraintDefinition(TSqlCheckConstraintDefinition node, TContext ctx) => VisitCheckConstraintDefinition((SqlCheckConstraintDefinition)node, ctx);
    [DelegateRequest(1, 420, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCheckConstraintDefinition(TSqlCheckConstraintDefinition node, TContext ctx) => BeforeChildrenCheckConstraintDefinition((SqlCheckConstraintDefinition)node, ctx);
    [DelegateRequest(1, 420, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCheckConstraintDefinition(TSqlCheckConstraintDefinition node, TContext ctx) => AfterChildrenCheckConstraintDefinition((SqlCheckConstraintDefinition)node, ctx);
    [DelegateRequest(1, 420, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCheckConstraintDefinition(TSqlCheckConstraintDefinition node, TContext ctx) => EnterNodeCheckConstraintDefinition((SqlCheckConstraintDefinition)node, ctx);
    [DelegateRequest(1, 420, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCheckConstraintDefinition(TSqlCheckConstraintDefinition node, TContext ctx) => ExitNodeCheckConstraintDefinition((SqlCheckConstraintDefinition)node, ctx);

    /// <summary>
    /// This node type is treated as a plain compound node, and the implicit conversion to the
    /// compound parameter needs no cast. Overriding one of these hooks changes behaviour for this
    /// node type alone. Overriding the compound hook instead also changes every other type routed
    /// there by default, such as the clustered keyword and column pointer hooks below. That holds
    /// unless an override here skips the call down.
    /// </summary>
    [DelegateRequest(1, 421, VisitorRequest.Visit)]
    protected virtual void VisitCheckEnableNoValidate(TSqlCheckEnableNoValidate node, TContext ctx) => VisitCompound(node, ctx);
    [DelegateRequest(1, 421, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCheckEnableNoValidate(TSqlCheckEnableNoValidate node, TContext ctx) => BeforeChildrenCompound(node, ctx);
    [DelegateRequest(1, 421, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCheckEnableNoValidate(TSqlCheckEnableNoValidate node, TContext ctx) => AfterChildrenCompound(node, ctx);
    [DelegateRequest(1, 421, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCheckEnableNoValidate(TSqlCheckEnableNoValidate node, TContext ctx) => EnterNodeCompound(node, ctx);
    [DelegateRequest(1, 421, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCheckEnableNoValidate(TSqlCheckEnableNoValidate node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Checkpoint statements are handled as generic statements. The explicit cast gives the
    /// argument the static type SqlStat, so overload resolution binds to the statement hook that
    /// takes SqlStat rather than to any overload with a more specific parameter type under the same
    /// name.
    /// </summary>
    [DelegateRequest(1, 422, VisitorRequest.Visit)]
    protected virtual void VisitCheckpointStat(TSqlCheckpointStat node, TContext ctx) => VisitStat((SqlStat)node, ctx);
    [DelegateRequest(1, 422, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCheckpointStat(TSqlCheckpointStat node, TContext ctx) => BeforeChildrenStat((SqlStat)node, ctx);
    [DelegateRequest(1, 422, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCheckpointStat(TSqlCheckpointStat node, TContext ctx) => AfterChildrenStat((SqlStat)node, ctx);
    [DelegateRequest(1, 422, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCheckpointStat(TSqlCheckpointStat node, TContext ctx) => EnterNodeStat((SqlStat)node, ctx);
    [DelegateRequest(1, 422, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCheckpointStat(TSqlCheckpointStat node, TContext ctx) => ExitNodeStat((SqlStat)node, ctx);

    /// <summary>
    /// Forwards to the compound hooks exactly as the check-enable node above does. Whatever a
    /// compound override does therefore applies here unless these hooks are overridden themselves.
    /// </summary>
    [DelegateRequest(1, 423, VisitorRequest.Visit)]
    protected virtual void VisitClusteredNonClusteredKeyword(TSqlClusteredNonClusteredKeyword node, TContext ctx) => VisitCompound(node, ctx);
    [DelegateRequest(1, 423, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenClusteredNonClusteredKeyword(TSqlClusteredNonClusteredKeyword node, TContext ctx) => BeforeChildrenCompound(node, ctx);
    [DelegateRequest(1, 423, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenClusteredNonClusteredKeyword(TSqlClusteredNonClusteredKeyword node, TContext ctx) => AfterChildrenCompound(node, ctx);
    [DelegateRequest(1, 423, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeClusteredNonClusteredKeyword(TSqlClusteredNonClusteredKeyword node, TContext ctx) => EnterNodeCompound(node, ctx);
    [DelegateRequest(1, 423, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeClusteredNonClusteredKeyword(TSqlClusteredNonClusteredKeyword node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Column definition table hints share the general table hint hooks. A TableHint override runs
    /// for this node by default.
    /// </summary>
    [DelegateRequest(1, 424, VisitorRequest.Visit)]
    protected virtual void VisitColumnDefinitionTableHint(TSqlColumnDefinitionTableHint node, TContext ctx) => VisitTableHint(node, ctx);
    [DelegateRequest(1, 424, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenColumnDefinitionTableHint(TSqlColumnDefinitionTableHint node, TContext ctx) => BeforeChildrenTableHint(node, ctx);
    [DelegateRequest(1, 424, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenColumnDefinitionTableHint(TSqlColumnDefinitionTableHint node, TContext ctx) => AfterChildrenTableHint(node, ctx);
    [DelegateRequest(1, 424, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeColumnDefinitionTableHint(TSqlColumnDefinitionTableHint node, TContext ctx) => EnterNodeTableHint(node, ctx);
    [DelegateRequest(1, 424, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeColumnDefinitionTableHint(TSqlColumnDefinitionTableHint node, TContext ctx) => ExitNodeTableHint(node, ctx);

    /// <summary>
    /// JSON path hints go to the same table hint hooks as the column definition hint above, so the
    /// shared handler receives both node types. An override that must treat them differently has to
    /// test the node's runtime type, or override these specific hooks instead.
    /// </summary>
    [DelegateRequest(1, 425, VisitorRequest.Visit)]
    protected virtual void VisitColumnJsonPathHint(TSqlColumnJsonPathHint node, TContext ctx) => VisitTableHint(node, ctx);
    [DelegateRequest(1, 425, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenColumnJsonPathHint(TSqlColumnJsonPathHint node, TContext ctx) => BeforeChildrenTableHint(node, ctx);
    [DelegateRequest(1, 425, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenColumnJsonPathHint(TSqlColumnJsonPathHint node, TContext ctx) => AfterChildrenTableHint(node, ctx);
    [DelegateRequest(1, 425, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeColumnJsonPathHint(TSqlColumnJsonPathHint node, TContext ctx) => EnterNodeTableHint(node, ctx);
    [DelegateRequest(1, 425, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeColumnJsonPathHint(TSqlColumnJsonPathHint node, TContext ctx) => ExitNodeTableHint(node, ctx);

    /// <summary>
    /// Column pointers are treated as compound nodes. These are the third set of hooks numbered in
    /// this run that feed the compound handler.
    /// </summary>
    [DelegateRequest(1, 426, VisitorRequest.Visit)]
    protected virtual void VisitColumnPointer(TSqlColumnPointer node, TContext ctx) => VisitCompound(node, ctx);
    [DelegateRequest(1, 426, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenColumnPointer(TSqlColumnPointer node, TContext ctx) => BeforeChildrenCompound(node, ctx);
    [DelegateRequest(1, 426, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenColumnPointer(TSqlColumnPointer node, TContext ctx) => AfterChildrenCompound(node, ctx);
    [DelegateRequest(1, 426, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeColumnPointer(TSqlColumnPointer node, TContext ctx) => EnterNodeCompound(node, ctx);
    [DelegateRequest(1, 426, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeColumnPointer(TSqlColumnPointer node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Commit nodes route to the transaction hooks, so a transaction-level override sees commits by
    /// default. Override these hooks to single out commits.
    /// </summary>
    [DelegateRequest(1, 427, VisitorRequest.Visit)]
    protected virtual void VisitCommitTransaction(TSqlCommitTransaction node, TContext ctx) => VisitTransaction(node, ctx);
    [DelegateRequest(1, 427, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCommitTransaction(TSqlCommitTransaction node, TContext ctx) => BeforeChildrenTransaction(node, ctx);
    [DelegateRequest(1, 427, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCommitTransaction(TSqlCommitTransaction node, TContext ctx) => AfterChildrenTransaction(node, ctx);
    [DelegateRequest(1, 427, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCommitTransaction(TSqlCommitTransaction node, TContext ctx) => EnterNodeTransaction(node, ctx);
    [DelegateRequest(1, 427, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCommitTransaction(TSqlCommitTransaction node, TContext ctx) => ExitNodeTransaction(node, ctx);

    /// <summary>
    /// Compound SET statements fall back to the ordinary set statement hooks without a cast. A
    /// SetStatement override therefore handles both forms unless these hooks are overridden.
    /// </summary>
    [DelegateRequest(1, 428, VisitorRequest.Visit)]
    protected virtual void VisitCompoundSetStatement(TSqlCompoundSetStatement node, TContext ctx) => VisitSetStatement(node, ctx);
    [DelegateRequest(1, 428, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCompoundSetStatement(TSqlCompoundSetStatement node, TContext ctx) => BeforeChildrenSetStatement(node, ctx);
    [DelegateRequest(1, 428, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCompoundSetStatement(TSqlCompoundSetStatement node, TContext ctx) => AfterChildrenSetStatement(node, ctx);
    [DelegateRequest(1, 428, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCompoundSetStatement(TSqlCompoundSetStatement node, TContext ctx) => EnterNodeSetStatement(node, ctx);
    [DelegateRequest(1, 428, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCompoundSetStatement(TSqlCompoundSetStatement node, TContext ctx) => ExitNodeSetStatement(node, ctx);

    /// <summary>
    /// Statistics creation is handled as a data definition language node. The cast fixes the static
    /// type as SqlDataDefinitionLanguage, so the call binds to the hook overload declared for that
    /// type.
    /// </summary>
    [DelegateRequest(1, 429, VisitorRequest.Visit)]
    protected virtual void VisitCreateStatisticsStatement(TSqlCreateStatisticsStatement node, TContext ctx) => VisitDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);
    [DelegateRequest(1, 429, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateStatisticsStatement(TSqlCreateStatisticsStatement node, TContext ctx) => BeforeChildrenDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);
    [DelegateRequest(1, 429, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateStatisticsStatement(TSqlCreateStatisticsStatement node, TContext ctx) => AfterChildrenDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);
    [DelegateRequest(1, 429, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateStatisticsStatement(TSqlCreateStatisticsStatement node, TContext ctx) => EnterNodeDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);
    [DelegateRequest(1, 429, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateStatisticsStatement(TSqlCreateStatisticsStatement node, TContext ctx) => ExitNodeDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);

    /// <summary>
    /// Forwards to the same-named overload that takes SqlCrossOuterApplyClause. As with request
    /// 420, dropping the cast would make each hook call itself endlessly, because the exact-match
    /// T-SQL overload would win overload resolution.
    /// </summary>
    [DelegateRequest(1, 430, VisitorRequest.Visit)]
    protected virtual void VisitCrossOuterApplyClause(TSqlCrossOuterApplyClause node, TContext ctx) => VisitCrossOuterApplyClause((SqlCrossOuterApplyClause)node, ctx);
    [DelegateRequest(1, 430, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCrossOuterApplyClause(TSqlCrossOuterApplyClause node, TContext ctx) => BeforeChildrenCrossOuterApplyClause((SqlCrossOuterApplyClause)node, ctx);
    [DelegateRequest(1, 430, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCrossOuterApplyClause(TSqlCrossOuterApplyClause node, TContext ctx) => AfterChildrenCrossOuterApplyClause((SqlCrossOuterApplyClause)node, ctx);
    [DelegateRequest(1, 430, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCrossOuterApplyClause(TSqlCrossOuterApplyClause node, TContext ctx) => EnterNodeCrossOuterApplyClause((SqlCrossOuterApplyClause)node, ctx);
    [DelegateRequest(1, 430, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCrossOuterApplyClause(TSqlCrossOuterApplyClause node, TContext ctx) => ExitNodeCrossOuterApplyClause((SqlCrossOuterApplyClause)node, ctx);

    /// <summary>
    /// Cursor properties follow the same same-name pattern: the cast to SqlCursorProperties is the
    /// only thing that keeps these hooks from resolving to themselves and recursing without end.
    /// </summary>
    [DelegateRequest(1, 431, VisitorRequest.Visit)]
    protected virtual void VisitCursorProperties(TSqlCursorProperties node, TContext ctx) => VisitCursorProperties((SqlCursorProperties)node, ctx);
    [DelegateRequest(1, 431, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCursorProperties(TSqlCursorProperties node, TContext ctx) => BeforeChildrenCursorProperties((SqlCursorProperties)node, ctx);
    [DelegateRequest(1, 431, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCursorProperties(TSqlCursorProperties node, TContext ctx) => AfterChildrenCursorProperties((SqlCursorProperties)node, ctx);
    [DelegateRequest(1, 431, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCursorProperties(TSqlCursorProperties node, TContext ctx) => EnterNodeCursorProperties((SqlCursorProperties)node, ctx);
    [DelegateRequest(1, 431, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCursorProperties(TSqlCursorProperties node, TContext ctx) => ExitNodeCursorProperties((SqlCursorProperties)node, ctx);

    /// <summary>
    /// Data type arguments are handed to the argument base hooks. The cast to SqlArgumentBase
    /// selects the overload taking that type.
    /// </summary>
    [DelegateRequest(1, 432, VisitorRequest.Visit)]
    protected virtual void VisitDataTypeArgument(TSqlDataTypeArgument node, TContext ctx) => VisitArgumentBase((SqlArgumentBase)node, ctx);
    [DelegateRequest(1, 432, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDataTypeArgument(TSqlDataTypeArgument node, TContext ctx) => BeforeChildrenArgumentBase((SqlArgumentBase)node, ctx);
    [DelegateRequest(1, 432, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDataTypeArgument(TSqlDataTypeArgument node, TContext ctx) => AfterChildrenArgumentBase((SqlArgumentBase)node, ctx);
    [DelegateRequest(1, 432, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDataTypeArgument(TSqlDataTypeArgument node, TContext ctx) => EnterNodeArgumentBase((SqlArgumentBase)node, ctx);
    [DelegateRequest(1, 432, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDataTypeArgument(TSqlDataTypeArgument node, TContext ctx) => ExitNodeArgumentBase((SqlArgumentBase)node, ctx);

    /// <summary>
    /// The T-SQL delete node forwards to the delete statement hooks through a cast to
    /// SqlDeleteStatement. The name changes here: these hooks are called Delete, while their
    /// targets are called DeleteStatement. Overloads named Delete, taking other parameter types,
    /// are used by the next set of hooks.
    /// </summary>
    [DelegateRequest(1, 433, VisitorRequest.Visit)]
    protected virtual void VisitDelete(TSqlDelete node, TContext ctx) => VisitDeleteStatement((SqlDeleteStatement)node, ctx);
    [DelegateRequest(1, 433, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDelete(TSqlDelete node, TContext ctx) => BeforeChildrenDeleteStatement((SqlDeleteStatement)node, ctx);
    [DelegateRequest(1, 433, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDelete(TSqlDelete node, TContext ctx) => AfterChildrenDeleteStatement((SqlDeleteStatement)node, ctx);
    [DelegateRequest(1, 433, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDelete(TSqlDelete node, TContext ctx) => EnterNodeDeleteStatement((SqlDeleteStatement)node, ctx);
    [DelegateRequest(1, 433, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDelete(TSqlDelete node, TContext ctx) => ExitNodeDeleteStatement((SqlDeleteStatement)node, ctx);

    /// <summary>
    /// Table-valued function deletes call a Delete-named hook with the node cast to SqlDelete, so
    /// overload resolution uses the static type SqlDelete to choose which Delete hook runs. Changes
    /// to how generic delete nodes are visited therefore also affect this node type by default.
    /// </summary>
    [DelegateRequest(1, 434, VisitorRequest.Visit)]
    protected virtual void VisitDeleteTableValuedFunctionCall(TSqlDeleteTableValuedFunctionCall node, TContext ctx) => VisitDelete((SqlDelete)node, ctx);
    [DelegateRequest(1, 434, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDeleteTableValuedFunctionCall(TSqlDeleteTableValuedFunctionCall node, TContext ctx) => BeforeChildrenDelete((SqlDelete)node, ctx);
    [DelegateRequest(1, 434, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDeleteTableValuedFunctionCall(TSqlDeleteTableValuedFunctionCall node, TContext ctx) => AfterChildrenDelete((SqlDelete)node, ctx);
    [DelegateRequest(1, 434, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDeleteTableValuedFunctionCall(TSqlDeleteTableValuedFunctionCall node, TContext ctx) => EnterNodeDelete((SqlDelete)node, ctx);
    [DelegateRequest(1, 434, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDeleteTableValuedFunctionCall(TSqlDeleteTableValuedFunctionCall node, TContext ctx) => ExitNodeDelete((SqlDelete)node, ctx);

    /// <summary>
    /// The double-dot punctuator has a single Visit hook, numbered 606, which forwards to the
    /// operator hook without a cast.
    /// </summary>
    [DelegateRequest(1, 606, VisitorRequest.Visit)]
    protected virtual void VisitDotDoubleDotPunctuator(TSqlDotDoubleDotPunctuator node, TContext ctx) => VisitOperator(node, ctx);
}
