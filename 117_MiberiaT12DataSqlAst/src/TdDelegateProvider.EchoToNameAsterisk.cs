/*
 * Sends every visitor phase for a group of dialect-specific syntax-tree node types to the handler
 * for the node's more general category, so a subclass that overrides only the general handler
 * still receives these nodes. Each method is a protected virtual void hook tagged with a
 * DelegateRequest attribute. The attribute's second argument is the same for all hooks of one node
 * type, and its VisitorRequest value names the phase: Visit, BeforeChildren, AfterChildren,
 * EnterNode or ExitNode. Each hook passes the node and the context on unchanged and keeps no state
 * of its own, so the context object is the only thing the calls share. Chains can run more than
 * one level deep: the TdExpr hooks here, for example, forward again to the
 * expression-or-name-asterisk handlers.
 */
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast;
public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Echo nodes are handled as statements. The cast to SqlStat binds the call to the
    /// EnterNodeStat overload that takes SqlStat, whatever other overloads might also accept the
    /// echo type.
    /// </summary>
    [DelegateRequest(1, 479, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEcho(TdEcho node, TContext ctx)
    {
        EnterNodeStat((SqlStat)node, ctx);
    }

    /// <summary>
    /// Keep this paired with EnterNodeEcho: both forward to the statement handlers, so if an
    /// override stops forwarding in only one of them, the general statement handler sees only the
    /// other phase for echo nodes.
    /// </summary>
    [DelegateRequest(1, 479, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEcho(TdEcho node, TContext ctx)
    {
        ExitNodeStat((SqlStat)node, ctx);
    }

    /// <summary>
    /// Empty expressions reuse the plain expression handlers in all five phases. The explicit
    /// SqlExpr cast means the TdExpr overloads declared further down cannot be chosen, because a
    /// SqlExpr does not implicitly convert to the derived type.
    /// </summary>
    [DelegateRequest(1, 480, VisitorRequest.Visit)]
    protected virtual void VisitEmptyExpr(TdEmptyExpr node, TContext ctx)
    {
        VisitExpr((SqlExpr)node, ctx);
    }

    /// <summary>
    /// Runs before the node's children are visited; forwarding keeps any pre-children work done by
    /// the general expression handler in effect for empty expressions.
    /// </summary>
    [DelegateRequest(1, 480, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEmptyExpr(TdEmptyExpr node, TContext ctx)
    {
        BeforeChildrenExpr((SqlExpr)node, ctx);
    }

    /// <summary>
    /// Runs after the children; uses the same SqlExpr cast as the other empty-expression hooks, so
    /// every phase lands on one family of overloads.
    /// </summary>
    [DelegateRequest(1, 480, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEmptyExpr(TdEmptyExpr node, TContext ctx)
    {
        AfterChildrenExpr((SqlExpr)node, ctx);
    }

    /// <summary>
    /// Entry hook for empty expressions, cast to SqlExpr for the same overload choice as Visit.
    /// </summary>
    [DelegateRequest(1, 480, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEmptyExpr(TdEmptyExpr node, TContext ctx)
    {
        EnterNodeExpr((SqlExpr)node, ctx);
    }

    /// <summary>
    /// Exit hook; if an override changes EnterNodeEmptyExpr, keep this one consistent with it.
    /// </summary>
    [DelegateRequest(1, 480, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEmptyExpr(TdEmptyExpr node, TContext ctx)
    {
        ExitNodeExpr((SqlExpr)node, ctx);
    }

    /// <summary>
    /// XML encoding nodes fall back to the compound handlers, not to the expression or statement
    /// handlers used above. No cast is applied, so the compound overload is chosen from the node's
    /// static type.
    /// </summary>
    [DelegateRequest(1, 481, VisitorRequest.Visit)]
    protected virtual void VisitEncodingXml(TdEncodingXml node, TContext ctx)
    {
        // Overriding this hook without calling base cuts off the compound fallback for XML
        // encoding nodes only; other node types that reach VisitCompound are unaffected.
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 481, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEncodingXml(TdEncodingXml node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 481, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEncodingXml(TdEncodingXml node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 481, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEncodingXml(TdEncodingXml node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 481, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEncodingXml(TdEncodingXml node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// End-function nodes call VisitExpr without a cast. Overload resolution therefore takes the
    /// most specific VisitExpr overload the node type converts to, which can be the TdExpr overload
    /// in this file and, through it, the expression-or-name-asterisk handler. This differs from the
    /// empty-expression hooks, which force the SqlExpr overload.
    /// </summary>
    [DelegateRequest(1, 482, VisitorRequest.Visit)]
    protected virtual void VisitEndFunction(TdEndFunction node, TContext ctx)
    {
        VisitExpr(node, ctx);
    }

    [DelegateRequest(1, 482, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEndFunction(TdEndFunction node, TContext ctx)
    {
        BeforeChildrenExpr(node, ctx);
    }

    [DelegateRequest(1, 482, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEndFunction(TdEndFunction node, TContext ctx)
    {
        AfterChildrenExpr(node, ctx);
    }

    [DelegateRequest(1, 482, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEndFunction(TdEndFunction node, TContext ctx)
    {
        EnterNodeExpr(node, ctx);
    }

    [DelegateRequest(1, 482, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEndFunction(TdEndFunction node, TContext ctx)
    {
        ExitNodeExpr(node, ctx);
    }

    /// <summary>
    /// The until-changed form forwards to the end-is-function handlers, which are separate virtual
    /// hooks. Behavior shared by all end-is variants can therefore go in one override there, while
    /// this hook stays free for variant-specific work.
    /// </summary>
    [DelegateRequest(1, 483, VisitorRequest.Visit)]
    protected virtual void VisitEndIsUntilChangedFunction(TdEndIsUntilChangedFunction node, TContext ctx)
    {
        // Trace: visiting a TdEndIsUntilChangedFunction calls this method, then VisitEndIsFunction
        // with the same node and context, then whatever that handler forwards to.
        VisitEndIsFunction(node, ctx);
    }

    [DelegateRequest(1, 483, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEndIsUntilChangedFunction(TdEndIsUntilChangedFunction node, TContext ctx)
    {
        BeforeChildrenEndIsFunction(node, ctx);
    }

    [DelegateRequest(1, 483, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEndIsUntilChangedFunction(TdEndIsUntilChangedFunction node, TContext ctx)
    {
        AfterChildrenEndIsFunction(node, ctx);
    }

    [DelegateRequest(1, 483, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEndIsUntilChangedFunction(TdEndIsUntilChangedFunction node, TContext ctx)
    {
        EnterNodeEndIsFunction(node, ctx);
    }

    [DelegateRequest(1, 483, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEndIsUntilChangedFunction(TdEndIsUntilChangedFunction node, TContext ctx)
    {
        ExitNodeEndIsFunction(node, ctx);
    }

    /// <summary>
    /// Routed the same way as the until-changed form. Because both forms share the end-is-function
    /// hooks, a change there reaches both kinds of node.
    /// </summary>
    [DelegateRequest(1, 484, VisitorRequest.Visit)]
    protected virtual void VisitEndIsUntilClosedFunction(TdEndIsUntilClosedFunction node, TContext ctx)
    {
        VisitEndIsFunction(node, ctx);
    }

    [DelegateRequest(1, 484, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEndIsUntilClosedFunction(TdEndIsUntilClosedFunction node, TContext ctx)
    {
        BeforeChildrenEndIsFunction(node, ctx);
    }

    [DelegateRequest(1, 484, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEndIsUntilClosedFunction(TdEndIsUntilClosedFunction node, TContext ctx)
    {
        AfterChildrenEndIsFunction(node, ctx);
    }

    [DelegateRequest(1, 484, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEndIsUntilClosedFunction(TdEndIsUntilClosedFunction node, TContext ctx)
    {
        EnterNodeEndIsFunction(node, ctx);
    }

    [DelegateRequest(1, 484, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEndIsUntilClosedFunction(TdEndIsUntilClosedFunction node, TContext ctx)
    {
        ExitNodeEndIsFunction(node, ctx);
    }

    /// <summary>
    /// ET nodes are routed to the transaction handlers in every phase, so the transaction handling
    /// applies to them unless these hooks are overridden.
    /// </summary>
    [DelegateRequest(1, 485, VisitorRequest.Visit)]
    protected virtual void VisitET(TdET node, TContext ctx)
    {
        VisitTransaction(node, ctx);
    }

    [DelegateRequest(1, 485, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenET(TdET node, TContext ctx)
    {
        BeforeChildrenTransaction(node, ctx);
    }

    [DelegateRequest(1, 485, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenET(TdET node, TContext ctx)
    {
        AfterChildrenTransaction(node, ctx);
    }

    [DelegateRequest(1, 485, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeET(TdET node, TContext ctx)
    {
        EnterNodeTransaction(node, ctx);
    }

    [DelegateRequest(1, 485, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeET(TdET node, TContext ctx)
    {
        ExitNodeTransaction(node, ctx);
    }

    /// <summary>
    /// The exclude keyword goes through the include-or-exclude handlers, so work common to both
    /// keyword kinds belongs in those handlers rather than here.
    /// </summary>
    [DelegateRequest(1, 486, VisitorRequest.Visit)]
    protected virtual void VisitExcludeKeyword(TdExcludeKeyword node, TContext ctx)
    {
        VisitIncludeOrExcludeKeyword(node, ctx);
    }

    [DelegateRequest(1, 486, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExcludeKeyword(TdExcludeKeyword node, TContext ctx)
    {
        BeforeChildrenIncludeOrExcludeKeyword(node, ctx);
    }

    [DelegateRequest(1, 486, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExcludeKeyword(TdExcludeKeyword node, TContext ctx)
    {
        AfterChildrenIncludeOrExcludeKeyword(node, ctx);
    }

    [DelegateRequest(1, 486, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExcludeKeyword(TdExcludeKeyword node, TContext ctx)
    {
        EnterNodeIncludeOrExcludeKeyword(node, ctx);
    }

    [DelegateRequest(1, 486, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExcludeKeyword(TdExcludeKeyword node, TContext ctx)
    {
        ExitNodeIncludeOrExcludeKeyword(node, ctx);
    }

    /// <summary>
    /// Expand-interval nodes use the compound handlers, as XML encoding nodes do. An override of
    /// the compound handler that these calls bind to therefore sees both kinds of node.
    /// </summary>
    [DelegateRequest(1, 487, VisitorRequest.Visit)]
    protected virtual void VisitExpandInterval(TdExpandInterval node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 487, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExpandInterval(TdExpandInterval node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 487, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExpandInterval(TdExpandInterval node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 487, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExpandInterval(TdExpandInterval node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 487, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExpandInterval(TdExpandInterval node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// The anchor form forwards to the expand-interval expression handlers, which the literal form
    /// below also uses.
    /// </summary>
    [DelegateRequest(1, 488, VisitorRequest.Visit)]
    protected virtual void VisitExpandIntervalAnchor(TdExpandIntervalAnchor node, TContext ctx)
    {
        // Overriding VisitExpandIntervalExpression changes the result for both anchor and literal
        // nodes; overriding this method affects anchors only.
        VisitExpandIntervalExpression(node, ctx);
    }

    [DelegateRequest(1, 488, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExpandIntervalAnchor(TdExpandIntervalAnchor node, TContext ctx)
    {
        BeforeChildrenExpandIntervalExpression(node, ctx);
    }

    [DelegateRequest(1, 488, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExpandIntervalAnchor(TdExpandIntervalAnchor node, TContext ctx)
    {
        AfterChildrenExpandIntervalExpression(node, ctx);
    }

    [DelegateRequest(1, 488, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExpandIntervalAnchor(TdExpandIntervalAnchor node, TContext ctx)
    {
        EnterNodeExpandIntervalExpression(node, ctx);
    }

    [DelegateRequest(1, 488, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExpandIntervalAnchor(TdExpandIntervalAnchor node, TContext ctx)
    {
        ExitNodeExpandIntervalExpression(node, ctx);
    }

    /// <summary>
    /// The literal form shares the expand-interval expression handlers with the anchor form, phase
    /// for phase.
    /// </summary>
    [DelegateRequest(1, 489, VisitorRequest.Visit)]
    protected virtual void VisitExpandIntervalLiteral(TdExpandIntervalLiteral node, TContext ctx)
    {
        VisitExpandIntervalExpression(node, ctx);
    }

    [DelegateRequest(1, 489, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExpandIntervalLiteral(TdExpandIntervalLiteral node, TContext ctx)
    {
        BeforeChildrenExpandIntervalExpression(node, ctx);
    }

    [DelegateRequest(1, 489, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExpandIntervalLiteral(TdExpandIntervalLiteral node, TContext ctx)
    {
        AfterChildrenExpandIntervalExpression(node, ctx);
    }

    [DelegateRequest(1, 489, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExpandIntervalLiteral(TdExpandIntervalLiteral node, TContext ctx)
    {
        EnterNodeExpandIntervalExpression(node, ctx);
    }

    [DelegateRequest(1, 489, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExpandIntervalLiteral(TdExpandIntervalLiteral node, TContext ctx)
    {
        ExitNodeExpandIntervalExpression(node, ctx);
    }

    /// <summary>
    /// EXPAND ON nodes are treated as select-body clauses in every phase, so clause-level handling
    /// in the select body also covers them.
    /// </summary>
    [DelegateRequest(1, 490, VisitorRequest.Visit)]
    protected virtual void VisitExpandOn(TdExpandOn node, TContext ctx)
    {
        VisitSelectBodyClause(node, ctx);
    }

    [DelegateRequest(1, 490, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExpandOn(TdExpandOn node, TContext ctx)
    {
        BeforeChildrenSelectBodyClause(node, ctx);
    }

    [DelegateRequest(1, 490, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExpandOn(TdExpandOn node, TContext ctx)
    {
        AfterChildrenSelectBodyClause(node, ctx);
    }

    [DelegateRequest(1, 490, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExpandOn(TdExpandOn node, TContext ctx)
    {
        EnterNodeSelectBodyClause(node, ctx);
    }

    [DelegateRequest(1, 490, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExpandOn(TdExpandOn node, TContext ctx)
    {
        ExitNodeSelectBodyClause(node, ctx);
    }

    /// <summary>
    /// Explain-clause nodes forward to the explain handlers. All five phases use the same second
    /// attribute argument, so the dispatcher can tell them apart only by the VisitorRequest value.
    /// </summary>
    [DelegateRequest(1, 491, VisitorRequest.Visit)]
    protected virtual void VisitExplainClause(TdExplainClause node, TContext ctx)
    {
        VisitExplain(node, ctx);
    }

    [DelegateRequest(1, 491, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExplainClause(TdExplainClause node, TContext ctx)
    {
        BeforeChildrenExplain(node, ctx);
    }

    [DelegateRequest(1, 491, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExplainClause(TdExplainClause node, TContext ctx)
    {
        AfterChildrenExplain(node, ctx);
    }

    [DelegateRequest(1, 491, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExplainClause(TdExplainClause node, TContext ctx)
    {
        EnterNodeExplain(node, ctx);
    }

    [DelegateRequest(1, 491, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExplainClause(TdExplainClause node, TContext ctx)
    {
        ExitNodeExplain(node, ctx);
    }

    /// <summary>
    /// Exponentiation is routed like empty expressions: the SqlExpr cast fixes the target as the
    /// SqlExpr overload, not the TdExpr one.
    /// </summary>
    [DelegateRequest(1, 492, VisitorRequest.Visit)]
    protected virtual void VisitExponentiate(TdExponentiate node, TContext ctx)
    {
        VisitExpr((SqlExpr)node, ctx);
    }

    [DelegateRequest(1, 492, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExponentiate(TdExponentiate node, TContext ctx)
    {
        BeforeChildrenExpr((SqlExpr)node, ctx);
    }

    [DelegateRequest(1, 492, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExponentiate(TdExponentiate node, TContext ctx)
    {
        AfterChildrenExpr((SqlExpr)node, ctx);
    }

    [DelegateRequest(1, 492, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExponentiate(TdExponentiate node, TContext ctx)
    {
        EnterNodeExpr((SqlExpr)node, ctx);
    }

    [DelegateRequest(1, 492, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExponentiate(TdExponentiate node, TContext ctx)
    {
        ExitNodeExpr((SqlExpr)node, ctx);
    }

    /// <summary>
    /// Case-specific expressions forward without a cast, like end-function nodes, so the static
    /// type of the node decides which VisitExpr overload runs.
    /// </summary>
    [DelegateRequest(1, 493, VisitorRequest.Visit)]
    protected virtual void VisitExprCaseSpecific(TdExprCaseSpecific node, TContext ctx)
    {
        VisitExpr(node, ctx);
    }

    [DelegateRequest(1, 493, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExprCaseSpecific(TdExprCaseSpecific node, TContext ctx)
    {
        BeforeChildrenExpr(node, ctx);
    }

    [DelegateRequest(1, 493, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExprCaseSpecific(TdExprCaseSpecific node, TContext ctx)
    {
        AfterChildrenExpr(node, ctx);
    }

    [DelegateRequest(1, 493, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExprCaseSpecific(TdExprCaseSpecific node, TContext ctx)
    {
        EnterNodeExpr(node, ctx);
    }

    [DelegateRequest(1, 493, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExprCaseSpecific(TdExprCaseSpecific node, TContext ctx)
    {
        ExitNodeExpr(node, ctx);
    }

    /// <summary>
    /// These TdExpr hooks can be the target of other hooks' uncast VisitExpr calls, and they pass
    /// control on to the expression-or-name-asterisk handlers. Overriding one without calling base
    /// stops that chain for every node that reaches it. Example: if TdEndFunction converts to
    /// TdExpr, visiting one runs VisitEndFunction, then this method, then VisitExprOrNameAsterisk.
    /// </summary>
    [DelegateRequest(1, 494, VisitorRequest.Visit)]
    protected virtual void VisitExpr(TdExpr node, TContext ctx)
    {
        VisitExprOrNameAsterisk(node, ctx);
    }

    /// <summary>
    /// Runs before children for nodes that bind to the TdExpr overload; calls cast to SqlExpr never
    /// reach it.
    /// </summary>
    [DelegateRequest(1, 494, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExpr(TdExpr node, TContext ctx)
    {
        BeforeChildrenExprOrNameAsterisk(node, ctx);
    }

    [DelegateRequest(1, 494, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExpr(TdExpr node, TContext ctx)
    {
        AfterChildrenExprOrNameAsterisk(node, ctx);
    }

    /// <summary>
    /// Entry hook for TdExpr, forwarding to the shared expression-or-name-asterisk entry handler.
    /// </summary>
    [DelegateRequest(1, 494, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExpr(TdExpr node, TContext ctx)
    {
        EnterNodeExprOrNameAsterisk(node, ctx);
    }

    [DelegateRequest(1, 494, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExpr(TdExpr node, TContext ctx)
    {
        ExitNodeExprOrNameAsterisk(node, ctx);
    }

    /// <summary>
    /// Name-asterisk nodes reach the same handler as TdExpr nodes, so VisitExprOrNameAsterisk
    /// receives both and must handle either node type when overridden.
    /// </summary>
    [DelegateRequest(1, 495, VisitorRequest.Visit)]
    protected virtual void VisitNameAsterisk(TdNameAsterisk node, TContext ctx)
    {
        VisitExprOrNameAsterisk(node, ctx);
    }

    /// <summary>
    /// Before-children hook for name-asterisk nodes; it meets TdExpr traffic in the shared handler,
    /// so any type-specific work for name-asterisk nodes belongs in this override.
    /// </summary>
    [DelegateRequest(1, 495, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNameAsterisk(TdNameAsterisk node, TContext ctx)
    {
        BeforeChildrenExprOrNameAsterisk(node, ctx);
    }

    /// <summary>
    /// After-children hook, forwarding to the shared handler in the same way as the two hooks
    /// above.
    /// </summary>
    [DelegateRequest(1, 495, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNameAsterisk(TdNameAsterisk node, TContext ctx)
    {
        AfterChildrenExprOrNameAsterisk(node, ctx);
    }
}
