/*
 * Supplies overridable visitor hooks for a run of Sybase syntax-tree node types, one hook per
 * traversal phase, each tagged by a DelegateRequest attribute that carries two numbers and a
 * VisitorRequest phase. Every hook from ExitNodeByteOrderMark through the SyContainsExpression
 * group passes the node and context unchanged to the matching generic Compound handler, so those
 * nodes get the shared compound-node handling unless a subclass overrides a hook. The two
 * SyDmlTableFactor hooks instead call the same-named methods inherited from TSqlDelegateProvider.
 * No state is kept here; only the node and the caller's context object are passed along.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Sybase.Sql.Ast
{
    public abstract partial class SyDelegateProvider<TContext> : Miberia.Transact.Sql.Ast.TSqlDelegateProvider<TContext> where TContext : class
    {
        /// <summary>
        /// Only the ExitNode phase is declared for SyByteOrderMark in this part of the class, under
        /// second number 20, and it hands the node straight to ExitNodeCompound.
        /// </summary>
        [DelegateRequest(2, 20, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeByteOrderMark(SyByteOrderMark node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// Each node type from here on gets five hooks that share one second attribute number (21
        /// here) and differ only in their VisitorRequest value. Overriding one of them, such as
        /// VisitCommentsIntroducedBy, replaces just that phase for that type, while the other four
        /// keep calling the Compound handlers.
        /// </summary>
        [DelegateRequest(2, 21, VisitorRequest.Visit)]
		protected virtual void VisitCommentsIntroducedBy(SyCommentsIntroducedBy node, TContext ctx) { VisitCompound(node, ctx); }
        /// <summary>
        /// A subclass override that still wants the default work can call
        /// base.BeforeChildrenCommentsIntroducedBy, which reaches BeforeChildrenCompound through
        /// this method.
        /// </summary>
        [DelegateRequest(2, 21, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCommentsIntroducedBy(SyCommentsIntroducedBy node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(2, 21, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCommentsIntroducedBy(SyCommentsIntroducedBy node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        /// <summary>
        /// The EnterNode and ExitNode hooks follow the same pattern as the others: the method name
        /// and VisitorRequest value match, and the node goes to the Compound handler of the same
        /// phase.
        /// </summary>
        [DelegateRequest(2, 21, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCommentsIntroducedBy(SyCommentsIntroducedBy node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(2, 21, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCommentsIntroducedBy(SyCommentsIntroducedBy node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// The SyDelimitedBy hooks use second number 22. No other type in this file uses that
        /// number, and the numbers rise by one per node type, from 20 up to 34.
        /// </summary>
        [DelegateRequest(2, 22, VisitorRequest.Visit)]
		protected virtual void VisitDelimitedBy(SyDelimitedBy node, TContext ctx) { VisitCompound(node, ctx); }
        [DelegateRequest(2, 22, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDelimitedBy(SyDelimitedBy node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(2, 22, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDelimitedBy(SyDelimitedBy node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(2, 22, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDelimitedBy(SyDelimitedBy node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(2, 22, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDelimitedBy(SyDelimitedBy node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// The node parameter is the concrete SyEncoding type, so C# only lets an SyEncoding, or a
        /// type derived from it, reach these hooks, even though the Compound handlers they call
        /// also take many other node types.
        /// </summary>
        [DelegateRequest(2, 23, VisitorRequest.Visit)]
		protected virtual void VisitEncoding(SyEncoding node, TContext ctx) { VisitCompound(node, ctx); }
        [DelegateRequest(2, 23, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenEncoding(SyEncoding node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(2, 23, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenEncoding(SyEncoding node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        /// <summary>
        /// Neither argument is checked here, so a null node or context goes on to EnterNodeCompound
        /// as it is.
        /// </summary>
        [DelegateRequest(2, 23, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeEncoding(SyEncoding node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(2, 23, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeEncoding(SyEncoding node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// SyEscapeCharacter gets its own five hooks under number 24, apart from SyEscapes below,
        /// which uses 25.
        /// </summary>
        [DelegateRequest(2, 24, VisitorRequest.Visit)]
		protected virtual void VisitEscapeCharacter(SyEscapeCharacter node, TContext ctx) { VisitCompound(node, ctx); }
        [DelegateRequest(2, 24, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenEscapeCharacter(SyEscapeCharacter node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(2, 24, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenEscapeCharacter(SyEscapeCharacter node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(2, 24, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeEscapeCharacter(SyEscapeCharacter node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(2, 24, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeEscapeCharacter(SyEscapeCharacter node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// Because SyEscapes and SyEscapeCharacter are separate types with separate hooks,
        /// overriding one set leaves the other set on the Compound defaults.
        /// </summary>
        [DelegateRequest(2, 25, VisitorRequest.Visit)]
		protected virtual void VisitEscapes(SyEscapes node, TContext ctx) { VisitCompound(node, ctx); }
        [DelegateRequest(2, 25, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenEscapes(SyEscapes node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(2, 25, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenEscapes(SyEscapes node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(2, 25, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeEscapes(SyEscapes node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(2, 25, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeEscapes(SyEscapes node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// The SyFormat hooks use number 26 and forward in the same way as the others. Changing how
        /// formats are handled means overriding these methods, not editing the Compound handlers,
        /// which every other type here shares.
        /// </summary>
        [DelegateRequest(2, 26, VisitorRequest.Visit)]
		protected virtual void VisitFormat(SyFormat node, TContext ctx) { VisitCompound(node, ctx); }
        [DelegateRequest(2, 26, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFormat(SyFormat node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(2, 26, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFormat(SyFormat node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(2, 26, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFormat(SyFormat node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(2, 26, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFormat(SyFormat node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// SyHexadecimalOnOff uses number 27. Its five hooks pass the context through untouched, so
        /// any state a traversal builds up lives in the TContext object the caller supplies.
        /// </summary>
        [DelegateRequest(2, 27, VisitorRequest.Visit)]
		protected virtual void VisitHexadecimalOnOff(SyHexadecimalOnOff node, TContext ctx) { VisitCompound(node, ctx); }
        [DelegateRequest(2, 27, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenHexadecimalOnOff(SyHexadecimalOnOff node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(2, 27, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenHexadecimalOnOff(SyHexadecimalOnOff node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(2, 27, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeHexadecimalOnOff(SyHexadecimalOnOff node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(2, 27, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeHexadecimalOnOff(SyHexadecimalOnOff node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// SyQuote (number 28) and SyQuotes (number 29) are separate types, each with its own set
        /// of five hooks.
        /// </summary>
        [DelegateRequest(2, 28, VisitorRequest.Visit)]
		protected virtual void VisitQuote(SyQuote node, TContext ctx) { VisitCompound(node, ctx); }
        [DelegateRequest(2, 28, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenQuote(SyQuote node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(2, 28, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenQuote(SyQuote node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(2, 28, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeQuote(SyQuote node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(2, 28, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeQuote(SyQuote node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// The SyQuotes hooks forward to the Compound handlers exactly as the SyQuote hooks above
        /// do, so by default both types are treated the same way.
        /// </summary>
        [DelegateRequest(2, 29, VisitorRequest.Visit)]
		protected virtual void VisitQuotes(SyQuotes node, TContext ctx) { VisitCompound(node, ctx); }
        [DelegateRequest(2, 29, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenQuotes(SyQuotes node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(2, 29, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenQuotes(SyQuotes node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(2, 29, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeQuotes(SyQuotes node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(2, 29, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeQuotes(SyQuotes node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// The SyRowDelimitedBy hooks use number 30. They are apart from the SyDelimitedBy hooks,
        /// so overriding those leaves row delimiters on the defaults.
        /// </summary>
        [DelegateRequest(2, 30, VisitorRequest.Visit)]
		protected virtual void VisitRowDelimitedBy(SyRowDelimitedBy node, TContext ctx) { VisitCompound(node, ctx); }
        [DelegateRequest(2, 30, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRowDelimitedBy(SyRowDelimitedBy node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(2, 30, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRowDelimitedBy(SyRowDelimitedBy node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(2, 30, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRowDelimitedBy(SyRowDelimitedBy node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(2, 30, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRowDelimitedBy(SyRowDelimitedBy node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// SySkip uses number 31 and follows the same five-phase forwarding pattern.
        /// </summary>
        [DelegateRequest(2, 31, VisitorRequest.Visit)]
		protected virtual void VisitSkip(SySkip node, TContext ctx) { VisitCompound(node, ctx); }
        [DelegateRequest(2, 31, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSkip(SySkip node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(2, 31, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSkip(SySkip node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(2, 31, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSkip(SySkip node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(2, 31, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSkip(SySkip node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// SyStrip uses number 32. Its hooks, like all the Compound-forwarding ones, return
        /// nothing, so any result has to be recorded in the context.
        /// </summary>
        [DelegateRequest(2, 32, VisitorRequest.Visit)]
		protected virtual void VisitStrip(SyStrip node, TContext ctx) { VisitCompound(node, ctx); }
        [DelegateRequest(2, 32, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStrip(SyStrip node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(2, 32, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStrip(SyStrip node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(2, 32, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStrip(SyStrip node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(2, 32, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStrip(SyStrip node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// SyContainsExpression, under number 33, is the last type here whose hooks forward to the
        /// Compound handlers.
        /// </summary>
        [DelegateRequest(2, 33, VisitorRequest.Visit)]
		protected virtual void VisitContainsExpression(SyContainsExpression node, TContext ctx) { VisitCompound(node, ctx); }
        [DelegateRequest(2, 33, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenContainsExpression(SyContainsExpression node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(2, 33, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenContainsExpression(SyContainsExpression node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(2, 33, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeContainsExpression(SyContainsExpression node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(2, 33, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeContainsExpression(SyContainsExpression node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// This hook calls base.VisitDmlTableFactor, the method inherited from
        /// TSqlDelegateProvider, instead of VisitCompound. The base qualifier matters: an
        /// unqualified VisitDmlTableFactor(node, ctx) would bind to this more specific
        /// SyDmlTableFactor method, or to a subclass override of it, and recurse without end.
        /// </summary>
        [DelegateRequest(2, 34, VisitorRequest.Visit)]
		protected virtual void VisitDmlTableFactor(SyDmlTableFactor node, TContext ctx) { base.VisitDmlTableFactor(node, ctx); }
        /// <summary>
        /// BeforeChildren for SyDmlTableFactor also goes to the inherited handler. Only the Visit
        /// and BeforeChildren phases are declared for this type here, both under number 34.
        /// </summary>
        [DelegateRequest(2, 34, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDmlTableFactor(SyDmlTableFactor node, TContext ctx) { base.BeforeChildrenDmlTableFactor(node, ctx); }
    }
}
