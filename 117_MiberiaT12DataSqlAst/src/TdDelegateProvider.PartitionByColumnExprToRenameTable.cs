using System.CodeDom.Compiler;using System.ComponentModel.Composition;using static Zenletia.Common.Tools.DelegateProviderBase;using Zenletia.Common.Visitor;using Miberia.AnsiSql.AST;using System.Collections.Generic;using System.Collections.Immutable;using System.Diagnostics.CodeAnalysis;using System.Threading;using Zenletia.Common.AST;
namespace Miberia.T12Data.Sql.Ast
{    [DelegateProviderRoot(1, 871)]
    public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {        [DelegateRequest(1, 645, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitionByColumnExpr(TdPartitionByColumnExpr node, TContext ctx)
        {            EnterNodePartitioningLevel(node, ctx);
}        [DelegateRequest(1, 645, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitionByColumnExpr(TdPartitionByColumnExpr node, TContext ctx)
        {            ExitNodePartitioningLevel(node, ctx);
}        [DelegateRequest(1, 646, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPartitionByDerivedColumnLevel(TdPartitionByDerivedColumnLevel node, TContext ctx)
        {            VisitPartitioningLevel(node, ctx);
}        [DelegateRequest(1, 646, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitionByDerivedColumnLevel(TdPartitionByDerivedColumnLevel node, TContext ctx)
        {            BeforeChildrenPartitioningLevel(node, ctx);
}        [DelegateRequest(1, 646, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitionByDerivedColumnLevel(TdPartitionByDerivedColumnLevel node, TContext ctx)
        {            AfterChildrenPartitioningLevel(node, ctx);
}        [DelegateRequest(1, 646, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitionByDerivedColumnLevel(TdPartitionByDerivedColumnLevel node, TContext ctx)
        {            EnterNodePartitioningLevel(node, ctx);
}        [DelegateRequest(1, 646, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitionByDerivedColumnLevel(TdPartitionByDerivedColumnLevel node, TContext ctx)
        {            ExitNodePartitioningLevel(node, ctx);
}        [DelegateRequest(1, 647, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPartitionByExpr(TdPartitionByExpr node, TContext ctx)
        {            VisitPartitioningLevel(node, ctx);
}        [DelegateRequest(1, 647, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitionByExpr(TdPartitionByExpr node, TContext ctx)
        {            BeforeChildrenPartitioningLevel(node, ctx);
}        [DelegateRequest(1, 647, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitionByExpr(TdPartitionByExpr node, TContext ctx)
        {            AfterChildrenPartitioningLevel(node, ctx);
}        [DelegateRequest(1, 647, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitionByExpr(TdPartitionByExpr node, TContext ctx)
        {            EnterNodePartitioningLevel(node, ctx);
}        [DelegateRequest(1, 647, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitionByExpr(TdPartitionByExpr node, TContext ctx)
        {            ExitNodePartitioningLevel(node, ctx);
}        [DelegateRequest(1, 648, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPeriodDiffFunctionExpr(TdPeriodDiffFunctionExpr node, TContext ctx)
        {            this.VisitExpr(node, ctx);
}        [DelegateRequest(1, 648, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPeriodDiffFunctionExpr(TdPeriodDiffFunctionExpr node, TContext ctx)
        {            this.BeforeChildrenExpr(node, ctx);
}        [DelegateRequest(1, 648, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPeriodDiffFunctionExpr(TdPeriodDiffFunctionExpr node, TContext ctx)
        {            this.AfterChildrenExpr(node, ctx);
}        [DelegateRequest(1, 648, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePeriodDiffFunctionExpr(TdPeriodDiffFunctionExpr node, TContext ctx)
        {            this.EnterNodeExpr(node, ctx);
}        [DelegateRequest(1, 648, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePeriodDiffFunctionExpr(TdPeriodDiffFunctionExpr node, TContext ctx)
        {            this.ExitNodeExpr(node, ctx);
}        [DelegateRequest(1, 649, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPeriodLiteral(TdPeriodLiteral node, TContext ctx)
        {            this.VisitExpr(node, ctx);
}        [DelegateRequest(1, 649, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPeriodLiteral(TdPeriodLiteral node, TContext ctx)
        {            this.BeforeChildrenExpr(node, ctx);
}        [DelegateRequest(1, 649, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPeriodLiteral(TdPeriodLiteral node, TContext ctx)
        {            this.AfterChildrenExpr(node, ctx);
}        [DelegateRequest(1, 649, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePeriodLiteral(TdPeriodLiteral node, TContext ctx)
        {            this.EnterNodeExpr(node, ctx);
}        [DelegateRequest(1, 649, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePeriodLiteral(TdPeriodLiteral node, TContext ctx)
        {            this.ExitNodeExpr(node, ctx);
}        [DelegateRequest(1, 650, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPivotInItem(TdPivotInItem node, TContext ctx)
        {            VisitCompound(node, ctx);
}        [DelegateRequest(1, 650, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPivotInItem(TdPivotInItem node, TContext ctx)
        {            BeforeChildrenCompound(node, ctx);
}        [DelegateRequest(1, 650, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPivotInItem(TdPivotInItem node, TContext ctx)
        {            AfterChildrenCompound(node, ctx);
}        [DelegateRequest(1, 650, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePivotInItem(TdPivotInItem node, TContext ctx)
        {            EnterNodeCompound(node, ctx);
}        [DelegateRequest(1, 650, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePivotInItem(TdPivotInItem node, TContext ctx)
        {            ExitNodeCompound(node, ctx);
}        [DelegateRequest(1, 651, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPrintStatement(TdPrintStatement node, TContext ctx)
        {            this.VisitStat(node, ctx);
}        [DelegateRequest(1, 651, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPrintStatement(TdPrintStatement node, TContext ctx)
        {            this.BeforeChildrenStat(node, ctx);
}        [DelegateRequest(1, 651, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPrintStatement(TdPrintStatement node, TContext ctx)
        {            this.AfterChildrenStat(node, ctx);
}        [DelegateRequest(1, 651, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePrintStatement(TdPrintStatement node, TContext ctx)
        {            this.EnterNodeStat(node, ctx);
}        [DelegateRequest(1, 651, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePrintStatement(TdPrintStatement node, TContext ctx)
        {            this.ExitNodeStat(node, ctx);
}        [DelegateRequest(1, 652, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPrivilegeCreator(TdPrivilegeCreator node, TContext ctx)
        {            VisitSecurityPrivilege(node, ctx);
}        [DelegateRequest(1, 652, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPrivilegeCreator(TdPrivilegeCreator node, TContext ctx)
        {            BeforeChildrenSecurityPrivilege(node, ctx);
}        [DelegateRequest(1, 652, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPrivilegeCreator(TdPrivilegeCreator node, TContext ctx)
        {            AfterChildrenSecurityPrivilege(node, ctx);
}        [DelegateRequest(1, 652, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePrivilegeCreator(TdPrivilegeCreator node, TContext ctx)
        {            EnterNodeSecurityPrivilege(node, ctx);
}        [DelegateRequest(1, 652, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePrivilegeCreator(TdPrivilegeCreator node, TContext ctx)
        {            ExitNodeSecurityPrivilege(node, ctx);
}        [DelegateRequest(1, 653, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPrivilegeOwner(TdPrivilegeOwner node, TContext ctx)
        {            VisitSecurityPrivilege(node, ctx);
}        [DelegateRequest(1, 653, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPrivilegeOwner(TdPrivilegeOwner node, TContext ctx)
        {            BeforeChildrenSecurityPrivilege(node, ctx);
}        [DelegateRequest(1, 653, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPrivilegeOwner(TdPrivilegeOwner node, TContext ctx)
        {            AfterChildrenSecurityPrivilege(node, ctx);
}        [DelegateRequest(1, 653, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePrivilegeOwner(TdPrivilegeOwner node, TContext ctx)
        {            EnterNodeSecurityPrivilege(node, ctx);
}        [DelegateRequest(1, 653, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePrivilegeOwner(TdPrivilegeOwner node, TContext ctx)
        {            ExitNodeSecurityPrivilege(node, ctx);
}        [DelegateRequest(1, 654, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitProcedureBody(TdProcedureBody node, TContext ctx)
        {            VisitRoutineBody(node, ctx);
}        [DelegateRequest(1, 654, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenProcedureBody(TdProcedureBody node, TContext ctx)
        {            BeforeChildrenRoutineBody(node, ctx);
}        [DelegateRequest(1, 654, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenProcedureBody(TdProcedureBody node, TContext ctx)
        {            AfterChildrenRoutineBody(node, ctx);
}        [DelegateRequest(1, 654, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeProcedureBody(TdProcedureBody node, TContext ctx)
        {            EnterNodeRoutineBody(node, ctx);
}        [DelegateRequest(1, 654, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeProcedureBody(TdProcedureBody node, TContext ctx)
        {            ExitNodeRoutineBody(node, ctx);
}        [DelegateRequest(1, 655, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitQualifiedAsteriskAll(TdQualifiedAsteriskAll node, TContext ctx)
        {            VisitQualifiedAsterisk(node, ctx);
}        [DelegateRequest(1, 655, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenQualifiedAsteriskAll(TdQualifiedAsteriskAll node, TContext ctx)
        {            BeforeChildrenQualifiedAsterisk(node, ctx);
}        [DelegateRequest(1, 655, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenQualifiedAsteriskAll(TdQualifiedAsteriskAll node, TContext ctx)
        {            AfterChildrenQualifiedAsterisk(node, ctx);
}        [DelegateRequest(1, 655, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeQualifiedAsteriskAll(TdQualifiedAsteriskAll node, TContext ctx)
        {            EnterNodeQualifiedAsterisk(node, ctx);
}        [DelegateRequest(1, 655, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeQualifiedAsteriskAll(TdQualifiedAsteriskAll node, TContext ctx)
        {            ExitNodeQualifiedAsterisk(node, ctx);
}        [DelegateRequest(1, 656, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitRdiffKeyword(TdRdiffKeyword node, TContext ctx)
        {            VisitRdiffLdiffKeyword(node, ctx);
}        [DelegateRequest(1, 656, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRdiffKeyword(TdRdiffKeyword node, TContext ctx)
        {            BeforeChildrenRdiffLdiffKeyword(node, ctx);
}        [DelegateRequest(1, 656, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRdiffKeyword(TdRdiffKeyword node, TContext ctx)
        {            AfterChildrenRdiffLdiffKeyword(node, ctx);
}        [DelegateRequest(1, 656, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRdiffKeyword(TdRdiffKeyword node, TContext ctx)
        {            EnterNodeRdiffLdiffKeyword(node, ctx);
}        [DelegateRequest(1, 656, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRdiffKeyword(TdRdiffKeyword node, TContext ctx)
        {            ExitNodeRdiffLdiffKeyword(node, ctx);
}        [DelegateRequest(1, 657, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitLdiffKeyword(TdLdiffKeyword node, TContext ctx)
        {            VisitRdiffLdiffKeyword(node, ctx);
}        [DelegateRequest(1, 657, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLdiffKeyword(TdLdiffKeyword node, TContext ctx)
        {            BeforeChildrenRdiffLdiffKeyword(node, ctx);
}        [DelegateRequest(1, 657, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLdiffKeyword(TdLdiffKeyword node, TContext ctx)
        {            AfterChildrenRdiffLdiffKeyword(node, ctx);
}        [DelegateRequest(1, 657, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLdiffKeyword(TdLdiffKeyword node, TContext ctx)
        {            EnterNodeRdiffLdiffKeyword(node, ctx);
}        [DelegateRequest(1, 657, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLdiffKeyword(TdLdiffKeyword node, TContext ctx)
        {            ExitNodeRdiffLdiffKeyword(node, ctx);
}        [DelegateRequest(1, 658, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitRenameAsKeyword(TdRenameAsKeyword node, TContext ctx)
        {            VisitRenameAsTo(node, ctx);
}        [DelegateRequest(1, 658, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRenameAsKeyword(TdRenameAsKeyword node, TContext ctx)
        {            BeforeChildrenRenameAsTo(node, ctx);
}        [DelegateRequest(1, 658, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRenameAsKeyword(TdRenameAsKeyword node, TContext ctx)
        {            AfterChildrenRenameAsTo(node, ctx);
}        [DelegateRequest(1, 658, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRenameAsKeyword(TdRenameAsKeyword node, TContext ctx)
        {            EnterNodeRenameAsTo(node, ctx);
}        [DelegateRequest(1, 658, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRenameAsKeyword(TdRenameAsKeyword node, TContext ctx)
        {            ExitNodeRenameAsTo(node, ctx);
}        [DelegateRequest(1, 659, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitRenameToKeyword(TdRenameToKeyword node, TContext ctx)
        {            VisitRenameAsTo(node, ctx);
}        [DelegateRequest(1, 659, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRenameToKeyword(TdRenameToKeyword node, TContext ctx)
        {            BeforeChildrenRenameAsTo(node, ctx);
}        [DelegateRequest(1, 659, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRenameToKeyword(TdRenameToKeyword node, TContext ctx)
        {            AfterChildrenRenameAsTo(node, ctx);
}        [DelegateRequest(1, 659, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRenameToKeyword(TdRenameToKeyword node, TContext ctx)
        {            EnterNodeRenameAsTo(node, ctx);
}        [DelegateRequest(1, 659, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRenameToKeyword(TdRenameToKeyword node, TContext ctx)
        {            ExitNodeRenameAsTo(node, ctx);
}        [DelegateRequest(1, 660, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitRenameMacro(TdRenameMacro node, TContext ctx)
        {            VisitDataDefinitionLanguage(node, ctx);
}        [DelegateRequest(1, 660, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRenameMacro(TdRenameMacro node, TContext ctx)
        {            BeforeChildrenDataDefinitionLanguage(node, ctx);
}        [DelegateRequest(1, 660, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRenameMacro(TdRenameMacro node, TContext ctx)
        {            AfterChildrenDataDefinitionLanguage(node, ctx);
}        [DelegateRequest(1, 660, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRenameMacro(TdRenameMacro node, TContext ctx)
        {            EnterNodeDataDefinitionLanguage(node, ctx);
}        [DelegateRequest(1, 660, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRenameMacro(TdRenameMacro node, TContext ctx)
        {            ExitNodeDataDefinitionLanguage(node, ctx);
}        [DelegateRequest(1, 661, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitRenameTable(TdRenameTable node, TContext ctx)
        {            VisitDataDefinitionLanguage(node, ctx);
}        [DelegateRequest(1, 661, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRenameTable(TdRenameTable node, TContext ctx)
        {            BeforeChildrenDataDefinitionLanguage(node, ctx);
}    }}
