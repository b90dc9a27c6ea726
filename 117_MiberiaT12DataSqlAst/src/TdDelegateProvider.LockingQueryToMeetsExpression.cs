#if TSQL_AST
#else
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Sql.Ast
{
    public abstract partial class TdDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
        [DelegateRequest(1, 544, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLockingQuery(Miberia.T12Data.Sql.Ast.TdLockingQuery node, TContext ctx) {
            this.EnterNodeQuery(node, ctx);
        }
        [DelegateRequest(1, 544, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLockingQuery(Miberia.T12Data.Sql.Ast.TdLockingQuery node, TContext ctx) {
            this.ExitNodeQuery(node, ctx);
        }
        [DelegateRequest(1, 545, VisitorRequest.Visit)]
        protected virtual void VisitLockingTransaction(Miberia.T12Data.Sql.Ast.TdLockingTransaction node, TContext ctx) {
            this.VisitStat(node, ctx);
        }
        [DelegateRequest(1, 545, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLockingTransaction(Miberia.T12Data.Sql.Ast.TdLockingTransaction node, TContext ctx) {
            this.BeforeChildrenStat(node, ctx);
        }
        [DelegateRequest(1, 545, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLockingTransaction(Miberia.T12Data.Sql.Ast.TdLockingTransaction node, TContext ctx) {
            this.AfterChildrenStat(node, ctx);
        }
        [DelegateRequest(1, 545, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLockingTransaction(Miberia.T12Data.Sql.Ast.TdLockingTransaction node, TContext ctx) {
            this.EnterNodeStat(node, ctx);
        }
        [DelegateRequest(1, 545, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLockingTransaction(Miberia.T12Data.Sql.Ast.TdLockingTransaction node, TContext ctx) {
            this.ExitNodeStat(node, ctx);
        }
        [DelegateRequest(1, 546, VisitorRequest.Visit)]
        protected virtual void VisitLockingAccessType(Miberia.T12Data.Sql.Ast.TdLockingAccessType node, TContext ctx) {
            this.VisitLockingType(node, ctx);
        }
        [DelegateRequest(1, 546, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLockingAccessType(Miberia.T12Data.Sql.Ast.TdLockingAccessType node, TContext ctx) {
            this.BeforeChildrenLockingType(node, ctx);
        }
        [DelegateRequest(1, 546, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLockingAccessType(Miberia.T12Data.Sql.Ast.TdLockingAccessType node, TContext ctx) {
            this.AfterChildrenLockingType(node, ctx);
        }
        [DelegateRequest(1, 546, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLockingAccessType(Miberia.T12Data.Sql.Ast.TdLockingAccessType node, TContext ctx) {
            this.EnterNodeLockingType(node, ctx);
        }
        [DelegateRequest(1, 546, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLockingAccessType(Miberia.T12Data.Sql.Ast.TdLockingAccessType node, TContext ctx) {
            this.ExitNodeLockingType(node, ctx);
        }
        [DelegateRequest(1, 547, VisitorRequest.Visit)]
        protected virtual void VisitLockingReadType(Miberia.T12Data.Sql.Ast.TdLockingReadType node, TContext ctx) {
            this.VisitLockingType(node, ctx);
        }
        [DelegateRequest(1, 547, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLockingReadType(Miberia.T12Data.Sql.Ast.TdLockingReadType node, TContext ctx) {
            this.BeforeChildrenLockingType(node, ctx);
        }
        [DelegateRequest(1, 547, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLockingReadType(Miberia.T12Data.Sql.Ast.TdLockingReadType node, TContext ctx) {
            this.AfterChildrenLockingType(node, ctx);
        }
        [DelegateRequest(1, 547, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLockingReadType(Miberia.T12Data.Sql.Ast.TdLockingReadType node, TContext ctx) {
            this.EnterNodeLockingType(node, ctx);
        }
        [DelegateRequest(1, 547, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLockingReadType(Miberia.T12Data.Sql.Ast.TdLockingReadType node, TContext ctx) {
            this.ExitNodeLockingType(node, ctx);
        }
        [DelegateRequest(1, 548, VisitorRequest.Visit)]
        protected virtual void VisitLockingWriteType(Miberia.T12Data.Sql.Ast.TdLockingWriteType node, TContext ctx) {
            this.VisitLockingType(node, ctx);
        }
        [DelegateRequest(1, 548, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLockingWriteType(Miberia.T12Data.Sql.Ast.TdLockingWriteType node, TContext ctx) {
            this.BeforeChildrenLockingType(node, ctx);
        }
        [DelegateRequest(1, 548, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLockingWriteType(Miberia.T12Data.Sql.Ast.TdLockingWriteType node, TContext ctx) {
            this.AfterChildrenLockingType(node, ctx);
        }
        [DelegateRequest(1, 548, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLockingWriteType(Miberia.T12Data.Sql.Ast.TdLockingWriteType node, TContext ctx) {
            this.EnterNodeLockingType(node, ctx);
        }
        [DelegateRequest(1, 548, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLockingWriteType(Miberia.T12Data.Sql.Ast.TdLockingWriteType node, TContext ctx) {
            this.ExitNodeLockingType(node, ctx);
        }
        [DelegateRequest(1, 549, VisitorRequest.Visit)]
        protected virtual void VisitLockingExclusiveType(Miberia.T12Data.Sql.Ast.TdLockingExclusiveType node, TContext ctx) {
            this.VisitLockingType(node, ctx);
        }
        [DelegateRequest(1, 549, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLockingExclusiveType(Miberia.T12Data.Sql.Ast.TdLockingExclusiveType node, TContext ctx) {
            this.BeforeChildrenLockingType(node, ctx);
        }
        [DelegateRequest(1, 549, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLockingExclusiveType(Miberia.T12Data.Sql.Ast.TdLockingExclusiveType node, TContext ctx) {
            this.AfterChildrenLockingType(node, ctx);
        }
        [DelegateRequest(1, 549, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLockingExclusiveType(Miberia.T12Data.Sql.Ast.TdLockingExclusiveType node, TContext ctx) {
            this.EnterNodeLockingType(node, ctx);
        }
        [DelegateRequest(1, 549, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLockingExclusiveType(Miberia.T12Data.Sql.Ast.TdLockingExclusiveType node, TContext ctx) {
            this.ExitNodeLockingType(node, ctx);
        }
        [DelegateRequest(1, 550, VisitorRequest.Visit)]
        protected virtual void VisitLockingExclType(Miberia.T12Data.Sql.Ast.TdLockingExclType node, TContext ctx) {
            this.VisitLockingType(node, ctx);
        }
        [DelegateRequest(1, 550, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLockingExclType(Miberia.T12Data.Sql.Ast.TdLockingExclType node, TContext ctx) {
            this.BeforeChildrenLockingType(node, ctx);
        }
        [DelegateRequest(1, 550, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLockingExclType(Miberia.T12Data.Sql.Ast.TdLockingExclType node, TContext ctx) {
            this.AfterChildrenLockingType(node, ctx);
        }
        [DelegateRequest(1, 550, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLockingExclType(Miberia.T12Data.Sql.Ast.TdLockingExclType node, TContext ctx) {
            this.EnterNodeLockingType(node, ctx);
        }
        [DelegateRequest(1, 550, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLockingExclType(Miberia.T12Data.Sql.Ast.TdLockingExclType node, TContext ctx) {
            this.ExitNodeLockingType(node, ctx);
        }
        [DelegateRequest(1, 551, VisitorRequest.Visit)]
        protected virtual void VisitLockingShareType(Miberia.T12Data.Sql.Ast.TdLockingShareType node, TContext ctx) {
            this.VisitLockingType(node, ctx);
        }
        [DelegateRequest(1, 551, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLockingShareType(Miberia.T12Data.Sql.Ast.TdLockingShareType node, TContext ctx) {
            this.BeforeChildrenLockingType(node, ctx);
        }
        [DelegateRequest(1, 551, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLockingShareType(Miberia.T12Data.Sql.Ast.TdLockingShareType node, TContext ctx) {
            this.AfterChildrenLockingType(node, ctx);
        }
        [DelegateRequest(1, 551, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLockingShareType(Miberia.T12Data.Sql.Ast.TdLockingShareType node, TContext ctx) {
            this.EnterNodeLockingType(node, ctx);
        }
        [DelegateRequest(1, 551, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLockingShareType(Miberia.T12Data.Sql.Ast.TdLockingShareType node, TContext ctx) {
            this.ExitNodeLockingType(node, ctx);
        }
        [DelegateRequest(1, 552, VisitorRequest.Visit)]
        protected virtual void VisitLockingLoadCommittedType(Miberia.T12Data.Sql.Ast.TdLockingLoadCommittedType node, TContext ctx) {
            this.VisitLockingType(node, ctx);
        }
        [DelegateRequest(1, 552, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLockingLoadCommittedType(Miberia.T12Data.Sql.Ast.TdLockingLoadCommittedType node, TContext ctx) {
            this.BeforeChildrenLockingType(node, ctx);
        }
        [DelegateRequest(1, 552, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLockingLoadCommittedType(Miberia.T12Data.Sql.Ast.TdLockingLoadCommittedType node, TContext ctx) {
            this.AfterChildrenLockingType(node, ctx);
        }
        [DelegateRequest(1, 552, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLockingLoadCommittedType(Miberia.T12Data.Sql.Ast.TdLockingLoadCommittedType node, TContext ctx) {
            this.EnterNodeLockingType(node, ctx);
        }
        [DelegateRequest(1, 552, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLockingLoadCommittedType(Miberia.T12Data.Sql.Ast.TdLockingLoadCommittedType node, TContext ctx) {
            this.ExitNodeLockingType(node, ctx);
        }
        [DelegateRequest(1, 553, VisitorRequest.Visit)]
        protected virtual void VisitLockKeyword(Miberia.T12Data.Sql.Ast.TdLockKeyword node, TContext ctx) {
            this.VisitLockOrLocking(node, ctx);
        }
        [DelegateRequest(1, 553, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLockKeyword(Miberia.T12Data.Sql.Ast.TdLockKeyword node, TContext ctx) {
            this.BeforeChildrenLockOrLocking(node, ctx);
        }
        [DelegateRequest(1, 553, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLockKeyword(Miberia.T12Data.Sql.Ast.TdLockKeyword node, TContext ctx) {
            this.AfterChildrenLockOrLocking(node, ctx);
        }
        [DelegateRequest(1, 553, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLockKeyword(Miberia.T12Data.Sql.Ast.TdLockKeyword node, TContext ctx) {
            this.EnterNodeLockOrLocking(node, ctx);
        }
        [DelegateRequest(1, 553, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLockKeyword(Miberia.T12Data.Sql.Ast.TdLockKeyword node, TContext ctx) {
            this.ExitNodeLockOrLocking(node, ctx);
        }
        [DelegateRequest(1, 554, VisitorRequest.Visit)]
        protected virtual void VisitLockingKeyword(Miberia.T12Data.Sql.Ast.TdLockingKeyword node, TContext ctx) {
            this.VisitLockOrLocking(node, ctx);
        }
        [DelegateRequest(1, 554, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLockingKeyword(Miberia.T12Data.Sql.Ast.TdLockingKeyword node, TContext ctx) {
            this.BeforeChildrenLockOrLocking(node, ctx);
        }
        [DelegateRequest(1, 554, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLockingKeyword(Miberia.T12Data.Sql.Ast.TdLockingKeyword node, TContext ctx) {
            this.AfterChildrenLockOrLocking(node, ctx);
        }
        [DelegateRequest(1, 554, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLockingKeyword(Miberia.T12Data.Sql.Ast.TdLockingKeyword node, TContext ctx) {
            this.EnterNodeLockOrLocking(node, ctx);
        }
        [DelegateRequest(1, 554, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLockingKeyword(Miberia.T12Data.Sql.Ast.TdLockingKeyword node, TContext ctx) {
            this.ExitNodeLockOrLocking(node, ctx);
        }
        [DelegateRequest(1, 555, VisitorRequest.Visit)]
        protected virtual void VisitLoggingErrors(Miberia.T12Data.Sql.Ast.TdLoggingErrors node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 555, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLoggingErrors(Miberia.T12Data.Sql.Ast.TdLoggingErrors node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 555, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLoggingErrors(Miberia.T12Data.Sql.Ast.TdLoggingErrors node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 555, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLoggingErrors(Miberia.T12Data.Sql.Ast.TdLoggingErrors node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 555, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLoggingErrors(Miberia.T12Data.Sql.Ast.TdLoggingErrors node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 556, VisitorRequest.Visit)]
        protected virtual void VisitLoggingWith(Miberia.T12Data.Sql.Ast.TdLoggingWith node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 556, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLoggingWith(Miberia.T12Data.Sql.Ast.TdLoggingWith node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 556, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLoggingWith(Miberia.T12Data.Sql.Ast.TdLoggingWith node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 556, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLoggingWith(Miberia.T12Data.Sql.Ast.TdLoggingWith node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 556, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLoggingWith(Miberia.T12Data.Sql.Ast.TdLoggingWith node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 557, VisitorRequest.Visit)]
        protected virtual void VisitMacroArgument(Miberia.T12Data.Sql.Ast.TdMacroArgument node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 557, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMacroArgument(Miberia.T12Data.Sql.Ast.TdMacroArgument node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 557, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMacroArgument(Miberia.T12Data.Sql.Ast.TdMacroArgument node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 557, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMacroArgument(Miberia.T12Data.Sql.Ast.TdMacroArgument node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 557, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMacroArgument(Miberia.T12Data.Sql.Ast.TdMacroArgument node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 558, VisitorRequest.Visit)]
        protected virtual void VisitMacroArgumentAttributes(Miberia.T12Data.Sql.Ast.TdMacroArgumentAttributes node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 558, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMacroArgumentAttributes(Miberia.T12Data.Sql.Ast.TdMacroArgumentAttributes node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 558, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMacroArgumentAttributes(Miberia.T12Data.Sql.Ast.TdMacroArgumentAttributes node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 558, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMacroArgumentAttributes(Miberia.T12Data.Sql.Ast.TdMacroArgumentAttributes node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 558, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMacroArgumentAttributes(Miberia.T12Data.Sql.Ast.TdMacroArgumentAttributes node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 559, VisitorRequest.Visit)]
        protected virtual void VisitMacroColumns(Miberia.T12Data.Sql.Ast.TdMacroColumns node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 559, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMacroColumns(Miberia.T12Data.Sql.Ast.TdMacroColumns node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 559, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMacroColumns(Miberia.T12Data.Sql.Ast.TdMacroColumns node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 559, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMacroColumns(Miberia.T12Data.Sql.Ast.TdMacroColumns node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 559, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMacroColumns(Miberia.T12Data.Sql.Ast.TdMacroColumns node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 560, VisitorRequest.Visit)]
        protected virtual void VisitMeetsExpression(Miberia.T12Data.Sql.Ast.TdMeetsExpression node, TContext ctx) {
            this.VisitExpr(node, ctx);
        }
        [DelegateRequest(1, 560, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMeetsExpression(Miberia.T12Data.Sql.Ast.TdMeetsExpression node, TContext ctx) {
            this.BeforeChildrenExpr(node, ctx);
        }
        [DelegateRequest(1, 560, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMeetsExpression(Miberia.T12Data.Sql.Ast.TdMeetsExpression node, TContext ctx) {
            this.AfterChildrenExpr(node, ctx);
        }
    }
}
#endif
