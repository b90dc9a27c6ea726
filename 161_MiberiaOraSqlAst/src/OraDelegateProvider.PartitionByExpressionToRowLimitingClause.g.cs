namespace Miberia.Ora.Sql.Ast
{
    using static Zenletia.Common.Tools.DelegateProviderBase;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    public abstract partial class OraDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {

        /// <summary>
        /// Kind 1058 is shared by all five hooks below; the attribute's id and VisitorRequest
        /// together pick which hook the visitor runs, so an override must keep the same id and
        /// request value or it will not be reached.
        /// </summary>
        [DelegateRequest(1058, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitionByExpression(OraPartitionByExpression node, TContext ctx)
        {
            // With no override, a PartitionByExpression gets exactly the generic compound
            // handling, so code written for compound nodes also runs here.
            this.BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// After-children hooks run once the node's children are done; overriding one without
        /// calling the base skips the compound handling for this node.
        /// </summary>
        [DelegateRequest(1058, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitionByExpression(OraPartitionByExpression node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Enter and exit hooks are separate requests from before and after children, and each
        /// passes on to its own compound counterpart, never to a sibling hook.
        /// </summary>
        [DelegateRequest(1058, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitionByExpression(OraPartitionByExpression node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1058, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitionByExpression(OraPartitionByExpression node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Every hook of one node kind carries the same id (1059 here), and each kind has its own
        /// id, so a copied hook must get its id changed too or it lands on the wrong node kind.
        /// </summary>
        [DelegateRequest(1059, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitReferenceModel(OraReferenceModel node, TContext ctx)
        {
            // The node goes in without a cast, which works as long as OraReferenceModel is usable
            // as the compound parameter type; the base overload then picks the call.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1059, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReferenceModel(OraReferenceModel node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1059, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReferenceModel(OraReferenceModel node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1059, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReferenceModel(OraReferenceModel node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1059, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReferenceModel(OraReferenceModel node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        [DelegateRequest(1060, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitReturnRowClause(OraReturnRowClause node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1060, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReturnRowClause(OraReturnRowClause node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1060, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReturnRowClause(OraReturnRowClause node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1060, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReturnRowClause(OraReturnRowClause node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1060, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReturnRowClause(OraReturnRowClause node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The single-column FOR loop, IN and LIKE kinds (1061 to 1063) all fall back to compound
        /// handling and are not told apart unless a subclass overrides them.
        /// </summary>
        [DelegateRequest(1061, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSingleColumnForLoop(OraSingleColumnForLoop node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1061, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSingleColumnForLoop(OraSingleColumnForLoop node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1061, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSingleColumnForLoop(OraSingleColumnForLoop node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1061, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSingleColumnForLoop(OraSingleColumnForLoop node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1061, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSingleColumnForLoop(OraSingleColumnForLoop node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        [DelegateRequest(1062, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSingleColumnIn(OraSingleColumnIn node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1062, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSingleColumnIn(OraSingleColumnIn node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1062, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSingleColumnIn(OraSingleColumnIn node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1062, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSingleColumnIn(OraSingleColumnIn node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1062, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSingleColumnIn(OraSingleColumnIn node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        [DelegateRequest(1063, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSingleColumnLike(OraSingleColumnLike node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1063, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSingleColumnLike(OraSingleColumnLike node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1063, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSingleColumnLike(OraSingleColumnLike node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1063, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSingleColumnLike(OraSingleColumnLike node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1063, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSingleColumnLike(OraSingleColumnLike node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// OraUntilCondition has no special default; it falls back to compound handling like the
        /// kinds above.
        /// </summary>
        [DelegateRequest(1064, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitUntilCondition(OraUntilCondition node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1064, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUntilCondition(OraUntilCondition node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1064, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUntilCondition(OraUntilCondition node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1064, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUntilCondition(OraUntilCondition node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1064, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUntilCondition(OraUntilCondition node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        [DelegateRequest(1065, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitAnalyticClause(OraAnalyticClause node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1065, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAnalyticClause(OraAnalyticClause node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1065, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAnalyticClause(OraAnalyticClause node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1065, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAnalyticClause(OraAnalyticClause node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1065, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAnalyticClause(OraAnalyticClause node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// From here on some kinds hand off to a typed base hook and not the compound one. The
        /// explicit cast picks the SqlConnectBy overload; without it the call would resolve back to
        /// this OraConnectBy override and recurse forever.
        /// </summary>
        [DelegateRequest(1066, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitConnectBy(OraConnectBy node, TContext ctx)
        {
            // This calls the base VisitConnectBy for SqlConnectBy, so a subclass that overrides
            // only the SQL-level hook still sees Oracle CONNECT BY nodes.
            this.VisitConnectBy((Miberia.AnsiSql.AST.SqlConnectBy)(node), ctx);
        }

        [DelegateRequest(1066, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConnectBy(OraConnectBy node, TContext ctx)
        {
            this.BeforeChildrenConnectBy((Miberia.AnsiSql.AST.SqlConnectBy)(node), ctx);
        }

        [DelegateRequest(1066, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConnectBy(OraConnectBy node, TContext ctx)
        {
            this.AfterChildrenConnectBy((Miberia.AnsiSql.AST.SqlConnectBy)(node), ctx);
        }

        [DelegateRequest(1066, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConnectBy(OraConnectBy node, TContext ctx)
        {
            this.EnterNodeConnectBy((Miberia.AnsiSql.AST.SqlConnectBy)(node), ctx);
        }

        [DelegateRequest(1066, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeConnectBy(OraConnectBy node, TContext ctx)
        {
            this.ExitNodeConnectBy((Miberia.AnsiSql.AST.SqlConnectBy)(node), ctx);
        }

        /// <summary>
        /// OraNestedQuery is handled as a SqlSetQuery, not a compound, so set-query logic in the
        /// base class also runs for Oracle nested queries.
        /// </summary>
        [DelegateRequest(1067, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitNestedQuery(OraNestedQuery node, TContext ctx)
        {
            // The cast to SqlSetQuery makes the call resolve to the base set-query hook; the
            // method name differs, so the cast is what picks the parameter type.
            this.VisitSetQuery((Miberia.AnsiSql.AST.SqlSetQuery)(node), ctx);
        }

        [DelegateRequest(1067, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNestedQuery(OraNestedQuery node, TContext ctx)
        {
            this.BeforeChildrenSetQuery((Miberia.AnsiSql.AST.SqlSetQuery)(node), ctx);
        }

        [DelegateRequest(1067, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNestedQuery(OraNestedQuery node, TContext ctx)
        {
            this.AfterChildrenSetQuery((Miberia.AnsiSql.AST.SqlSetQuery)(node), ctx);
        }

        [DelegateRequest(1067, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNestedQuery(OraNestedQuery node, TContext ctx)
        {
            this.EnterNodeSetQuery((Miberia.AnsiSql.AST.SqlSetQuery)(node), ctx);
        }

        [DelegateRequest(1067, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNestedQuery(OraNestedQuery node, TContext ctx)
        {
            this.ExitNodeSetQuery((Miberia.AnsiSql.AST.SqlSetQuery)(node), ctx);
        }

        [DelegateRequest(1068, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitOnConditionOrUsing(OraOnConditionOrUsing node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1068, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnConditionOrUsing(OraOnConditionOrUsing node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1068, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnConditionOrUsing(OraOnConditionOrUsing node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1068, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnConditionOrUsing(OraOnConditionOrUsing node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1068, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnConditionOrUsing(OraOnConditionOrUsing node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The name and parameter count match the base OrderBy hook, so the call below depends on
        /// the cast to choose the SqlOrderBy overload; drop it and the method calls itself.
        /// </summary>
        [DelegateRequest(1069, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitOrderBy(OraOrderBy node, TContext ctx)
        {
            // Oracle ORDER BY goes to the generic SQL ORDER BY handling, so the same logic applies
            // to both dialects unless this is overridden.
            this.VisitOrderBy((Miberia.AnsiSql.AST.SqlOrderBy)(node), ctx);
        }

        [DelegateRequest(1069, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOrderBy(OraOrderBy node, TContext ctx)
        {
            this.BeforeChildrenOrderBy((Miberia.AnsiSql.AST.SqlOrderBy)(node), ctx);
        }

        [DelegateRequest(1069, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOrderBy(OraOrderBy node, TContext ctx)
        {
            this.AfterChildrenOrderBy((Miberia.AnsiSql.AST.SqlOrderBy)(node), ctx);
        }

        [DelegateRequest(1069, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOrderBy(OraOrderBy node, TContext ctx)
        {
            this.EnterNodeOrderBy((Miberia.AnsiSql.AST.SqlOrderBy)(node), ctx);
        }

        [DelegateRequest(1069, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOrderBy(OraOrderBy node, TContext ctx)
        {
            this.ExitNodeOrderBy((Miberia.AnsiSql.AST.SqlOrderBy)(node), ctx);
        }

        /// <summary>
        /// The windowed ORDER BY clause is a separate kind from plain OraOrderBy (1069) and gets
        /// compound handling, not the OrderBy hooks.
        /// </summary>
        [DelegateRequest(1070, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitOrderByClauseWithWindowingClause(OraOrderByClauseWithWindowingClause node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1070, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOrderByClauseWithWindowingClause(OraOrderByClauseWithWindowingClause node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1070, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOrderByClauseWithWindowingClause(OraOrderByClauseWithWindowingClause node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1070, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOrderByClauseWithWindowingClause(OraOrderByClauseWithWindowingClause node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1070, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOrderByClauseWithWindowingClause(OraOrderByClauseWithWindowingClause node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        [DelegateRequest(1071, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitOverAnalyticClause(OraOverAnalyticClause node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1071, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOverAnalyticClause(OraOverAnalyticClause node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1071, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOverAnalyticClause(OraOverAnalyticClause node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1071, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOverAnalyticClause(OraOverAnalyticClause node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1071, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOverAnalyticClause(OraOverAnalyticClause node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// OverAnalyticClauseExpr is handled as a plain SqlExpr, while the OverAnalyticClause kind
        /// (1071) above is handled as a compound; the two kinds do not share defaults.
        /// </summary>
        [DelegateRequest(1072, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitOverAnalyticClauseExpr(OraOverAnalyticClauseExpr node, TContext ctx)
        {
            // The cast to SqlExpr picks the base expression hook, so expression-wide handling in
            // the base class also covers this node.
            this.VisitExpr((Miberia.AnsiSql.AST.SqlExpr)(node), ctx);
        }

        [DelegateRequest(1072, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOverAnalyticClauseExpr(OraOverAnalyticClauseExpr node, TContext ctx)
        {
            this.BeforeChildrenExpr((Miberia.AnsiSql.AST.SqlExpr)(node), ctx);
        }

        [DelegateRequest(1072, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOverAnalyticClauseExpr(OraOverAnalyticClauseExpr node, TContext ctx)
        {
            this.AfterChildrenExpr((Miberia.AnsiSql.AST.SqlExpr)(node), ctx);
        }

        [DelegateRequest(1072, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOverAnalyticClauseExpr(OraOverAnalyticClauseExpr node, TContext ctx)
        {
            this.EnterNodeExpr((Miberia.AnsiSql.AST.SqlExpr)(node), ctx);
        }

        [DelegateRequest(1072, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOverAnalyticClauseExpr(OraOverAnalyticClauseExpr node, TContext ctx)
        {
            this.ExitNodeExpr((Miberia.AnsiSql.AST.SqlExpr)(node), ctx);
        }

        [DelegateRequest(1073, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitOverWindowPartitionClause(OraOverWindowPartitionClause node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1073, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOverWindowPartitionClause(OraOverWindowPartitionClause node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1073, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOverWindowPartitionClause(OraOverWindowPartitionClause node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1073, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOverWindowPartitionClause(OraOverWindowPartitionClause node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1073, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOverWindowPartitionClause(OraOverWindowPartitionClause node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        [DelegateRequest(1074, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitQueryPartitionClause(OraQueryPartitionClause node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1074, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenQueryPartitionClause(OraQueryPartitionClause node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1074, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenQueryPartitionClause(OraQueryPartitionClause node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1074, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeQueryPartitionClause(OraQueryPartitionClause node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1074, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeQueryPartitionClause(OraQueryPartitionClause node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// OraRowLimitingClause is handled as a SqlSelectBodyClause, so handling meant for
        /// select-body clauses also runs for Oracle row limiting.
        /// </summary>
        [DelegateRequest(1075, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitRowLimitingClause(OraRowLimitingClause node, TContext ctx)
        {
            // The cast to SqlSelectBodyClause picks the base overload; the call does not return to
            // this method.
            this.VisitSelectBodyClause((Miberia.AnsiSql.AST.SqlSelectBodyClause)(node), ctx);
        }

        /// <summary>
        /// The before-children hook for kind 1075 goes through the same select-body-clause path as
        /// the visit hook, so both stay consistent for this kind.
        /// </summary>
        [DelegateRequest(1075, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowLimitingClause(OraRowLimitingClause node, TContext ctx)
        {
            this.BeforeChildrenSelectBodyClause((Miberia.AnsiSql.AST.SqlSelectBodyClause)(node), ctx);
        }
    }

}
