/*
 * Supplies default hooks for a set of Oracle syntax nodes, so that a visitor built on
 * OraDelegateProvider treats each node as a more general kind unless a subclass overrides that
 * node's own hook. Every hook carries a DelegateRequestAttribute. Its second argument is shared by
 * the five hooks of one node type, and its third names the request: Visit, BeforeChildren,
 * AfterChildren, EnterNode or ExitNode. Each hook passes the same node and context to the hook of
 * the same request on a more general kind, such as Expr, Compound, CastSpecification,
 * EmptyMultiset or ExtractKeywordBase. The calls go through this rather than base, so overriding a
 * general hook also changes what happens for every node here that forwards to it.
 */
namespace Miberia.Ora.Sql.Ast
{
    using static Zenletia.Common.Tools.DelegateProviderBase;
    
    
    /// <summary>
    ///  Provides default visiting behavior over a <see cref="T:Miberia.Ora.Sql.Ast.OraDelegateProvider`1" />.
    /// </summary>
    /// <seealso cref="T:Miberia.AnsiSql.AST.SqlDelegateProvider`1" />
    public abstract partial class OraDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
        
        /// <summary>
        /// ExitNode hook for OraJsonArrayAggFunction, tagged 719, which forwards to ExitNodeExpr. A
        /// subclass that overrides only ExitNodeExpr therefore still receives JSON array aggregates
        /// at this point without declaring anything for them.
        /// </summary>
        [DelegateRequestAttribute(1, 719, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonArrayAggFunction(OraJsonArrayAggFunction node, TContext ctx)
        {
            // The context is handed on unchanged, so any state a subclass keeps in TContext is the
            // same object the Expr-level hook reads and writes.
            this.ExitNodeExpr(node, ctx);
        }
        
        /// <summary>
        /// The five hooks tagged 720 treat OraJsonObjectAggFunction as a plain expression.
        /// Overriding only some of them leaves the others on the Expr defaults, so paired hooks
        /// that keep matching state in the context, such as EnterNode and ExitNode, get out of step
        /// if just one is replaced.
        /// </summary>
        [DelegateRequestAttribute(1, 720, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitJsonObjectAggFunction(OraJsonObjectAggFunction node, TContext ctx)
        {
            this.VisitExpr(node, ctx);
        }
        
        /// <summary>
        /// BeforeChildren and AfterChildren are requests of their own, separate from EnterNode and
        /// ExitNode. Each of them forwards only to its counterpart of the same request, never to
        /// one of the others.
        /// </summary>
        [DelegateRequestAttribute(1, 720, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonObjectAggFunction(OraJsonObjectAggFunction node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }
        
        /// <summary>
        /// Any override of this hook can still call the default to keep the Expr behaviour, since
        /// the default does nothing beyond forwarding.
        /// </summary>
        [DelegateRequestAttribute(1, 720, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonObjectAggFunction(OraJsonObjectAggFunction node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 720, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonObjectAggFunction(OraJsonObjectAggFunction node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 720, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonObjectAggFunction(OraJsonObjectAggFunction node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }
        
        /// <summary>
        /// OraJsonPrettyClause goes to the Compound hooks, not the Expr hooks used by the aggregate
        /// functions around it. Code that collects expressions through the Expr hooks therefore
        /// does not receive this clause through these defaults.
        /// </summary>
        [DelegateRequestAttribute(1, 721, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitJsonPrettyClause(OraJsonPrettyClause node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        
        /// <summary>
        /// The request kind is kept along the chain: a BeforeChildren request for the clause
        /// reaches only BeforeChildrenCompound.
        /// </summary>
        [DelegateRequestAttribute(1, 721, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonPrettyClause(OraJsonPrettyClause node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 721, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonPrettyClause(OraJsonPrettyClause node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 721, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonPrettyClause(OraJsonPrettyClause node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 721, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonPrettyClause(OraJsonPrettyClause node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// OraCastFunction reuses the cast-specification hooks, so an override of any
        /// CastSpecification hook also receives Oracle cast functions. It sees them through that
        /// hook's parameter type unless it checks the runtime type.
        /// </summary>
        [DelegateRequestAttribute(1, 722, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitCastFunction(OraCastFunction node, TContext ctx)
        {
            this.VisitCastSpecification(node, ctx);
        }
        
        /// <summary>
        /// Each of the five cast hooks forwards to its own CastSpecification counterpart, one to
        /// one, so the five requests stay separate.
        /// </summary>
        [DelegateRequestAttribute(1, 722, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCastFunction(OraCastFunction node, TContext ctx)
        {
            this.BeforeChildrenCastSpecification(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 722, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCastFunction(OraCastFunction node, TContext ctx)
        {
            this.AfterChildrenCastSpecification(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 722, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCastFunction(OraCastFunction node, TContext ctx)
        {
            this.EnterNodeCastSpecification(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 722, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCastFunction(OraCastFunction node, TContext ctx)
        {
            this.ExitNodeCastSpecification(node, ctx);
        }
        
        /// <summary>
        /// OraCastMultiset is handed to the EmptyMultiset hooks. An override of those hooks
        /// therefore receives both node types and has to test the runtime type before relying on
        /// anything specific to either of them.
        /// </summary>
        [DelegateRequestAttribute(1, 723, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitCastMultiset(OraCastMultiset node, TContext ctx)
        {
            this.VisitEmptyMultiset(node, ctx);
        }
        
        /// <summary>
        /// The children requests for the multiset cast likewise reach the EmptyMultiset children
        /// hooks.
        /// </summary>
        [DelegateRequestAttribute(1, 723, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCastMultiset(OraCastMultiset node, TContext ctx)
        {
            this.BeforeChildrenEmptyMultiset(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 723, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCastMultiset(OraCastMultiset node, TContext ctx)
        {
            this.AfterChildrenEmptyMultiset(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 723, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCastMultiset(OraCastMultiset node, TContext ctx)
        {
            this.EnterNodeEmptyMultiset(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 723, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCastMultiset(OraCastMultiset node, TContext ctx)
        {
            this.ExitNodeEmptyMultiset(node, ctx);
        }
        
        /// <summary>
        /// OraExtractAbbrRegionFieldKeyword forwards to the ExtractKeywordBase hooks. A visitor
        /// that handles every extract keyword the same way only needs to override those five hooks.
        /// </summary>
        [DelegateRequestAttribute(1, 724, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitExtractAbbrRegionFieldKeyword(OraExtractAbbrRegionFieldKeyword node, TContext ctx)
        {
            this.VisitExtractKeywordBase(node, ctx);
        }
        
        /// <summary>
        /// Overriding this hook alone takes the keyword off the shared path for the BeforeChildren
        /// request only. Its other four requests still go to ExtractKeywordBase.
        /// </summary>
        [DelegateRequestAttribute(1, 724, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExtractAbbrRegionFieldKeyword(OraExtractAbbrRegionFieldKeyword node, TContext ctx)
        {
            this.BeforeChildrenExtractKeywordBase(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 724, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExtractAbbrRegionFieldKeyword(OraExtractAbbrRegionFieldKeyword node, TContext ctx)
        {
            this.AfterChildrenExtractKeywordBase(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 724, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExtractAbbrRegionFieldKeyword(OraExtractAbbrRegionFieldKeyword node, TContext ctx)
        {
            this.EnterNodeExtractKeywordBase(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 724, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExtractAbbrRegionFieldKeyword(OraExtractAbbrRegionFieldKeyword node, TContext ctx)
        {
            this.ExitNodeExtractKeywordBase(node, ctx);
        }
        
        /// <summary>
        /// OraFirstOrLastFunction is treated as an expression, so by default the Expr hooks receive
        /// it with each of the five requests.
        /// </summary>
        [DelegateRequestAttribute(1, 725, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitFirstOrLastFunction(OraFirstOrLastFunction node, TContext ctx)
        {
            this.VisitExpr(node, ctx);
        }
        
        /// <summary>
        /// No work is done here before forwarding, so the Expr hook sees the node exactly as the
        /// caller passed it.
        /// </summary>
        [DelegateRequestAttribute(1, 725, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFirstOrLastFunction(OraFirstOrLastFunction node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 725, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFirstOrLastFunction(OraFirstOrLastFunction node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 725, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFirstOrLastFunction(OraFirstOrLastFunction node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 725, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFirstOrLastFunction(OraFirstOrLastFunction node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }
        
        /// <summary>
        /// OraGeneralSetFunction has hooks with the same names as the ANSI general-set-function
        /// hooks but a more specific parameter type. Each default hands the node on to the overload
        /// taking SqlGeneralSetFunction.
        /// </summary>
        [DelegateRequestAttribute(1, 726, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitGeneralSetFunction(OraGeneralSetFunction node, TContext ctx)
        {
            // The cast selects the SqlGeneralSetFunction overload. Without it, overload resolution
            // picks this same method, because its parameter matches the argument type exactly, and
            // the call would recurse until the stack overflows.
            this.VisitGeneralSetFunction((Miberia.AnsiSql.AST.SqlGeneralSetFunction)node, ctx);
        }
        
        [DelegateRequestAttribute(1, 726, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGeneralSetFunction(OraGeneralSetFunction node, TContext ctx)
        {
            // Same cast as in the Visit hook. Without it, this BeforeChildren hook would call
            // itself instead of the SqlGeneralSetFunction overload.
            this.BeforeChildrenGeneralSetFunction((Miberia.AnsiSql.AST.SqlGeneralSetFunction)node, ctx);
        }
        
        [DelegateRequestAttribute(1, 726, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGeneralSetFunction(OraGeneralSetFunction node, TContext ctx)
        {
            // The cast again keeps the call off this method and sends AfterChildren to the
            // SqlGeneralSetFunction overload.
            this.AfterChildrenGeneralSetFunction((Miberia.AnsiSql.AST.SqlGeneralSetFunction)node, ctx);
        }
        
        [DelegateRequestAttribute(1, 726, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGeneralSetFunction(OraGeneralSetFunction node, TContext ctx)
        {
            // Without the cast, EnterNode would recurse into itself.
            this.EnterNodeGeneralSetFunction((Miberia.AnsiSql.AST.SqlGeneralSetFunction)node, ctx);
        }
        
        [DelegateRequestAttribute(1, 726, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGeneralSetFunction(OraGeneralSetFunction node, TContext ctx)
        {
            // Without the cast, ExitNode would recurse into itself. Any new hook added for this
            // node type needs the same cast whenever it forwards to a same-named method.
            this.ExitNodeGeneralSetFunction((Miberia.AnsiSql.AST.SqlGeneralSetFunction)node, ctx);
        }
        
        /// <summary>
        /// OraKeepDenseRank is handled by the Compound hooks, so by default it is routed the same
        /// way as the JSON pretty clause and the other clause-like nodes in this file.
        /// </summary>
        [DelegateRequestAttribute(1, 727, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitKeepDenseRank(OraKeepDenseRank node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        
        /// <summary>
        /// BeforeChildren forwards to BeforeChildrenCompound, and AfterChildren below forwards to
        /// AfterChildrenCompound, keeping the two children requests separate.
        /// </summary>
        [DelegateRequestAttribute(1, 727, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKeepDenseRank(OraKeepDenseRank node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 727, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKeepDenseRank(OraKeepDenseRank node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 727, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKeepDenseRank(OraKeepDenseRank node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 727, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKeepDenseRank(OraKeepDenseRank node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// OraOverAvWindowClause also falls back to the Compound hooks rather than the Expr hooks,
        /// so Expr-level overrides do not receive it through these defaults.
        /// </summary>
        [DelegateRequestAttribute(1, 728, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitOverAvWindowClause(OraOverAvWindowClause node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        
        /// <summary>
        /// Because the children hooks forward too, an override of BeforeChildrenCompound also
        /// receives this window clause before its children.
        /// </summary>
        [DelegateRequestAttribute(1, 728, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOverAvWindowClause(OraOverAvWindowClause node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 728, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOverAvWindowClause(OraOverAvWindowClause node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 728, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOverAvWindowClause(OraOverAvWindowClause node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 728, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOverAvWindowClause(OraOverAvWindowClause node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// OraRatioToReportFunction is handled as an expression through the Expr hooks, the same
        /// route as the other function nodes here.
        /// </summary>
        [DelegateRequestAttribute(1, 729, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitRatioToReportFunction(OraRatioToReportFunction node, TContext ctx)
        {
            this.VisitExpr(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 729, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRatioToReportFunction(OraRatioToReportFunction node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 729, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRatioToReportFunction(OraRatioToReportFunction node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 729, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRatioToReportFunction(OraRatioToReportFunction node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 729, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRatioToReportFunction(OraRatioToReportFunction node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }
        
        /// <summary>
        /// OraSysdateFunction gets all five requests like every other node here, including
        /// BeforeChildren and AfterChildren, and each is forwarded to the Expr hook of the same
        /// request.
        /// </summary>
        [DelegateRequestAttribute(1, 730, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSysdateFunction(OraSysdateFunction node, TContext ctx)
        {
            this.VisitExpr(node, ctx);
        }
        
        /// <summary>
        /// This hook and AfterChildrenSysdateFunction only forward to the Expr hooks, so a subclass
        /// that overrides neither of them gets the Expr behaviour for both.
        /// </summary>
        [DelegateRequestAttribute(1, 730, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSysdateFunction(OraSysdateFunction node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 730, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSysdateFunction(OraSysdateFunction node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 730, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSysdateFunction(OraSysdateFunction node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 730, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSysdateFunction(OraSysdateFunction node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }
        
        /// <summary>
        /// OraToDateFunction falls back to the Expr hooks, while its format and default parts are
        /// separate node types routed through the Compound hooks further down.
        /// </summary>
        [DelegateRequestAttribute(1, 731, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitToDateFunction(OraToDateFunction node, TContext ctx)
        {
            this.VisitExpr(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 731, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenToDateFunction(OraToDateFunction node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 731, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenToDateFunction(OraToDateFunction node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 731, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeToDateFunction(OraToDateFunction node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 731, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeToDateFunction(OraToDateFunction node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }
        
        /// <summary>
        /// OraToFunctionDefault is handled by the Compound hooks, not the Expr hooks used by the
        /// surrounding conversion functions.
        /// </summary>
        [DelegateRequestAttribute(1, 732, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitToFunctionDefault(OraToFunctionDefault node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        
        /// <summary>
        /// Forwarding leaves the choice of behaviour to BeforeChildrenCompound, so that hook
        /// controls this request for this node unless this hook is overridden.
        /// </summary>
        [DelegateRequestAttribute(1, 732, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenToFunctionDefault(OraToFunctionDefault node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 732, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenToFunctionDefault(OraToFunctionDefault node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 732, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeToFunctionDefault(OraToFunctionDefault node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 732, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeToFunctionDefault(OraToFunctionDefault node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// OraToFunctionFormatNLSParam is also routed to the Compound hooks, the same as
        /// OraToFunctionDefault, so overriding a Compound hook affects both of them together.
        /// </summary>
        [DelegateRequestAttribute(1, 733, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitToFunctionFormatNLSParam(OraToFunctionFormatNLSParam node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        
        /// <summary>
        /// The BeforeChildren request keeps its kind and goes only to BeforeChildrenCompound.
        /// </summary>
        [DelegateRequestAttribute(1, 733, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenToFunctionFormatNLSParam(OraToFunctionFormatNLSParam node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 733, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenToFunctionFormatNLSParam(OraToFunctionFormatNLSParam node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 733, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeToFunctionFormatNLSParam(OraToFunctionFormatNLSParam node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 733, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeToFunctionFormatNLSParam(OraToFunctionFormatNLSParam node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// OraToNumberFunction falls back to the Expr hooks with each of the five requests.
        /// </summary>
        [DelegateRequestAttribute(1, 734, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitToNumberFunction(OraToNumberFunction node, TContext ctx)
        {
            this.VisitExpr(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 734, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenToNumberFunction(OraToNumberFunction node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 734, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenToNumberFunction(OraToNumberFunction node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 734, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeToNumberFunction(OraToNumberFunction node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 734, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeToNumberFunction(OraToNumberFunction node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }
        
        /// <summary>
        /// OraToTimestampFunction, tagged 735, is handled as an expression through the Expr hooks.
        /// </summary>
        [DelegateRequestAttribute(1, 735, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitToTimestampFunction(OraToTimestampFunction node, TContext ctx)
        {
            this.VisitExpr(node, ctx);
        }
        
        /// <summary>
        /// As with the other function nodes, the children hooks forward to the Expr children hooks,
        /// so a node-specific override is needed here only to treat this function differently from
        /// other expressions.
        /// </summary>
        [DelegateRequestAttribute(1, 735, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenToTimestampFunction(OraToTimestampFunction node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 735, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenToTimestampFunction(OraToTimestampFunction node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 735, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeToTimestampFunction(OraToTimestampFunction node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }
        
        [DelegateRequestAttribute(1, 735, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeToTimestampFunction(OraToTimestampFunction node, TContext ctx)
        {
            // ExitNode ends the chain for this node type by forwarding to ExitNodeExpr, the same
            // way as the ExitNode hook of every other expression node here.
            this.ExitNodeExpr(node, ctx);
        }
    }
}
