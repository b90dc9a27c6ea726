/*
 * Routes visitor callbacks for the DsBasicExpr syntax tree to overridable handler methods, one set
 * per node kind. CreateDelegate turns a language extent, a node-type number and a VisitorRequest
 * into a small nested delegate bound to this provider. That delegate's five overrides forward the
 * node and context to the matching protected virtual methods here. Each node-specific handler
 * defaults to calling the handler of a more general kind: token kinds fall through to the Atom
 * methods, and Prog plus every expression kind fall through to the Compound methods, which are
 * empty. The TContext value is passed unchanged down every chain.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.Ds.DsBasicExpr.AST
{
    /// <summary>
    /// Being abstract, the class is used only through a subclass that supplies behaviour by
    /// overriding handlers; ExcludeFromCodeCoverage keeps it out of coverage reports. The
    /// DelegateRequest attribute on each handler pairs it with language extent 0, a node-type
    /// number and one of the five request kinds. The node-type numbers 0 to 20 are the same ones
    /// CreateDelegate switches on, so an attribute and its switch case must be kept in step.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DelegateProviderRoot(0, 21)]
    public abstract class DsBasicExprDelegateProvider<TContext>: DelegateProviderBase<TContext>
    {
        /// <summary>
        /// Binds the provider to the shared DsBasicExprLanguageServices.Instance; use the other
        /// constructor to pass a different LanguageServices object to the base class.
        /// </summary>
        protected DsBasicExprDelegateProvider ()
            : base(DsBasicExprLanguageServices.Instance)
        {
        }

        /// <summary>
        /// Hands the given LanguageServices to the base class as is; this constructor does no null
        /// check of its own.
        /// </summary>
        protected DsBasicExprDelegateProvider (LanguageServices language)
            : base(language)
        {
        }

        /// <summary>
        /// Comma nodes (type 15) reach this through CommaDelegate and are handled as punctuators by
        /// default. For a Visit request the chain is VisitComma, then VisitPunctuator, then the
        /// empty VisitAtom. An override that does not call base cuts off both the punctuator and
        /// the atom handling for commas.
        /// </summary>
        [DelegateRequest(0, 15, VisitorRequest.Visit)]
        protected virtual void VisitComma(DsBasicExprComma node, TContext ctx)
        {
            VisitPunctuator(node, ctx);
        }

        /// <summary>
        /// Same fallback for the BeforeChildren request. Overriding only BeforeChildrenPunctuator
        /// also changes what commas do here, unless this method is overridden too.
        /// </summary>
        [DelegateRequest(0, 15, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComma(DsBasicExprComma node, TContext ctx)
        {
            BeforeChildrenPunctuator(node, ctx);
        }

        /// <summary>
        /// Each request kind keeps to its own chain: AfterChildren on a comma ends in
        /// AfterChildrenAtom and never reaches a Visit or EnterNode handler.
        /// </summary>
        [DelegateRequest(0, 15, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComma(DsBasicExprComma node, TContext ctx)
        {
            AfterChildrenPunctuator(node, ctx);
        }

        /// <summary>
        /// EnterNode and ExitNode for commas follow the same three-step route, ending in the empty
        /// Atom method for that request.
        /// </summary>
        [DelegateRequest(0, 15, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComma(DsBasicExprComma node, TContext ctx)
        {
            EnterNodePunctuator(node, ctx);
        }

        [DelegateRequest(0, 15, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComma(DsBasicExprComma node, TContext ctx)
        {
            ExitNodePunctuator(node, ctx);
        }

        /// <summary>
        /// Identifier tokens (type 16) go straight to the Atom handlers, without passing through
        /// the punctuator level that commas use. The node is handed on unchanged, so an Atom
        /// override receives it typed only as DsBasicExprAtom and must test its runtime type if it
        /// needs identifier-specific members.
        /// </summary>
        [DelegateRequest(0, 16, VisitorRequest.Visit)]
        protected virtual void VisitIdent(DsBasicExprIdent node, TContext ctx)
        {
            VisitAtom(node, ctx);
        }

        /// <summary>
        /// Like every handler in this class, the Ident methods pass node and ctx on untouched;
        /// nothing here reads or changes the context.
        /// </summary>
        [DelegateRequest(0, 16, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIdent(DsBasicExprIdent node, TContext ctx)
        {
            BeforeChildrenAtom(node, ctx);
        }

        [DelegateRequest(0, 16, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIdent(DsBasicExprIdent node, TContext ctx)
        {
            AfterChildrenAtom(node, ctx);
        }

        [DelegateRequest(0, 16, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIdent(DsBasicExprIdent node, TContext ctx)
        {
            EnterNodeAtom(node, ctx);
        }

        [DelegateRequest(0, 16, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIdent(DsBasicExprIdent node, TContext ctx)
        {
            ExitNodeAtom(node, ctx);
        }

        /// <summary>
        /// Keyword tokens (type 17) fall back to the Atom handlers. Overriding VisitAtom therefore
        /// changes keywords, identifiers, literals, operators, punctuators and commas at once,
        /// except for kinds whose more specific method is also overridden without calling base.
        /// </summary>
        [DelegateRequest(0, 17, VisitorRequest.Visit)]
        protected virtual void VisitKeyword(DsBasicExprKeyword node, TContext ctx)
        {
            VisitAtom(node, ctx);
        }

        [DelegateRequest(0, 17, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKeyword(DsBasicExprKeyword node, TContext ctx)
        {
            BeforeChildrenAtom(node, ctx);
        }

        [DelegateRequest(0, 17, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKeyword(DsBasicExprKeyword node, TContext ctx)
        {
            AfterChildrenAtom(node, ctx);
        }

        [DelegateRequest(0, 17, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKeyword(DsBasicExprKeyword node, TContext ctx)
        {
            EnterNodeAtom(node, ctx);
        }

        [DelegateRequest(0, 17, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKeyword(DsBasicExprKeyword node, TContext ctx)
        {
            ExitNodeAtom(node, ctx);
        }

        /// <summary>
        /// Literal tokens (type 18) share the Atom fallback. They are a different kind from
        /// LiteralExpr (type 8), whose handlers fall back through Expression to Compound, so the
        /// two never meet in the same default handler.
        /// </summary>
        [DelegateRequest(0, 18, VisitorRequest.Visit)]
        protected virtual void VisitLiteral(DsBasicExprLiteral node, TContext ctx)
        {
            VisitAtom(node, ctx);
        }

        [DelegateRequest(0, 18, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLiteral(DsBasicExprLiteral node, TContext ctx)
        {
            BeforeChildrenAtom(node, ctx);
        }

        [DelegateRequest(0, 18, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLiteral(DsBasicExprLiteral node, TContext ctx)
        {
            AfterChildrenAtom(node, ctx);
        }

        [DelegateRequest(0, 18, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLiteral(DsBasicExprLiteral node, TContext ctx)
        {
            EnterNodeAtom(node, ctx);
        }

        [DelegateRequest(0, 18, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLiteral(DsBasicExprLiteral node, TContext ctx)
        {
            ExitNodeAtom(node, ctx);
        }

        /// <summary>
        /// Operator tokens (type 19) share the Atom fallback; no handler in this class sits between
        /// Operator and Atom, so the chain is two steps long.
        /// </summary>
        [DelegateRequest(0, 19, VisitorRequest.Visit)]
        protected virtual void VisitOperator(DsBasicExprOperator node, TContext ctx)
        {
            VisitAtom(node, ctx);
        }

        [DelegateRequest(0, 19, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOperator(DsBasicExprOperator node, TContext ctx)
        {
            BeforeChildrenAtom(node, ctx);
        }

        [DelegateRequest(0, 19, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOperator(DsBasicExprOperator node, TContext ctx)
        {
            AfterChildrenAtom(node, ctx);
        }

        [DelegateRequest(0, 19, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOperator(DsBasicExprOperator node, TContext ctx)
        {
            EnterNodeAtom(node, ctx);
        }

        [DelegateRequest(0, 19, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOperator(DsBasicExprOperator node, TContext ctx)
        {
            ExitNodeAtom(node, ctx);
        }

        /// <summary>
        /// Punctuator tokens (type 20) arrive here, and so do commas by default. Each of the five
        /// Punctuator methods forwards to the Atom method for the same request; for example, a
        /// Visit on a punctuator ends at VisitAtom, not BeforeChildrenAtom.
        /// </summary>
        [DelegateRequest(0, 20, VisitorRequest.Visit)]
        protected virtual void VisitPunctuator(DsBasicExprPunctuator node, TContext ctx)
        {
            VisitAtom(node, ctx);
        }

        [DelegateRequest(0, 20, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPunctuator(DsBasicExprPunctuator node, TContext ctx)
        {
            BeforeChildrenAtom(node, ctx);
        }

        [DelegateRequest(0, 20, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPunctuator(DsBasicExprPunctuator node, TContext ctx)
        {
            AfterChildrenAtom(node, ctx);
        }

        [DelegateRequest(0, 20, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePunctuator(DsBasicExprPunctuator node, TContext ctx)
        {
            EnterNodeAtom(node, ctx);
        }

        [DelegateRequest(0, 20, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePunctuator(DsBasicExprPunctuator node, TContext ctx)
        {
            ExitNodeAtom(node, ctx);
        }

        /// <summary>
        /// Prog nodes (type 0) form the one compound kind that skips the Expression level: each
        /// Prog handler calls the Compound handler directly, so overriding VisitExpression has no
        /// effect on Prog.
        /// </summary>
        [DelegateRequest(0, 0, VisitorRequest.Visit)]
        protected virtual void VisitProg(DsBasicExprProg node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 0, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenProg(DsBasicExprProg node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 0, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenProg(DsBasicExprProg node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Because both the Prog chain and the expression chain end at the Compound methods,
        /// overriding EnterNodeCompound changes EnterNode behaviour for Prog and for all fourteen
        /// expression kinds.
        /// </summary>
        [DelegateRequest(0, 0, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeProg(DsBasicExprProg node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 0, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeProg(DsBasicExprProg node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// AtVariable (type 1) is the first of the fourteen expression kinds, numbered 1 to 14.
        /// Each of them forwards to the Expression handler for the same request, which in turn
        /// forwards to the Compound handler.
        /// </summary>
        [DelegateRequest(0, 1, VisitorRequest.Visit)]
        protected virtual void VisitAtVariable(DsBasicExprAtVariable node, TContext ctx)
        {
            VisitExpression(node, ctx);
        }

        [DelegateRequest(0, 1, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtVariable(DsBasicExprAtVariable node, TContext ctx)
        {
            BeforeChildrenExpression(node, ctx);
        }

        [DelegateRequest(0, 1, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtVariable(DsBasicExprAtVariable node, TContext ctx)
        {
            AfterChildrenExpression(node, ctx);
        }

        [DelegateRequest(0, 1, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtVariable(DsBasicExprAtVariable node, TContext ctx)
        {
            EnterNodeExpression(node, ctx);
        }

        [DelegateRequest(0, 1, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtVariable(DsBasicExprAtVariable node, TContext ctx)
        {
            ExitNodeExpression(node, ctx);
        }

        /// <summary>
        /// Binary expressions (type 2) use the two-step default: VisitBinaryExpr, then
        /// VisitExpression, then the empty VisitCompound.
        /// </summary>
        [DelegateRequest(0, 2, VisitorRequest.Visit)]
        protected virtual void VisitBinaryExpr(DsBasicExprBinaryExpr node, TContext ctx)
        {
            VisitExpression(node, ctx);
        }

        [DelegateRequest(0, 2, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBinaryExpr(DsBasicExprBinaryExpr node, TContext ctx)
        {
            BeforeChildrenExpression(node, ctx);
        }

        [DelegateRequest(0, 2, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBinaryExpr(DsBasicExprBinaryExpr node, TContext ctx)
        {
            AfterChildrenExpression(node, ctx);
        }

        [DelegateRequest(0, 2, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBinaryExpr(DsBasicExprBinaryExpr node, TContext ctx)
        {
            EnterNodeExpression(node, ctx);
        }

        [DelegateRequest(0, 2, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBinaryExpr(DsBasicExprBinaryExpr node, TContext ctx)
        {
            ExitNodeExpression(node, ctx);
        }

        /// <summary>
        /// Call nodes (type 3): an override that also wants the shared expression behaviour should
        /// call base, which runs VisitExpression and then VisitCompound.
        /// </summary>
        [DelegateRequest(0, 3, VisitorRequest.Visit)]
        protected virtual void VisitCall(DsBasicExprCall node, TContext ctx)
        {
            VisitExpression(node, ctx);
        }

        [DelegateRequest(0, 3, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCall(DsBasicExprCall node, TContext ctx)
        {
            BeforeChildrenExpression(node, ctx);
        }

        [DelegateRequest(0, 3, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCall(DsBasicExprCall node, TContext ctx)
        {
            AfterChildrenExpression(node, ctx);
        }

        [DelegateRequest(0, 3, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCall(DsBasicExprCall node, TContext ctx)
        {
            EnterNodeExpression(node, ctx);
        }

        [DelegateRequest(0, 3, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCall(DsBasicExprCall node, TContext ctx)
        {
            ExitNodeExpression(node, ctx);
        }

        /// <summary>
        /// DynArrayAccess (type 4) has handlers of its own; they call only the Expression-level
        /// methods and never the handlers of another expression kind.
        /// </summary>
        [DelegateRequest(0, 4, VisitorRequest.Visit)]
        protected virtual void VisitDynArrayAccess(DsBasicExprDynArrayAccess node, TContext ctx)
        {
            VisitExpression(node, ctx);
        }

        [DelegateRequest(0, 4, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDynArrayAccess(DsBasicExprDynArrayAccess node, TContext ctx)
        {
            BeforeChildrenExpression(node, ctx);
        }

        [DelegateRequest(0, 4, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDynArrayAccess(DsBasicExprDynArrayAccess node, TContext ctx)
        {
            AfterChildrenExpression(node, ctx);
        }

        [DelegateRequest(0, 4, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDynArrayAccess(DsBasicExprDynArrayAccess node, TContext ctx)
        {
            EnterNodeExpression(node, ctx);
        }

        [DelegateRequest(0, 4, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDynArrayAccess(DsBasicExprDynArrayAccess node, TContext ctx)
        {
            ExitNodeExpression(node, ctx);
        }

        /// <summary>
        /// IdentRef (type 5) is an expression kind, unlike Ident (type 16), which is a token. Its
        /// handlers therefore fall back to Expression and Compound, never to Atom.
        /// </summary>
        [DelegateRequest(0, 5, VisitorRequest.Visit)]
        protected virtual void VisitIdentRef(DsBasicExprIdentRef node, TContext ctx)
        {
            VisitExpression(node, ctx);
        }

        [DelegateRequest(0, 5, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIdentRef(DsBasicExprIdentRef node, TContext ctx)
        {
            BeforeChildrenExpression(node, ctx);
        }

        [DelegateRequest(0, 5, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIdentRef(DsBasicExprIdentRef node, TContext ctx)
        {
            AfterChildrenExpression(node, ctx);
        }

        [DelegateRequest(0, 5, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIdentRef(DsBasicExprIdentRef node, TContext ctx)
        {
            EnterNodeExpression(node, ctx);
        }

        [DelegateRequest(0, 5, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIdentRef(DsBasicExprIdentRef node, TContext ctx)
        {
            ExitNodeExpression(node, ctx);
        }

        /// <summary>
        /// IfExpression (type 6) follows the common expression fallback; nothing in this class
        /// treats its branches differently from any other node.
        /// </summary>
        [DelegateRequest(0, 6, VisitorRequest.Visit)]
        protected virtual void VisitIfExpression(DsBasicExprIfExpression node, TContext ctx)
        {
            VisitExpression(node, ctx);
        }

        [DelegateRequest(0, 6, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIfExpression(DsBasicExprIfExpression node, TContext ctx)
        {
            BeforeChildrenExpression(node, ctx);
        }

        [DelegateRequest(0, 6, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIfExpression(DsBasicExprIfExpression node, TContext ctx)
        {
            AfterChildrenExpression(node, ctx);
        }

        [DelegateRequest(0, 6, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIfExpression(DsBasicExprIfExpression node, TContext ctx)
        {
            EnterNodeExpression(node, ctx);
        }

        [DelegateRequest(0, 6, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIfExpression(DsBasicExprIfExpression node, TContext ctx)
        {
            ExitNodeExpression(node, ctx);
        }

        /// <summary>
        /// KeywordBinaryExpr (type 7) is handled apart from BinaryExpr (type 2). Overriding
        /// VisitBinaryExpr does not affect it, because neither handler calls the other; the two
        /// meet only at VisitExpression.
        /// </summary>
        [DelegateRequest(0, 7, VisitorRequest.Visit)]
        protected virtual void VisitKeywordBinaryExpr(DsBasicExprKeywordBinaryExpr node, TContext ctx)
        {
            VisitExpression(node, ctx);
        }

        [DelegateRequest(0, 7, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKeywordBinaryExpr(DsBasicExprKeywordBinaryExpr node, TContext ctx)
        {
            BeforeChildrenExpression(node, ctx);
        }

        [DelegateRequest(0, 7, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKeywordBinaryExpr(DsBasicExprKeywordBinaryExpr node, TContext ctx)
        {
            AfterChildrenExpression(node, ctx);
        }

        [DelegateRequest(0, 7, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKeywordBinaryExpr(DsBasicExprKeywordBinaryExpr node, TContext ctx)
        {
            EnterNodeExpression(node, ctx);
        }

        [DelegateRequest(0, 7, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKeywordBinaryExpr(DsBasicExprKeywordBinaryExpr node, TContext ctx)
        {
            ExitNodeExpression(node, ctx);
        }

        /// <summary>
        /// LiteralExpr (type 8) is the expression-level kind; its chain goes through Expression to
        /// Compound, separate from the Literal token chain that ends at Atom.
        /// </summary>
        [DelegateRequest(0, 8, VisitorRequest.Visit)]
        protected virtual void VisitLiteralExpr(DsBasicExprLiteralExpr node, TContext ctx)
        {
            VisitExpression(node, ctx);
        }

        [DelegateRequest(0, 8, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLiteralExpr(DsBasicExprLiteralExpr node, TContext ctx)
        {
            BeforeChildrenExpression(node, ctx);
        }

        [DelegateRequest(0, 8, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLiteralExpr(DsBasicExprLiteralExpr node, TContext ctx)
        {
            AfterChildrenExpression(node, ctx);
        }

        [DelegateRequest(0, 8, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLiteralExpr(DsBasicExprLiteralExpr node, TContext ctx)
        {
            EnterNodeExpression(node, ctx);
        }

        [DelegateRequest(0, 8, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLiteralExpr(DsBasicExprLiteralExpr node, TContext ctx)
        {
            ExitNodeExpression(node, ctx);
        }

        /// <summary>
        /// MatchExpr (type 9) uses the same forwarding pattern: the request kind of the incoming
        /// call is preserved at every step of the chain.
        /// </summary>
        [DelegateRequest(0, 9, VisitorRequest.Visit)]
        protected virtual void VisitMatchExpr(DsBasicExprMatchExpr node, TContext ctx)
        {
            VisitExpression(node, ctx);
        }

        [DelegateRequest(0, 9, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMatchExpr(DsBasicExprMatchExpr node, TContext ctx)
        {
            BeforeChildrenExpression(node, ctx);
        }

        [DelegateRequest(0, 9, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMatchExpr(DsBasicExprMatchExpr node, TContext ctx)
        {
            AfterChildrenExpression(node, ctx);
        }

        [DelegateRequest(0, 9, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMatchExpr(DsBasicExprMatchExpr node, TContext ctx)
        {
            EnterNodeExpression(node, ctx);
        }

        [DelegateRequest(0, 9, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMatchExpr(DsBasicExprMatchExpr node, TContext ctx)
        {
            ExitNodeExpression(node, ctx);
        }

        /// <summary>
        /// NestedExpr (type 10) forwards to Expression like the other expression kinds. Nothing
        /// here unwraps the inner node or changes the context.
        /// </summary>
        [DelegateRequest(0, 10, VisitorRequest.Visit)]
        protected virtual void VisitNestedExpr(DsBasicExprNestedExpr node, TContext ctx)
        {
            VisitExpression(node, ctx);
        }

        [DelegateRequest(0, 10, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNestedExpr(DsBasicExprNestedExpr node, TContext ctx)
        {
            BeforeChildrenExpression(node, ctx);
        }

        [DelegateRequest(0, 10, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNestedExpr(DsBasicExprNestedExpr node, TContext ctx)
        {
            AfterChildrenExpression(node, ctx);
        }

        [DelegateRequest(0, 10, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNestedExpr(DsBasicExprNestedExpr node, TContext ctx)
        {
            EnterNodeExpression(node, ctx);
        }

        [DelegateRequest(0, 10, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNestedExpr(DsBasicExprNestedExpr node, TContext ctx)
        {
            ExitNodeExpression(node, ctx);
        }

        /// <summary>
        /// Not (type 11) has its own handlers, separate from UnaryExpr (type 14); the two share
        /// only the Expression and Compound fallbacks.
        /// </summary>
        [DelegateRequest(0, 11, VisitorRequest.Visit)]
        protected virtual void VisitNot(DsBasicExprNot node, TContext ctx)
        {
            VisitExpression(node, ctx);
        }

        [DelegateRequest(0, 11, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNot(DsBasicExprNot node, TContext ctx)
        {
            BeforeChildrenExpression(node, ctx);
        }

        [DelegateRequest(0, 11, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNot(DsBasicExprNot node, TContext ctx)
        {
            AfterChildrenExpression(node, ctx);
        }

        [DelegateRequest(0, 11, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNot(DsBasicExprNot node, TContext ctx)
        {
            EnterNodeExpression(node, ctx);
        }

        [DelegateRequest(0, 11, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNot(DsBasicExprNot node, TContext ctx)
        {
            ExitNodeExpression(node, ctx);
        }

        /// <summary>
        /// NullPredicate (type 12) falls back to the Expression handlers; overriding those catches
        /// it together with the thirteen other expression kinds.
        /// </summary>
        [DelegateRequest(0, 12, VisitorRequest.Visit)]
        protected virtual void VisitNullPredicate(DsBasicExprNullPredicate node, TContext ctx)
        {
            VisitExpression(node, ctx);
        }

        [DelegateRequest(0, 12, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNullPredicate(DsBasicExprNullPredicate node, TContext ctx)
        {
            BeforeChildrenExpression(node, ctx);
        }

        [DelegateRequest(0, 12, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNullPredicate(DsBasicExprNullPredicate node, TContext ctx)
        {
            AfterChildrenExpression(node, ctx);
        }

        [DelegateRequest(0, 12, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNullPredicate(DsBasicExprNullPredicate node, TContext ctx)
        {
            EnterNodeExpression(node, ctx);
        }

        [DelegateRequest(0, 12, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNullPredicate(DsBasicExprNullPredicate node, TContext ctx)
        {
            ExitNodeExpression(node, ctx);
        }

        /// <summary>
        /// SubstringAccess (type 13) is handled separately from DynArrayAccess (type 4); each
        /// kind's handlers call only the Expression-level methods.
        /// </summary>
        [DelegateRequest(0, 13, VisitorRequest.Visit)]
        protected virtual void VisitSubstringAccess(DsBasicExprSubstringAccess node, TContext ctx)
        {
            VisitExpression(node, ctx);
        }

        [DelegateRequest(0, 13, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSubstringAccess(DsBasicExprSubstringAccess node, TContext ctx)
        {
            BeforeChildrenExpression(node, ctx);
        }

        [DelegateRequest(0, 13, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSubstringAccess(DsBasicExprSubstringAccess node, TContext ctx)
        {
            AfterChildrenExpression(node, ctx);
        }

        [DelegateRequest(0, 13, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSubstringAccess(DsBasicExprSubstringAccess node, TContext ctx)
        {
            EnterNodeExpression(node, ctx);
        }

        [DelegateRequest(0, 13, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSubstringAccess(DsBasicExprSubstringAccess node, TContext ctx)
        {
            ExitNodeExpression(node, ctx);
        }

        /// <summary>
        /// UnaryExpr (type 14) is the highest expression number; the token kinds start at 15 in
        /// CreateDelegate.
        /// </summary>
        [DelegateRequest(0, 14, VisitorRequest.Visit)]
        protected virtual void VisitUnaryExpr(DsBasicExprUnaryExpr node, TContext ctx)
        {
            VisitExpression(node, ctx);
        }

        [DelegateRequest(0, 14, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnaryExpr(DsBasicExprUnaryExpr node, TContext ctx)
        {
            BeforeChildrenExpression(node, ctx);
        }

        [DelegateRequest(0, 14, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnaryExpr(DsBasicExprUnaryExpr node, TContext ctx)
        {
            AfterChildrenExpression(node, ctx);
        }

        [DelegateRequest(0, 14, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnaryExpr(DsBasicExprUnaryExpr node, TContext ctx)
        {
            EnterNodeExpression(node, ctx);
        }

        [DelegateRequest(0, 14, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnaryExpr(DsBasicExprUnaryExpr node, TContext ctx)
        {
            ExitNodeExpression(node, ctx);
        }

        /// <summary>
        /// End of the token chain and empty, so a token does nothing for a Visit request unless a
        /// subclass overrides this or a more specific method. In this class the calls to it come
        /// from the Visit handlers of the token kinds: Ident, Keyword, Literal and Operator
        /// directly, and Comma through Punctuator.
        /// </summary>
        [DelegateRequest(0, 21, VisitorRequest.Visit)]
        protected virtual void VisitAtom(DsBasicExprAtom node, TContext ctx)
        {
        }

        /// <summary>
        /// The BeforeChildren, AfterChildren, EnterNode and ExitNode Atom methods are likewise
        /// empty and are called only by the token handlers for the same request.
        /// </summary>
        [DelegateRequest(0, 21, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtom(DsBasicExprAtom node, TContext ctx)
        {
        }

        [DelegateRequest(0, 21, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtom(DsBasicExprAtom node, TContext ctx)
        {
        }

        [DelegateRequest(0, 21, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtom(DsBasicExprAtom node, TContext ctx)
        {
        }

        [DelegateRequest(0, 21, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtom(DsBasicExprAtom node, TContext ctx)
        {
        }

        /// <summary>
        /// End point of both non-token chains and empty. Prog handlers reach it directly; the
        /// fourteen expression kinds reach it through the Expression handlers. Overriding it sees
        /// Prog and every expression kind for this request in one place.
        /// </summary>
        [DelegateRequest(0, 22, VisitorRequest.Visit)]
        protected virtual void VisitCompound(DsBasicExprCompound node, TContext ctx)
        {
        }

        [DelegateRequest(0, 22, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompound(DsBasicExprCompound node, TContext ctx)
        {
        }

        [DelegateRequest(0, 22, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompound(DsBasicExprCompound node, TContext ctx)
        {
        }

        [DelegateRequest(0, 22, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompound(DsBasicExprCompound node, TContext ctx)
        {
        }

        [DelegateRequest(0, 22, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompound(DsBasicExprCompound node, TContext ctx)
        {
        }

        /// <summary>
        /// Shared level for the fourteen expression kinds. By default it adds nothing and passes
        /// the node to VisitCompound. Overriding here catches all expression nodes but not Prog,
        /// which calls the Compound handlers directly.
        /// </summary>
        [DelegateRequest(0, 23, VisitorRequest.Visit)]
        protected virtual void VisitExpression(DsBasicExprExpression node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 23, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExpression(DsBasicExprExpression node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Each Expression method forwards to the Compound method for the same request, preserving
        /// the request kind as the token chains do.
        /// </summary>
        [DelegateRequest(0, 23, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExpression(DsBasicExprExpression node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 23, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExpression(DsBasicExprExpression node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 23, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExpression(DsBasicExprExpression node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Builds the delegate for one combination of language extent, node-type number and
        /// request. Each call returns a new object holding this provider and the request, so one
        /// node type used with five requests yields five separate delegates. Example: (0, 15,
        /// Visit) returns a CommaDelegate; when its Visit override runs, it calls VisitComma, which
        /// by default chains to VisitPunctuator and then VisitAtom.
        /// </summary>
        protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
        {
            // Only language extent 0 is handled; any other value skips the switch and reaches the
            // throw below.
            if (languageExtent == 0)
            {
                // Case numbers match the second argument of the DelegateRequest attributes above,
                // so renumbering a node kind means changing the attribute and this case together.
                switch (astType)
                {
                    // Token kinds 15 to 20 come first. Each number appears exactly once, so the
                    // order of the cases does not change which delegate is chosen.
                    case 15:
                        return new CommaDelegate(this, request);
                    case 16:
                        return new IdentDelegate(this, request);
                    case 17:
                        return new KeywordDelegate(this, request);
                    case 18:
                        return new LiteralDelegate(this, request);
                    case 19:
                        return new OperatorDelegate(this, request);
                    case 20:
                        return new PunctuatorDelegate(this, request);
                    // Prog (0) and the expression kinds (1 to 14) follow; each case returns the
                    // delegate whose overrides forward to the handlers named after the same kind.
                    case 0:
                        return new ProgDelegate(this, request);
                    case 1:
                        return new AtVariableDelegate(this, request);
                    case 2:
                        return new BinaryExprDelegate(this, request);
                    case 3:
                        return new CallDelegate(this, request);
                    case 4:
                        return new DynArrayAccessDelegate(this, request);
                    case 5:
                        return new IdentRefDelegate(this, request);
                    case 6:
                        return new IfExpressionDelegate(this, request);
                    case 7:
                        return new KeywordBinaryExprDelegate(this, request);
                    case 8:
                        return new LiteralExprDelegate(this, request);
                    case 9:
                        return new MatchExprDelegate(this, request);
                    case 10:
                        return new NestedExprDelegate(this, request);
                    case 11:
                        return new NotDelegate(this, request);
                    case 12:
                        return new NullPredicateDelegate(this, request);
                    case 13:
                        return new SubstringAccessDelegate(this, request);
                    case 14:
                        return new UnaryExprDelegate(this, request);
                }
            }
            // Reached for any language extent other than 0, and for any node-type number without a
            // case, such as negatives or values from 21 up. No message is attached, so callers see
            // only the exception type.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Adapter between the typed AstDelegate base and this provider. The base class receives
        /// the request through the constructor, and each of the five overrides forwards the node
        /// and context to the owner's Comma handler for the matching request kind.
        /// </summary>
        private class CommaDelegate: AstDelegate<DsBasicExprComma, TContext>
        {
            /// <summary>
            /// The provider that created this delegate. Because the class is nested, it can call
            /// the owner's protected virtual methods, and virtual dispatch runs a subclass's
            /// overrides instead of the defaults.
            /// </summary>
            private readonly DsBasicExprDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the owner without checking it; a null owner would fail with
            /// NullReferenceException only when a forwarding override calls through it.
            /// </summary>
            public CommaDelegate (DsBasicExprDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Calls through the owner rather than any handler of its own, so a subclass override
            /// of VisitComma runs here.
            /// </summary>
            protected override void Visit(DsBasicExprComma node, TContext ctx)
            {
                owner.VisitComma(node, ctx);
            }
            protected override void BeforeChildren(DsBasicExprComma node, TContext ctx)
            {
                owner.BeforeChildrenComma(node, ctx);
            }
            protected override void AfterChildren(DsBasicExprComma node, TContext ctx)
            {
                owner.AfterChildrenComma(node, ctx);
            }
            protected override void EnterNode(DsBasicExprComma node, TContext ctx)
            {
                owner.EnterNodeComma(node, ctx);
            }
            protected override void ExitNode(DsBasicExprComma node, TContext ctx)
            {
                owner.ExitNodeComma(node, ctx);
            }
        }

        /// <summary>
        /// Same forwarding shape as CommaDelegate, for identifiers. Because the type argument is
        /// DsBasicExprIdent, these overrides receive the node already typed and pass it to the
        /// owner's Ident handlers without a cast.
        /// </summary>
        private class IdentDelegate: AstDelegate<DsBasicExprIdent, TContext>
        {
            private readonly DsBasicExprDelegateProvider<TContext> owner;
            public IdentDelegate (DsBasicExprDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(DsBasicExprIdent node, TContext ctx)
            {
                owner.VisitIdent(node, ctx);
            }
            protected override void BeforeChildren(DsBasicExprIdent node, TContext ctx)
            {
                owner.BeforeChildrenIdent(node, ctx);
            }
            protected override void AfterChildren(DsBasicExprIdent node, TContext ctx)
            {
                owner.AfterChildrenIdent(node, ctx);
            }
            protected override void EnterNode(DsBasicExprIdent node, TContext ctx)
            {
                owner.EnterNodeIdent(node, ctx);
            }
            protected override void ExitNode(DsBasicExprIdent node, TContext ctx)
            {
                owner.ExitNodeIdent(node, ctx);
            }
        }

        /// <summary>
        /// Forwards each of the five callbacks for keyword nodes to the owner's Keyword handlers,
        /// which default to the Atom chain.
        /// </summary>
        private class KeywordDelegate: AstDelegate<DsBasicExprKeyword, TContext>
        {
            private readonly DsBasicExprDelegateProvider<TContext> owner;
            public KeywordDelegate (DsBasicExprDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(DsBasicExprKeyword node, TContext ctx)
            {
                owner.VisitKeyword(node, ctx);
            }
            protected override void BeforeChildren(DsBasicExprKeyword node, TContext ctx)
            {
                owner.BeforeChildrenKeyword(node, ctx);
            }
            protected override void AfterChildren(DsBasicExprKeyword node, TContext ctx)
            {
                owner.AfterChildrenKeyword(node, ctx);
            }
            protected override void EnterNode(DsBasicExprKeyword node, TContext ctx)
            {
                owner.EnterNodeKeyword(node, ctx);
            }
            protected override void ExitNode(DsBasicExprKeyword node, TContext ctx)
            {
                owner.ExitNodeKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Literal tokens (type 18), not for LiteralExpr. It forwards to the owner's
        /// Literal handlers, which end at Atom.
        /// </summary>
        private class LiteralDelegate: AstDelegate<DsBasicExprLiteral, TContext>
        {
            private readonly DsBasicExprDelegateProvider<TContext> owner;
            public LiteralDelegate (DsBasicExprDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(DsBasicExprLiteral node, TContext ctx)
            {
                owner.VisitLiteral(node, ctx);
            }
            protected override void BeforeChildren(DsBasicExprLiteral node, TContext ctx)
            {
                owner.BeforeChildrenLiteral(node, ctx);
            }
            protected override void AfterChildren(DsBasicExprLiteral node, TContext ctx)
            {
                owner.AfterChildrenLiteral(node, ctx);
            }
            protected override void EnterNode(DsBasicExprLiteral node, TContext ctx)
            {
                owner.EnterNodeLiteral(node, ctx);
            }
            protected override void ExitNode(DsBasicExprLiteral node, TContext ctx)
            {
                owner.ExitNodeLiteral(node, ctx);
            }
        }

        /// <summary>
        /// Operator-token delegate; it holds only the owner reference plus whatever the base keeps
        /// for the request, and adds no state of its own.
        /// </summary>
        private class OperatorDelegate: AstDelegate<DsBasicExprOperator, TContext>
        {
            private readonly DsBasicExprDelegateProvider<TContext> owner;
            public OperatorDelegate (DsBasicExprDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(DsBasicExprOperator node, TContext ctx)
            {
                owner.VisitOperator(node, ctx);
            }
            protected override void BeforeChildren(DsBasicExprOperator node, TContext ctx)
            {
                owner.BeforeChildrenOperator(node, ctx);
            }
            protected override void AfterChildren(DsBasicExprOperator node, TContext ctx)
            {
                owner.AfterChildrenOperator(node, ctx);
            }
            protected override void EnterNode(DsBasicExprOperator node, TContext ctx)
            {
                owner.EnterNodeOperator(node, ctx);
            }
            protected override void ExitNode(DsBasicExprOperator node, TContext ctx)
            {
                owner.ExitNodeOperator(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for type 20. It calls the Punctuator handlers directly, so a punctuator node
        /// skips the Comma handlers, whereas a comma passes through VisitComma before reaching
        /// VisitPunctuator.
        /// </summary>
        private class PunctuatorDelegate: AstDelegate<DsBasicExprPunctuator, TContext>
        {
            private readonly DsBasicExprDelegateProvider<TContext> owner;
            public PunctuatorDelegate (DsBasicExprDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(DsBasicExprPunctuator node, TContext ctx)
            {
                owner.VisitPunctuator(node, ctx);
            }
            protected override void BeforeChildren(DsBasicExprPunctuator node, TContext ctx)
            {
                owner.BeforeChildrenPunctuator(node, ctx);
            }
            protected override void AfterChildren(DsBasicExprPunctuator node, TContext ctx)
            {
                owner.AfterChildrenPunctuator(node, ctx);
            }
            protected override void EnterNode(DsBasicExprPunctuator node, TContext ctx)
            {
                owner.EnterNodePunctuator(node, ctx);
            }
            protected override void ExitNode(DsBasicExprPunctuator node, TContext ctx)
            {
                owner.ExitNodePunctuator(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Prog (type 0). Its overrides call the Prog handlers, whose defaults go
        /// straight to the Compound handlers.
        /// </summary>
        private class ProgDelegate: AstDelegate<DsBasicExprProg, TContext>
        {
            private readonly DsBasicExprDelegateProvider<TContext> owner;
            public ProgDelegate (DsBasicExprDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(DsBasicExprProg node, TContext ctx)
            {
                owner.VisitProg(node, ctx);
            }
            protected override void BeforeChildren(DsBasicExprProg node, TContext ctx)
            {
                owner.BeforeChildrenProg(node, ctx);
            }
            protected override void AfterChildren(DsBasicExprProg node, TContext ctx)
            {
                owner.AfterChildrenProg(node, ctx);
            }
            protected override void EnterNode(DsBasicExprProg node, TContext ctx)
            {
                owner.EnterNodeProg(node, ctx);
            }
            protected override void ExitNode(DsBasicExprProg node, TContext ctx)
            {
                owner.ExitNodeProg(node, ctx);
            }
        }

        /// <summary>
        /// First of the expression-kind delegates. Like the other delegates, it calls only the
        /// handler named after its own kind and relies on that handler's chain for the Expression
        /// and Compound fallbacks.
        /// </summary>
        private class AtVariableDelegate: AstDelegate<DsBasicExprAtVariable, TContext>
        {
            private readonly DsBasicExprDelegateProvider<TContext> owner;
            public AtVariableDelegate (DsBasicExprDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(DsBasicExprAtVariable node, TContext ctx)
            {
                owner.VisitAtVariable(node, ctx);
            }
            protected override void BeforeChildren(DsBasicExprAtVariable node, TContext ctx)
            {
                owner.BeforeChildrenAtVariable(node, ctx);
            }
            protected override void AfterChildren(DsBasicExprAtVariable node, TContext ctx)
            {
                owner.AfterChildrenAtVariable(node, ctx);
            }
            protected override void EnterNode(DsBasicExprAtVariable node, TContext ctx)
            {
                owner.EnterNodeAtVariable(node, ctx);
            }
            protected override void ExitNode(DsBasicExprAtVariable node, TContext ctx)
            {
                owner.ExitNodeAtVariable(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for BinaryExpr (type 2). It forwards to the BinaryExpr handlers only, never to
        /// the KeywordBinaryExpr ones.
        /// </summary>
        private class BinaryExprDelegate: AstDelegate<DsBasicExprBinaryExpr, TContext>
        {
            private readonly DsBasicExprDelegateProvider<TContext> owner;
            public BinaryExprDelegate (DsBasicExprDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(DsBasicExprBinaryExpr node, TContext ctx)
            {
                owner.VisitBinaryExpr(node, ctx);
            }
            protected override void BeforeChildren(DsBasicExprBinaryExpr node, TContext ctx)
            {
                owner.BeforeChildrenBinaryExpr(node, ctx);
            }
            protected override void AfterChildren(DsBasicExprBinaryExpr node, TContext ctx)
            {
                owner.AfterChildrenBinaryExpr(node, ctx);
            }
            protected override void EnterNode(DsBasicExprBinaryExpr node, TContext ctx)
            {
                owner.EnterNodeBinaryExpr(node, ctx);
            }
            protected override void ExitNode(DsBasicExprBinaryExpr node, TContext ctx)
            {
                owner.ExitNodeBinaryExpr(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Call nodes (type 3), forwarding each callback to the Call handler of the
        /// same request kind.
        /// </summary>
        private class CallDelegate: AstDelegate<DsBasicExprCall, TContext>
        {
            private readonly DsBasicExprDelegateProvider<TContext> owner;
            public CallDelegate (DsBasicExprDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(DsBasicExprCall node, TContext ctx)
            {
                owner.VisitCall(node, ctx);
            }
            protected override void BeforeChildren(DsBasicExprCall node, TContext ctx)
            {
                owner.BeforeChildrenCall(node, ctx);
            }
            protected override void AfterChildren(DsBasicExprCall node, TContext ctx)
            {
                owner.AfterChildrenCall(node, ctx);
            }
            protected override void EnterNode(DsBasicExprCall node, TContext ctx)
            {
                owner.EnterNodeCall(node, ctx);
            }
            protected override void ExitNode(DsBasicExprCall node, TContext ctx)
            {
                owner.ExitNodeCall(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for DynArrayAccess (type 4); the owner's handlers decide what happens, since
        /// this class only relays.
        /// </summary>
        private class DynArrayAccessDelegate: AstDelegate<DsBasicExprDynArrayAccess, TContext>
        {
            private readonly DsBasicExprDelegateProvider<TContext> owner;
            public DynArrayAccessDelegate (DsBasicExprDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(DsBasicExprDynArrayAccess node, TContext ctx)
            {
                owner.VisitDynArrayAccess(node, ctx);
            }
            protected override void BeforeChildren(DsBasicExprDynArrayAccess node, TContext ctx)
            {
                owner.BeforeChildrenDynArrayAccess(node, ctx);
            }
            protected override void AfterChildren(DsBasicExprDynArrayAccess node, TContext ctx)
            {
                owner.AfterChildrenDynArrayAccess(node, ctx);
            }
            protected override void EnterNode(DsBasicExprDynArrayAccess node, TContext ctx)
            {
                owner.EnterNodeDynArrayAccess(node, ctx);
            }
            protected override void ExitNode(DsBasicExprDynArrayAccess node, TContext ctx)
            {
                owner.ExitNodeDynArrayAccess(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for IdentRef (type 5), an expression kind, so its calls end in the Compound
        /// chain and not in Atom as IdentDelegate's do.
        /// </summary>
        private class IdentRefDelegate: AstDelegate<DsBasicExprIdentRef, TContext>
        {
            private readonly DsBasicExprDelegateProvider<TContext> owner;
            public IdentRefDelegate (DsBasicExprDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(DsBasicExprIdentRef node, TContext ctx)
            {
                owner.VisitIdentRef(node, ctx);
            }
            protected override void BeforeChildren(DsBasicExprIdentRef node, TContext ctx)
            {
                owner.BeforeChildrenIdentRef(node, ctx);
            }
            protected override void AfterChildren(DsBasicExprIdentRef node, TContext ctx)
            {
                owner.AfterChildrenIdentRef(node, ctx);
            }
            protected override void EnterNode(DsBasicExprIdentRef node, TContext ctx)
            {
                owner.EnterNodeIdentRef(node, ctx);
            }
            protected override void ExitNode(DsBasicExprIdentRef node, TContext ctx)
            {
                owner.ExitNodeIdentRef(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for IfExpression (type 6), forwarding the five callbacks to the owner's
        /// IfExpression handlers.
        /// </summary>
        private class IfExpressionDelegate: AstDelegate<DsBasicExprIfExpression, TContext>
        {
            private readonly DsBasicExprDelegateProvider<TContext> owner;
            public IfExpressionDelegate (DsBasicExprDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(DsBasicExprIfExpression node, TContext ctx)
            {
                owner.VisitIfExpression(node, ctx);
            }
            protected override void BeforeChildren(DsBasicExprIfExpression node, TContext ctx)
            {
                owner.BeforeChildrenIfExpression(node, ctx);
            }
            protected override void AfterChildren(DsBasicExprIfExpression node, TContext ctx)
            {
                owner.AfterChildrenIfExpression(node, ctx);
            }
            protected override void EnterNode(DsBasicExprIfExpression node, TContext ctx)
            {
                owner.EnterNodeIfExpression(node, ctx);
            }
            protected override void ExitNode(DsBasicExprIfExpression node, TContext ctx)
            {
                owner.ExitNodeIfExpression(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for KeywordBinaryExpr (type 7), kept separate from BinaryExprDelegate so that
        /// each kind can be overridden on its own.
        /// </summary>
        private class KeywordBinaryExprDelegate: AstDelegate<DsBasicExprKeywordBinaryExpr, TContext>
        {
            private readonly DsBasicExprDelegateProvider<TContext> owner;
            public KeywordBinaryExprDelegate (DsBasicExprDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(DsBasicExprKeywordBinaryExpr node, TContext ctx)
            {
                owner.VisitKeywordBinaryExpr(node, ctx);
            }
            protected override void BeforeChildren(DsBasicExprKeywordBinaryExpr node, TContext ctx)
            {
                owner.BeforeChildrenKeywordBinaryExpr(node, ctx);
            }
            protected override void AfterChildren(DsBasicExprKeywordBinaryExpr node, TContext ctx)
            {
                owner.AfterChildrenKeywordBinaryExpr(node, ctx);
            }
            protected override void EnterNode(DsBasicExprKeywordBinaryExpr node, TContext ctx)
            {
                owner.EnterNodeKeywordBinaryExpr(node, ctx);
            }
            protected override void ExitNode(DsBasicExprKeywordBinaryExpr node, TContext ctx)
            {
                owner.ExitNodeKeywordBinaryExpr(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for LiteralExpr (type 8); not to be confused with LiteralDelegate, which serves
        /// the type 18 token.
        /// </summary>
        private class LiteralExprDelegate: AstDelegate<DsBasicExprLiteralExpr, TContext>
        {
            private readonly DsBasicExprDelegateProvider<TContext> owner;
            public LiteralExprDelegate (DsBasicExprDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(DsBasicExprLiteralExpr node, TContext ctx)
            {
                owner.VisitLiteralExpr(node, ctx);
            }
            protected override void BeforeChildren(DsBasicExprLiteralExpr node, TContext ctx)
            {
                owner.BeforeChildrenLiteralExpr(node, ctx);
            }
            protected override void AfterChildren(DsBasicExprLiteralExpr node, TContext ctx)
            {
                owner.AfterChildrenLiteralExpr(node, ctx);
            }
            protected override void EnterNode(DsBasicExprLiteralExpr node, TContext ctx)
            {
                owner.EnterNodeLiteralExpr(node, ctx);
            }
            protected override void ExitNode(DsBasicExprLiteralExpr node, TContext ctx)
            {
                owner.ExitNodeLiteralExpr(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for MatchExpr (type 9), relaying each callback with the node and context
        /// unchanged.
        /// </summary>
        private class MatchExprDelegate: AstDelegate<DsBasicExprMatchExpr, TContext>
        {
            private readonly DsBasicExprDelegateProvider<TContext> owner;
            public MatchExprDelegate (DsBasicExprDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(DsBasicExprMatchExpr node, TContext ctx)
            {
                owner.VisitMatchExpr(node, ctx);
            }
            protected override void BeforeChildren(DsBasicExprMatchExpr node, TContext ctx)
            {
                owner.BeforeChildrenMatchExpr(node, ctx);
            }
            protected override void AfterChildren(DsBasicExprMatchExpr node, TContext ctx)
            {
                owner.AfterChildrenMatchExpr(node, ctx);
            }
            protected override void EnterNode(DsBasicExprMatchExpr node, TContext ctx)
            {
                owner.EnterNodeMatchExpr(node, ctx);
            }
            protected override void ExitNode(DsBasicExprMatchExpr node, TContext ctx)
            {
                owner.ExitNodeMatchExpr(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for NestedExpr (type 10); it does not descend into the inner expression itself
        /// but only calls the owner's NestedExpr handler for the current request.
        /// </summary>
        private class NestedExprDelegate: AstDelegate<DsBasicExprNestedExpr, TContext>
        {
            private readonly DsBasicExprDelegateProvider<TContext> owner;
            public NestedExprDelegate (DsBasicExprDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(DsBasicExprNestedExpr node, TContext ctx)
            {
                owner.VisitNestedExpr(node, ctx);
            }
            protected override void BeforeChildren(DsBasicExprNestedExpr node, TContext ctx)
            {
                owner.BeforeChildrenNestedExpr(node, ctx);
            }
            protected override void AfterChildren(DsBasicExprNestedExpr node, TContext ctx)
            {
                owner.AfterChildrenNestedExpr(node, ctx);
            }
            protected override void EnterNode(DsBasicExprNestedExpr node, TContext ctx)
            {
                owner.EnterNodeNestedExpr(node, ctx);
            }
            protected override void ExitNode(DsBasicExprNestedExpr node, TContext ctx)
            {
                owner.ExitNodeNestedExpr(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Not (type 11), forwarding to the Not handlers, which do not pass through
        /// the UnaryExpr ones.
        /// </summary>
        private class NotDelegate: AstDelegate<DsBasicExprNot, TContext>
        {
            private readonly DsBasicExprDelegateProvider<TContext> owner;
            public NotDelegate (DsBasicExprDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(DsBasicExprNot node, TContext ctx)
            {
                owner.VisitNot(node, ctx);
            }
            protected override void BeforeChildren(DsBasicExprNot node, TContext ctx)
            {
                owner.BeforeChildrenNot(node, ctx);
            }
            protected override void AfterChildren(DsBasicExprNot node, TContext ctx)
            {
                owner.AfterChildrenNot(node, ctx);
            }
            protected override void EnterNode(DsBasicExprNot node, TContext ctx)
            {
                owner.EnterNodeNot(node, ctx);
            }
            protected override void ExitNode(DsBasicExprNot node, TContext ctx)
            {
                owner.ExitNodeNot(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for NullPredicate (type 12), forwarding each of the five callbacks to the
        /// NullPredicate handler of the same request kind.
        /// </summary>
        private class NullPredicateDelegate: AstDelegate<DsBasicExprNullPredicate, TContext>
        {
            private readonly DsBasicExprDelegateProvider<TContext> owner;
            public NullPredicateDelegate (DsBasicExprDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(DsBasicExprNullPredicate node, TContext ctx)
            {
                owner.VisitNullPredicate(node, ctx);
            }
            protected override void BeforeChildren(DsBasicExprNullPredicate node, TContext ctx)
            {
                owner.BeforeChildrenNullPredicate(node, ctx);
            }
            protected override void AfterChildren(DsBasicExprNullPredicate node, TContext ctx)
            {
                owner.AfterChildrenNullPredicate(node, ctx);
            }
            protected override void EnterNode(DsBasicExprNullPredicate node, TContext ctx)
            {
                owner.EnterNodeNullPredicate(node, ctx);
            }
            protected override void ExitNode(DsBasicExprNullPredicate node, TContext ctx)
            {
                owner.ExitNodeNullPredicate(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for SubstringAccess (type 13), relaying to the owner's SubstringAccess
        /// handlers.
        /// </summary>
        private class SubstringAccessDelegate: AstDelegate<DsBasicExprSubstringAccess, TContext>
        {
            private readonly DsBasicExprDelegateProvider<TContext> owner;
            public SubstringAccessDelegate (DsBasicExprDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(DsBasicExprSubstringAccess node, TContext ctx)
            {
                owner.VisitSubstringAccess(node, ctx);
            }
            protected override void BeforeChildren(DsBasicExprSubstringAccess node, TContext ctx)
            {
                owner.BeforeChildrenSubstringAccess(node, ctx);
            }
            protected override void AfterChildren(DsBasicExprSubstringAccess node, TContext ctx)
            {
                owner.AfterChildrenSubstringAccess(node, ctx);
            }
            protected override void EnterNode(DsBasicExprSubstringAccess node, TContext ctx)
            {
                owner.EnterNodeSubstringAccess(node, ctx);
            }
            protected override void ExitNode(DsBasicExprSubstringAccess node, TContext ctx)
            {
                owner.ExitNodeSubstringAccess(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for UnaryExpr (type 14), the last case in CreateDelegate's switch. Like the
        /// other delegates, it overrides all five callbacks, each forwarding to the UnaryExpr
        /// handler for the same request.
        /// </summary>
        private class UnaryExprDelegate: AstDelegate<DsBasicExprUnaryExpr, TContext>
        {
            private readonly DsBasicExprDelegateProvider<TContext> owner;
            public UnaryExprDelegate (DsBasicExprDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(DsBasicExprUnaryExpr node, TContext ctx)
            {
                owner.VisitUnaryExpr(node, ctx);
            }
            protected override void BeforeChildren(DsBasicExprUnaryExpr node, TContext ctx)
            {
                owner.BeforeChildrenUnaryExpr(node, ctx);
            }
            protected override void AfterChildren(DsBasicExprUnaryExpr node, TContext ctx)
            {
                owner.AfterChildrenUnaryExpr(node, ctx);
            }
            protected override void EnterNode(DsBasicExprUnaryExpr node, TContext ctx)
            {
                owner.EnterNodeUnaryExpr(node, ctx);
            }
            /// <summary>
            /// Ends in ExitNodeUnaryExpr, whose default runs ExitNodeExpression and then the empty
            /// ExitNodeCompound.
            /// </summary>
            protected override void ExitNode(DsBasicExprUnaryExpr node, TContext ctx)
            {
                owner.ExitNodeUnaryExpr(node, ctx);
            }
        }
    }
}
