/*
 * Maps each node kind of the Hvs script tree to five overridable hooks, one for each
 * VisitorRequest (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode), so a subclass can
 * handle only the nodes and phases it needs. Each hook carries a DelegateRequest attribute naming
 * the language extent, node type and request it serves. By default, specific hooks forward to more
 * general ones: Comma to Punctuator and then Atom; Ident, Keyword, Literal and Operator to Atom;
 * EmtpyStat and StatWithTermination to Stat and then Compound; CommandOption and Unit to Compound;
 * TextComment to Comment. CreateDelegate returns, for a node type and request, a nested wrapper
 * that routes each call back into the matching virtual hook, so subclass overrides take effect.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.Hv.Script.Ast
{
    /// <summary>
    /// Class that serves as the base for the custom delegate methods.
    /// </summary>
    /// <typeparam name="TContext">Execution Context</typeparam>
    [ExcludeFromCodeCoverage]
    [DelegateProviderRoot(HvsLanguageExtentId.Hvs, 11)]
    public abstract class HvsDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// Binds the provider to the shared HvsLanguageServices.Instance. Derived providers that
        /// need a different LanguageServices use the overload below.
        /// </summary>
        protected HvsDelegateProvider()
            : base(HvsLanguageServices.Instance)
        { }

        /// <summary>
        /// Passes the caller's LanguageServices unchanged to the base constructor, instead of the
        /// shared Hvs instance used by the parameterless constructor.
        /// </summary>
        protected HvsDelegateProvider(LanguageServices language)
            : base(language)
        { }

        /// <summary>
        /// Comma hooks begin here. Each of the five forwards to the Punctuator hook for the same
        /// request, and that hook forwards to the Atom hook. By default a comma is therefore
        /// handled like any other punctuator. Trace: an EnterNode request on a comma calls
        /// EnterNodeComma, then EnterNodePunctuator, then EnterNodeAtom, which is empty.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Comma, VisitorRequest.Visit)]
        protected virtual void VisitComma(HvsComma node, TContext ctx)
        {
            // The call compiles only because HvsComma converts to HvsPunctuator. A subclass that
            // overrides VisitPunctuator also changes what commas do, unless it overrides
            // VisitComma as well.
            VisitPunctuator(node, ctx);
        }

        /// <summary>
        /// Same Comma → Punctuator → Atom chain, for the BeforeChildren phase.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Comma, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComma(HvsComma node, TContext ctx)
        {
            // Overriding BeforeChildrenPunctuator or BeforeChildrenAtom reaches commas through
            // this call.
            BeforeChildrenPunctuator(node, ctx);
        }

        /// <summary>
        /// AfterChildren for commas follows the same two-step forwarding as the other Comma hooks.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Comma, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComma(HvsComma node, TContext ctx)
        {
            AfterChildrenPunctuator(node, ctx);
        }

        /// <summary>
        /// EnterNode for commas: overriding this hook cuts the chain, and the Punctuator and Atom
        /// hooks are then not reached for commas unless the override calls them itself.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Comma, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComma(HvsComma node, TContext ctx)
        {
            EnterNodePunctuator(node, ctx);
        }

        /// <summary>
        /// ExitNode for commas ends in the empty ExitNodeAtom unless a hook along the chain is
        /// overridden.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Comma, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComma(HvsComma node, TContext ctx)
        {
            ExitNodePunctuator(node, ctx);
        }

        /// <summary>
        /// Ident hooks skip any intermediate level and forward directly to the Atom hooks. An
        /// override of an Atom hook therefore also applies to identifiers, unless the matching
        /// Ident hook is overridden too.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Ident, VisitorRequest.Visit)]
        protected virtual void VisitIdent(HvsIdent node, TContext ctx)
        {
            // Passes the identifier as an HvsAtom, so code in VisitAtom sees only the HvsAtom view
            // of the node.
            VisitAtom(node, ctx);
        }

        /// <summary>
        /// BeforeChildren for identifiers goes straight to the Atom hook.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Ident, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIdent(HvsIdent node, TContext ctx)
        {
            BeforeChildrenAtom(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Ident, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIdent(HvsIdent node, TContext ctx)
        {
            AfterChildrenAtom(node, ctx);
        }

        /// <summary>
        /// EnterNode for identifiers; overriding it stops identifiers from reaching EnterNodeAtom
        /// unless the override calls the base method.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Ident, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIdent(HvsIdent node, TContext ctx)
        {
            EnterNodeAtom(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Ident, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIdent(HvsIdent node, TContext ctx)
        {
            ExitNodeAtom(node, ctx);
        }

        /// <summary>
        /// Keyword hooks, like the Ident hooks, forward one level to Atom. Keywords share Atom
        /// handling with identifiers, literals, operators and punctuators unless these hooks are
        /// overridden.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Keyword, VisitorRequest.Visit)]
        protected virtual void VisitKeyword(HvsKeyword node, TContext ctx)
        {
            // Forwards the keyword node to VisitAtom, which is empty by default.
            VisitAtom(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Keyword, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKeyword(HvsKeyword node, TContext ctx)
        {
            BeforeChildrenAtom(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Keyword, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKeyword(HvsKeyword node, TContext ctx)
        {
            AfterChildrenAtom(node, ctx);
        }

        /// <summary>
        /// EnterNode for keywords; to treat keywords apart from other atoms in this phase, override
        /// this hook instead of EnterNodeAtom.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Keyword, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKeyword(HvsKeyword node, TContext ctx)
        {
            EnterNodeAtom(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Keyword, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKeyword(HvsKeyword node, TContext ctx)
        {
            ExitNodeAtom(node, ctx);
        }

        /// <summary>
        /// Literal hooks forward to the Atom hooks for the same request, with no other step in
        /// between.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Literal, VisitorRequest.Visit)]
        protected virtual void VisitLiteral(HvsLiteral node, TContext ctx)
        {
            // A subclass handling literal values can override VisitLiteral alone; other atoms keep
            // going to VisitAtom.
            VisitAtom(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Literal, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLiteral(HvsLiteral node, TContext ctx)
        {
            BeforeChildrenAtom(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Literal, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLiteral(HvsLiteral node, TContext ctx)
        {
            AfterChildrenAtom(node, ctx);
        }

        /// <summary>
        /// EnterNode for literals reaches EnterNodeAtom through this forward.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Literal, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLiteral(HvsLiteral node, TContext ctx)
        {
            EnterNodeAtom(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Literal, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLiteral(HvsLiteral node, TContext ctx)
        {
            ExitNodeAtom(node, ctx);
        }

        /// <summary>
        /// Operator hooks follow the same single-step forwarding to Atom as Ident, Keyword and
        /// Literal.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Operator, VisitorRequest.Visit)]
        protected virtual void VisitOperator(HvsOperator node, TContext ctx)
        {
            // Forwards operators to VisitAtom unless overridden.
            VisitAtom(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Operator, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOperator(HvsOperator node, TContext ctx)
        {
            BeforeChildrenAtom(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Operator, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOperator(HvsOperator node, TContext ctx)
        {
            AfterChildrenAtom(node, ctx);
        }

        /// <summary>
        /// EnterNode for operators; an override here affects only operator nodes, not the other
        /// atoms.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Operator, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOperator(HvsOperator node, TContext ctx)
        {
            EnterNodeAtom(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Operator, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOperator(HvsOperator node, TContext ctx)
        {
            ExitNodeAtom(node, ctx);
        }

        /// <summary>
        /// Punctuator hooks are the middle level of the Comma chain. They run for punctuator nodes
        /// directly and for commas through the Comma hooks, then forward to Atom. Overriding one
        /// affects both node kinds for that request.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Punctuator, VisitorRequest.Visit)]
        protected virtual void VisitPunctuator(HvsPunctuator node, TContext ctx)
        {
            // Both punctuators and commas reach VisitAtom through this call.
            VisitAtom(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Punctuator, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPunctuator(HvsPunctuator node, TContext ctx)
        {
            BeforeChildrenAtom(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Punctuator, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPunctuator(HvsPunctuator node, TContext ctx)
        {
            AfterChildrenAtom(node, ctx);
        }

        /// <summary>
        /// EnterNode for punctuators; commas also reach this hook through EnterNodeComma.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Punctuator, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePunctuator(HvsPunctuator node, TContext ctx)
        {
            EnterNodeAtom(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Punctuator, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePunctuator(HvsPunctuator node, TContext ctx)
        {
            ExitNodeAtom(node, ctx);
        }

        /// <summary>
        /// Whitespace hooks are empty and, unlike the other token hooks, do not forward to Atom.
        /// Overriding the Atom hooks therefore never affects whitespace nodes. To react to
        /// whitespace, a subclass must override these hooks directly.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Whitespace, VisitorRequest.Visit)]
        protected virtual void VisitWhitespace(HvsWhitespace node, TContext ctx)
        { }

        /// <summary>
        /// Empty on purpose to match the other Whitespace hooks; no general hook is called.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Whitespace, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWhitespace(HvsWhitespace node, TContext ctx)
        { }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Whitespace, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWhitespace(HvsWhitespace node, TContext ctx)
        { }

        /// <summary>
        /// EnterNode for whitespace does nothing by default and calls no general hook.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Whitespace, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWhitespace(HvsWhitespace node, TContext ctx)
        { }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Whitespace, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWhitespace(HvsWhitespace node, TContext ctx)
        { }

        /// <summary>
        /// CommandOption hooks forward one level to the Compound hooks, the same shared fallback
        /// used by Unit and Stat.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.CommandOption, VisitorRequest.Visit)]
        protected virtual void VisitCommandOption(HvsCommandOption node, TContext ctx)
        {
            // Passes the command option as an HvsCompound; VisitCompound is empty unless
            // overridden.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.CommandOption, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommandOption(HvsCommandOption node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.CommandOption, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommandOption(HvsCommandOption node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// EnterNode for command options; override here to tell them apart from other compounds
        /// during this phase.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.CommandOption, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommandOption(HvsCommandOption node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.CommandOption, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommandOption(HvsCommandOption node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// EmtpyStat hooks go through two levels: first to the Stat hooks, then to Compound. An
        /// override of a Stat hook therefore covers this node kind and StatWithTermination
        /// together.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.EmtpyStat, VisitorRequest.Visit)]
        protected virtual void VisitEmtpyStat(HvsEmtpyStat node, TContext ctx)
        {
            // Trace: Visit on this node calls VisitEmtpyStat, then VisitStat, then VisitCompound,
            // which does nothing by default.
            VisitStat(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.EmtpyStat, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEmtpyStat(HvsEmtpyStat node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.EmtpyStat, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEmtpyStat(HvsEmtpyStat node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }

        /// <summary>
        /// EnterNode for this node kind passes through EnterNodeStat before EnterNodeCompound.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.EmtpyStat, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEmtpyStat(HvsEmtpyStat node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.EmtpyStat, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEmtpyStat(HvsEmtpyStat node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// StatWithTermination hooks share the Stat → Compound chain with EmtpyStat. Both statement
        /// kinds behave the same until one of them gets its own override.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.StatWithTermination, VisitorRequest.Visit)]
        protected virtual void VisitStatWithTermination(HvsStatWithTermination node, TContext ctx)
        {
            // Forwards to VisitStat, so an override there also changes this node kind.
            VisitStat(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.StatWithTermination, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStatWithTermination(HvsStatWithTermination node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.StatWithTermination, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStatWithTermination(HvsStatWithTermination node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }

        /// <summary>
        /// EnterNode for this node kind reaches EnterNodeStat and then EnterNodeCompound unless one
        /// of those is overridden.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.StatWithTermination, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStatWithTermination(HvsStatWithTermination node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.StatWithTermination, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStatWithTermination(HvsStatWithTermination node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// Unit hooks forward directly to the Compound hooks and skip the Stat level used by
        /// statement nodes.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Unit, VisitorRequest.Visit)]
        protected virtual void VisitUnit(HvsUnit node, TContext ctx)
        {
            // Overriding VisitCompound affects Unit nodes through this call, unless VisitUnit is
            // overridden as well.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Unit, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnit(HvsUnit node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Unit, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnit(HvsUnit node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// EnterNode for a Unit goes straight to EnterNodeCompound.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Unit, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnit(HvsUnit node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Unit, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnit(HvsUnit node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// TextComment hooks forward to the Comment hooks, which are empty. Comment-related work
        /// can go on either level.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.TextComment, VisitorRequest.Visit)]
        protected virtual void VisitTextComment(HvsTextComment node, TContext ctx)
        {
            // Passes the node as an HvsComment to the empty VisitComment.
            VisitComment(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.TextComment, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTextComment(HvsTextComment node, TContext ctx)
        {
            BeforeChildrenComment(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.TextComment, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTextComment(HvsTextComment node, TContext ctx)
        {
            AfterChildrenComment(node, ctx);
        }

        /// <summary>
        /// EnterNode for text comments ends in the empty EnterNodeComment by default.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.TextComment, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTextComment(HvsTextComment node, TContext ctx)
        {
            EnterNodeComment(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.TextComment, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTextComment(HvsTextComment node, TContext ctx)
        {
            ExitNodeComment(node, ctx);
        }

        /// <summary>
        /// The Stat hooks are the middle level of the statement chain. EmtpyStat and
        /// StatWithTermination both forward here, and these hooks forward on to Compound. Each Stat
        /// hook also carries its own DelegateRequest attribute for HvsAstTypes.Stat.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Stat, VisitorRequest.Visit)]
        protected virtual void VisitStat(HvsStat node, TContext ctx)
        {
            // Both statement kinds reach VisitCompound through this call.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Stat, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStat(HvsStat node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Stat, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStat(HvsStat node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// EnterNode for statements; overriding it covers both statement kinds at once.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Stat, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStat(HvsStat node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Stat, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStat(HvsStat node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The Atom hooks end the token chains and do nothing by default. They are the shared
        /// fallback for Ident, Keyword, Literal, Operator, Punctuator and, through Punctuator,
        /// Comma, but not for Whitespace. Overriding one gives a single place to handle all those
        /// tokens for that request.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Atom, VisitorRequest.Visit)]
        protected virtual void VisitAtom(HvsAtom node, TContext ctx)
        { }

        /// <summary>
        /// BeforeChildren fallback for all atoms except whitespace.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Atom, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtom(HvsAtom node, TContext ctx)
        { }

        /// <summary>
        /// AfterChildren fallback for all atoms except whitespace.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Atom, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtom(HvsAtom node, TContext ctx)
        { }

        /// <summary>
        /// EnterNode fallback for all atoms except whitespace; empty by default.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Atom, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtom(HvsAtom node, TContext ctx)
        { }

        /// <summary>
        /// ExitNode fallback for all atoms except whitespace; empty by default.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Atom, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtom(HvsAtom node, TContext ctx)
        { }

        /// <summary>
        /// The Comment hooks end the TextComment chain and are empty by default. Overriding one
        /// also covers every TextComment whose own hook is left as is.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Comment, VisitorRequest.Visit)]
        protected virtual void VisitComment(HvsComment node, TContext ctx)
        { }

        /// <summary>
        /// BeforeChildren fallback for comments.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Comment, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComment(HvsComment node, TContext ctx)
        { }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Comment, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComment(HvsComment node, TContext ctx)
        { }

        /// <summary>
        /// EnterNode fallback for comments; empty by default.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Comment, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComment(HvsComment node, TContext ctx)
        { }

        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Comment, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComment(HvsComment node, TContext ctx)
        { }

        /// <summary>
        /// The Compound hooks end the chains for CommandOption, Unit and Stat, and through Stat for
        /// EmtpyStat and StatWithTermination. They do nothing by default. One override here covers
        /// all five node kinds for that request.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Compound, VisitorRequest.Visit)]
        protected virtual void VisitCompound(HvsCompound node, TContext ctx)
        { }

        /// <summary>
        /// BeforeChildren fallback for all compound-derived node kinds.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Compound, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompound(HvsCompound node, TContext ctx)
        { }

        /// <summary>
        /// AfterChildren fallback for all compound-derived node kinds.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Compound, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompound(HvsCompound node, TContext ctx)
        { }

        /// <summary>
        /// EnterNode fallback for all compound-derived node kinds; empty by default.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Compound, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompound(HvsCompound node, TContext ctx)
        { }

        /// <summary>
        /// ExitNode fallback for all compound-derived node kinds; empty by default.
        /// </summary>
        [DelegateRequest(HvsLanguageExtentId.Hvs, HvsAstTypes.Compound, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompound(HvsCompound node, TContext ctx)
        { }

        /// <summary>
        /// Builds the delegate for one language extent, node type and request. Only the Hvs extent
        /// is recognised, and only eleven node types have a case. Each case returns a wrapper bound
        /// to this provider and the given request. Any other combination, such as the Hvs extent
        /// with HvsAstTypes.Atom or HvsAstTypes.Compound, ends at the InvalidOperationException.
        /// </summary>
        protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
        {
            // Checking the extent first means a node type number from another language extent is
            // never matched against the Hvs cases.
            if (languageExtent == HvsLanguageExtentId.Hvs)
            {
                // Each case passes this instance, so the wrapper calls back into this provider and
                // runs its overrides. A new wrapper object is created on every call.
                switch (astType)
                {
                    case HvsAstTypes.Comma:
                        // The wrapper type matches the node type in the case label, so its typed
                        // overrides receive the node class for that type.
                        return new CommaDelegate(this, request);
                    case HvsAstTypes.Ident:
                        return new IdentDelegate(this, request);
                    case HvsAstTypes.Keyword:
                        return new KeywordDelegate(this, request);
                    case HvsAstTypes.Literal:
                        return new LiteralDelegate(this, request);
                    case HvsAstTypes.Operator:
                        return new OperatorDelegate(this, request);
                    case HvsAstTypes.Punctuator:
                        return new PunctuatorDelegate(this, request);
                    case HvsAstTypes.Whitespace:
                        // Whitespace still gets a wrapper even though its hooks are empty by
                        // default; a subclass can override them.
                        return new WhitespaceDelegate(this, request);
                    case HvsAstTypes.CommandOption:
                        return new CommandOptionDelegate(this, request);
                    // The case label and the wrapper keep the EmtpyStat spelling used by
                    // HvsAstTypes and the node class.
                    case HvsAstTypes.EmtpyStat:
                        return new EmtpyStatDelegate(this, request);
                    case HvsAstTypes.StatWithTermination:
                        return new StatWithTerminationDelegate(this, request);
                    case HvsAstTypes.Unit:
                        return new UnitDelegate(this, request);
                }
            }

            // Reached for a foreign language extent and for any Hvs node type without a case
            // above. The exception has no message, so only its type tells the caller what failed.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Adapter between the framework's AstDelegate&lt;HvsComma, TContext&gt; and the Comma
        /// hooks. Each of its five overrides calls the Comma hook of the same name on the owning
        /// provider. Because it is nested, it can call the owner's protected hooks.
        /// </summary>
        private class CommaDelegate : AstDelegate<HvsComma, TContext>
        {
            /// <summary>
            /// The provider whose virtual hooks receive every call. It is set once and never
            /// replaced.
            /// </summary>
            private readonly HvsDelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes to the base constructor; the owner is stored so each override can
            /// reach the provider.
            /// </summary>
            public CommaDelegate(HvsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Calling through owner, not a fixed method, lets a subclass override of VisitComma
            /// run in place of the default forwarding.
            /// </summary>
            protected override void Visit(HvsComma node, TContext ctx)
            {
                owner.VisitComma(node, ctx);
            }

            protected override void BeforeChildren(HvsComma node, TContext ctx)
            {
                owner.BeforeChildrenComma(node, ctx);
            }

            protected override void AfterChildren(HvsComma node, TContext ctx)
            {
                owner.AfterChildrenComma(node, ctx);
            }

            protected override void EnterNode(HvsComma node, TContext ctx)
            {
                owner.EnterNodeComma(node, ctx);
            }

            protected override void ExitNode(HvsComma node, TContext ctx)
            {
                owner.ExitNodeComma(node, ctx);
            }
        }

        /// <summary>
        /// Ident wrapper: same layout as CommaDelegate, but each override calls the matching Ident
        /// hook, which forwards to Atom by default.
        /// </summary>
        private class IdentDelegate : AstDelegate<HvsIdent, TContext>
        {
            /// <summary>
            /// Owning provider; set only in the constructor.
            /// </summary>
            private readonly HvsDelegateProvider<TContext> owner;

            public IdentDelegate(HvsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Goes to VisitIdent and then, unless overridden, to VisitAtom.
            /// </summary>
            protected override void Visit(HvsIdent node, TContext ctx)
            {
                owner.VisitIdent(node, ctx);
            }

            protected override void BeforeChildren(HvsIdent node, TContext ctx)
            {
                owner.BeforeChildrenIdent(node, ctx);
            }

            protected override void AfterChildren(HvsIdent node, TContext ctx)
            {
                owner.AfterChildrenIdent(node, ctx);
            }

            protected override void EnterNode(HvsIdent node, TContext ctx)
            {
                owner.EnterNodeIdent(node, ctx);
            }

            protected override void ExitNode(HvsIdent node, TContext ctx)
            {
                owner.ExitNodeIdent(node, ctx);
            }
        }

        /// <summary>
        /// Keyword wrapper; routes its five overrides to the Keyword hooks on the owner.
        /// </summary>
        private class KeywordDelegate : AstDelegate<HvsKeyword, TContext>
        {
            private readonly HvsDelegateProvider<TContext> owner;

            public KeywordDelegate(HvsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Goes to VisitKeyword and then, by default, to VisitAtom.
            /// </summary>
            protected override void Visit(HvsKeyword node, TContext ctx)
            {
                owner.VisitKeyword(node, ctx);
            }

            protected override void BeforeChildren(HvsKeyword node, TContext ctx)
            {
                owner.BeforeChildrenKeyword(node, ctx);
            }

            protected override void AfterChildren(HvsKeyword node, TContext ctx)
            {
                owner.AfterChildrenKeyword(node, ctx);
            }

            protected override void EnterNode(HvsKeyword node, TContext ctx)
            {
                owner.EnterNodeKeyword(node, ctx);
            }

            protected override void ExitNode(HvsKeyword node, TContext ctx)
            {
                owner.ExitNodeKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Literal wrapper; routes its five overrides to the Literal hooks on the owner.
        /// </summary>
        private class LiteralDelegate : AstDelegate<HvsLiteral, TContext>
        {
            private readonly HvsDelegateProvider<TContext> owner;

            public LiteralDelegate(HvsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Goes to VisitLiteral and then, by default, to VisitAtom.
            /// </summary>
            protected override void Visit(HvsLiteral node, TContext ctx)
            {
                owner.VisitLiteral(node, ctx);
            }

            protected override void BeforeChildren(HvsLiteral node, TContext ctx)
            {
                owner.BeforeChildrenLiteral(node, ctx);
            }

            protected override void AfterChildren(HvsLiteral node, TContext ctx)
            {
                owner.AfterChildrenLiteral(node, ctx);
            }

            protected override void EnterNode(HvsLiteral node, TContext ctx)
            {
                owner.EnterNodeLiteral(node, ctx);
            }

            protected override void ExitNode(HvsLiteral node, TContext ctx)
            {
                owner.ExitNodeLiteral(node, ctx);
            }
        }

        /// <summary>
        /// Operator wrapper; routes its five overrides to the Operator hooks on the owner.
        /// </summary>
        private class OperatorDelegate : AstDelegate<HvsOperator, TContext>
        {
            private readonly HvsDelegateProvider<TContext> owner;

            public OperatorDelegate(HvsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Goes to VisitOperator and then, by default, to VisitAtom.
            /// </summary>
            protected override void Visit(HvsOperator node, TContext ctx)
            {
                owner.VisitOperator(node, ctx);
            }

            protected override void BeforeChildren(HvsOperator node, TContext ctx)
            {
                owner.BeforeChildrenOperator(node, ctx);
            }

            protected override void AfterChildren(HvsOperator node, TContext ctx)
            {
                owner.AfterChildrenOperator(node, ctx);
            }

            protected override void EnterNode(HvsOperator node, TContext ctx)
            {
                owner.EnterNodeOperator(node, ctx);
            }

            protected override void ExitNode(HvsOperator node, TContext ctx)
            {
                owner.ExitNodeOperator(node, ctx);
            }
        }

        /// <summary>
        /// Punctuator wrapper, built only for the HvsAstTypes.Punctuator case. Commas get their own
        /// CommaDelegate and reach the Punctuator hooks only through the Comma hooks.
        /// </summary>
        private class PunctuatorDelegate : AstDelegate<HvsPunctuator, TContext>
        {
            private readonly HvsDelegateProvider<TContext> owner;

            public PunctuatorDelegate(HvsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Goes to VisitPunctuator and then, by default, to VisitAtom.
            /// </summary>
            protected override void Visit(HvsPunctuator node, TContext ctx)
            {
                owner.VisitPunctuator(node, ctx);
            }

            protected override void BeforeChildren(HvsPunctuator node, TContext ctx)
            {
                owner.BeforeChildrenPunctuator(node, ctx);
            }

            protected override void AfterChildren(HvsPunctuator node, TContext ctx)
            {
                owner.AfterChildrenPunctuator(node, ctx);
            }

            protected override void EnterNode(HvsPunctuator node, TContext ctx)
            {
                owner.EnterNodePunctuator(node, ctx);
            }

            protected override void ExitNode(HvsPunctuator node, TContext ctx)
            {
                owner.ExitNodePunctuator(node, ctx);
            }
        }

        /// <summary>
        /// Whitespace wrapper. Its targets are empty by default and forward nowhere, so its calls
        /// have an effect only when a subclass overrides the Whitespace hooks.
        /// </summary>
        private class WhitespaceDelegate : AstDelegate<HvsWhitespace, TContext>
        {
            private readonly HvsDelegateProvider<TContext> owner;

            public WhitespaceDelegate(HvsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// With no override, this call returns without doing anything.
            /// </summary>
            protected override void Visit(HvsWhitespace node, TContext ctx)
            {
                owner.VisitWhitespace(node, ctx);
            }

            protected override void BeforeChildren(HvsWhitespace node, TContext ctx)
            {
                owner.BeforeChildrenWhitespace(node, ctx);
            }

            protected override void AfterChildren(HvsWhitespace node, TContext ctx)
            {
                owner.AfterChildrenWhitespace(node, ctx);
            }

            protected override void EnterNode(HvsWhitespace node, TContext ctx)
            {
                owner.EnterNodeWhitespace(node, ctx);
            }

            protected override void ExitNode(HvsWhitespace node, TContext ctx)
            {
                owner.ExitNodeWhitespace(node, ctx);
            }
        }

        /// <summary>
        /// CommandOption wrapper; routes its five overrides to the CommandOption hooks, which fall
        /// back to Compound.
        /// </summary>
        private class CommandOptionDelegate : AstDelegate<HvsCommandOption, TContext>
        {
            private readonly HvsDelegateProvider<TContext> owner;

            public CommandOptionDelegate(HvsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Goes to VisitCommandOption and then, by default, to VisitCompound.
            /// </summary>
            protected override void Visit(HvsCommandOption node, TContext ctx)
            {
                owner.VisitCommandOption(node, ctx);
            }

            protected override void BeforeChildren(HvsCommandOption node, TContext ctx)
            {
                owner.BeforeChildrenCommandOption(node, ctx);
            }

            protected override void AfterChildren(HvsCommandOption node, TContext ctx)
            {
                owner.AfterChildrenCommandOption(node, ctx);
            }

            protected override void EnterNode(HvsCommandOption node, TContext ctx)
            {
                owner.EnterNodeCommandOption(node, ctx);
            }

            protected override void ExitNode(HvsCommandOption node, TContext ctx)
            {
                owner.ExitNodeCommandOption(node, ctx);
            }
        }

        /// <summary>
        /// EmtpyStat wrapper. Its calls pass through the Stat hooks before reaching Compound unless
        /// a level is overridden.
        /// </summary>
        private class EmtpyStatDelegate : AstDelegate<HvsEmtpyStat, TContext>
        {
            private readonly HvsDelegateProvider<TContext> owner;

            public EmtpyStatDelegate(HvsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Trace: VisitEmtpyStat, then VisitStat, then VisitCompound.
            /// </summary>
            protected override void Visit(HvsEmtpyStat node, TContext ctx)
            {
                owner.VisitEmtpyStat(node, ctx);
            }

            protected override void BeforeChildren(HvsEmtpyStat node, TContext ctx)
            {
                owner.BeforeChildrenEmtpyStat(node, ctx);
            }

            protected override void AfterChildren(HvsEmtpyStat node, TContext ctx)
            {
                owner.AfterChildrenEmtpyStat(node, ctx);
            }

            protected override void EnterNode(HvsEmtpyStat node, TContext ctx)
            {
                owner.EnterNodeEmtpyStat(node, ctx);
            }

            protected override void ExitNode(HvsEmtpyStat node, TContext ctx)
            {
                owner.ExitNodeEmtpyStat(node, ctx);
            }
        }

        /// <summary>
        /// StatWithTermination wrapper; uses the same two-level Stat → Compound fallback as
        /// EmtpyStatDelegate.
        /// </summary>
        private class StatWithTerminationDelegate : AstDelegate<HvsStatWithTermination, TContext>
        {
            private readonly HvsDelegateProvider<TContext> owner;

            public StatWithTerminationDelegate(HvsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Trace: VisitStatWithTermination, then VisitStat, then VisitCompound.
            /// </summary>
            protected override void Visit(HvsStatWithTermination node, TContext ctx)
            {
                owner.VisitStatWithTermination(node, ctx);
            }

            protected override void BeforeChildren(HvsStatWithTermination node, TContext ctx)
            {
                owner.BeforeChildrenStatWithTermination(node, ctx);
            }

            protected override void AfterChildren(HvsStatWithTermination node, TContext ctx)
            {
                owner.AfterChildrenStatWithTermination(node, ctx);
            }

            protected override void EnterNode(HvsStatWithTermination node, TContext ctx)
            {
                owner.EnterNodeStatWithTermination(node, ctx);
            }

            protected override void ExitNode(HvsStatWithTermination node, TContext ctx)
            {
                owner.ExitNodeStatWithTermination(node, ctx);
            }
        }

        /// <summary>
        /// Unit wrapper; routes its five overrides to the Unit hooks, which forward directly to
        /// Compound.
        /// </summary>
        private class UnitDelegate : AstDelegate<HvsUnit, TContext>
        {
            private readonly HvsDelegateProvider<TContext> owner;

            public UnitDelegate(HvsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Goes to VisitUnit and then, by default, to VisitCompound.
            /// </summary>
            protected override void Visit(HvsUnit node, TContext ctx)
            {
                owner.VisitUnit(node, ctx);
            }

            protected override void BeforeChildren(HvsUnit node, TContext ctx)
            {
                owner.BeforeChildrenUnit(node, ctx);
            }

            protected override void AfterChildren(HvsUnit node, TContext ctx)
            {
                owner.AfterChildrenUnit(node, ctx);
            }

            protected override void EnterNode(HvsUnit node, TContext ctx)
            {
                owner.EnterNodeUnit(node, ctx);
            }

            /// <summary>
            /// ExitNode for a Unit ends in ExitNodeCompound unless a subclass overrides either
            /// hook.
            /// </summary>
            protected override void ExitNode(HvsUnit node, TContext ctx)
            {
                owner.ExitNodeUnit(node, ctx);
            }
        }
    }
}
