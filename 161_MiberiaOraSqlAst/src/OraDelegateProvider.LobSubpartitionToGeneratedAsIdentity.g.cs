using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast {
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext> {
        
        /// <remarks>
        /// EvalOrder=282
        /// </remarks>
        [DelegateRequest(1, 282, VisitorRequest.Visit)]
        protected virtual void VisitLobSubpartition(OraLobSubpartition node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=282
        /// </remarks>
        [DelegateRequest(1, 282, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLobSubpartition(OraLobSubpartition node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=282
        /// </remarks>
        [DelegateRequest(1, 282, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLobSubpartition(OraLobSubpartition node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=282
        /// </remarks>
        [DelegateRequest(1, 282, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLobSubpartition(OraLobSubpartition node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=282
        /// </remarks>
        [DelegateRequest(1, 282, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLobSubpartition(OraLobSubpartition node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=283
        /// </remarks>
        [DelegateRequest(1, 283, VisitorRequest.Visit)]
        protected virtual void VisitAccessParameters(OraAccessParameters node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=283
        /// </remarks>
        [DelegateRequest(1, 283, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAccessParameters(OraAccessParameters node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=283
        /// </remarks>
        [DelegateRequest(1, 283, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAccessParameters(OraAccessParameters node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=283
        /// </remarks>
        [DelegateRequest(1, 283, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAccessParameters(OraAccessParameters node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=283
        /// </remarks>
        [DelegateRequest(1, 283, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAccessParameters(OraAccessParameters node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=284
        /// </remarks>
        [DelegateRequest(1, 284, VisitorRequest.Visit)]
        protected virtual void VisitAllPrimaryUniqueForeignItem(OraAllPrimaryUniqueForeignItem node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=284
        /// </remarks>
        [DelegateRequest(1, 284, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAllPrimaryUniqueForeignItem(OraAllPrimaryUniqueForeignItem node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=284
        /// </remarks>
        [DelegateRequest(1, 284, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAllPrimaryUniqueForeignItem(OraAllPrimaryUniqueForeignItem node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=284
        /// </remarks>
        [DelegateRequest(1, 284, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAllPrimaryUniqueForeignItem(OraAllPrimaryUniqueForeignItem node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=284
        /// </remarks>
        [DelegateRequest(1, 284, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAllPrimaryUniqueForeignItem(OraAllPrimaryUniqueForeignItem node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=285
        /// </remarks>
        [DelegateRequest(1, 285, VisitorRequest.Visit)]
        protected virtual void VisitAsExpressionColumnOption(OraAsExpressionColumnOption node, TContext ctx) {
            this.VisitGeneratedClauseValue(((SqlGeneratedClauseValue)(node)), ctx);
        }
        
        /// <remarks>
        /// EvalOrder=285
        /// </remarks>
        [DelegateRequest(1, 285, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAsExpressionColumnOption(OraAsExpressionColumnOption node, TContext ctx) {
            this.BeforeChildrenGeneratedClauseValue(((SqlGeneratedClauseValue)(node)), ctx);
        }
        
        /// <remarks>
        /// EvalOrder=285
        /// </remarks>
        [DelegateRequest(1, 285, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAsExpressionColumnOption(OraAsExpressionColumnOption node, TContext ctx) {
            this.AfterChildrenGeneratedClauseValue(((SqlGeneratedClauseValue)(node)), ctx);
        }
        
        /// <remarks>
        /// EvalOrder=285
        /// </remarks>
        [DelegateRequest(1, 285, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAsExpressionColumnOption(OraAsExpressionColumnOption node, TContext ctx) {
            this.EnterNodeGeneratedClauseValue(((SqlGeneratedClauseValue)(node)), ctx);
        }
        
        /// <remarks>
        /// EvalOrder=285
        /// </remarks>
        [DelegateRequest(1, 285, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAsExpressionColumnOption(OraAsExpressionColumnOption node, TContext ctx) {
            this.ExitNodeGeneratedClauseValue(((SqlGeneratedClauseValue)(node)), ctx);
        }
        
        /// <remarks>
        /// EvalOrder=286
        /// </remarks>
        [DelegateRequest(1, 286, VisitorRequest.Visit)]
        protected virtual void VisitAsSubqueryClause(OraAsSubqueryClause node, TContext ctx) {
            this.VisitAsSubqueryClause(((SqlAsSubqueryClause)(node)), ctx);
        }
        
        /// <remarks>
        /// EvalOrder=286
        /// </remarks>
        [DelegateRequest(1, 286, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAsSubqueryClause(OraAsSubqueryClause node, TContext ctx) {
            this.BeforeChildrenAsSubqueryClause(((SqlAsSubqueryClause)(node)), ctx);
        }
        
        /// <remarks>
        /// EvalOrder=286
        /// </remarks>
        [DelegateRequest(1, 286, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAsSubqueryClause(OraAsSubqueryClause node, TContext ctx) {
            this.AfterChildrenAsSubqueryClause(((SqlAsSubqueryClause)(node)), ctx);
        }
        
        /// <remarks>
        /// EvalOrder=286
        /// </remarks>
        [DelegateRequest(1, 286, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAsSubqueryClause(OraAsSubqueryClause node, TContext ctx) {
            this.EnterNodeAsSubqueryClause(((SqlAsSubqueryClause)(node)), ctx);
        }
        
        /// <remarks>
        /// EvalOrder=286
        /// </remarks>
        [DelegateRequest(1, 286, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAsSubqueryClause(OraAsSubqueryClause node, TContext ctx) {
            this.ExitNodeAsSubqueryClause(((SqlAsSubqueryClause)(node)), ctx);
        }
        
        /// <remarks>
        /// EvalOrder=287
        /// </remarks>
        [DelegateRequest(1, 287, VisitorRequest.Visit)]
        protected virtual void VisitBinaryXml(OraBinaryXml node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=287
        /// </remarks>
        [DelegateRequest(1, 287, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBinaryXml(OraBinaryXml node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=287
        /// </remarks>
        [DelegateRequest(1, 287, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBinaryXml(OraBinaryXml node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=287
        /// </remarks>
        [DelegateRequest(1, 287, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBinaryXml(OraBinaryXml node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=287
        /// </remarks>
        [DelegateRequest(1, 287, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBinaryXml(OraBinaryXml node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=288
        /// </remarks>
        [DelegateRequest(1, 288, VisitorRequest.Visit)]
        protected virtual void VisitColumnAsExpr(OraColumnAsExpr node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=288
        /// </remarks>
        [DelegateRequest(1, 288, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnAsExpr(OraColumnAsExpr node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=288
        /// </remarks>
        [DelegateRequest(1, 288, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnAsExpr(OraColumnAsExpr node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=288
        /// </remarks>
        [DelegateRequest(1, 288, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnAsExpr(OraColumnAsExpr node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=288
        /// </remarks>
        [DelegateRequest(1, 288, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnAsExpr(OraColumnAsExpr node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=289
        /// </remarks>
        [DelegateRequest(1, 289, VisitorRequest.Visit)]
        protected virtual void VisitColumnConstraintSequence(OraColumnConstraintSequence node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=289
        /// </remarks>
        [DelegateRequest(1, 289, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnConstraintSequence(OraColumnConstraintSequence node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=289
        /// </remarks>
        [DelegateRequest(1, 289, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnConstraintSequence(OraColumnConstraintSequence node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=289
        /// </remarks>
        [DelegateRequest(1, 289, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnConstraintSequence(OraColumnConstraintSequence node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=289
        /// </remarks>
        [DelegateRequest(1, 289, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnConstraintSequence(OraColumnConstraintSequence node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=290
        /// </remarks>
        [DelegateRequest(1, 290, VisitorRequest.Visit)]
        protected virtual void VisitColumnEncrypt(OraColumnEncrypt node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=290
        /// </remarks>
        [DelegateRequest(1, 290, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnEncrypt(OraColumnEncrypt node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=290
        /// </remarks>
        [DelegateRequest(1, 290, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnEncrypt(OraColumnEncrypt node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=290
        /// </remarks>
        [DelegateRequest(1, 290, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnEncrypt(OraColumnEncrypt node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=290
        /// </remarks>
        [DelegateRequest(1, 290, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnEncrypt(OraColumnEncrypt node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=291
        /// </remarks>
        [DelegateRequest(1, 291, VisitorRequest.Visit)]
        protected virtual void VisitColumnNoLog(OraColumnNoLog node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=291
        /// </remarks>
        [DelegateRequest(1, 291, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnNoLog(OraColumnNoLog node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=291
        /// </remarks>
        [DelegateRequest(1, 291, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnNoLog(OraColumnNoLog node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=291
        /// </remarks>
        [DelegateRequest(1, 291, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnNoLog(OraColumnNoLog node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=291
        /// </remarks>
        [DelegateRequest(1, 291, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnNoLog(OraColumnNoLog node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=292
        /// </remarks>
        [DelegateRequest(1, 292, VisitorRequest.Visit)]
        protected virtual void VisitCtasColumnName(OraCtasColumnName node, TContext ctx) {
            this.VisitName(((SqlName)(node)), ctx);
        }
        
        /// <remarks>
        /// EvalOrder=292
        /// </remarks>
        [DelegateRequest(1, 292, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCtasColumnName(OraCtasColumnName node, TContext ctx) {
            this.BeforeChildrenName(((SqlName)(node)), ctx);
        }
        
        /// <remarks>
        /// EvalOrder=292
        /// </remarks>
        [DelegateRequest(1, 292, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCtasColumnName(OraCtasColumnName node, TContext ctx) {
            this.AfterChildrenName(((SqlName)(node)), ctx);
        }
        
        /// <remarks>
        /// EvalOrder=292
        /// </remarks>
        [DelegateRequest(1, 292, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCtasColumnName(OraCtasColumnName node, TContext ctx) {
            this.EnterNodeName(((SqlName)(node)), ctx);
        }
        
        /// <remarks>
        /// EvalOrder=292
        /// </remarks>
        [DelegateRequest(1, 292, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCtasColumnName(OraCtasColumnName node, TContext ctx) {
            this.ExitNodeName(((SqlName)(node)), ctx);
        }
        
        /// <remarks>
        /// EvalOrder=293
        /// </remarks>
        [DelegateRequest(1, 293, VisitorRequest.Visit)]
        protected virtual void VisitDefaultClause(OraDefaultClause node, TContext ctx) {
            this.VisitDefaultClause(((SqlDefaultClause)(node)), ctx);
        }
        
        /// <remarks>
        /// EvalOrder=293
        /// </remarks>
        [DelegateRequest(1, 293, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefaultClause(OraDefaultClause node, TContext ctx) {
            this.BeforeChildrenDefaultClause(((SqlDefaultClause)(node)), ctx);
        }
        
        /// <remarks>
        /// EvalOrder=293
        /// </remarks>
        [DelegateRequest(1, 293, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefaultClause(OraDefaultClause node, TContext ctx) {
            this.AfterChildrenDefaultClause(((SqlDefaultClause)(node)), ctx);
        }
        
        /// <remarks>
        /// EvalOrder=293
        /// </remarks>
        [DelegateRequest(1, 293, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefaultClause(OraDefaultClause node, TContext ctx) {
            this.EnterNodeDefaultClause(((SqlDefaultClause)(node)), ctx);
        }
        
        /// <remarks>
        /// EvalOrder=293
        /// </remarks>
        [DelegateRequest(1, 293, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefaultClause(OraDefaultClause node, TContext ctx) {
            this.ExitNodeDefaultClause(((SqlDefaultClause)(node)), ctx);
        }
        
        /// <remarks>
        /// EvalOrder=294
        /// </remarks>
        [DelegateRequest(1, 294, VisitorRequest.Visit)]
        protected virtual void VisitEnableDisableClause(OraEnableDisableClause node, TContext ctx) {
            this.VisitClause(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=294
        /// </remarks>
        [DelegateRequest(1, 294, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEnableDisableClause(OraEnableDisableClause node, TContext ctx) {
            this.BeforeChildrenClause(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=294
        /// </remarks>
        [DelegateRequest(1, 294, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEnableDisableClause(OraEnableDisableClause node, TContext ctx) {
            this.AfterChildrenClause(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=294
        /// </remarks>
        [DelegateRequest(1, 294, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEnableDisableClause(OraEnableDisableClause node, TContext ctx) {
            this.EnterNodeClause(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=294
        /// </remarks>
        [DelegateRequest(1, 294, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEnableDisableClause(OraEnableDisableClause node, TContext ctx) {
            this.ExitNodeClause(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=295
        /// </remarks>
        [DelegateRequest(1, 295, VisitorRequest.Visit)]
        protected virtual void VisitEncryptionSpec(OraEncryptionSpec node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=295
        /// </remarks>
        [DelegateRequest(1, 295, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEncryptionSpec(OraEncryptionSpec node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=295
        /// </remarks>
        [DelegateRequest(1, 295, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEncryptionSpec(OraEncryptionSpec node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=295
        /// </remarks>
        [DelegateRequest(1, 295, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEncryptionSpec(OraEncryptionSpec node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=295
        /// </remarks>
        [DelegateRequest(1, 295, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEncryptionSpec(OraEncryptionSpec node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=296
        /// </remarks>
        [DelegateRequest(1, 296, VisitorRequest.Visit)]
        protected virtual void VisitFileWithClobOrBinaryAndLobParameter(OraFileWithClobOrBinaryAndLobParameter node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=296
        /// </remarks>
        [DelegateRequest(1, 296, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFileWithClobOrBinaryAndLobParameter(OraFileWithClobOrBinaryAndLobParameter node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=296
        /// </remarks>
        [DelegateRequest(1, 296, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFileWithClobOrBinaryAndLobParameter(OraFileWithClobOrBinaryAndLobParameter node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=296
        /// </remarks>
        [DelegateRequest(1, 296, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFileWithClobOrBinaryAndLobParameter(OraFileWithClobOrBinaryAndLobParameter node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=296
        /// </remarks>
        [DelegateRequest(1, 296, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFileWithClobOrBinaryAndLobParameter(OraFileWithClobOrBinaryAndLobParameter node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=297
        /// </remarks>
        [DelegateRequest(1, 297, VisitorRequest.Visit)]
        protected virtual void VisitForeignKey(OraForeignKey node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=297
        /// </remarks>
        [DelegateRequest(1, 297, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForeignKey(OraForeignKey node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=297
        /// </remarks>
        [DelegateRequest(1, 297, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForeignKey(OraForeignKey node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=297
        /// </remarks>
        [DelegateRequest(1, 297, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForeignKey(OraForeignKey node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=297
        /// </remarks>
        [DelegateRequest(1, 297, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForeignKey(OraForeignKey node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=298
        /// </remarks>
        [DelegateRequest(1, 298, VisitorRequest.Visit)]
        protected virtual void VisitForExchange(OraForExchange node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=298
        /// </remarks>
        [DelegateRequest(1, 298, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForExchange(OraForExchange node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=298
        /// </remarks>
        [DelegateRequest(1, 298, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForExchange(OraForExchange node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=298
        /// </remarks>
        [DelegateRequest(1, 298, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForExchange(OraForExchange node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=298
        /// </remarks>
        [DelegateRequest(1, 298, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForExchange(OraForExchange node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <remarks>
        /// EvalOrder=299
        /// </remarks>
        [DelegateRequest(1, 299, VisitorRequest.Visit)]
        protected virtual void VisitGeneratedAsIdentity(OraGeneratedAsIdentity node, TContext ctx) {
            this.VisitGeneratedAsIdentity(((SqlGeneratedAsIdentity)(node)), ctx);
        }
    }
}
