namespace Miberia.Transact.Sql.Ast;

using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;


public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    // Start AstNode TSqlRetentionValue 227
    [DelegateRequestAttribute(1, 227, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRetentionValue(Ast.TSqlRetentionValue node, TContext ctx) {
        ExitNodeCompound(node, ctx);
    }
    // End AstNode TSqlRetentionValue 227

    // Start AstNode TSqlTableOptionClusteredIndex 228
    [DelegateRequestAttribute(1, 228, VisitorRequest.Visit)]
    protected virtual void VisitTableOptionClusteredIndex(Ast.TSqlTableOptionClusteredIndex node, TContext ctx) {
        VisitTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 228, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableOptionClusteredIndex(Ast.TSqlTableOptionClusteredIndex node, TContext ctx) {
        BeforeChildrenTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 228, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableOptionClusteredIndex(Ast.TSqlTableOptionClusteredIndex node, TContext ctx) {
        AfterChildrenTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 228, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableOptionClusteredIndex(Ast.TSqlTableOptionClusteredIndex node, TContext ctx) {
        EnterNodeTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 228, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableOptionClusteredIndex(Ast.TSqlTableOptionClusteredIndex node, TContext ctx) {
        ExitNodeTableOption(node, ctx);
    }
    // End AstNode TSqlTableOptionClusteredIndex 228

    // Start AstNode TSqlTableOptionDataCompression 229
    [DelegateRequestAttribute(1, 229, VisitorRequest.Visit)]
    protected virtual void VisitTableOptionDataCompression(Ast.TSqlTableOptionDataCompression node, TContext ctx) {
        VisitTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 229, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableOptionDataCompression(Ast.TSqlTableOptionDataCompression node, TContext ctx) {
        BeforeChildrenTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 229, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableOptionDataCompression(Ast.TSqlTableOptionDataCompression node, TContext ctx) {
        AfterChildrenTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 229, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableOptionDataCompression(Ast.TSqlTableOptionDataCompression node, TContext ctx) {
        EnterNodeTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 229, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableOptionDataCompression(Ast.TSqlTableOptionDataCompression node, TContext ctx) {
        ExitNodeTableOption(node, ctx);
    }
    // End AstNode TSqlTableOptionDataCompression 229

    // Start AstNode TSqlTableOptionDataDeletion 230
    [DelegateRequestAttribute(1, 230, VisitorRequest.Visit)]
    protected virtual void VisitTableOptionDataDeletion(Ast.TSqlTableOptionDataDeletion node, TContext ctx) {
        VisitTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 230, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableOptionDataDeletion(Ast.TSqlTableOptionDataDeletion node, TContext ctx) {
        BeforeChildrenTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 230, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableOptionDataDeletion(Ast.TSqlTableOptionDataDeletion node, TContext ctx) {
        AfterChildrenTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 230, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableOptionDataDeletion(Ast.TSqlTableOptionDataDeletion node, TContext ctx) {
        EnterNodeTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 230, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableOptionDataDeletion(Ast.TSqlTableOptionDataDeletion node, TContext ctx) {
        ExitNodeTableOption(node, ctx);
    }
    // End AstNode TSqlTableOptionDataDeletion 230

    // Start AstNode TSqlTableOptionDistribution 231
    [DelegateRequestAttribute(1, 231, VisitorRequest.Visit)]
    protected virtual void VisitTableOptionDistribution(Ast.TSqlTableOptionDistribution node, TContext ctx) {
        VisitTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 231, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableOptionDistribution(Ast.TSqlTableOptionDistribution node, TContext ctx) {
        BeforeChildrenTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 231, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableOptionDistribution(Ast.TSqlTableOptionDistribution node, TContext ctx) {
        AfterChildrenTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 231, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableOptionDistribution(Ast.TSqlTableOptionDistribution node, TContext ctx) {
        EnterNodeTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 231, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableOptionDistribution(Ast.TSqlTableOptionDistribution node, TContext ctx) {
        ExitNodeTableOption(node, ctx);
    }
    // End AstNode TSqlTableOptionDistribution 231

    // Start AstNode TSqlTableOptionFileTable 232
    [DelegateRequestAttribute(1, 232, VisitorRequest.Visit)]
    protected virtual void VisitTableOptionFileTable(Ast.TSqlTableOptionFileTable node, TContext ctx) {
        VisitTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 232, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableOptionFileTable(Ast.TSqlTableOptionFileTable node, TContext ctx) {
        BeforeChildrenTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 232, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableOptionFileTable(Ast.TSqlTableOptionFileTable node, TContext ctx) {
        AfterChildrenTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 232, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableOptionFileTable(Ast.TSqlTableOptionFileTable node, TContext ctx) {
        EnterNodeTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 232, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableOptionFileTable(Ast.TSqlTableOptionFileTable node, TContext ctx) {
        ExitNodeTableOption(node, ctx);
    }
    // End AstNode TSqlTableOptionFileTable 232

    // Start AstNode TSqlTableOptionHeap 233
    [DelegateRequestAttribute(1, 233, VisitorRequest.Visit)]
    protected virtual void VisitTableOptionHeap(Ast.TSqlTableOptionHeap node, TContext ctx) {
        VisitTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 233, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableOptionHeap(Ast.TSqlTableOptionHeap node, TContext ctx) {
        BeforeChildrenTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 233, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableOptionHeap(Ast.TSqlTableOptionHeap node, TContext ctx) {
        AfterChildrenTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 233, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableOptionHeap(Ast.TSqlTableOptionHeap node, TContext ctx) {
        EnterNodeTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 233, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableOptionHeap(Ast.TSqlTableOptionHeap node, TContext ctx) {
        ExitNodeTableOption(node, ctx);
    }
    // End AstNode TSqlTableOptionHeap 233

    // Start AstNode TSqlTableOptionMemoryOptimized 234
    [DelegateRequestAttribute(1, 234, VisitorRequest.Visit)]
    protected virtual void VisitTableOptionMemoryOptimized(Ast.TSqlTableOptionMemoryOptimized node, TContext ctx) {
        VisitTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 234, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableOptionMemoryOptimized(Ast.TSqlTableOptionMemoryOptimized node, TContext ctx) {
        BeforeChildrenTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 234, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableOptionMemoryOptimized(Ast.TSqlTableOptionMemoryOptimized node, TContext ctx) {
        AfterChildrenTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 234, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableOptionMemoryOptimized(Ast.TSqlTableOptionMemoryOptimized node, TContext ctx) {
        EnterNodeTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 234, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableOptionMemoryOptimized(Ast.TSqlTableOptionMemoryOptimized node, TContext ctx) {
        ExitNodeTableOption(node, ctx);
    }
    // End AstNode TSqlTableOptionMemoryOptimized 234

    // Start AstNode TSqlTableOptionPartition 235
    [DelegateRequestAttribute(1, 235, VisitorRequest.Visit)]
    protected virtual void VisitTableOptionPartition(Ast.TSqlTableOptionPartition node, TContext ctx) {
        VisitTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 235, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableOptionPartition(Ast.TSqlTableOptionPartition node, TContext ctx) {
        BeforeChildrenTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 235, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableOptionPartition(Ast.TSqlTableOptionPartition node, TContext ctx) {
        AfterChildrenTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 235, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableOptionPartition(Ast.TSqlTableOptionPartition node, TContext ctx) {
        EnterNodeTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 235, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableOptionPartition(Ast.TSqlTableOptionPartition node, TContext ctx) {
        ExitNodeTableOption(node, ctx);
    }
    // End AstNode TSqlTableOptionPartition 235

    // Start AstNode TSqlTableOptionRemote 236
    [DelegateRequestAttribute(1, 236, VisitorRequest.Visit)]
    protected virtual void VisitTableOptionRemote(Ast.TSqlTableOptionRemote node, TContext ctx) {
        VisitTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 236, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableOptionRemote(Ast.TSqlTableOptionRemote node, TContext ctx) {
        BeforeChildrenTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 236, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableOptionRemote(Ast.TSqlTableOptionRemote node, TContext ctx) {
        AfterChildrenTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 236, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableOptionRemote(Ast.TSqlTableOptionRemote node, TContext ctx) {
        EnterNodeTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 236, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableOptionRemote(Ast.TSqlTableOptionRemote node, TContext ctx) {
        ExitNodeTableOption(node, ctx);
    }
    // End AstNode TSqlTableOptionRemote 236

    // Start AstNode TSqlTableOptionSystemVersioning 237
    [DelegateRequestAttribute(1, 237, VisitorRequest.Visit)]
    protected virtual void VisitTableOptionSystemVersioning(Ast.TSqlTableOptionSystemVersioning node, TContext ctx) {
        VisitTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 237, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableOptionSystemVersioning(Ast.TSqlTableOptionSystemVersioning node, TContext ctx) {
        BeforeChildrenTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 237, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableOptionSystemVersioning(Ast.TSqlTableOptionSystemVersioning node, TContext ctx) {
        AfterChildrenTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 237, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableOptionSystemVersioning(Ast.TSqlTableOptionSystemVersioning node, TContext ctx) {
        EnterNodeTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 237, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableOptionSystemVersioning(Ast.TSqlTableOptionSystemVersioning node, TContext ctx) {
        ExitNodeTableOption(node, ctx);
    }
    // End AstNode TSqlTableOptionSystemVersioning 237

    // Start AstNode TSqlTableStretchOptions 238
    [DelegateRequestAttribute(1, 238, VisitorRequest.Visit)]
    protected virtual void VisitTableStretchOptions(Ast.TSqlTableStretchOptions node, TContext ctx) {
        VisitCompound(node, ctx);
    }

    [DelegateRequestAttribute(1, 238, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableStretchOptions(Ast.TSqlTableStretchOptions node, TContext ctx) {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequestAttribute(1, 238, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableStretchOptions(Ast.TSqlTableStretchOptions node, TContext ctx) {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequestAttribute(1, 238, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableStretchOptions(Ast.TSqlTableStretchOptions node, TContext ctx) {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequestAttribute(1, 238, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableStretchOptions(Ast.TSqlTableStretchOptions node, TContext ctx) {
        ExitNodeCompound(node, ctx);
    }
    // End AstNode TSqlTableStretchOptions 238

    // Start AstNode TSqlAsFileTable 239
    [DelegateRequestAttribute(1, 239, VisitorRequest.Visit)]
    protected virtual void VisitAsFileTable(Ast.TSqlAsFileTable node, TContext ctx) {
        VisitCompound(node, ctx);
    }

    [DelegateRequestAttribute(1, 239, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAsFileTable(Ast.TSqlAsFileTable node, TContext ctx) {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequestAttribute(1, 239, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAsFileTable(Ast.TSqlAsFileTable node, TContext ctx) {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequestAttribute(1, 239, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAsFileTable(Ast.TSqlAsFileTable node, TContext ctx) {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequestAttribute(1, 239, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAsFileTable(Ast.TSqlAsFileTable node, TContext ctx) {
        ExitNodeCompound(node, ctx);
    }
    // End AstNode TSqlAsFileTable 239

    // Start AstNode TSqlPeriodSystemTime 240
    [DelegateRequestAttribute(1, 240, VisitorRequest.Visit)]
    protected virtual void VisitPeriodSystemTime(Ast.TSqlPeriodSystemTime node, TContext ctx) {
        VisitPeriodSystemTime((SqlPeriodSystemTime)node, ctx);
    }

    [DelegateRequestAttribute(1, 240, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPeriodSystemTime(Ast.TSqlPeriodSystemTime node, TContext ctx) {
        BeforeChildrenPeriodSystemTime((SqlPeriodSystemTime)node, ctx);
    }

    [DelegateRequestAttribute(1, 240, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPeriodSystemTime(Ast.TSqlPeriodSystemTime node, TContext ctx) {
        AfterChildrenPeriodSystemTime((SqlPeriodSystemTime)node, ctx);
    }

    [DelegateRequestAttribute(1, 240, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePeriodSystemTime(Ast.TSqlPeriodSystemTime node, TContext ctx) {
        EnterNodePeriodSystemTime((SqlPeriodSystemTime)node, ctx);
    }

    [DelegateRequestAttribute(1, 240, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePeriodSystemTime(Ast.TSqlPeriodSystemTime node, TContext ctx) {
        ExitNodePeriodSystemTime((SqlPeriodSystemTime)node, ctx);
    }
    // End AstNode TSqlPeriodSystemTime 240

    // Start AstNode TSqlTableElementList 241
    [DelegateRequestAttribute(1, 241, VisitorRequest.Visit)]
    protected virtual void VisitTableElementList(Ast.TSqlTableElementList node, TContext ctx) {
        VisitTableElementList((SqlTableElementList)node, ctx);
    }

    [DelegateRequestAttribute(1, 241, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableElementList(Ast.TSqlTableElementList node, TContext ctx) {
        BeforeChildrenTableElementList((SqlTableElementList)node, ctx);
    }

    [DelegateRequestAttribute(1, 241, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableElementList(Ast.TSqlTableElementList node, TContext ctx) {
        AfterChildrenTableElementList((SqlTableElementList)node, ctx);
    }

    [DelegateRequestAttribute(1, 241, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableElementList(Ast.TSqlTableElementList node, TContext ctx) {
        EnterNodeTableElementList((SqlTableElementList)node, ctx);
    }

    [DelegateRequestAttribute(1, 241, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableElementList(Ast.TSqlTableElementList node, TContext ctx) {
        ExitNodeTableElementList((SqlTableElementList)node, ctx);
    }
    // End AstNode TSqlTableElementList 241

    // Start AstNode TSqlUniqueConstraintDefinition 242
    [DelegateRequestAttribute(1, 242, VisitorRequest.Visit)]
    protected virtual void VisitUniqueConstraintDefinition(Ast.TSqlUniqueConstraintDefinition node, TContext ctx) {
        VisitUniqueConstraintDefinition((SqlUniqueConstraintDefinition)node, ctx);
    }

    [DelegateRequestAttribute(1, 242, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUniqueConstraintDefinition(Ast.TSqlUniqueConstraintDefinition node, TContext ctx) {
        BeforeChildrenUniqueConstraintDefinition((SqlUniqueConstraintDefinition)node, ctx);
    }

    [DelegateRequestAttribute(1, 242, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUniqueConstraintDefinition(Ast.TSqlUniqueConstraintDefinition node, TContext ctx) {
        AfterChildrenUniqueConstraintDefinition((SqlUniqueConstraintDefinition)node, ctx);
    }

    [DelegateRequestAttribute(1, 242, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUniqueConstraintDefinition(Ast.TSqlUniqueConstraintDefinition node, TContext ctx) {
        EnterNodeUniqueConstraintDefinition((SqlUniqueConstraintDefinition)node, ctx);
    }

    [DelegateRequestAttribute(1, 242, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUniqueConstraintDefinition(Ast.TSqlUniqueConstraintDefinition node, TContext ctx) {
        ExitNodeUniqueConstraintDefinition((SqlUniqueConstraintDefinition)node, ctx);
    }
    // End AstNode TSqlUniqueConstraintDefinition 242

    // Start AstNode TSqlUniqueIndexConstraintDefinition 243
    [DelegateRequestAttribute(1, 243, VisitorRequest.Visit)]
    protected virtual void VisitUniqueIndexConstraintDefinition(Ast.TSqlUniqueIndexConstraintDefinition node, TContext ctx) {
        VisitUniqueConstraintDefinition((SqlUniqueConstraintDefinition)node, ctx);
    }

    [DelegateRequestAttribute(1, 243, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUniqueIndexConstraintDefinition(Ast.TSqlUniqueIndexConstraintDefinition node, TContext ctx) {
        BeforeChildrenUniqueConstraintDefinition((SqlUniqueConstraintDefinition)node, ctx);
    }

    [DelegateRequestAttribute(1, 243, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUniqueIndexConstraintDefinition(Ast.TSqlUniqueIndexConstraintDefinition node, TContext ctx) {
        AfterChildrenUniqueConstraintDefinition((SqlUniqueConstraintDefinition)node, ctx);
    }

    [DelegateRequestAttribute(1, 243, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUniqueIndexConstraintDefinition(Ast.TSqlUniqueIndexConstraintDefinition node, TContext ctx) {
        EnterNodeUniqueConstraintDefinition((SqlUniqueConstraintDefinition)node, ctx);
    }

    [DelegateRequestAttribute(1, 243, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUniqueIndexConstraintDefinition(Ast.TSqlUniqueIndexConstraintDefinition node, TContext ctx) {
        ExitNodeUniqueConstraintDefinition((SqlUniqueConstraintDefinition)node, ctx);
    }
    // End AstNode TSqlUniqueIndexConstraintDefinition 243
}
