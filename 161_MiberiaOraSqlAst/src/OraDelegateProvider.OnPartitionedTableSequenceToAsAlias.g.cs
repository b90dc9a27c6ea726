using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        [DelegateRequestAttribute(769, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnPartitionedTablePartitionItem(OraOnPartitionedTablePartitionItem node, TContext ctx)
        {
            AfterChildrenOnPartitionedTableItem(node, ctx);
        }        

        [DelegateRequestAttribute(769, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnPartitionedTablePartitionItem(OraOnPartitionedTablePartitionItem node, TContext ctx)
        {
            EnterNodeOnPartitionedTableItem(node, ctx);
        }        

        [DelegateRequestAttribute(769, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnPartitionedTablePartitionItem(OraOnPartitionedTablePartitionItem node, TContext ctx)
        {
            ExitNodeOnPartitionedTableItem(node, ctx);
        }        

        [DelegateRequestAttribute(770, VisitorRequest.Visit)]
        protected virtual void VisitOnPartitionedTableSequence(OraOnPartitionedTableSequence node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(770, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnPartitionedTableSequence(OraOnPartitionedTableSequence node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(770, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnPartitionedTableSequence(OraOnPartitionedTableSequence node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(770, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnPartitionedTableSequence(OraOnPartitionedTableSequence node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(770, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnPartitionedTableSequence(OraOnPartitionedTableSequence node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(771, VisitorRequest.Visit)]
        protected virtual void VisitOnPartitionedTableSubpartitionItem(OraOnPartitionedTableSubpartitionItem node, TContext ctx)
        {
            VisitOnPartitionedTableItem(node, ctx);
        }        

        [DelegateRequestAttribute(771, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnPartitionedTableSubpartitionItem(OraOnPartitionedTableSubpartitionItem node, TContext ctx)
        {
            BeforeChildrenOnPartitionedTableItem(node, ctx);
        }        

        [DelegateRequestAttribute(771, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnPartitionedTableSubpartitionItem(OraOnPartitionedTableSubpartitionItem node, TContext ctx)
        {
            AfterChildrenOnPartitionedTableItem(node, ctx);
        }        

        [DelegateRequestAttribute(771, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnPartitionedTableSubpartitionItem(OraOnPartitionedTableSubpartitionItem node, TContext ctx)
        {
            EnterNodeOnPartitionedTableItem(node, ctx);
        }        

        [DelegateRequestAttribute(771, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnPartitionedTableSubpartitionItem(OraOnPartitionedTableSubpartitionItem node, TContext ctx)
        {
            ExitNodeOnPartitionedTableItem(node, ctx);
        }        

        [DelegateRequestAttribute(772, VisitorRequest.Visit)]
        protected virtual void VisitOnPlSqlFunctionName(OraOnPlSqlFunctionName node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(772, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnPlSqlFunctionName(OraOnPlSqlFunctionName node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(772, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnPlSqlFunctionName(OraOnPlSqlFunctionName node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(772, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnPlSqlFunctionName(OraOnPlSqlFunctionName node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(772, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnPlSqlFunctionName(OraOnPlSqlFunctionName node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(773, VisitorRequest.Visit)]
        protected virtual void VisitOnRangeOrListPartitionedTable(OraOnRangeOrListPartitionedTable node, TContext ctx)
        {
            VisitPartitionedTable(node, ctx);
        }        

        [DelegateRequestAttribute(773, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnRangeOrListPartitionedTable(OraOnRangeOrListPartitionedTable node, TContext ctx)
        {
            BeforeChildrenPartitionedTable(node, ctx);
        }        

        [DelegateRequestAttribute(773, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnRangeOrListPartitionedTable(OraOnRangeOrListPartitionedTable node, TContext ctx)
        {
            AfterChildrenPartitionedTable(node, ctx);
        }        

        [DelegateRequestAttribute(773, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnRangeOrListPartitionedTable(OraOnRangeOrListPartitionedTable node, TContext ctx)
        {
            EnterNodePartitionedTable(node, ctx);
        }        

        [DelegateRequestAttribute(773, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnRangeOrListPartitionedTable(OraOnRangeOrListPartitionedTable node, TContext ctx)
        {
            ExitNodePartitionedTable(node, ctx);
        }        

        [DelegateRequestAttribute(774, VisitorRequest.Visit)]
        protected virtual void VisitOptimizeClause(OraOptimizeClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(774, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOptimizeClause(OraOptimizeClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(774, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOptimizeClause(OraOptimizeClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(774, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOptimizeClause(OraOptimizeClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(774, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOptimizeClause(OraOptimizeClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(775, VisitorRequest.Visit)]
        protected virtual void VisitPolicyClause(OraPolicyClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(775, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPolicyClause(OraPolicyClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(775, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPolicyClause(OraPolicyClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(775, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePolicyClause(OraPolicyClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(775, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePolicyClause(OraPolicyClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(776, VisitorRequest.Visit)]
        protected virtual void VisitSegmentAttrOrIndexCompression(OraSegmentAttrOrIndexCompression node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(776, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSegmentAttrOrIndexCompression(OraSegmentAttrOrIndexCompression node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(776, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSegmentAttrOrIndexCompression(OraSegmentAttrOrIndexCompression node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(776, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSegmentAttrOrIndexCompression(OraSegmentAttrOrIndexCompression node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(776, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSegmentAttrOrIndexCompression(OraSegmentAttrOrIndexCompression node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(777, VisitorRequest.Visit)]
        protected virtual void VisitTableIndexClause(OraTableIndexClause node, TContext ctx)
        {
            VisitTableIndexDefinition(node, ctx);
        }        

        [DelegateRequestAttribute(777, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableIndexClause(OraTableIndexClause node, TContext ctx)
        {
            BeforeChildrenTableIndexDefinition(node, ctx);
        }        

        [DelegateRequestAttribute(777, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableIndexClause(OraTableIndexClause node, TContext ctx)
        {
            AfterChildrenTableIndexDefinition(node, ctx);
        }        

        [DelegateRequestAttribute(777, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableIndexClause(OraTableIndexClause node, TContext ctx)
        {
            EnterNodeTableIndexDefinition(node, ctx);
        }        

        [DelegateRequestAttribute(777, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableIndexClause(OraTableIndexClause node, TContext ctx)
        {
            ExitNodeTableIndexDefinition(node, ctx);
        }        

        [DelegateRequestAttribute(778, VisitorRequest.Visit)]
        protected virtual void VisitTieringClause(OraTieringClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(778, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTieringClause(OraTieringClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(778, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTieringClause(OraTieringClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(778, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTieringClause(OraTieringClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(778, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTieringClause(OraTieringClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(779, VisitorRequest.Visit)]
        protected virtual void VisitTrackingStatisticsClause(OraTrackingStatisticsClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(779, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTrackingStatisticsClause(OraTrackingStatisticsClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(779, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTrackingStatisticsClause(OraTrackingStatisticsClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(779, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTrackingStatisticsClause(OraTrackingStatisticsClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(779, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTrackingStatisticsClause(OraTrackingStatisticsClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(780, VisitorRequest.Visit)]
        protected virtual void VisitUsableUnusableOption(OraUsableUnusableOption node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(780, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUsableUnusableOption(OraUsableUnusableOption node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(780, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUsableUnusableOption(OraUsableUnusableOption node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(780, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUsableUnusableOption(OraUsableUnusableOption node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(780, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUsableUnusableOption(OraUsableUnusableOption node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(781, VisitorRequest.Visit)]
        protected virtual void VisitMergeInsertRecordBody(OraMergeInsertRecordBody node, TContext ctx)
        {
            VisitMergeInsertBaseBody(node, ctx);
        }        

        [DelegateRequestAttribute(781, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMergeInsertRecordBody(OraMergeInsertRecordBody node, TContext ctx)
        {
            BeforeChildrenMergeInsertBaseBody(node, ctx);
        }        

        [DelegateRequestAttribute(781, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMergeInsertRecordBody(OraMergeInsertRecordBody node, TContext ctx)
        {
            AfterChildrenMergeInsertBaseBody(node, ctx);
        }        

        [DelegateRequestAttribute(781, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMergeInsertRecordBody(OraMergeInsertRecordBody node, TContext ctx)
        {
            EnterNodeMergeInsertBaseBody(node, ctx);
        }        

        [DelegateRequestAttribute(781, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMergeInsertRecordBody(OraMergeInsertRecordBody node, TContext ctx)
        {
            ExitNodeMergeInsertBaseBody(node, ctx);
        }        

        [DelegateRequestAttribute(782, VisitorRequest.Visit)]
        protected virtual void VisitAtDbLinkName(OraAtDbLinkName node, TContext ctx)
        {
            VisitName(node, ctx);
        }        

        [DelegateRequestAttribute(782, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtDbLinkName(OraAtDbLinkName node, TContext ctx)
        {
            BeforeChildrenName(node, ctx);
        }        

        [DelegateRequestAttribute(782, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtDbLinkName(OraAtDbLinkName node, TContext ctx)
        {
            AfterChildrenName(node, ctx);
        }        

        [DelegateRequestAttribute(782, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtDbLinkName(OraAtDbLinkName node, TContext ctx)
        {
            EnterNodeName(node, ctx);
        }        

        [DelegateRequestAttribute(782, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtDbLinkName(OraAtDbLinkName node, TContext ctx)
        {
            ExitNodeName(node, ctx);
        }        

        [DelegateRequestAttribute(783, VisitorRequest.Visit)]
        protected virtual void VisitAggregateClause(OraAggregateClause node, TContext ctx)
        {
            VisitPlPropertyClause(node, ctx);
        }        

        [DelegateRequestAttribute(783, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAggregateClause(OraAggregateClause node, TContext ctx)
        {
            BeforeChildrenPlPropertyClause(node, ctx);
        }        

        [DelegateRequestAttribute(783, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAggregateClause(OraAggregateClause node, TContext ctx)
        {
            AfterChildrenPlPropertyClause(node, ctx);
        }        

        [DelegateRequestAttribute(783, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAggregateClause(OraAggregateClause node, TContext ctx)
        {
            EnterNodePlPropertyClause(node, ctx);
        }        

        [DelegateRequestAttribute(783, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAggregateClause(OraAggregateClause node, TContext ctx)
        {
            ExitNodePlPropertyClause(node, ctx);
        }        

        [DelegateRequestAttribute(784, VisitorRequest.Visit)]
        protected virtual void VisitArrobaDblink(OraArrobaDblink node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(784, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArrobaDblink(OraArrobaDblink node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(784, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArrobaDblink(OraArrobaDblink node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(784, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArrobaDblink(OraArrobaDblink node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(784, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArrobaDblink(OraArrobaDblink node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(785, VisitorRequest.Visit)]
        protected virtual void VisitArrobaDblinkOrPartition(OraArrobaDblinkOrPartition node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(785, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArrobaDblinkOrPartition(OraArrobaDblinkOrPartition node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(785, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArrobaDblinkOrPartition(OraArrobaDblinkOrPartition node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(785, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArrobaDblinkOrPartition(OraArrobaDblinkOrPartition node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(785, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArrobaDblinkOrPartition(OraArrobaDblinkOrPartition node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(786, VisitorRequest.Visit)]
        protected virtual void VisitAsAlias(OraAsAlias node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(786, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAsAlias(OraAsAlias node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(786, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAsAlias(OraAsAlias node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(786, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAsAlias(OraAsAlias node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(786, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAsAlias(OraAsAlias node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

    }
}
