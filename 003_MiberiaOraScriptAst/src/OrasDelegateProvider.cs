/*
 * Routes visitor requests for SQL*Plus script nodes to handlers that the base provider defines for
 * broader node categories: keyword, atom, statement, compound, accept option and attribute option.
 * Each protected virtual method carries a DelegateRequest attribute with a node type's pair of
 * values and one VisitorRequest kind. Its body only passes the same node and context on to the
 * category handler of the same kind, such as ExitNodeKeyword or VisitStat. A derived provider gets
 * a default for every script node this way and overrides only the requests it wants to change.
 * Whitespace is the exception: its handlers are empty, so nothing happens for it unless a subclass
 * adds it.
 */
using System.Diagnostics.CodeAnalysis;

using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Script.Ast
{
    /// <summary>
    /// Provides request delegates for Oracle SQL*Plus script AST nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DelegateProviderRoot(2, 109)]
    public abstract partial class OrasDelegateProvider<TContext> : OraDelegateProvider<TContext>
        where TContext : class
    {
        /// <summary>
        /// OrasSuccessFailureWarning is handled as a keyword. The exit request goes to
        /// ExitNodeKeyword with node and ctx unchanged, so whatever that handler does to the
        /// context also happens for this node.
        /// </summary>
        [DelegateRequest(2, 103, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSuccessFailureWarning(OrasSuccessFailureWarning node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Text arguments are handled as atoms. All five of their requests share the second value
        /// 104, and each request kind goes to the Atom handler of the same kind, so Visit pairs
        /// with VisitAtom, BeforeChildren with BeforeChildrenAtom, and so on.
        /// </summary>
        [DelegateRequest(2, 104, VisitorRequest.Visit)]
        protected virtual void VisitTextArgument(OrasTextArgument node, TContext ctx)
        {
            VisitAtom(node, ctx);
        }

        /// <summary>
        /// Overriding this method changes only text arguments. Other script nodes that forward to
        /// BeforeChildrenAtom, such as OrasWrappedLine, keep the atom default.
        /// </summary>
        [DelegateRequest(2, 104, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTextArgument(OrasTextArgument node, TContext ctx)
        {
            BeforeChildrenAtom(node, ctx);
        }

        /// <summary>
        /// Forwarding instead of leaving the body empty means a text argument gets the same
        /// after-children handling as any other atom.
        /// </summary>
        [DelegateRequest(2, 104, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTextArgument(OrasTextArgument node, TContext ctx)
        {
            AfterChildrenAtom(node, ctx);
        }

        /// <summary>
        /// ctx is passed on as the same object. TContext is constrained to a reference type, so any
        /// change the atom handler makes to it is visible to later requests that receive that
        /// instance.
        /// </summary>
        [DelegateRequest(2, 104, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTextArgument(OrasTextArgument node, TContext ctx)
        {
            EnterNodeAtom(node, ctx);
        }

        /// <summary>
        /// The exit request for a text argument goes to ExitNodeAtom, which closes out the atom
        /// pairing for value 104.
        /// </summary>
        [DelegateRequest(2, 104, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTextArgument(OrasTextArgument node, TContext ctx)
        {
            ExitNodeAtom(node, ctx);
        }

        /// <summary>
        /// The error kind of a WHENEVER command is handled as a keyword. All five of its requests
        /// share the value 105 and forward to the Keyword handlers of the same kind.
        /// </summary>
        [DelegateRequest(2, 105, VisitorRequest.Visit)]
        protected virtual void VisitWheneverErrorKind(OrasWheneverErrorKind node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        /// <summary>
        /// The before-children request for this keyword-like node goes to BeforeChildrenKeyword.
        /// Overriding this method leaves OrasWrappedTruncatedKeyword and OrasSuccessFailureWarning
        /// on the keyword default.
        /// </summary>
        [DelegateRequest(2, 105, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWheneverErrorKind(OrasWheneverErrorKind node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(2, 105, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWheneverErrorKind(OrasWheneverErrorKind node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        /// <summary>
        /// The enter request goes to EnterNodeKeyword, with the context passed through unchanged.
        /// </summary>
        [DelegateRequest(2, 105, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWheneverErrorKind(OrasWheneverErrorKind node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(2, 105, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWheneverErrorKind(OrasWheneverErrorKind node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// A wrapped line is handled as one atom under value 106, so its requests go to the Atom
        /// handlers. OrasWrappedLineCompound, further down, is a separate type and goes to the
        /// Compound handlers instead.
        /// </summary>
        [DelegateRequest(2, 106, VisitorRequest.Visit)]
        protected virtual void VisitWrappedLine(OrasWrappedLine node, TContext ctx)
        {
            VisitAtom(node, ctx);
        }

        /// <summary>
        /// Overriding this method changes only wrapped lines. Text arguments keep forwarding to
        /// BeforeChildrenAtom.
        /// </summary>
        [DelegateRequest(2, 106, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWrappedLine(OrasWrappedLine node, TContext ctx)
        {
            BeforeChildrenAtom(node, ctx);
        }

        [DelegateRequest(2, 106, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWrappedLine(OrasWrappedLine node, TContext ctx)
        {
            AfterChildrenAtom(node, ctx);
        }

        [DelegateRequest(2, 106, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWrappedLine(OrasWrappedLine node, TContext ctx)
        {
            EnterNodeAtom(node, ctx);
        }

        /// <summary>
        /// The exit request for a wrapped line goes to ExitNodeAtom, which matches the kind of
        /// every other wrapped-line request.
        /// </summary>
        [DelegateRequest(2, 106, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWrappedLine(OrasWrappedLine node, TContext ctx)
        {
            ExitNodeAtom(node, ctx);
        }

        /// <summary>
        /// A wrapped truncated keyword is handled as a keyword under value 107, just like
        /// OrasWheneverErrorKind under 105. It therefore gets the same default behaviour unless one
        /// of the two is overridden.
        /// </summary>
        [DelegateRequest(2, 107, VisitorRequest.Visit)]
        protected virtual void VisitWrappedTruncatedKeyword(OrasWrappedTruncatedKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(2, 107, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWrappedTruncatedKeyword(OrasWrappedTruncatedKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>
        /// The after-children request goes to AfterChildrenKeyword, keeping the request kind the
        /// same on both sides of the call.
        /// </summary>
        [DelegateRequest(2, 107, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWrappedTruncatedKeyword(OrasWrappedTruncatedKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(2, 107, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWrappedTruncatedKeyword(OrasWrappedTruncatedKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(2, 107, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWrappedTruncatedKeyword(OrasWrappedTruncatedKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// From here the second attribute value runs from 0 through the statement and compound
        /// types. Each node type keeps one value across its five requests, whatever its position in
        /// the file; here OrasDeclarationItemStat uses 0 throughout and goes to the Stat handlers.
        /// </summary>
        [DelegateRequest(2, 0, VisitorRequest.Visit)]
        protected virtual void VisitDeclarationItemStat(OrasDeclarationItemStat node, TContext ctx)
        {
            VisitStat(node, ctx);
        }

        [DelegateRequest(2, 0, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDeclarationItemStat(OrasDeclarationItemStat node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }

        /// <summary>
        /// The after-children request goes to AfterChildrenStat. Overriding it changes only
        /// declaration item statements, not the other statement types below.
        /// </summary>
        [DelegateRequest(2, 0, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDeclarationItemStat(OrasDeclarationItemStat node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }

        [DelegateRequest(2, 0, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDeclarationItemStat(OrasDeclarationItemStat node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }

        [DelegateRequest(2, 0, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDeclarationItemStat(OrasDeclarationItemStat node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// A create-wrapped element is handled as a statement. All five of its requests share the
        /// value 1 and go to the Stat handlers.
        /// </summary>
        [DelegateRequest(2, 1, VisitorRequest.Visit)]
        protected virtual void VisitCreateWrappedElement(OrasCreateWrappedElement node, TContext ctx)
        {
            VisitStat(node, ctx);
        }

        [DelegateRequest(2, 1, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateWrappedElement(OrasCreateWrappedElement node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }

        [DelegateRequest(2, 1, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateWrappedElement(OrasCreateWrappedElement node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }

        /// <summary>
        /// The enter request goes to EnterNodeStat, the same target as the enter request of
        /// OrasDeclarationItemStat.
        /// </summary>
        [DelegateRequest(2, 1, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateWrappedElement(OrasCreateWrappedElement node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }

        [DelegateRequest(2, 1, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateWrappedElement(OrasCreateWrappedElement node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// An empty statement still goes to the full set of Stat handlers under value 2 and is not
        /// skipped like whitespace. Any statement-level handling in the context therefore applies
        /// to empty statements too.
        /// </summary>
        [DelegateRequest(2, 2, VisitorRequest.Visit)]
        protected virtual void VisitEmptyStat(OrasEmptyStat node, TContext ctx)
        {
            VisitStat(node, ctx);
        }

        [DelegateRequest(2, 2, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEmptyStat(OrasEmptyStat node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }

        [DelegateRequest(2, 2, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEmptyStat(OrasEmptyStat node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }

        [DelegateRequest(2, 2, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEmptyStat(OrasEmptyStat node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }

        /// <summary>
        /// Even with nothing inside, an empty statement gets the exit request from ExitNodeStat, so
        /// statement handling that begins on enter is also ended on exit for it.
        /// </summary>
        [DelegateRequest(2, 2, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEmptyStat(OrasEmptyStat node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// A statement with termination is handled as a plain statement under value 3. Any handling
        /// specific to the terminator needs an override here, because the Stat handlers receive it
        /// as a statement.
        /// </summary>
        [DelegateRequest(2, 3, VisitorRequest.Visit)]
        protected virtual void VisitStatWithTermination(OrasStatWithTermination node, TContext ctx)
        {
            VisitStat(node, ctx);
        }

        [DelegateRequest(2, 3, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStatWithTermination(OrasStatWithTermination node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }

        [DelegateRequest(2, 3, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStatWithTermination(OrasStatWithTermination node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }

        [DelegateRequest(2, 3, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStatWithTermination(OrasStatWithTermination node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }

        /// <summary>
        /// The exit request goes to ExitNodeStat, with the node passed on as the base statement
        /// handler's parameter type.
        /// </summary>
        [DelegateRequest(2, 3, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStatWithTermination(OrasStatWithTermination node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// A script unit is handled as a compound under value 4. Its requests go to the same
        /// Compound handlers as OrasWrappedBody and OrasWrappedLineCompound.
        /// </summary>
        [DelegateRequest(2, 4, VisitorRequest.Visit)]
        protected virtual void VisitUnit(OrasUnit node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 4, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnit(OrasUnit node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// The after-children request goes to AfterChildrenCompound. Overriding it here changes
        /// only units and leaves the other compounds on the default.
        /// </summary>
        [DelegateRequest(2, 4, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnit(OrasUnit node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 4, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnit(OrasUnit node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 4, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnit(OrasUnit node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Whitespace uses value 108 and has empty bodies for all five requests. Unlike every other
        /// node type here, it reaches no category handler, so a subclass that needs to see
        /// whitespace must override these methods; overriding a category handler does not reach it.
        /// </summary>
        [DelegateRequest(2, 108, VisitorRequest.Visit)]
        protected virtual void VisitWhitespace(OrasWhitespace node, TContext ctx)
        {
        }

        /// <summary>
        /// This does nothing and leaves ctx as it is.
        /// </summary>
        [DelegateRequest(2, 108, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWhitespace(OrasWhitespace node, TContext ctx)
        {
        }

        [DelegateRequest(2, 108, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWhitespace(OrasWhitespace node, TContext ctx)
        {
        }

        /// <summary>
        /// Entering a whitespace node has no effect on the context.
        /// </summary>
        [DelegateRequest(2, 108, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWhitespace(OrasWhitespace node, TContext ctx)
        {
        }

        /// <summary>
        /// The exit request does nothing, the same as the other four whitespace requests.
        /// </summary>
        [DelegateRequest(2, 108, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWhitespace(OrasWhitespace node, TContext ctx)
        {
        }

        /// <summary>
        /// A wrapped body is handled as a compound under value 5, so its requests go to the
        /// Compound handlers.
        /// </summary>
        [DelegateRequest(2, 5, VisitorRequest.Visit)]
        protected virtual void VisitWrappedBody(OrasWrappedBody node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 5, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWrappedBody(OrasWrappedBody node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// The after-children request goes to AfterChildrenCompound, matching the kind used by
        /// every other compound type here.
        /// </summary>
        [DelegateRequest(2, 5, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWrappedBody(OrasWrappedBody node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 5, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWrappedBody(OrasWrappedBody node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 5, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWrappedBody(OrasWrappedBody node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// A wrapped line compound is handled as a compound under value 6, while the single
        /// OrasWrappedLine is handled as an atom. Code that must treat both the same way has to
        /// override both groups.
        /// </summary>
        [DelegateRequest(2, 6, VisitorRequest.Visit)]
        protected virtual void VisitWrappedLineCompound(OrasWrappedLineCompound node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 6, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWrappedLineCompound(OrasWrappedLineCompound node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 6, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWrappedLineCompound(OrasWrappedLineCompound node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// The enter request goes to EnterNodeCompound, with node and ctx unchanged.
        /// </summary>
        [DelegateRequest(2, 6, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWrappedLineCompound(OrasWrappedLineCompound node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 6, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWrappedLineCompound(OrasWrappedLineCompound node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Values 7 through 12 all forward to the AcceptOption handlers. Format options, prompt
        /// clauses, data type options, default clauses, hide clauses and prompt options therefore
        /// share one default; this group is value 7.
        /// </summary>
        [DelegateRequest(2, 7, VisitorRequest.Visit)]
        protected virtual void VisitAcceptFormatOption(OrasAcceptFormatOption node, TContext ctx)
        {
            VisitAcceptOption(node, ctx);
        }

        [DelegateRequest(2, 7, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAcceptFormatOption(OrasAcceptFormatOption node, TContext ctx)
        {
            BeforeChildrenAcceptOption(node, ctx);
        }

        /// <summary>
        /// The after-children request goes to AfterChildrenAcceptOption. Overriding it changes only
        /// format options within the accept-option group.
        /// </summary>
        [DelegateRequest(2, 7, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAcceptFormatOption(OrasAcceptFormatOption node, TContext ctx)
        {
            AfterChildrenAcceptOption(node, ctx);
        }

        [DelegateRequest(2, 7, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAcceptFormatOption(OrasAcceptFormatOption node, TContext ctx)
        {
            EnterNodeAcceptOption(node, ctx);
        }

        [DelegateRequest(2, 7, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAcceptFormatOption(OrasAcceptFormatOption node, TContext ctx)
        {
            ExitNodeAcceptOption(node, ctx);
        }

        /// <summary>
        /// The prompt clause under value 8 and the prompt option under value 12 are separate node
        /// types. Both reach the same AcceptOption handlers by default.
        /// </summary>
        [DelegateRequest(2, 8, VisitorRequest.Visit)]
        protected virtual void VisitAcceptPromptClause(OrasAcceptPromptClause node, TContext ctx)
        {
            VisitAcceptOption(node, ctx);
        }

        [DelegateRequest(2, 8, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAcceptPromptClause(OrasAcceptPromptClause node, TContext ctx)
        {
            BeforeChildrenAcceptOption(node, ctx);
        }

        [DelegateRequest(2, 8, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAcceptPromptClause(OrasAcceptPromptClause node, TContext ctx)
        {
            AfterChildrenAcceptOption(node, ctx);
        }

        [DelegateRequest(2, 8, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAcceptPromptClause(OrasAcceptPromptClause node, TContext ctx)
        {
            EnterNodeAcceptOption(node, ctx);
        }

        [DelegateRequest(2, 8, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAcceptPromptClause(OrasAcceptPromptClause node, TContext ctx)
        {
            ExitNodeAcceptOption(node, ctx);
        }

        /// <summary>
        /// The data type option, value 9, forwards each request kind to the AcceptOption handler of
        /// the same kind.
        /// </summary>
        [DelegateRequest(2, 9, VisitorRequest.Visit)]
        protected virtual void VisitDataTypeOption(OrasDataTypeOption node, TContext ctx)
        {
            VisitAcceptOption(node, ctx);
        }

        [DelegateRequest(2, 9, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDataTypeOption(OrasDataTypeOption node, TContext ctx)
        {
            BeforeChildrenAcceptOption(node, ctx);
        }

        [DelegateRequest(2, 9, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDataTypeOption(OrasDataTypeOption node, TContext ctx)
        {
            AfterChildrenAcceptOption(node, ctx);
        }

        [DelegateRequest(2, 9, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDataTypeOption(OrasDataTypeOption node, TContext ctx)
        {
            EnterNodeAcceptOption(node, ctx);
        }

        /// <summary>
        /// The exit request goes to ExitNodeAcceptOption with the context unchanged.
        /// </summary>
        [DelegateRequest(2, 9, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDataTypeOption(OrasDataTypeOption node, TContext ctx)
        {
            ExitNodeAcceptOption(node, ctx);
        }

        /// <summary>
        /// The default clause, value 10, is treated as one more accept option.
        /// </summary>
        [DelegateRequest(2, 10, VisitorRequest.Visit)]
        protected virtual void VisitDefaultClause(OrasDefaultClause node, TContext ctx)
        {
            VisitAcceptOption(node, ctx);
        }

        [DelegateRequest(2, 10, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefaultClause(OrasDefaultClause node, TContext ctx)
        {
            BeforeChildrenAcceptOption(node, ctx);
        }

        [DelegateRequest(2, 10, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefaultClause(OrasDefaultClause node, TContext ctx)
        {
            AfterChildrenAcceptOption(node, ctx);
        }

        [DelegateRequest(2, 10, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefaultClause(OrasDefaultClause node, TContext ctx)
        {
            EnterNodeAcceptOption(node, ctx);
        }

        [DelegateRequest(2, 10, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefaultClause(OrasDefaultClause node, TContext ctx)
        {
            ExitNodeAcceptOption(node, ctx);
        }

        /// <summary>
        /// The hide clause, value 11, gets the accept-option default for all five requests.
        /// </summary>
        [DelegateRequest(2, 11, VisitorRequest.Visit)]
        protected virtual void VisitHideClause(OrasHideClause node, TContext ctx)
        {
            VisitAcceptOption(node, ctx);
        }

        [DelegateRequest(2, 11, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenHideClause(OrasHideClause node, TContext ctx)
        {
            BeforeChildrenAcceptOption(node, ctx);
        }

        [DelegateRequest(2, 11, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenHideClause(OrasHideClause node, TContext ctx)
        {
            AfterChildrenAcceptOption(node, ctx);
        }

        [DelegateRequest(2, 11, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeHideClause(OrasHideClause node, TContext ctx)
        {
            EnterNodeAcceptOption(node, ctx);
        }

        [DelegateRequest(2, 11, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeHideClause(OrasHideClause node, TContext ctx)
        {
            ExitNodeAcceptOption(node, ctx);
        }

        /// <summary>
        /// The prompt option, value 12, is the last type in the accept-option group.
        /// </summary>
        [DelegateRequest(2, 12, VisitorRequest.Visit)]
        protected virtual void VisitPromptOption(OrasPromptOption node, TContext ctx)
        {
            VisitAcceptOption(node, ctx);
        }

        [DelegateRequest(2, 12, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPromptOption(OrasPromptOption node, TContext ctx)
        {
            BeforeChildrenAcceptOption(node, ctx);
        }

        [DelegateRequest(2, 12, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPromptOption(OrasPromptOption node, TContext ctx)
        {
            AfterChildrenAcceptOption(node, ctx);
        }

        [DelegateRequest(2, 12, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePromptOption(OrasPromptOption node, TContext ctx)
        {
            EnterNodeAcceptOption(node, ctx);
        }

        [DelegateRequest(2, 12, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePromptOption(OrasPromptOption node, TContext ctx)
        {
            ExitNodeAcceptOption(node, ctx);
        }

        /// <summary>
        /// The attribute alias option, value 13, is the only type here that forwards to the
        /// AttributeOption handlers.
        /// </summary>
        [DelegateRequest(2, 13, VisitorRequest.Visit)]
        protected virtual void VisitAttributeAliasOption(OrasAttributeAliasOption node, TContext ctx)
        {
            VisitAttributeOption(node, ctx);
        }

        [DelegateRequest(2, 13, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAttributeAliasOption(OrasAttributeAliasOption node, TContext ctx)
        {
            BeforeChildrenAttributeOption(node, ctx);
        }

        [DelegateRequest(2, 13, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAttributeAliasOption(OrasAttributeAliasOption node, TContext ctx)
        {
            AfterChildrenAttributeOption(node, ctx);
        }

        /// <summary>
        /// The enter request goes to EnterNodeAttributeOption, the same pattern as the visit,
        /// before-children and after-children requests above it.
        /// </summary>
        [DelegateRequest(2, 13, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAttributeAliasOption(OrasAttributeAliasOption node, TContext ctx)
        {
            EnterNodeAttributeOption(node, ctx);
        }
    }
}
