/*
 * Maps each node kind of the Netezza script tree onto five overridable traversal hooks (Visit,
 * BeforeChildren, AfterChildren, EnterNode and ExitNode), which a subclass fills in with a context
 * of its own type. CreateDelegate turns a key of language extent, AST type number and request into
 * an adapter. For extent 2 and types 0 to 10 it builds one of the private delegate classes, which
 * hold this provider and call the matching hook; every other key goes to the Pgs base provider.
 * Unless overridden, a specific hook forwards to a more general one: comma to punctuator and then
 * atom, the other tokens to atom, the statements to stat and then compound, a text comment to
 * comment, and a unit to the inherited PgsUnit hook. The atom, comment, compound and whitespace
 * hooks are empty, so a subclass that overrides nothing does nothing for these nodes.
 */
namespace Miberia.Netezza.Script.Ast
{
    #region using directives

    using System.Diagnostics.CodeAnalysis;



    using Zenletia.Common.AST;
    using Zenletia.Common.Visitor;

    using Miberia.Pg.Script.Ast;

    using Zenletia.Common.Tools;
    using static Zenletia.Common.Tools.DelegateProviderBase;


    #endregion

    /// <summary>
    /// Generic template type for flexibility on contextual parameters.
    /// </summary>
    /// <remarks>
    /// Capabilities:
    /// 1. Specialized methods per element-type
    /// </remarks>
    [ExcludeFromCodeCoverage]
    [DelegateProviderRoot(2, 10)]
    public abstract class NzsDelegateProvider<TContext> : PgsDelegateProvider<TContext>
    {
        /// <summary>
        /// Uses the shared NzsLanguageServices.Instance, so a subclass that needs no other language
        /// services can call this constructor with no arguments.
        /// </summary>
        protected NzsDelegateProvider()
            : base(NzsLanguageServices.Instance)
        {
        }
        /// <summary>
        /// Lets a subclass supply other language services; the argument goes to the Pgs base as
        /// given, with no check here for null.
        /// </summary>
        protected NzsDelegateProvider(LanguageServices language)
            : base(language)
        {
        }

        /// <summary>
        /// The first two attribute arguments are the same extent and type pair that CreateDelegate
        /// switches on, here 2 and 3, and the third names the request this hook serves; the
        /// attribute still attaches to the method below the #region line because region directives
        /// are not part of the declaration.
        /// </summary>
        [DelegateRequest(2, 3, VisitorRequest.Visit)]
        #region Comma
        protected virtual void VisitComma(NzsComma node, TContext ctx)
        {
            // By default a comma is treated as a punctuator, so a subclass that overrides only the
            // punctuator hooks also handles commas, and one that overrides nothing ends in the
            // empty atom hook.
            this.VisitPunctuator(node, ctx);
        }

        [DelegateRequest(2, 3, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComma(NzsComma node, TContext ctx)
        {
            // Each comma hook forwards to the punctuator hook for the same request, so
            // BeforeChildren stays BeforeChildren and ExitNode stays ExitNode along the chain.
            this.BeforeChildrenPunctuator(node, ctx);
        }

        [DelegateRequest(2, 3, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComma(NzsComma node, TContext ctx)
        {
            this.AfterChildrenPunctuator(node, ctx);
        }
        [DelegateRequest(2, 3, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComma(NzsComma node, TContext ctx)
        {
            // The call through this is virtual, so an override of EnterNodePunctuator in a
            // subclass runs here too, unless EnterNodeComma itself is overridden.
            this.EnterNodePunctuator(node, ctx);
        }

        [DelegateRequest(2, 3, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComma(NzsComma node, TContext ctx)
        {
            this.ExitNodePunctuator(node, ctx);
        }
        #endregion

        /// <summary>
        /// Ident, keyword, literal and operator each forward straight to the atom hooks, one level
        /// deep, unlike comma, which passes through punctuator first.
        /// </summary>
        [DelegateRequest(2, 4, VisitorRequest.Visit)]
        #region Ident
        protected virtual void VisitIdent(NzsIdent node, TContext ctx)
        {
            // Example: a subclass overriding only VisitAtom sees each identifier through this
            // call, with the node typed as NzsAtom.
            this.VisitAtom(node, ctx);
        }

        [DelegateRequest(2, 4, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIdent(NzsIdent node, TContext ctx)
        {
            this.BeforeChildrenAtom(node, ctx);
        }

        [DelegateRequest(2, 4, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIdent(NzsIdent node, TContext ctx)
        {
            this.AfterChildrenAtom(node, ctx);
        }
        [DelegateRequest(2, 4, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIdent(NzsIdent node, TContext ctx)
        {
            // EnterNode for an identifier reaches EnterNodeAtom directly.
            this.EnterNodeAtom(node, ctx);
        }

        [DelegateRequest(2, 4, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIdent(NzsIdent node, TContext ctx)
        {
            this.ExitNodeAtom(node, ctx);
        }
        #endregion

        /// <summary>
        /// Keywords take the same default path as identifiers; override these to tell the two
        /// apart, since the atom hook receives both as NzsAtom.
        /// </summary>
        [DelegateRequest(2, 5, VisitorRequest.Visit)]
        #region Keyword
        protected virtual void VisitKeyword(NzsKeyword node, TContext ctx)
        {
            this.VisitAtom(node, ctx);
        }

        [DelegateRequest(2, 5, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKeyword(NzsKeyword node, TContext ctx)
        {
            this.BeforeChildrenAtom(node, ctx);
        }

        [DelegateRequest(2, 5, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKeyword(NzsKeyword node, TContext ctx)
        {
            this.AfterChildrenAtom(node, ctx);
        }
        [DelegateRequest(2, 5, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKeyword(NzsKeyword node, TContext ctx)
        {
            this.EnterNodeAtom(node, ctx);
        }

        [DelegateRequest(2, 5, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKeyword(NzsKeyword node, TContext ctx)
        {
            this.ExitNodeAtom(node, ctx);
        }
        #endregion

        /// <summary>
        /// Literals share the atom default; an override here runs instead of the atom hook for
        /// literals only, and the atom hook is then reached only if the override calls base.
        /// </summary>
        [DelegateRequest(2, 6, VisitorRequest.Visit)]
        #region Literal
        protected virtual void VisitLiteral(NzsLiteral node, TContext ctx)
        {
            this.VisitAtom(node, ctx);
        }

        [DelegateRequest(2, 6, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLiteral(NzsLiteral node, TContext ctx)
        {
            this.BeforeChildrenAtom(node, ctx);
        }

        [DelegateRequest(2, 6, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLiteral(NzsLiteral node, TContext ctx)
        {
            this.AfterChildrenAtom(node, ctx);
        }
        [DelegateRequest(2, 6, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLiteral(NzsLiteral node, TContext ctx)
        {
            this.EnterNodeAtom(node, ctx);
        }

        [DelegateRequest(2, 6, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLiteral(NzsLiteral node, TContext ctx)
        {
            this.ExitNodeAtom(node, ctx);
        }
        #endregion

        /// <summary>
        /// Operators fall back to the atom hooks with no intermediate level, so the punctuator
        /// hooks never see an operator unless a subclass routes it there.
        /// </summary>
        [DelegateRequest(2, 7, VisitorRequest.Visit)]
        #region Operator
        protected virtual void VisitOperator(NzsOperator node, TContext ctx)
        {
            this.VisitAtom(node, ctx);
        }

        [DelegateRequest(2, 7, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOperator(NzsOperator node, TContext ctx)
        {
            this.BeforeChildrenAtom(node, ctx);
        }

        [DelegateRequest(2, 7, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOperator(NzsOperator node, TContext ctx)
        {
            this.AfterChildrenAtom(node, ctx);
        }
        [DelegateRequest(2, 7, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOperator(NzsOperator node, TContext ctx)
        {
            this.EnterNodeAtom(node, ctx);
        }

        [DelegateRequest(2, 7, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOperator(NzsOperator node, TContext ctx)
        {
            this.ExitNodeAtom(node, ctx);
        }
        #endregion

        /// <summary>
        /// Punctuator sits between comma and atom: every comma reaches it by default, and it passes
        /// all five requests on to the matching atom hook.
        /// </summary>
        [DelegateRequest(2, 8, VisitorRequest.Visit)]
        #region Punctuator
        protected virtual void VisitPunctuator(NzsPunctuator node, TContext ctx)
        {
            // Worked chain with no overrides: CommaDelegate.Visit calls VisitComma, which calls
            // VisitPunctuator, which calls VisitAtom, whose body is empty, so nothing happens;
            // overriding any one of the three changes the outcome for commas.
            this.VisitAtom(node, ctx);
        }

        [DelegateRequest(2, 8, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPunctuator(NzsPunctuator node, TContext ctx)
        {
            // Forwards BeforeChildren for both punctuator and comma nodes to the atom hook.
            this.BeforeChildrenAtom(node, ctx);
        }

        [DelegateRequest(2, 8, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPunctuator(NzsPunctuator node, TContext ctx)
        {
            this.AfterChildrenAtom(node, ctx);
        }
        [DelegateRequest(2, 8, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePunctuator(NzsPunctuator node, TContext ctx)
        {
            this.EnterNodeAtom(node, ctx);
        }

        [DelegateRequest(2, 8, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePunctuator(NzsPunctuator node, TContext ctx)
        {
            this.ExitNodeAtom(node, ctx);
        }
        #endregion

        /// <summary>
        /// Whitespace hooks are empty and, unlike the other token kinds, do not forward to the atom
        /// hooks, so with these defaults an override of VisitAtom is never called for whitespace;
        /// override these directly to act on it.
        /// </summary>
        [DelegateRequest(2, 9, VisitorRequest.Visit)]
        #region Whitespace
        protected virtual void VisitWhitespace(NzsWhitespace node, TContext ctx)
        {
        }

        [DelegateRequest(2, 9, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWhitespace(NzsWhitespace node, TContext ctx)
        {
        }

        [DelegateRequest(2, 9, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWhitespace(NzsWhitespace node, TContext ctx)
        {
        }
        [DelegateRequest(2, 9, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWhitespace(NzsWhitespace node, TContext ctx)
        {
        }

        [DelegateRequest(2, 9, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWhitespace(NzsWhitespace node, TContext ctx)
        {
        }
        #endregion

        /// <summary>
        /// Empty statements forward to the stat hooks, which forward in turn to the compound hooks.
        /// </summary>
        [DelegateRequest(2, 0, VisitorRequest.Visit)]
        #region EmptyStat
        protected virtual void VisitEmptyStat(NzsEmptyStat node, TContext ctx)
        {
            // Two levels of fallback: VisitEmptyStat, then VisitStat, then the empty
            // VisitCompound; a subclass can intercept at either level.
            this.VisitStat(node, ctx);
        }

        [DelegateRequest(2, 0, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEmptyStat(NzsEmptyStat node, TContext ctx)
        {
            // BeforeChildren for an empty statement ends, by default, in BeforeChildrenCompound
            // after passing BeforeChildrenStat.
            this.BeforeChildrenStat(node, ctx);
        }

        [DelegateRequest(2, 0, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEmptyStat(NzsEmptyStat node, TContext ctx)
        {
            this.AfterChildrenStat(node, ctx);
        }
        [DelegateRequest(2, 0, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEmptyStat(NzsEmptyStat node, TContext ctx)
        {
            this.EnterNodeStat(node, ctx);
        }

        [DelegateRequest(2, 0, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEmptyStat(NzsEmptyStat node, TContext ctx)
        {
            this.ExitNodeStat(node, ctx);
        }
        #endregion

        /// <summary>
        /// A statement with termination takes the same stat-then-compound route as an empty
        /// statement, so overriding the stat hooks covers both kinds.
        /// </summary>
        [DelegateRequest(2, 1, VisitorRequest.Visit)]
        #region StatWithTermination
        protected virtual void VisitStatWithTermination(NzsStatWithTermination node, TContext ctx)
        {
            this.VisitStat(node, ctx);
        }

        [DelegateRequest(2, 1, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStatWithTermination(NzsStatWithTermination node, TContext ctx)
        {
            // An override of BeforeChildrenStat runs here for terminated statements too.
            this.BeforeChildrenStat(node, ctx);
        }

        [DelegateRequest(2, 1, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStatWithTermination(NzsStatWithTermination node, TContext ctx)
        {
            this.AfterChildrenStat(node, ctx);
        }
        [DelegateRequest(2, 1, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStatWithTermination(NzsStatWithTermination node, TContext ctx)
        {
            this.EnterNodeStat(node, ctx);
        }

        [DelegateRequest(2, 1, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStatWithTermination(NzsStatWithTermination node, TContext ctx)
        {
            this.ExitNodeStat(node, ctx);
        }
        #endregion

        /// <summary>
        /// Unit hooks do not forward to any hook declared in this class; they hand the node to the
        /// inherited PgsUnit hooks.
        /// </summary>
        [DelegateRequest(2, 2, VisitorRequest.Visit)]
        #region Unit
        protected virtual void VisitUnit(NzsUnit node, TContext ctx)
        {
            // Without the cast, C# would bind this call to this same NzsUnit overload and recurse
            // endlessly; casting to PgsUnit leaves only the inherited PgsUnit hook applicable.
            this.VisitUnit((PgsUnit)node, ctx);
        }

        [DelegateRequest(2, 2, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnit(NzsUnit node, TContext ctx)
        {
            this.BeforeChildrenUnit((PgsUnit)node, ctx);
        }

        [DelegateRequest(2, 2, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnit(NzsUnit node, TContext ctx)
        {
            // Each unit hook repeats the cast to reach its PgsUnit counterpart.
            this.AfterChildrenUnit((PgsUnit)node, ctx);
        }
        [DelegateRequest(2, 2, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnit(NzsUnit node, TContext ctx)
        {
            this.EnterNodeUnit((PgsUnit)node, ctx);
        }

        [DelegateRequest(2, 2, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnit(NzsUnit node, TContext ctx)
        {
            this.ExitNodeUnit((PgsUnit)node, ctx);
        }
        #endregion

        /// <summary>
        /// Text comments default to the generic comment hooks, whose bodies are empty.
        /// </summary>
        [DelegateRequest(2, 10, VisitorRequest.Visit)]
        #region TextComment
        protected virtual void VisitTextComment(NzsTextComment node, TContext ctx)
        {
            // Overriding VisitComment in a subclass catches every text comment unless
            // VisitTextComment is overridden as well.
            this.VisitComment(node, ctx);
        }

        [DelegateRequest(2, 10, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTextComment(NzsTextComment node, TContext ctx)
        {
            // Forwarded with the same node object, now seen as NzsComment.
            this.BeforeChildrenComment(node, ctx);
        }

        [DelegateRequest(2, 10, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTextComment(NzsTextComment node, TContext ctx)
        {
            this.AfterChildrenComment(node, ctx);
        }
        [DelegateRequest(2, 10, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTextComment(NzsTextComment node, TContext ctx)
        {
            this.EnterNodeComment(node, ctx);
        }

        [DelegateRequest(2, 10, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTextComment(NzsTextComment node, TContext ctx)
        {
            this.ExitNodeComment(node, ctx);
        }
        #endregion

        /// <summary>
        /// Atom is the end of the token chain: comma, ident, keyword, literal, operator and
        /// punctuator all arrive here by default, and the bodies do nothing.
        /// </summary>
        [DelegateRequest(2, 11, VisitorRequest.Visit)]
        #region Atom
        protected virtual void VisitAtom(NzsAtom node, TContext ctx)
        {
        }

        [DelegateRequest(2, 11, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtom(NzsAtom node, TContext ctx)
        {
        }

        [DelegateRequest(2, 11, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtom(NzsAtom node, TContext ctx)
        {
        }
        [DelegateRequest(2, 11, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtom(NzsAtom node, TContext ctx)
        {
        }

        [DelegateRequest(2, 11, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtom(NzsAtom node, TContext ctx)
        {
        }
        #endregion

        /// <summary>
        /// End of the comment chain; the text-comment hooks reach these by default and they do
        /// nothing.
        /// </summary>
        [DelegateRequest(2, 12, VisitorRequest.Visit)]
        #region Comment
        protected virtual void VisitComment(NzsComment node, TContext ctx)
        {
        }

        [DelegateRequest(2, 12, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComment(NzsComment node, TContext ctx)
        {
        }

        [DelegateRequest(2, 12, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComment(NzsComment node, TContext ctx)
        {
        }
        [DelegateRequest(2, 12, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComment(NzsComment node, TContext ctx)
        {
        }

        [DelegateRequest(2, 12, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComment(NzsComment node, TContext ctx)
        {
        }
        #endregion

        /// <summary>
        /// End of the statement chain; empty statements and terminated statements arrive here
        /// through the stat hooks, and the bodies do nothing.
        /// </summary>
        [DelegateRequest(2, 13, VisitorRequest.Visit)]
        #region Compound
        protected virtual void VisitCompound(NzsCompound node, TContext ctx)
        {
        }

        [DelegateRequest(2, 13, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompound(NzsCompound node, TContext ctx)
        {
        }

        [DelegateRequest(2, 13, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompound(NzsCompound node, TContext ctx)
        {
        }
        [DelegateRequest(2, 13, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompound(NzsCompound node, TContext ctx)
        {
        }

        [DelegateRequest(2, 13, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompound(NzsCompound node, TContext ctx)
        {
        }
        #endregion

        /// <summary>
        /// Stat is the middle level: it gathers both statement kinds and forwards each request to
        /// the compound hook of the same request.
        /// </summary>
        [DelegateRequest(2, 14, VisitorRequest.Visit)]
        #region Stat
        protected virtual void VisitStat(NzsStat node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 14, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStat(NzsStat node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 14, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStat(NzsStat node, TContext ctx)
        {
            // AfterChildren for any statement reaches AfterChildrenCompound here unless a subclass
            // stops the chain earlier.
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 14, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStat(NzsStat node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 14, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStat(NzsStat node, TContext ctx)
        {
            // ExitNode of every statement kind lands here by default.
            this.ExitNodeCompound(node, ctx);
        }
        #endregion

        /// <summary>
        /// Turns a key of extent, AST type number and request into an adapter that routes callbacks
        /// to this provider's hooks; a new delegate object is built on every call, and each one is
        /// given the request it was made for.
        /// </summary>
        protected override IAstDelegate<TContext> CreateDelegate(
            int languageExtent,
            int astType,
            VisitorRequest request)
        {
            // Only extent 2 is handled here; any other extent goes straight to the base provider
            // unchanged.
            if (languageExtent == 2)
            {
                // Each type number selects one delegate class, matching the second argument of the
                // DelegateRequest attributes above; the numbers 11 to 14 used on the atom,
                // comment, compound and stat hooks have no case here and so reach the base call.
                switch (astType)
                {
                    // Example: (2, 3, request) returns a CommaDelegate, whose callbacks call the
                    // comma hooks on this provider.
                    case 3:
                        return new CommaDelegate(this, request);
                    case 4:
                        return new IdentDelegate(this, request);
                    case 5:
                        return new KeywordDelegate(this, request);
                    case 6:
                        return new LiteralDelegate(this, request);
                    case 7:
                        return new OperatorDelegate(this, request);
                    case 8:
                        return new PunctuatorDelegate(this, request);
                    case 9:
                        return new WhitespaceDelegate(this, request);
                    case 0:
                        return new EmptyStatDelegate(this, request);
                    case 1:
                        return new StatWithTerminationDelegate(this, request);
                    // Type 2 yields the UnitDelegate, whose callbacks go to the PgsUnit overloads
                    // through a cast.
                    case 2:
                        return new UnitDelegate(this, request);
                    case 10:
                        return new TextCommentDelegate(this, request);
                    // This uses break rather than return, so an unmatched type under extent 2
                    // falls through to the same base call as any other extent.
                    default:
                        break;
                }
            }

            // Example: (2, 12, request) and (1, 6, request) both end here, and the base provider
            // decides what they map to.
            return base.CreateDelegate(
                languageExtent,
                astType,
                request);
        }

        /// <summary>
        /// Each nested delegate adapts the generic AstDelegate callbacks for one node type to the
        /// owning provider's hooks; since it calls through the owner, the concrete subclass's
        /// overrides are the ones that run.
        /// </summary>
        private class CommaDelegate : AstDelegate<NzsComma, TContext>
        {
            /// <summary>
            /// The provider that created this delegate; as a nested type the class may call the
            /// owner's protected hooks.
            /// </summary>
            private readonly NzsDelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes to the AstDelegate base as given; the delegate itself keeps only
            /// the owner.
            /// </summary>
            public CommaDelegate(
                NzsDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                // Assigned once and readonly, so the delegate stays tied to one provider; a null
                // owner is not checked here and would throw only when a callback runs.
                this.owner = owner;
            }

            protected override void Visit(NzsComma node, TContext ctx)
            {
                // The override receives the node as NzsComma because that is the delegate's type
                // argument, so no cast is needed before calling the comma hook.
                this.owner.VisitComma(node, ctx);
            }

            protected override void BeforeChildren(NzsComma node, TContext ctx)
            {
                this.owner.BeforeChildrenComma(node, ctx);
            }

            protected override void AfterChildren(NzsComma node, TContext ctx)
            {
                this.owner.AfterChildrenComma(node, ctx);
            }

            protected override void EnterNode(NzsComma node, TContext ctx)
            {
                this.owner.EnterNodeComma(node, ctx);
            }

            protected override void ExitNode(NzsComma node, TContext ctx)
            {
                this.owner.ExitNodeComma(node, ctx);
            }
        }

        /// <summary>
        /// Same pattern as CommaDelegate, for identifiers: five overrides, each calling the
        /// identically named ident hook on the owner.
        /// </summary>
        private class IdentDelegate : AstDelegate<NzsIdent, TContext>
        {
            private readonly NzsDelegateProvider<TContext> owner;

            public IdentDelegate(
                NzsDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(NzsIdent node, TContext ctx)
            {
                // Calls the owner's ident hook; the default then calls VisitAtom.
                this.owner.VisitIdent(node, ctx);
            }

            protected override void BeforeChildren(NzsIdent node, TContext ctx)
            {
                this.owner.BeforeChildrenIdent(node, ctx);
            }

            protected override void AfterChildren(NzsIdent node, TContext ctx)
            {
                this.owner.AfterChildrenIdent(node, ctx);
            }

            protected override void EnterNode(NzsIdent node, TContext ctx)
            {
                this.owner.EnterNodeIdent(node, ctx);
            }

            protected override void ExitNode(NzsIdent node, TContext ctx)
            {
                this.owner.ExitNodeIdent(node, ctx);
            }
        }

        /// <summary>
        /// Keyword version of the pattern; its callbacks reach the keyword hooks, which by default
        /// pass on to the atom hooks.
        /// </summary>
        private class KeywordDelegate : AstDelegate<NzsKeyword, TContext>
        {
            private readonly NzsDelegateProvider<TContext> owner;

            public KeywordDelegate(
                NzsDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(NzsKeyword node, TContext ctx)
            {
                this.owner.VisitKeyword(node, ctx);
            }

            protected override void BeforeChildren(NzsKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenKeyword(node, ctx);
            }

            protected override void AfterChildren(NzsKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenKeyword(node, ctx);
            }

            protected override void EnterNode(NzsKeyword node, TContext ctx)
            {
                this.owner.EnterNodeKeyword(node, ctx);
            }

            protected override void ExitNode(NzsKeyword node, TContext ctx)
            {
                this.owner.ExitNodeKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Literal version; callbacks call the literal hooks on the owner.
        /// </summary>
        private class LiteralDelegate : AstDelegate<NzsLiteral, TContext>
        {
            private readonly NzsDelegateProvider<TContext> owner;

            public LiteralDelegate(
                NzsDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(NzsLiteral node, TContext ctx)
            {
                this.owner.VisitLiteral(node, ctx);
            }

            protected override void BeforeChildren(NzsLiteral node, TContext ctx)
            {
                this.owner.BeforeChildrenLiteral(node, ctx);
            }

            protected override void AfterChildren(NzsLiteral node, TContext ctx)
            {
                this.owner.AfterChildrenLiteral(node, ctx);
            }

            protected override void EnterNode(NzsLiteral node, TContext ctx)
            {
                this.owner.EnterNodeLiteral(node, ctx);
            }

            protected override void ExitNode(NzsLiteral node, TContext ctx)
            {
                this.owner.ExitNodeLiteral(node, ctx);
            }
        }

        /// <summary>
        /// Operator version; callbacks call the operator hooks on the owner, which default to the
        /// atom hooks.
        /// </summary>
        private class OperatorDelegate : AstDelegate<NzsOperator, TContext>
        {
            private readonly NzsDelegateProvider<TContext> owner;

            public OperatorDelegate(
                NzsDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(NzsOperator node, TContext ctx)
            {
                this.owner.VisitOperator(node, ctx);
            }

            protected override void BeforeChildren(NzsOperator node, TContext ctx)
            {
                this.owner.BeforeChildrenOperator(node, ctx);
            }

            protected override void AfterChildren(NzsOperator node, TContext ctx)
            {
                this.owner.AfterChildrenOperator(node, ctx);
            }

            protected override void EnterNode(NzsOperator node, TContext ctx)
            {
                this.owner.EnterNodeOperator(node, ctx);
            }

            protected override void ExitNode(NzsOperator node, TContext ctx)
            {
                this.owner.ExitNodeOperator(node, ctx);
            }
        }

        /// <summary>
        /// Serves type 8; commas get their own CommaDelegate under type 3 and reach the punctuator
        /// hooks only through VisitComma and its siblings.
        /// </summary>
        private class PunctuatorDelegate : AstDelegate<NzsPunctuator, TContext>
        {
            private readonly NzsDelegateProvider<TContext> owner;

            public PunctuatorDelegate(
                NzsDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(NzsPunctuator node, TContext ctx)
            {
                this.owner.VisitPunctuator(node, ctx);
            }

            protected override void BeforeChildren(NzsPunctuator node, TContext ctx)
            {
                this.owner.BeforeChildrenPunctuator(node, ctx);
            }

            protected override void AfterChildren(NzsPunctuator node, TContext ctx)
            {
                this.owner.AfterChildrenPunctuator(node, ctx);
            }

            protected override void EnterNode(NzsPunctuator node, TContext ctx)
            {
                this.owner.EnterNodePunctuator(node, ctx);
            }

            protected override void ExitNode(NzsPunctuator node, TContext ctx)
            {
                this.owner.ExitNodePunctuator(node, ctx);
            }
        }

        /// <summary>
        /// Whitespace version; with no overrides every callback ends in an empty method, since the
        /// whitespace hooks do not forward.
        /// </summary>
        private class WhitespaceDelegate : AstDelegate<NzsWhitespace, TContext>
        {
            private readonly NzsDelegateProvider<TContext> owner;

            public WhitespaceDelegate(
                NzsDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(NzsWhitespace node, TContext ctx)
            {
                this.owner.VisitWhitespace(node, ctx);
            }

            protected override void BeforeChildren(NzsWhitespace node, TContext ctx)
            {
                this.owner.BeforeChildrenWhitespace(node, ctx);
            }

            protected override void AfterChildren(NzsWhitespace node, TContext ctx)
            {
                this.owner.AfterChildrenWhitespace(node, ctx);
            }

            protected override void EnterNode(NzsWhitespace node, TContext ctx)
            {
                this.owner.EnterNodeWhitespace(node, ctx);
            }

            protected override void ExitNode(NzsWhitespace node, TContext ctx)
            {
                this.owner.ExitNodeWhitespace(node, ctx);
            }
        }

        /// <summary>
        /// Empty-statement version; callbacks start the empty-stat, stat, compound chain.
        /// </summary>
        private class EmptyStatDelegate : AstDelegate<NzsEmptyStat, TContext>
        {
            private readonly NzsDelegateProvider<TContext> owner;

            public EmptyStatDelegate(
                NzsDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(NzsEmptyStat node, TContext ctx)
            {
                // Starts the chain VisitEmptyStat, VisitStat, VisitCompound on the owner.
                this.owner.VisitEmptyStat(node, ctx);
            }

            protected override void BeforeChildren(NzsEmptyStat node, TContext ctx)
            {
                this.owner.BeforeChildrenEmptyStat(node, ctx);
            }

            protected override void AfterChildren(NzsEmptyStat node, TContext ctx)
            {
                this.owner.AfterChildrenEmptyStat(node, ctx);
            }

            protected override void EnterNode(NzsEmptyStat node, TContext ctx)
            {
                this.owner.EnterNodeEmptyStat(node, ctx);
            }

            protected override void ExitNode(NzsEmptyStat node, TContext ctx)
            {
                this.owner.ExitNodeEmptyStat(node, ctx);
            }
        }

        /// <summary>
        /// Terminated-statement version; its callbacks follow the same stat and compound chain as
        /// empty statements.
        /// </summary>
        private class StatWithTerminationDelegate : AstDelegate<NzsStatWithTermination, TContext>
        {
            private readonly NzsDelegateProvider<TContext> owner;

            public StatWithTerminationDelegate(
                NzsDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(NzsStatWithTermination node, TContext ctx)
            {
                // Calls VisitStatWithTermination, which by default continues to VisitStat.
                this.owner.VisitStatWithTermination(node, ctx);
            }

            protected override void BeforeChildren(NzsStatWithTermination node, TContext ctx)
            {
                this.owner.BeforeChildrenStatWithTermination(node, ctx);
            }

            protected override void AfterChildren(NzsStatWithTermination node, TContext ctx)
            {
                this.owner.AfterChildrenStatWithTermination(node, ctx);
            }

            protected override void EnterNode(NzsStatWithTermination node, TContext ctx)
            {
                this.owner.EnterNodeStatWithTermination(node, ctx);
            }

            protected override void ExitNode(NzsStatWithTermination node, TContext ctx)
            {
                this.owner.ExitNodeStatWithTermination(node, ctx);
            }
        }

        /// <summary>
        /// Unit version; unlike the others it does not call the NzsUnit hooks of this class but
        /// casts each node and calls the owner's PgsUnit overloads directly.
        /// </summary>
        private class UnitDelegate : AstDelegate<NzsUnit, TContext>
        {
            private readonly NzsDelegateProvider<TContext> owner;

            public UnitDelegate(
                NzsDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(NzsUnit node, TContext ctx)
            {
                // The cast makes overload resolution pick the PgsUnit hook on the owner, the same
                // target the NzsUnit hooks reach.
                this.owner.VisitUnit((PgsUnit)node, ctx);
            }

            protected override void BeforeChildren(NzsUnit node, TContext ctx)
            {
                this.owner.BeforeChildrenUnit((PgsUnit)node, ctx);
            }

            protected override void AfterChildren(NzsUnit node, TContext ctx)
            {
                this.owner.AfterChildrenUnit((PgsUnit)node, ctx);
            }

            protected override void EnterNode(NzsUnit node, TContext ctx)
            {
                this.owner.EnterNodeUnit((PgsUnit)node, ctx);
            }

            protected override void ExitNode(NzsUnit node, TContext ctx)
            {
                this.owner.ExitNodeUnit((PgsUnit)node, ctx);
            }
        }

        /// <summary>
        /// Forwards text-comment callbacks to the owner's text-comment hooks.
        /// </summary>
        private class TextCommentDelegate : AstDelegate<NzsTextComment, TContext>
        {
            /// <summary>
            /// Provider whose text-comment hooks these callbacks call; those hooks default to the
            /// empty comment hooks.
            /// </summary>
            private readonly NzsDelegateProvider<TContext> owner;

            public TextCommentDelegate(
                NzsDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(NzsTextComment node, TContext ctx)
            {
                // Runs VisitTextComment, which by default passes the node on to VisitComment.
                this.owner.VisitTextComment(node, ctx);
            }

            protected override void BeforeChildren(NzsTextComment node, TContext ctx)
            {
                this.owner.BeforeChildrenTextComment(node, ctx);
            }

            protected override void AfterChildren(NzsTextComment node, TContext ctx)
            {
                this.owner.AfterChildrenTextComment(node, ctx);
            }

            protected override void EnterNode(NzsTextComment node, TContext ctx)
            {
                this.owner.EnterNodeTextComment(node, ctx);
            }

            protected override void ExitNode(NzsTextComment node, TContext ctx)
            {
                // Last of the five forwards; like the others it returns nothing, so a hook reports
                // results through ctx or the provider's own state.
                this.owner.ExitNodeTextComment(node, ctx);
            }
        }
    }
}
