/*
 * Routes the traversal phases of eighteen LOB storage node types in the Oracle SQL tree to broader
 * handlers of the same provider. Each node type gets five protected virtual methods, one per
 * VisitorRequest phase: Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode. Each one
 * passes the node and context unchanged to the handler of the same phase for a wider category.
 * Four clause types go to the LOB parameter item handlers, one goes to the clause handlers, and
 * the other thirteen go to the compound handlers. Nothing is stored here, so any state a pass
 * builds travels in the TContext value.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// Compression clauses are handled as LOB parameter items. A derived provider that
        /// overrides VisitLobParametersItem therefore also receives OraLobCompressionClause nodes,
        /// unless it overrides this method as well. The attribute arguments 1 and 264 are shared by
        /// all five methods for this node type. Only the VisitorRequest value differs between them.
        /// </summary>
        [DelegateRequest(1, 264, VisitorRequest.Visit)]
        protected virtual void VisitLobCompressionClause(
            OraLobCompressionClause node,
            TContext ctx)
            => VisitLobParametersItem(node, ctx);

        /// <summary>
        /// The phase is kept when forwarding: BeforeChildren goes to
        /// BeforeChildrenLobParametersItem and never to another phase. A derived provider that
        /// pairs work in the general before-children and after-children hooks sees both for this
        /// node type.
        /// </summary>
        [DelegateRequest(1, 264, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLobCompressionClause(
            OraLobCompressionClause node,
            TContext ctx)
            => BeforeChildrenLobParametersItem(node, ctx);

        /// <summary>
        /// Overriding only this method sends OraLobCompressionClause to custom after-children code,
        /// while its other four phases still reach the LobParametersItem handlers. Override the
        /// matching BeforeChildren method too if the two must agree, such as a push and a pop on
        /// ctx.
        /// </summary>
        [DelegateRequest(1, 264, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLobCompressionClause(
            OraLobCompressionClause node,
            TContext ctx)
            => AfterChildrenLobParametersItem(node, ctx);

        /// <summary>
        /// This call compiles only while OraLobCompressionClause converts to the node parameter
        /// type of EnterNodeLobParametersItem. If the base type of the node class changes, every
        /// forwarding for it in this file must be retargeted.
        /// </summary>
        [DelegateRequest(1, 264, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLobCompressionClause(
            OraLobCompressionClause node,
            TContext ctx)
            => EnterNodeLobParametersItem(node, ctx);

        /// <summary>
        /// Exit mirrors EnterNode: both forward to the LobParametersItem pair, so one general
        /// handler sees entry and exit of this node type together.
        /// </summary>
        [DelegateRequest(1, 264, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLobCompressionClause(
            OraLobCompressionClause node,
            TContext ctx)
            => ExitNodeLobParametersItem(node, ctx);

        /// <summary>
        /// Deduplication clauses use attribute value 265 and take the LOB parameter item route,
        /// like the compression, keyword and retention clauses. All four behave alike unless one of
        /// their own methods is overridden.
        /// </summary>
        [DelegateRequest(1, 265, VisitorRequest.Visit)]
        protected virtual void VisitLobDeduplicatedClause(
            OraLobDeduplicatedClause node,
            TContext ctx)
            => VisitLobParametersItem(node, ctx);

        /// <summary>
        /// Replacing this method with an empty override silences only the before-children phase for
        /// deduplication clauses. The general item handler still runs for them in the other four
        /// phases.
        /// </summary>
        [DelegateRequest(1, 265, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLobDeduplicatedClause(
            OraLobDeduplicatedClause node,
            TContext ctx)
            => BeforeChildrenLobParametersItem(node, ctx);

        [DelegateRequest(1, 265, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLobDeduplicatedClause(
            OraLobDeduplicatedClause node,
            TContext ctx)
            => AfterChildrenLobParametersItem(node, ctx);

        [DelegateRequest(1, 265, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLobDeduplicatedClause(
            OraLobDeduplicatedClause node,
            TContext ctx)
            => EnterNodeLobParametersItem(node, ctx);

        /// <summary>
        /// The context is passed unchanged, so any state that EnterNodeLobParametersItem placed in
        /// ctx for this node is still there for ExitNodeLobParametersItem.
        /// </summary>
        [DelegateRequest(1, 265, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLobDeduplicatedClause(
            OraLobDeduplicatedClause node,
            TContext ctx)
            => ExitNodeLobParametersItem(node, ctx);

        /// <summary>
        /// Worked case: a subclass overrides EnterNodeLobParametersItem to count items in ctx. Take
        /// a tree holding one OraLobKeywordAsParameter and one OraLobRetentionClause. Both
        /// EnterNode methods in this file forward to that override, so the count reaches 2.
        /// </summary>
        [DelegateRequest(1, 266, VisitorRequest.Visit)]
        protected virtual void VisitLobKeywordAsParameter(
            OraLobKeywordAsParameter node,
            TContext ctx)
            => VisitLobParametersItem(node, ctx);

        [DelegateRequest(1, 266, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLobKeywordAsParameter(
            OraLobKeywordAsParameter node,
            TContext ctx)
            => BeforeChildrenLobParametersItem(node, ctx);

        [DelegateRequest(1, 266, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLobKeywordAsParameter(
            OraLobKeywordAsParameter node,
            TContext ctx)
            => AfterChildrenLobParametersItem(node, ctx);

        [DelegateRequest(1, 266, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLobKeywordAsParameter(
            OraLobKeywordAsParameter node,
            TContext ctx)
            => EnterNodeLobParametersItem(node, ctx);

        [DelegateRequest(1, 266, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLobKeywordAsParameter(
            OraLobKeywordAsParameter node,
            TContext ctx)
            => ExitNodeLobParametersItem(node, ctx);

        /// <summary>
        /// The OraLobParameters node itself goes to the compound handlers, unlike the item types.
        /// An override of the LOB parameter item methods therefore does not fire for this node,
        /// only for the four item types routed that way.
        /// </summary>
        [DelegateRequest(1, 267, VisitorRequest.Visit)]
        protected virtual void VisitLobParameters(
            OraLobParameters node,
            TContext ctx)
            => VisitCompound(node, ctx);

        [DelegateRequest(1, 267, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLobParameters(
            OraLobParameters node,
            TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// If compound handling of children must differ for this node type, override this pair of
        /// BeforeChildren and AfterChildren methods. Changing AfterChildrenCompound would affect
        /// every compound-routed type in this file.
        /// </summary>
        [DelegateRequest(1, 267, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLobParameters(
            OraLobParameters node,
            TContext ctx)
            => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 267, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLobParameters(
            OraLobParameters node,
            TContext ctx)
            => EnterNodeCompound(node, ctx);

        [DelegateRequest(1, 267, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLobParameters(
            OraLobParameters node,
            TContext ctx)
            => ExitNodeCompound(node, ctx);

        /// <summary>
        /// The retention clause is routed as a parameter item, while OraLobRetentionMin and
        /// OraLobRetentionOption below go to the compound handlers. A hook on LobParametersItem
        /// therefore sees this clause but not those two node types, unless code inside the compound
        /// handlers reaches it.
        /// </summary>
        [DelegateRequest(1, 268, VisitorRequest.Visit)]
        protected virtual void VisitLobRetentionClause(
            OraLobRetentionClause node,
            TContext ctx)
            => VisitLobParametersItem(node, ctx);

        [DelegateRequest(1, 268, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLobRetentionClause(
            OraLobRetentionClause node,
            TContext ctx)
            => BeforeChildrenLobParametersItem(node, ctx);

        [DelegateRequest(1, 268, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLobRetentionClause(
            OraLobRetentionClause node,
            TContext ctx)
            => AfterChildrenLobParametersItem(node, ctx);

        [DelegateRequest(1, 268, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLobRetentionClause(
            OraLobRetentionClause node,
            TContext ctx)
            => EnterNodeLobParametersItem(node, ctx);

        [DelegateRequest(1, 268, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLobRetentionClause(
            OraLobRetentionClause node,
            TContext ctx)
            => ExitNodeLobParametersItem(node, ctx);

        /// <summary>
        /// The node goes to the compound handlers, with node and context untouched. The attribute
        /// value 269 ties these five methods together.
        /// </summary>
        [DelegateRequest(1, 269, VisitorRequest.Visit)]
        protected virtual void VisitLobRetentionMin(
            OraLobRetentionMin node,
            TContext ctx)
            => VisitCompound(node, ctx);

        [DelegateRequest(1, 269, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLobRetentionMin(
            OraLobRetentionMin node,
            TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(1, 269, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLobRetentionMin(
            OraLobRetentionMin node,
            TContext ctx)
            => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 269, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLobRetentionMin(
            OraLobRetentionMin node,
            TContext ctx)
            => EnterNodeCompound(node, ctx);

        [DelegateRequest(1, 269, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLobRetentionMin(
            OraLobRetentionMin node,
            TContext ctx)
            => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Retention options take the compound route in all five phases. Handling them specially
        /// means overriding these methods, not the parameter item ones.
        /// </summary>
        [DelegateRequest(1, 270, VisitorRequest.Visit)]
        protected virtual void VisitLobRetentionOption(
            OraLobRetentionOption node,
            TContext ctx)
            => VisitCompound(node, ctx);

        [DelegateRequest(1, 270, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLobRetentionOption(
            OraLobRetentionOption node,
            TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(1, 270, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLobRetentionOption(
            OraLobRetentionOption node,
            TContext ctx)
            => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 270, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLobRetentionOption(
            OraLobRetentionOption node,
            TContext ctx)
            => EnterNodeCompound(node, ctx);

        [DelegateRequest(1, 270, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLobRetentionOption(
            OraLobRetentionOption node,
            TContext ctx)
            => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Like most types in this file, all five phases go straight to the compound handlers. A
        /// derived provider that leaves these methods alone gets whatever the compound handlers do
        /// for this node.
        /// </summary>
        [DelegateRequest(1, 271, VisitorRequest.Visit)]
        protected virtual void VisitLobParameterOrTablespace(
            OraLobParameterOrTablespace node,
            TContext ctx)
            => VisitCompound(node, ctx);

        [DelegateRequest(1, 271, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLobParameterOrTablespace(
            OraLobParameterOrTablespace node,
            TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(1, 271, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLobParameterOrTablespace(
            OraLobParameterOrTablespace node,
            TContext ctx)
            => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 271, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLobParameterOrTablespace(
            OraLobParameterOrTablespace node,
            TContext ctx)
            => EnterNodeCompound(node, ctx);

        [DelegateRequest(1, 271, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLobParameterOrTablespace(
            OraLobParameterOrTablespace node,
            TContext ctx)
            => ExitNodeCompound(node, ctx);

        /// <summary>
        /// OraLobParameterOrTablespaceSeq and OraLobParameterOrTablespace reach the same compound
        /// handlers. Shared code there that must tell the two apart has to test the runtime type of
        /// the node.
        /// </summary>
        [DelegateRequest(1, 272, VisitorRequest.Visit)]
        protected virtual void VisitLobParameterOrTablespaceSeq(
            OraLobParameterOrTablespaceSeq node,
            TContext ctx)
            => VisitCompound(node, ctx);

        [DelegateRequest(1, 272, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLobParameterOrTablespaceSeq(
            OraLobParameterOrTablespaceSeq node,
            TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(1, 272, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLobParameterOrTablespaceSeq(
            OraLobParameterOrTablespaceSeq node,
            TContext ctx)
            => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 272, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLobParameterOrTablespaceSeq(
            OraLobParameterOrTablespaceSeq node,
            TContext ctx)
            => EnterNodeCompound(node, ctx);

        [DelegateRequest(1, 272, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLobParameterOrTablespaceSeq(
            OraLobParameterOrTablespaceSeq node,
            TContext ctx)
            => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Partitioning storage is the only node type in this file that forwards to the clause
        /// handlers rather than the compound or parameter item ones. Overriding VisitClause affects
        /// OraLobPartitioningStorage here, while no other type in this file calls the clause
        /// methods directly.
        /// </summary>
        [DelegateRequest(1, 273, VisitorRequest.Visit)]
        protected virtual void VisitLobPartitioningStorage(
            OraLobPartitioningStorage node,
            TContext ctx)
            => VisitClause(node, ctx);

        [DelegateRequest(1, 273, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLobPartitioningStorage(
            OraLobPartitioningStorage node,
            TContext ctx)
            => BeforeChildrenClause(node, ctx);

        [DelegateRequest(1, 273, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLobPartitioningStorage(
            OraLobPartitioningStorage node,
            TContext ctx)
            => AfterChildrenClause(node, ctx);

        /// <summary>
        /// Entering this node calls EnterNodeClause, so entry hooks written for compound nodes do
        /// not run here through this method.
        /// </summary>
        [DelegateRequest(1, 273, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLobPartitioningStorage(
            OraLobPartitioningStorage node,
            TContext ctx)
            => EnterNodeClause(node, ctx);

        [DelegateRequest(1, 273, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLobPartitioningStorage(
            OraLobPartitioningStorage node,
            TContext ctx)
            => ExitNodeClause(node, ctx);

        /// <summary>
        /// This node type uses the compound route in every phase, even though the related
        /// partitioning storage type above uses the clause route.
        /// </summary>
        [DelegateRequest(1, 274, VisitorRequest.Visit)]
        protected virtual void VisitLobPartitioningStorageOrVarrayColProperties(
            OraLobPartitioningStorageOrVarrayColProperties node,
            TContext ctx)
            => VisitCompound(node, ctx);

        [DelegateRequest(1, 274, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLobPartitioningStorageOrVarrayColProperties(
            OraLobPartitioningStorageOrVarrayColProperties node,
            TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(1, 274, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLobPartitioningStorageOrVarrayColProperties(
            OraLobPartitioningStorageOrVarrayColProperties node,
            TContext ctx)
            => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 274, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLobPartitioningStorageOrVarrayColProperties(
            OraLobPartitioningStorageOrVarrayColProperties node,
            TContext ctx)
            => EnterNodeCompound(node, ctx);

        [DelegateRequest(1, 274, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLobPartitioningStorageOrVarrayColProperties(
            OraLobPartitioningStorageOrVarrayColProperties node,
            TContext ctx)
            => ExitNodeCompound(node, ctx);

        /// <summary>
        /// The partitioning storage part node keeps the default compound behaviour for all phases,
        /// under its own attribute value 275.
        /// </summary>
        [DelegateRequest(1, 275, VisitorRequest.Visit)]
        protected virtual void VisitLobPartitioningStoragePart(
            OraLobPartitioningStoragePart node,
            TContext ctx)
            => VisitCompound(node, ctx);

        [DelegateRequest(1, 275, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLobPartitioningStoragePart(
            OraLobPartitioningStoragePart node,
            TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(1, 275, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLobPartitioningStoragePart(
            OraLobPartitioningStoragePart node,
            TContext ctx)
            => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 275, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLobPartitioningStoragePart(
            OraLobPartitioningStoragePart node,
            TContext ctx)
            => EnterNodeCompound(node, ctx);

        [DelegateRequest(1, 275, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLobPartitioningStoragePart(
            OraLobPartitioningStoragePart node,
            TContext ctx)
            => ExitNodeCompound(node, ctx);

        /// <summary>
        /// OraLobPartitionStorage takes the compound route, not the clause route used by
        /// OraLobPartitioningStorage despite the similar name. Changing the routing of one leaves
        /// the other unchanged.
        /// </summary>
        [DelegateRequest(1, 276, VisitorRequest.Visit)]
        protected virtual void VisitLobPartitionStorage(
            OraLobPartitionStorage node,
            TContext ctx)
            => VisitCompound(node, ctx);

        [DelegateRequest(1, 276, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLobPartitionStorage(
            OraLobPartitionStorage node,
            TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(1, 276, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLobPartitionStorage(
            OraLobPartitionStorage node,
            TContext ctx)
            => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 276, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLobPartitionStorage(
            OraLobPartitionStorage node,
            TContext ctx)
            => EnterNodeCompound(node, ctx);

        [DelegateRequest(1, 276, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLobPartitionStorage(
            OraLobPartitionStorage node,
            TContext ctx)
            => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Both alternatives, segment name or LOB parameters, arrive here as one node type. Any
        /// branching between them happens in the compound handlers or in an override, not in this
        /// method.
        /// </summary>
        [DelegateRequest(1, 277, VisitorRequest.Visit)]
        protected virtual void VisitLobSegnameOrLobParameters(
            OraLobSegnameOrLobParameters node,
            TContext ctx)
            => VisitCompound(node, ctx);

        [DelegateRequest(1, 277, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLobSegnameOrLobParameters(
            OraLobSegnameOrLobParameters node,
            TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(1, 277, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLobSegnameOrLobParameters(
            OraLobSegnameOrLobParameters node,
            TContext ctx)
            => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 277, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLobSegnameOrLobParameters(
            OraLobSegnameOrLobParameters node,
            TContext ctx)
            => EnterNodeCompound(node, ctx);

        [DelegateRequest(1, 277, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLobSegnameOrLobParameters(
            OraLobSegnameOrLobParameters node,
            TContext ctx)
            => ExitNodeCompound(node, ctx);

        /// <summary>
        /// The node type with both a segment name and LOB parameters gets its own attribute value
        /// 278. It is routed the same way as the either-or form above, so both reach the compound
        /// handlers alike.
        /// </summary>
        [DelegateRequest(1, 278, VisitorRequest.Visit)]
        protected virtual void VisitLobSegnameWithLobParameters(
            OraLobSegnameWithLobParameters node,
            TContext ctx)
            => VisitCompound(node, ctx);

        [DelegateRequest(1, 278, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLobSegnameWithLobParameters(
            OraLobSegnameWithLobParameters node,
            TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(1, 278, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLobSegnameWithLobParameters(
            OraLobSegnameWithLobParameters node,
            TContext ctx)
            => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 278, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLobSegnameWithLobParameters(
            OraLobSegnameWithLobParameters node,
            TContext ctx)
            => EnterNodeCompound(node, ctx);

        [DelegateRequest(1, 278, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLobSegnameWithLobParameters(
            OraLobSegnameWithLobParameters node,
            TContext ctx)
            => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Storage clauses forward to VisitCompound. To treat a whole storage clause as one unit
        /// without walking its parts, override this method rather than VisitCompound, which other
        /// types in this file also use.
        /// </summary>
        [DelegateRequest(1, 279, VisitorRequest.Visit)]
        protected virtual void VisitLobStorageClause(
            OraLobStorageClause node,
            TContext ctx)
            => VisitCompound(node, ctx);

        [DelegateRequest(1, 279, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLobStorageClause(
            OraLobStorageClause node,
            TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(1, 279, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLobStorageClause(
            OraLobStorageClause node,
            TContext ctx)
            => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 279, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLobStorageClause(
            OraLobStorageClause node,
            TContext ctx)
            => EnterNodeCompound(node, ctx);

        [DelegateRequest(1, 279, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLobStorageClause(
            OraLobStorageClause node,
            TContext ctx)
            => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Storage clause or varray column properties is compound-routed, like the matching
        /// partitioning storage type above.
        /// </summary>
        [DelegateRequest(1, 280, VisitorRequest.Visit)]
        protected virtual void VisitLobStorageClauseOrVarrayColProperties(
            OraLobStorageClauseOrVarrayColProperties node,
            TContext ctx)
            => VisitCompound(node, ctx);

        [DelegateRequest(1, 280, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLobStorageClauseOrVarrayColProperties(
            OraLobStorageClauseOrVarrayColProperties node,
            TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(1, 280, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLobStorageClauseOrVarrayColProperties(
            OraLobStorageClauseOrVarrayColProperties node,
            TContext ctx)
            => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 280, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLobStorageClauseOrVarrayColProperties(
            OraLobStorageClauseOrVarrayColProperties node,
            TContext ctx)
            => EnterNodeCompound(node, ctx);

        [DelegateRequest(1, 280, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLobStorageClauseOrVarrayColProperties(
            OraLobStorageClauseOrVarrayColProperties node,
            TContext ctx)
            => ExitNodeCompound(node, ctx);

        /// <summary>
        /// The last type in this file, attribute value 281, follows the same compound pattern. A
        /// new node type added in this style needs all five phase methods with a shared attribute
        /// value, or its missing phases fall outside this routing.
        /// </summary>
        [DelegateRequest(1, 281, VisitorRequest.Visit)]
        protected virtual void VisitLobStorageParameters(
            OraLobStorageParameters node,
            TContext ctx)
            => VisitCompound(node, ctx);

        [DelegateRequest(1, 281, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLobStorageParameters(
            OraLobStorageParameters node,
            TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(1, 281, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLobStorageParameters(
            OraLobStorageParameters node,
            TContext ctx)
            => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 281, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLobStorageParameters(
            OraLobStorageParameters node,
            TContext ctx)
            => EnterNodeCompound(node, ctx);

        /// <summary>
        /// The exit phase keeps the pattern: node and context go unchanged to ExitNodeCompound,
        /// which ends the forwarding chain for this node type.
        /// </summary>
        [DelegateRequest(1, 281, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLobStorageParameters(
            OraLobStorageParameters node,
            TContext ctx)
            => ExitNodeCompound(node, ctx);
    }
}
