using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;



namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        [DelegateRequest(1, 406, VisitorRequest.Visit)]
        protected virtual void VisitReferencePartitioning(OraReferencePartitioning node, TContext ctx)
        { this.VisitTablePartitioningClause(node, ctx); }
        [DelegateRequest(1, 406, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReferencePartitioning(OraReferencePartitioning node, TContext ctx)
        { this.BeforeChildrenTablePartitioningClause(node, ctx); }
        [DelegateRequest(1, 406, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReferencePartitioning(OraReferencePartitioning node, TContext ctx)
        { this.AfterChildrenTablePartitioningClause(node, ctx); }
        [DelegateRequest(1, 406, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReferencePartitioning(OraReferencePartitioning node, TContext ctx)
        { this.EnterNodeTablePartitioningClause(node, ctx); }
        [DelegateRequest(1, 406, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReferencePartitioning(OraReferencePartitioning node, TContext ctx)
        { this.ExitNodeTablePartitioningClause(node, ctx); }
        [DelegateRequest(1, 407, VisitorRequest.Visit)]
        protected virtual void VisitReferencePartitioningDesc(OraReferencePartitioningDesc node, TContext ctx)
        { this.VisitCompound(node, ctx); }
        [DelegateRequest(1, 407, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReferencePartitioningDesc(OraReferencePartitioningDesc node, TContext ctx)
        { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(1, 407, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReferencePartitioningDesc(OraReferencePartitioningDesc node, TContext ctx)
        { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(1, 407, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReferencePartitioningDesc(OraReferencePartitioningDesc node, TContext ctx)
        { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(1, 407, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReferencePartitioningDesc(OraReferencePartitioningDesc node, TContext ctx)
        { this.ExitNodeCompound(node, ctx); }
        [DelegateRequest(1, 408, VisitorRequest.Visit)]
        protected virtual void VisitReferencePartitioningDescSequence(OraReferencePartitioningDescSequence node, TContext ctx)
        { this.VisitCompound(node, ctx); }
        [DelegateRequest(1, 408, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReferencePartitioningDescSequence(OraReferencePartitioningDescSequence node, TContext ctx)
        { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(1, 408, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReferencePartitioningDescSequence(OraReferencePartitioningDescSequence node, TContext ctx)
        { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(1, 408, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReferencePartitioningDescSequence(OraReferencePartitioningDescSequence node, TContext ctx)
        { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(1, 408, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReferencePartitioningDescSequence(OraReferencePartitioningDescSequence node, TContext ctx)
        { this.ExitNodeCompound(node, ctx); }
        [DelegateRequest(1, 409, VisitorRequest.Visit)]
        protected virtual void VisitStoreIn(OraStoreIn node, TContext ctx)
        { this.VisitCompound(node, ctx); }
        [DelegateRequest(1, 409, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStoreIn(OraStoreIn node, TContext ctx)
        { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(1, 409, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStoreIn(OraStoreIn node, TContext ctx)
        { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(1, 409, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStoreIn(OraStoreIn node, TContext ctx)
        { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(1, 409, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStoreIn(OraStoreIn node, TContext ctx)
        { this.ExitNodeCompound(node, ctx); }
        [DelegateRequest(1, 410, VisitorRequest.Visit)]
        protected virtual void VisitSystemPartitioning(OraSystemPartitioning node, TContext ctx)
        { this.VisitTablePartitioningClause(node, ctx); }
        [DelegateRequest(1, 410, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSystemPartitioning(OraSystemPartitioning node, TContext ctx)
        { this.BeforeChildrenTablePartitioningClause(node, ctx); }
        [DelegateRequest(1, 410, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSystemPartitioning(OraSystemPartitioning node, TContext ctx)
        { this.AfterChildrenTablePartitioningClause(node, ctx); }
        [DelegateRequest(1, 410, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSystemPartitioning(OraSystemPartitioning node, TContext ctx)
        { this.EnterNodeTablePartitioningClause(node, ctx); }
        [DelegateRequest(1, 410, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSystemPartitioning(OraSystemPartitioning node, TContext ctx)
        { this.ExitNodeTablePartitioningClause(node, ctx); }
        [DelegateRequest(1, 411, VisitorRequest.Visit)]
        protected virtual void VisitTableOrIndexCompression(OraTableOrIndexCompression node, TContext ctx)
        { this.VisitCompound(node, ctx); }
        [DelegateRequest(1, 411, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableOrIndexCompression(OraTableOrIndexCompression node, TContext ctx)
        { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(1, 411, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableOrIndexCompression(OraTableOrIndexCompression node, TContext ctx)
        { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(1, 411, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableOrIndexCompression(OraTableOrIndexCompression node, TContext ctx)
        { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(1, 411, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableOrIndexCompression(OraTableOrIndexCompression node, TContext ctx)
        { this.ExitNodeCompound(node, ctx); }
        [DelegateRequest(1, 412, VisitorRequest.Visit)]
        protected virtual void VisitTableOrPrefixCompression(OraTableOrPrefixCompression node, TContext ctx)
        { this.VisitTablePartitionDescriptionItem(node, ctx); }
        [DelegateRequest(1, 412, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableOrPrefixCompression(OraTableOrPrefixCompression node, TContext ctx)
        { this.BeforeChildrenTablePartitionDescriptionItem(node, ctx); }
        [DelegateRequest(1, 412, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableOrPrefixCompression(OraTableOrPrefixCompression node, TContext ctx)
        { this.AfterChildrenTablePartitionDescriptionItem(node, ctx); }
        [DelegateRequest(1, 412, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableOrPrefixCompression(OraTableOrPrefixCompression node, TContext ctx)
        { this.EnterNodeTablePartitionDescriptionItem(node, ctx); }
        [DelegateRequest(1, 412, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableOrPrefixCompression(OraTableOrPrefixCompression node, TContext ctx)
        { this.ExitNodeTablePartitionDescriptionItem(node, ctx); }
        [DelegateRequest(1, 413, VisitorRequest.Visit)]
        protected virtual void VisitTablePartitionDescription(OraTablePartitionDescription node, TContext ctx)
        { this.VisitCompound(node, ctx); }
        [DelegateRequest(1, 413, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTablePartitionDescription(OraTablePartitionDescription node, TContext ctx)
        { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(1, 413, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTablePartitionDescription(OraTablePartitionDescription node, TContext ctx)
        { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(1, 413, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTablePartitionDescription(OraTablePartitionDescription node, TContext ctx)
        { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(1, 413, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTablePartitionDescription(OraTablePartitionDescription node, TContext ctx)
        { this.ExitNodeCompound(node, ctx); }
        [DelegateRequest(1, 414, VisitorRequest.Visit)]
        protected virtual void VisitPartitioningStorageClause(OraPartitioningStorageClause node, TContext ctx)
        { this.VisitCompound(node, ctx); }
        [DelegateRequest(1, 414, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitioningStorageClause(OraPartitioningStorageClause node, TContext ctx)
        { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(1, 414, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitioningStorageClause(OraPartitioningStorageClause node, TContext ctx)
        { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(1, 414, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitioningStorageClause(OraPartitioningStorageClause node, TContext ctx)
        { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(1, 414, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitioningStorageClause(OraPartitioningStorageClause node, TContext ctx)
        { this.ExitNodeCompound(node, ctx); }
        [DelegateRequest(1, 415, VisitorRequest.Visit)]
        protected virtual void VisitPartitioningStorageOverFlow(OraPartitioningStorageOverFlow node, TContext ctx)
        { this.VisitClause(node, ctx); }
        [DelegateRequest(1, 415, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitioningStorageOverFlow(OraPartitioningStorageOverFlow node, TContext ctx)
        { this.BeforeChildrenClause(node, ctx); }
        [DelegateRequest(1, 415, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitioningStorageOverFlow(OraPartitioningStorageOverFlow node, TContext ctx)
        { this.AfterChildrenClause(node, ctx); }
        [DelegateRequest(1, 415, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitioningStorageOverFlow(OraPartitioningStorageOverFlow node, TContext ctx)
        { this.EnterNodeClause(node, ctx); }
        [DelegateRequest(1, 415, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitioningStorageOverFlow(OraPartitioningStorageOverFlow node, TContext ctx)
        { this.ExitNodeClause(node, ctx); }
        [DelegateRequest(1, 416, VisitorRequest.Visit)]
        protected virtual void VisitLiteralOrMaxValue(OraLiteralOrMaxValue node, TContext ctx)
        { this.VisitCompound(node, ctx); }
        [DelegateRequest(1, 416, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLiteralOrMaxValue(OraLiteralOrMaxValue node, TContext ctx)
        { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(1, 416, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLiteralOrMaxValue(OraLiteralOrMaxValue node, TContext ctx)
        { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(1, 416, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLiteralOrMaxValue(OraLiteralOrMaxValue node, TContext ctx)
        { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(1, 416, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLiteralOrMaxValue(OraLiteralOrMaxValue node, TContext ctx)
        { this.ExitNodeCompound(node, ctx); }
        [DelegateRequest(1, 417, VisitorRequest.Visit)]
        protected virtual void VisitRangePartitions(OraRangePartitions node, TContext ctx)
        { this.VisitTablePartitioningClause(node, ctx); }
        [DelegateRequest(1, 417, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRangePartitions(OraRangePartitions node, TContext ctx)
        { this.BeforeChildrenTablePartitioningClause(node, ctx); }
        [DelegateRequest(1, 417, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRangePartitions(OraRangePartitions node, TContext ctx)
        { this.AfterChildrenTablePartitioningClause(node, ctx); }
        [DelegateRequest(1, 417, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRangePartitions(OraRangePartitions node, TContext ctx)
        { this.EnterNodeTablePartitioningClause(node, ctx); }
        [DelegateRequest(1, 417, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRangePartitions(OraRangePartitions node, TContext ctx)
        { this.ExitNodeTablePartitioningClause(node, ctx); }
        [DelegateRequest(1, 418, VisitorRequest.Visit)]
        protected virtual void VisitRangePartitionsItemFromSequence(OraRangePartitionsItemFromSequence node, TContext ctx)
        { this.VisitCompound(node, ctx); }
        [DelegateRequest(1, 418, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRangePartitionsItemFromSequence(OraRangePartitionsItemFromSequence node, TContext ctx)
        { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(1, 418, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRangePartitionsItemFromSequence(OraRangePartitionsItemFromSequence node, TContext ctx)
        { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(1, 418, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRangePartitionsItemFromSequence(OraRangePartitionsItemFromSequence node, TContext ctx)
        { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(1, 418, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRangePartitionsItemFromSequence(OraRangePartitionsItemFromSequence node, TContext ctx)
        { this.ExitNodeCompound(node, ctx); }
        [DelegateRequest(1, 419, VisitorRequest.Visit)]
        protected virtual void VisitRangeValuesClause(OraRangeValuesClause node, TContext ctx)
        { this.VisitCompound(node, ctx); }
        [DelegateRequest(1, 419, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRangeValuesClause(OraRangeValuesClause node, TContext ctx)
        { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(1, 419, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRangeValuesClause(OraRangeValuesClause node, TContext ctx)
        { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(1, 419, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRangeValuesClause(OraRangeValuesClause node, TContext ctx)
        { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(1, 419, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRangeValuesClause(OraRangeValuesClause node, TContext ctx)
        { this.ExitNodeCompound(node, ctx); }
        [DelegateRequest(1, 420, VisitorRequest.Visit)]
        protected virtual void VisitTablePartitionDescriptionLobStorage(OraTablePartitionDescriptionLobStorage node, TContext ctx)
        { this.VisitTablePartitionDescriptionOption(node, ctx); }
        [DelegateRequest(1, 420, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTablePartitionDescriptionLobStorage(OraTablePartitionDescriptionLobStorage node, TContext ctx)
        { this.BeforeChildrenTablePartitionDescriptionOption(node, ctx); }
        [DelegateRequest(1, 420, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTablePartitionDescriptionLobStorage(OraTablePartitionDescriptionLobStorage node, TContext ctx)
        { this.AfterChildrenTablePartitionDescriptionOption(node, ctx); }
        [DelegateRequest(1, 420, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTablePartitionDescriptionLobStorage(OraTablePartitionDescriptionLobStorage node, TContext ctx)
        { this.EnterNodeTablePartitionDescriptionOption(node, ctx); }
        [DelegateRequest(1, 420, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTablePartitionDescriptionLobStorage(OraTablePartitionDescriptionLobStorage node, TContext ctx)
        { this.ExitNodeTablePartitionDescriptionOption(node, ctx); }
        [DelegateRequest(1, 421, VisitorRequest.Visit)]
        protected virtual void VisitTablePartitionDescriptionNestedTable(OraTablePartitionDescriptionNestedTable node, TContext ctx)
        { this.VisitTablePartitionDescriptionOption(node, ctx); }
        [DelegateRequest(1, 421, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTablePartitionDescriptionNestedTable(OraTablePartitionDescriptionNestedTable node, TContext ctx)
        { this.BeforeChildrenTablePartitionDescriptionOption(node, ctx); }
        [DelegateRequest(1, 421, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTablePartitionDescriptionNestedTable(OraTablePartitionDescriptionNestedTable node, TContext ctx)
        { this.AfterChildrenTablePartitionDescriptionOption(node, ctx); }
        [DelegateRequest(1, 421, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTablePartitionDescriptionNestedTable(OraTablePartitionDescriptionNestedTable node, TContext ctx)
        { this.EnterNodeTablePartitionDescriptionOption(node, ctx); }
        [DelegateRequest(1, 421, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTablePartitionDescriptionNestedTable(OraTablePartitionDescriptionNestedTable node, TContext ctx)
        { this.ExitNodeTablePartitionDescriptionOption(node, ctx); }
        [DelegateRequest(1, 422, VisitorRequest.Visit)]
        protected virtual void VisitTablePartitionDescriptionVarrayColProperties(OraTablePartitionDescriptionVarrayColProperties node, TContext ctx)
        { this.VisitTablePartitionDescriptionOption(node, ctx); }
        [DelegateRequest(1, 422, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTablePartitionDescriptionVarrayColProperties(OraTablePartitionDescriptionVarrayColProperties node, TContext ctx)
        { this.BeforeChildrenTablePartitionDescriptionOption(node, ctx); }
        [DelegateRequest(1, 422, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTablePartitionDescriptionVarrayColProperties(OraTablePartitionDescriptionVarrayColProperties node, TContext ctx)
        { this.AfterChildrenTablePartitionDescriptionOption(node, ctx); }
        [DelegateRequest(1, 422, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTablePartitionDescriptionVarrayColProperties(OraTablePartitionDescriptionVarrayColProperties node, TContext ctx)
        { this.EnterNodeTablePartitionDescriptionOption(node, ctx); }
        [DelegateRequest(1, 422, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTablePartitionDescriptionVarrayColProperties(OraTablePartitionDescriptionVarrayColProperties node, TContext ctx)
        { this.ExitNodeTablePartitionDescriptionOption(node, ctx); }
        [DelegateRequest(1, 423, VisitorRequest.Visit)]
        protected virtual void VisitDirectoryLocation(OraDirectoryLocation node, TContext ctx)
        { this.VisitCompound(node, ctx); }
        [DelegateRequest(1, 423, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDirectoryLocation(OraDirectoryLocation node, TContext ctx)
        { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(1, 423, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDirectoryLocation(OraDirectoryLocation node, TContext ctx)
        { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(1, 423, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDirectoryLocation(OraDirectoryLocation node, TContext ctx)
        { this.EnterNodeCompound(node, ctx); }
    }
}
