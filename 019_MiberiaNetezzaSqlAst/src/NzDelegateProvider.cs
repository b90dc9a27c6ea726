/*
 * Routes each Nz syntax node to overridable per-node hooks during a visitor walk over the tree.
 * When asked for a delegate, CreateDelegate matches language extent 2 and an AST type number to
 * one of the nested AstDelegate classes, and hands anything it does not match to the Pg base
 * provider it extends. Each nested delegate keeps a reference to the provider that built it and
 * forwards its five callbacks (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode) to the
 * matching protected virtual method there. Those methods pass the node on by default to a more
 * general hook: atom, name, statement or compound handlers, either here or in the base provider. A
 * subclass therefore overrides only the node kinds and phases it cares about.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.Netezza.Sql.Ast
{
    /// <summary>
    /// Coverage tools skip this whole class, so tests that drive these hooks will not raise its
    /// coverage figures.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DelegateProviderBase.DelegateProviderRoot(2, 18)]
    public abstract class NzDelegateProvider<TContext> : Pg.Sql.Ast.PgDelegateProvider<TContext> where TContext : class
    {
        /// <summary>
        /// Subclasses that chain to this constructor get the static NzLanguageServices.Instance
        /// passed as the language services object to the Pg base provider.
        /// </summary>
        protected NzDelegateProvider()
            : base(NzLanguageServices.Instance)
        {
        }

        /// <summary>
        /// Lets a subclass pass a different LanguageServices object to the base instead of
        /// NzLanguageServices.Instance. The astType-to-delegate mapping in CreateDelegate is the
        /// same either way.
        /// </summary>
        protected NzDelegateProvider(Zenletia.Common.AST.LanguageServices language)
            : base(language)
        {
        }

        #region DelegateProvider override

        /// <summary>
        /// Builds a new delegate on every call. For extent 2 it picks a nested delegate class by
        /// astType and gives it this provider and the request. For example, (2, 7, request) yields
        /// an OrganizeOnDelegate, whose callbacks then land in the OrganizeOn hooks below. Another
        /// extent such as 1, or an astType with no case such as 18, is passed unchanged to
        /// base.CreateDelegate.
        /// </summary>
        protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
        {
            // Only extent 2 is mapped here. The astType numbers below are meaningful only together
            // with it, so the same number under any other extent is left to the base.
            if (languageExtent == 2)
            {
                // The cases are listed out of numeric order, which has no effect: a switch matches
                // by value, so each of 0 through 17 reaches its own delegate wherever it appears.
                switch (astType)
                {
                    // Types 14, 15 and 17 get delegates whose default hooks end in the base
                    // provider's Atom handlers.
                    case 14:
                        return new OperatorDelegate(this, request);
                    case 15:
                        return new PunctuatorDelegate(this, request);
                    // Type 16 defaults to the base provider's TypeAliasKeywordBase handlers rather
                    // than the Atom ones.
                    case 16:
                        return new TypeAliasKeywordDelegate(this, request);
                    // Types 0 through 10 are the compound-style nodes. Their default hooks call
                    // the Compound hooks, and type 5 is the one that calls the base provider's
                    // versions directly.
                    case 0:
                        return new DataVersionRetentionTimeDelegate(this, request);
                    case 1:
                        return new DistributeOnDelegate(this, request);
                    case 2:
                        return new DistributeOnHashDelegate(this, request);
                    case 3:
                        return new DistributeOnRandomDelegate(this, request);
                    case 4:
                        return new ExternalTableOnClauseDelegate(this, request);
                    case 5:
                        return new ExternalTableOptionsDelegate(this, request);
                    case 6:
                        return new ExternalTableSameasDelegate(this, request);
                    case 7:
                        return new OrganizeOnDelegate(this, request);
                    case 8:
                        return new OrganizeOnColumnDelegate(this, request);
                    case 9:
                        return new OrganizeOnNoneDelegate(this, request);
                    case 10:
                        return new RowSecurityDelegate(this, request);
                    // Type 17 is placed after the compound cases, but it is an atom-style node
                    // like 14 and 15.
                    case 17:
                        return new KeywordDelegate(this, request);
                    // Type 11 defaults to the base provider's Name handlers.
                    case 11:
                        return new DoubleDotIdentifierDelegate(this, request);
                    // Type 12 goes straight to the base provider's Stat handlers, not through this
                    // class's NzStat hooks.
                    case 12:
                        return new SetCatalogStatementDelegate(this, request);
                    // Type 13's delegate calls this class's NzStat hooks, which in turn call the
                    // base provider's Stat handlers.
                    case 13:
                        return new StatDelegate(this, request);
                }
            }

            // Reached for any extent other than 2, and for an extent-2 astType without a case
            // above, such as 18. Whatever the Pg base returns for those is returned as is.
            return base.CreateDelegate(languageExtent, astType, request);
        }

        #endregion
        #region NzOperator visitor template methods

        /// <summary>
        /// Adapter built by CreateDelegate for (2, 14). It forwards NzOperator nodes to the owner
        /// and keeps no state besides the owner reference.
        /// </summary>
        sealed class OperatorDelegate : AstDelegate<NzOperator, TContext>
        {
            /// <summary>
            /// The provider that created this delegate, set once in the constructor and never
            /// reassigned. Calls go to its virtual hooks, so a subclass override takes effect.
            /// </summary>
            readonly NzDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes unchanged to the AstDelegate base, and this class never reads it.
            /// </summary>
            public OperatorDelegate(NzDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// This override and the next four map one to one onto the owner's Operator hooks,
            /// passing the same node and context through.
            /// </summary>
            protected override void Visit(NzOperator node, TContext ctx)
            {
                // A nested class may call the enclosing class's protected members on an instance
                // of that class, which is why the hooks can stay protected.
                owner.VisitOperator(node, ctx);
            }

            /// <summary>
            /// BeforeChildren maps only to BeforeChildrenOperator. Phases are never crossed between
            /// delegate and owner.
            /// </summary>
            protected override void BeforeChildren(NzOperator node, TContext ctx)
            {
                owner.BeforeChildrenOperator(node, ctx);
            }

            protected override void AfterChildren(NzOperator node, TContext ctx)
            {
                owner.AfterChildrenOperator(node, ctx);
            }

            protected override void EnterNode(NzOperator node, TContext ctx)
            {
                owner.EnterNodeOperator(node, ctx);
            }

            protected override void ExitNode(NzOperator node, TContext ctx)
            {
                owner.ExitNodeOperator(node, ctx);
            }
        }

        /// <summary>
        /// This attribute carries extent 2, type 14 and the Visit request, the same numbers
        /// CreateDelegate uses to build OperatorDelegate.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(2, 14, VisitorRequest.Visit)]
        protected virtual void VisitOperator(NzOperator node, TContext ctx)
        {
            // An operator is handled like any other atom by default. An override that still wants
            // the atom behaviour can call this base method.
            base.VisitAtom(node, ctx);
        }

        /// <summary>
        /// The BeforeChildren hook for type 14. Like its siblings, it ends in the Atom hook of the
        /// same phase.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(2, 14, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOperator(NzOperator node, TContext ctx)
        {
            base.BeforeChildrenAtom(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 14, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOperator(NzOperator node, TContext ctx)
        {
            base.AfterChildrenAtom(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 14, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOperator(NzOperator node, TContext ctx)
        {
            base.EnterNodeAtom(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 14, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOperator(NzOperator node, TContext ctx)
        {
            // ExitNode is the last of the five Operator hooks and maps to ExitNodeAtom in the base
            // provider.
            base.ExitNodeAtom(node, ctx);
        }

        #endregion
        #region NzPunctuator visitor template methods

        /// <summary>
        /// Built for (2, 15). It has the same forwarding shape as OperatorDelegate but is typed to
        /// NzPunctuator, so each hook receives the node without a cast.
        /// </summary>
        sealed class PunctuatorDelegate : AstDelegate<NzPunctuator, TContext>
        {
            /// <summary>
            /// Assigned from the constructor argument and used by every forwarded call.
            /// </summary>
            readonly NzDelegateProvider<TContext> owner;
            public PunctuatorDelegate(NzDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Dispatch goes through the owner's virtual VisitPunctuator, so a subclass override
            /// replaces the default atom handling for punctuators only.
            /// </summary>
            protected override void Visit(NzPunctuator node, TContext ctx)
            {
                owner.VisitPunctuator(node, ctx);
            }

            protected override void BeforeChildren(NzPunctuator node, TContext ctx)
            {
                owner.BeforeChildrenPunctuator(node, ctx);
            }

            protected override void AfterChildren(NzPunctuator node, TContext ctx)
            {
                owner.AfterChildrenPunctuator(node, ctx);
            }

            protected override void EnterNode(NzPunctuator node, TContext ctx)
            {
                owner.EnterNodePunctuator(node, ctx);
            }

            protected override void ExitNode(NzPunctuator node, TContext ctx)
            {
                owner.ExitNodePunctuator(node, ctx);
            }
        }

        /// <summary>
        /// Linked to CreateDelegate case 15 by the same extent and type numbers.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(2, 15, VisitorRequest.Visit)]
        protected virtual void VisitPunctuator(NzPunctuator node, TContext ctx)
        {
            // Punctuators share the atom defaults used for operators and keywords.
            base.VisitAtom(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 15, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPunctuator(NzPunctuator node, TContext ctx)
        {
            base.BeforeChildrenAtom(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 15, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPunctuator(NzPunctuator node, TContext ctx)
        {
            base.AfterChildrenAtom(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 15, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePunctuator(NzPunctuator node, TContext ctx)
        {
            // EnterNode for punctuators defaults to EnterNodeAtom, matching the other atom-style
            // nodes.
            base.EnterNodeAtom(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 15, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePunctuator(NzPunctuator node, TContext ctx)
        {
            base.ExitNodeAtom(node, ctx);
        }

        #endregion
        #region NzTypeAliasKeyword visitor template methods

        /// <summary>
        /// Built for (2, 16). Unlike the other keyword-like node, its defaults do not use the atom
        /// handlers.
        /// </summary>
        sealed class TypeAliasKeywordDelegate : AstDelegate<NzTypeAliasKeyword, TContext>
        {
            /// <summary>
            /// Owner whose TypeAliasKeyword hooks receive every callback from this delegate.
            /// </summary>
            readonly NzDelegateProvider<TContext> owner;
            public TypeAliasKeywordDelegate(NzDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Calls VisitTypeAliasKeyword on the owner, which by default ends in the base
            /// provider's VisitTypeAliasKeywordBase.
            /// </summary>
            protected override void Visit(NzTypeAliasKeyword node, TContext ctx)
            {
                owner.VisitTypeAliasKeyword(node, ctx);
            }

            protected override void BeforeChildren(NzTypeAliasKeyword node, TContext ctx)
            {
                owner.BeforeChildrenTypeAliasKeyword(node, ctx);
            }

            protected override void AfterChildren(NzTypeAliasKeyword node, TContext ctx)
            {
                owner.AfterChildrenTypeAliasKeyword(node, ctx);
            }

            protected override void EnterNode(NzTypeAliasKeyword node, TContext ctx)
            {
                owner.EnterNodeTypeAliasKeyword(node, ctx);
            }

            protected override void ExitNode(NzTypeAliasKeyword node, TContext ctx)
            {
                owner.ExitNodeTypeAliasKeyword(node, ctx);
            }
        }

        [DelegateProviderBase.DelegateRequest(2, 16, VisitorRequest.Visit)]
        protected virtual void VisitTypeAliasKeyword(NzTypeAliasKeyword node, TContext ctx)
        {
            // Defaults to the base provider's VisitTypeAliasKeywordBase, not to VisitAtom as
            // NzKeyword does.
            base.VisitTypeAliasKeywordBase(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 16, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTypeAliasKeyword(NzTypeAliasKeyword node, TContext ctx)
        {
            // Each TypeAliasKeyword hook maps to the TypeAliasKeywordBase method of the same
            // phase.
            base.BeforeChildrenTypeAliasKeywordBase(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 16, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTypeAliasKeyword(NzTypeAliasKeyword node, TContext ctx)
        {
            base.AfterChildrenTypeAliasKeywordBase(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 16, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTypeAliasKeyword(NzTypeAliasKeyword node, TContext ctx)
        {
            base.EnterNodeTypeAliasKeywordBase(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 16, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTypeAliasKeyword(NzTypeAliasKeyword node, TContext ctx)
        {
            // The ExitNode phase for type 16 ends in ExitNodeTypeAliasKeywordBase.
            base.ExitNodeTypeAliasKeywordBase(node, ctx);
        }

        #endregion
        #region NzDataVersionRetentionTime visitor template methods

        /// <summary>
        /// Built for (2, 0), the first of the eleven compound-style node types (0 through 10)
        /// mapped by CreateDelegate.
        /// </summary>
        sealed class DataVersionRetentionTimeDelegate : AstDelegate<NzDataVersionRetentionTime, TContext>
        {
            /// <summary>
            /// Holds the provider so each of the five callbacks can reach its
            /// DataVersionRetentionTime hook.
            /// </summary>
            readonly NzDelegateProvider<TContext> owner;
            public DataVersionRetentionTimeDelegate(NzDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitDataVersionRetentionTime. The delegate itself does no work.
            /// </summary>
            protected override void Visit(NzDataVersionRetentionTime node, TContext ctx)
            {
                owner.VisitDataVersionRetentionTime(node, ctx);
            }

            protected override void BeforeChildren(NzDataVersionRetentionTime node, TContext ctx)
            {
                owner.BeforeChildrenDataVersionRetentionTime(node, ctx);
            }

            protected override void AfterChildren(NzDataVersionRetentionTime node, TContext ctx)
            {
                owner.AfterChildrenDataVersionRetentionTime(node, ctx);
            }

            protected override void EnterNode(NzDataVersionRetentionTime node, TContext ctx)
            {
                owner.EnterNodeDataVersionRetentionTime(node, ctx);
            }

            protected override void ExitNode(NzDataVersionRetentionTime node, TContext ctx)
            {
                owner.ExitNodeDataVersionRetentionTime(node, ctx);
            }
        }

        /// <summary>
        /// Registered for extent 2, type 0 and the Visit request.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(2, 0, VisitorRequest.Visit)]
        protected virtual void VisitDataVersionRetentionTime(NzDataVersionRetentionTime node, TContext ctx)
        {
            // Called without base. When the node converts to NzCompound, C# prefers this class's
            // VisitCompound overload over the base one. One override of the NzCompound hooks then
            // covers every compound-style node that keeps this default.
            VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 0, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDataVersionRetentionTime(NzDataVersionRetentionTime node, TContext ctx)
        {
            // Each of the five hooks here calls the Compound hook of the same phase. Before stays
            // Before and Exit stays Exit.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 0, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDataVersionRetentionTime(NzDataVersionRetentionTime node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 0, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDataVersionRetentionTime(NzDataVersionRetentionTime node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 0, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDataVersionRetentionTime(NzDataVersionRetentionTime node, TContext ctx)
        {
            // Same unqualified call for ExitNode, so an ExitNodeCompound override also sees this
            // node.
            ExitNodeCompound(node, ctx);
        }

        #endregion
        #region NzDistributeOn visitor template methods

        /// <summary>
        /// Delegate for NzDistributeOn nodes, created by CreateDelegate for (2, 1). Like the other
        /// nested delegates, it only forwards.
        /// </summary>
        sealed class DistributeOnDelegate : AstDelegate<NzDistributeOn, TContext>
        {
            /// <summary>
            /// Set once by the constructor and read by every callback.
            /// </summary>
            readonly NzDelegateProvider<TContext> owner;
            public DistributeOnDelegate(NzDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Sends the Visit callback to VisitDistributeOn on the owner.
            /// </summary>
            protected override void Visit(NzDistributeOn node, TContext ctx)
            {
                owner.VisitDistributeOn(node, ctx);
            }

            protected override void BeforeChildren(NzDistributeOn node, TContext ctx)
            {
                owner.BeforeChildrenDistributeOn(node, ctx);
            }

            protected override void AfterChildren(NzDistributeOn node, TContext ctx)
            {
                owner.AfterChildrenDistributeOn(node, ctx);
            }

            protected override void EnterNode(NzDistributeOn node, TContext ctx)
            {
                owner.EnterNodeDistributeOn(node, ctx);
            }

            protected override void ExitNode(NzDistributeOn node, TContext ctx)
            {
                owner.ExitNodeDistributeOn(node, ctx);
            }
        }

        /// <summary>
        /// Registered for (2, 1, Visit), matching CreateDelegate case 1.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(2, 1, VisitorRequest.Visit)]
        protected virtual void VisitDistributeOn(NzDistributeOn node, TContext ctx)
        {
            // Defaults to the shared compound path. A subclass that needs special handling only
            // for this node type can override this hook instead of VisitCompound.
            VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 1, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDistributeOn(NzDistributeOn node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 1, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDistributeOn(NzDistributeOn node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 1, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDistributeOn(NzDistributeOn node, TContext ctx)
        {
            // EnterNode for type 1 uses the same unqualified Compound call as the other phases.
            EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 1, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDistributeOn(NzDistributeOn node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        #endregion
        #region NzDistributeOnHash visitor template methods

        /// <summary>
        /// Built for (2, 2). It forwards NzDistributeOnHash callbacks to the DistributeOnHash
        /// hooks.
        /// </summary>
        sealed class DistributeOnHashDelegate : AstDelegate<NzDistributeOnHash, TContext>
        {
            /// <summary>
            /// Reference to the creating provider. Overrides in its subclass are what these calls
            /// reach.
            /// </summary>
            readonly NzDelegateProvider<TContext> owner;
            public DistributeOnHashDelegate(NzDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit callback for type 2 nodes, forwarded unchanged.
            /// </summary>
            protected override void Visit(NzDistributeOnHash node, TContext ctx)
            {
                owner.VisitDistributeOnHash(node, ctx);
            }

            protected override void BeforeChildren(NzDistributeOnHash node, TContext ctx)
            {
                owner.BeforeChildrenDistributeOnHash(node, ctx);
            }

            protected override void AfterChildren(NzDistributeOnHash node, TContext ctx)
            {
                owner.AfterChildrenDistributeOnHash(node, ctx);
            }

            protected override void EnterNode(NzDistributeOnHash node, TContext ctx)
            {
                owner.EnterNodeDistributeOnHash(node, ctx);
            }

            protected override void ExitNode(NzDistributeOnHash node, TContext ctx)
            {
                owner.ExitNodeDistributeOnHash(node, ctx);
            }
        }

        /// <summary>
        /// Registered for (2, 2, Visit).
        /// </summary>
        [DelegateProviderBase.DelegateRequest(2, 2, VisitorRequest.Visit)]
        protected virtual void VisitDistributeOnHash(NzDistributeOnHash node, TContext ctx)
        {
            // Unqualified like the other compound-style hooks, so it reaches this class's
            // VisitCompound when the node converts to NzCompound.
            VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 2, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDistributeOnHash(NzDistributeOnHash node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 2, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDistributeOnHash(NzDistributeOnHash node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 2, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDistributeOnHash(NzDistributeOnHash node, TContext ctx)
        {
            // EnterNode for type 2 defaults to EnterNodeCompound.
            EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 2, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDistributeOnHash(NzDistributeOnHash node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        #endregion
        #region NzDistributeOnRandom visitor template methods

        /// <summary>
        /// Built for (2, 3). It is typed to NzDistributeOnRandom, so its hooks take that node type
        /// directly.
        /// </summary>
        sealed class DistributeOnRandomDelegate : AstDelegate<NzDistributeOnRandom, TContext>
        {
            /// <summary>
            /// Fixed at construction, and each forwarded call uses it.
            /// </summary>
            readonly NzDelegateProvider<TContext> owner;
            public DistributeOnRandomDelegate(NzDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitDistributeOnRandom.
            /// </summary>
            protected override void Visit(NzDistributeOnRandom node, TContext ctx)
            {
                owner.VisitDistributeOnRandom(node, ctx);
            }

            protected override void BeforeChildren(NzDistributeOnRandom node, TContext ctx)
            {
                owner.BeforeChildrenDistributeOnRandom(node, ctx);
            }

            protected override void AfterChildren(NzDistributeOnRandom node, TContext ctx)
            {
                owner.AfterChildrenDistributeOnRandom(node, ctx);
            }

            protected override void EnterNode(NzDistributeOnRandom node, TContext ctx)
            {
                owner.EnterNodeDistributeOnRandom(node, ctx);
            }

            protected override void ExitNode(NzDistributeOnRandom node, TContext ctx)
            {
                owner.ExitNodeDistributeOnRandom(node, ctx);
            }
        }

        /// <summary>
        /// Registered for (2, 3, Visit), the pair that CreateDelegate maps to
        /// DistributeOnRandomDelegate.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(2, 3, VisitorRequest.Visit)]
        protected virtual void VisitDistributeOnRandom(NzDistributeOnRandom node, TContext ctx)
        {
            // Falls back to the compound handling shared by types 0 through 10.
            VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 3, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDistributeOnRandom(NzDistributeOnRandom node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 3, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDistributeOnRandom(NzDistributeOnRandom node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 3, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDistributeOnRandom(NzDistributeOnRandom node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 3, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDistributeOnRandom(NzDistributeOnRandom node, TContext ctx)
        {
            // ExitNode for type 3 defaults to ExitNodeCompound.
            ExitNodeCompound(node, ctx);
        }

        #endregion
        #region NzExternalTableOnClause visitor template methods

        /// <summary>
        /// Built for (2, 4) and forwards NzExternalTableOnClause callbacks.
        /// </summary>
        sealed class ExternalTableOnClauseDelegate : AstDelegate<NzExternalTableOnClause, TContext>
        {
            /// <summary>
            /// Owner provider, assigned once in the constructor.
            /// </summary>
            readonly NzDelegateProvider<TContext> owner;
            public ExternalTableOnClauseDelegate(NzDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit callback for type 4, handed to VisitExternalTableOnClause.
            /// </summary>
            protected override void Visit(NzExternalTableOnClause node, TContext ctx)
            {
                owner.VisitExternalTableOnClause(node, ctx);
            }

            protected override void BeforeChildren(NzExternalTableOnClause node, TContext ctx)
            {
                owner.BeforeChildrenExternalTableOnClause(node, ctx);
            }

            protected override void AfterChildren(NzExternalTableOnClause node, TContext ctx)
            {
                owner.AfterChildrenExternalTableOnClause(node, ctx);
            }

            protected override void EnterNode(NzExternalTableOnClause node, TContext ctx)
            {
                owner.EnterNodeExternalTableOnClause(node, ctx);
            }

            protected override void ExitNode(NzExternalTableOnClause node, TContext ctx)
            {
                owner.ExitNodeExternalTableOnClause(node, ctx);
            }
        }

        /// <summary>
        /// Registered for (2, 4, Visit).
        /// </summary>
        [DelegateProviderBase.DelegateRequest(2, 4, VisitorRequest.Visit)]
        protected virtual void VisitExternalTableOnClause(NzExternalTableOnClause node, TContext ctx)
        {
            // Unqualified call, so with an NzCompound-convertible node it reaches this class's
            // Compound hook, and from there the base.
            VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 4, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExternalTableOnClause(NzExternalTableOnClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 4, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExternalTableOnClause(NzExternalTableOnClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 4, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExternalTableOnClause(NzExternalTableOnClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 4, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExternalTableOnClause(NzExternalTableOnClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        #endregion
        #region NzExternalTableOptions visitor template methods

        /// <summary>
        /// Built for (2, 5). The delegate forwards exactly like the others. The difference for this
        /// type lies in the default hooks below.
        /// </summary>
        sealed class ExternalTableOptionsDelegate : AstDelegate<NzExternalTableOptions, TContext>
        {
            /// <summary>
            /// Owner whose ExternalTableOptions hooks receive the callbacks.
            /// </summary>
            readonly NzDelegateProvider<TContext> owner;
            public ExternalTableOptionsDelegate(NzDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitExternalTableOptions.
            /// </summary>
            protected override void Visit(NzExternalTableOptions node, TContext ctx)
            {
                owner.VisitExternalTableOptions(node, ctx);
            }

            protected override void BeforeChildren(NzExternalTableOptions node, TContext ctx)
            {
                owner.BeforeChildrenExternalTableOptions(node, ctx);
            }

            protected override void AfterChildren(NzExternalTableOptions node, TContext ctx)
            {
                owner.AfterChildrenExternalTableOptions(node, ctx);
            }

            protected override void EnterNode(NzExternalTableOptions node, TContext ctx)
            {
                owner.EnterNodeExternalTableOptions(node, ctx);
            }

            protected override void ExitNode(NzExternalTableOptions node, TContext ctx)
            {
                owner.ExitNodeExternalTableOptions(node, ctx);
            }
        }

        /// <summary>
        /// Registered for (2, 5, Visit).
        /// </summary>
        [DelegateProviderBase.DelegateRequest(2, 5, VisitorRequest.Visit)]
        protected virtual void VisitExternalTableOptions(NzExternalTableOptions node, TContext ctx)
        {
            // Unlike its sibling compound-style hooks, this one names base. It goes straight to
            // the Pg provider's VisitCompound and never passes through this class's NzCompound
            // hooks, so an override of those does not see this node from here.
            base.VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 5, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExternalTableOptions(NzExternalTableOptions node, TContext ctx)
        {
            // The same direct base call is used for BeforeChildren, and the remaining three phases
            // of type 5 do likewise.
            base.BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 5, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExternalTableOptions(NzExternalTableOptions node, TContext ctx)
        {
            base.AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 5, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExternalTableOptions(NzExternalTableOptions node, TContext ctx)
        {
            base.EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 5, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExternalTableOptions(NzExternalTableOptions node, TContext ctx)
        {
            // ExitNode for type 5 also goes straight to the base provider's ExitNodeCompound.
            base.ExitNodeCompound(node, ctx);
        }

        #endregion
        #region NzExternalTableSameas visitor template methods

        /// <summary>
        /// Built for (2, 6), forwarding NzExternalTableSameas callbacks.
        /// </summary>
        sealed class ExternalTableSameasDelegate : AstDelegate<NzExternalTableSameas, TContext>
        {
            /// <summary>
            /// Set in the constructor and used by all five callbacks.
            /// </summary>
            readonly NzDelegateProvider<TContext> owner;
            public ExternalTableSameasDelegate(NzDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit callback for type 6 nodes.
            /// </summary>
            protected override void Visit(NzExternalTableSameas node, TContext ctx)
            {
                owner.VisitExternalTableSameas(node, ctx);
            }

            protected override void BeforeChildren(NzExternalTableSameas node, TContext ctx)
            {
                owner.BeforeChildrenExternalTableSameas(node, ctx);
            }

            protected override void AfterChildren(NzExternalTableSameas node, TContext ctx)
            {
                owner.AfterChildrenExternalTableSameas(node, ctx);
            }

            protected override void EnterNode(NzExternalTableSameas node, TContext ctx)
            {
                owner.EnterNodeExternalTableSameas(node, ctx);
            }

            protected override void ExitNode(NzExternalTableSameas node, TContext ctx)
            {
                owner.ExitNodeExternalTableSameas(node, ctx);
            }
        }

        /// <summary>
        /// Registered for (2, 6, Visit).
        /// </summary>
        [DelegateProviderBase.DelegateRequest(2, 6, VisitorRequest.Visit)]
        protected virtual void VisitExternalTableSameas(NzExternalTableSameas node, TContext ctx)
        {
            // Returns to the unqualified call, so this node again passes through the NzCompound
            // hooks when it converts to NzCompound.
            VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 6, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExternalTableSameas(NzExternalTableSameas node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 6, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExternalTableSameas(NzExternalTableSameas node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 6, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExternalTableSameas(NzExternalTableSameas node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 6, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExternalTableSameas(NzExternalTableSameas node, TContext ctx)
        {
            // ExitNode for type 6 defaults to ExitNodeCompound.
            ExitNodeCompound(node, ctx);
        }

        #endregion
        #region NzOrganizeOn visitor template methods

        /// <summary>
        /// Built for (2, 7). This is the delegate from the worked example in CreateDelegate.
        /// </summary>
        sealed class OrganizeOnDelegate : AstDelegate<NzOrganizeOn, TContext>
        {
            /// <summary>
            /// The owner reference through which an OrganizeOn override is reached.
            /// </summary>
            readonly NzDelegateProvider<TContext> owner;
            public OrganizeOnDelegate(NzDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitOrganizeOn on the owner.
            /// </summary>
            protected override void Visit(NzOrganizeOn node, TContext ctx)
            {
                owner.VisitOrganizeOn(node, ctx);
            }

            protected override void BeforeChildren(NzOrganizeOn node, TContext ctx)
            {
                owner.BeforeChildrenOrganizeOn(node, ctx);
            }

            protected override void AfterChildren(NzOrganizeOn node, TContext ctx)
            {
                owner.AfterChildrenOrganizeOn(node, ctx);
            }

            protected override void EnterNode(NzOrganizeOn node, TContext ctx)
            {
                owner.EnterNodeOrganizeOn(node, ctx);
            }

            protected override void ExitNode(NzOrganizeOn node, TContext ctx)
            {
                owner.ExitNodeOrganizeOn(node, ctx);
            }
        }

        /// <summary>
        /// Registered for (2, 7, Visit).
        /// </summary>
        [DelegateProviderBase.DelegateRequest(2, 7, VisitorRequest.Visit)]
        protected virtual void VisitOrganizeOn(NzOrganizeOn node, TContext ctx)
        {
            // Defaults to the compound path. Override here to treat this node kind apart from the
            // other compound-style nodes.
            VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 7, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOrganizeOn(NzOrganizeOn node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 7, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOrganizeOn(NzOrganizeOn node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 7, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOrganizeOn(NzOrganizeOn node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 7, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOrganizeOn(NzOrganizeOn node, TContext ctx)
        {
            // ExitNode for type 7 defaults to ExitNodeCompound.
            ExitNodeCompound(node, ctx);
        }

        #endregion
        #region NzOrganizeOnColumn visitor template methods

        /// <summary>
        /// Built for (2, 8) and typed to NzOrganizeOnColumn.
        /// </summary>
        sealed class OrganizeOnColumnDelegate : AstDelegate<NzOrganizeOnColumn, TContext>
        {
            /// <summary>
            /// Owner provider, never reassigned after construction.
            /// </summary>
            readonly NzDelegateProvider<TContext> owner;
            public OrganizeOnColumnDelegate(NzDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit callback for type 8, forwarded to VisitOrganizeOnColumn.
            /// </summary>
            protected override void Visit(NzOrganizeOnColumn node, TContext ctx)
            {
                owner.VisitOrganizeOnColumn(node, ctx);
            }

            protected override void BeforeChildren(NzOrganizeOnColumn node, TContext ctx)
            {
                owner.BeforeChildrenOrganizeOnColumn(node, ctx);
            }

            protected override void AfterChildren(NzOrganizeOnColumn node, TContext ctx)
            {
                owner.AfterChildrenOrganizeOnColumn(node, ctx);
            }

            protected override void EnterNode(NzOrganizeOnColumn node, TContext ctx)
            {
                owner.EnterNodeOrganizeOnColumn(node, ctx);
            }

            protected override void ExitNode(NzOrganizeOnColumn node, TContext ctx)
            {
                owner.ExitNodeOrganizeOnColumn(node, ctx);
            }
        }

        /// <summary>
        /// Registered for (2, 8, Visit).
        /// </summary>
        [DelegateProviderBase.DelegateRequest(2, 8, VisitorRequest.Visit)]
        protected virtual void VisitOrganizeOnColumn(NzOrganizeOnColumn node, TContext ctx)
        {
            // Compound default, the same as the neighbouring OrganizeOn node types.
            VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 8, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOrganizeOnColumn(NzOrganizeOnColumn node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 8, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOrganizeOnColumn(NzOrganizeOnColumn node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 8, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOrganizeOnColumn(NzOrganizeOnColumn node, TContext ctx)
        {
            // EnterNode for type 8 defaults to EnterNodeCompound.
            EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 8, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOrganizeOnColumn(NzOrganizeOnColumn node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        #endregion
        #region NzOrganizeOnNone visitor template methods

        /// <summary>
        /// Built for (2, 9) and forwards NzOrganizeOnNone callbacks.
        /// </summary>
        sealed class OrganizeOnNoneDelegate : AstDelegate<NzOrganizeOnNone, TContext>
        {
            /// <summary>
            /// Set once. Each forwarded callback reads it.
            /// </summary>
            readonly NzDelegateProvider<TContext> owner;
            public OrganizeOnNoneDelegate(NzDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitOrganizeOnNone.
            /// </summary>
            protected override void Visit(NzOrganizeOnNone node, TContext ctx)
            {
                owner.VisitOrganizeOnNone(node, ctx);
            }

            protected override void BeforeChildren(NzOrganizeOnNone node, TContext ctx)
            {
                owner.BeforeChildrenOrganizeOnNone(node, ctx);
            }

            protected override void AfterChildren(NzOrganizeOnNone node, TContext ctx)
            {
                owner.AfterChildrenOrganizeOnNone(node, ctx);
            }

            protected override void EnterNode(NzOrganizeOnNone node, TContext ctx)
            {
                owner.EnterNodeOrganizeOnNone(node, ctx);
            }

            protected override void ExitNode(NzOrganizeOnNone node, TContext ctx)
            {
                owner.ExitNodeOrganizeOnNone(node, ctx);
            }
        }

        /// <summary>
        /// Registered for (2, 9, Visit).
        /// </summary>
        [DelegateProviderBase.DelegateRequest(2, 9, VisitorRequest.Visit)]
        protected virtual void VisitOrganizeOnNone(NzOrganizeOnNone node, TContext ctx)
        {
            // Compound default through the unqualified VisitCompound call.
            VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 9, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOrganizeOnNone(NzOrganizeOnNone node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 9, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOrganizeOnNone(NzOrganizeOnNone node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 9, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOrganizeOnNone(NzOrganizeOnNone node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 9, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOrganizeOnNone(NzOrganizeOnNone node, TContext ctx)
        {
            // ExitNode for type 9 defaults to ExitNodeCompound.
            ExitNodeCompound(node, ctx);
        }

        #endregion
        #region NzRowSecurity visitor template methods

        /// <summary>
        /// Built for (2, 10), the last of the compound-style node types mapped in CreateDelegate.
        /// </summary>
        sealed class RowSecurityDelegate : AstDelegate<NzRowSecurity, TContext>
        {
            /// <summary>
            /// Owner whose RowSecurity hooks receive the callbacks.
            /// </summary>
            readonly NzDelegateProvider<TContext> owner;
            public RowSecurityDelegate(NzDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit callback for type 10, forwarded unchanged.
            /// </summary>
            protected override void Visit(NzRowSecurity node, TContext ctx)
            {
                owner.VisitRowSecurity(node, ctx);
            }

            protected override void BeforeChildren(NzRowSecurity node, TContext ctx)
            {
                owner.BeforeChildrenRowSecurity(node, ctx);
            }

            protected override void AfterChildren(NzRowSecurity node, TContext ctx)
            {
                owner.AfterChildrenRowSecurity(node, ctx);
            }

            protected override void EnterNode(NzRowSecurity node, TContext ctx)
            {
                owner.EnterNodeRowSecurity(node, ctx);
            }

            protected override void ExitNode(NzRowSecurity node, TContext ctx)
            {
                owner.ExitNodeRowSecurity(node, ctx);
            }
        }

        /// <summary>
        /// Registered for (2, 10, Visit).
        /// </summary>
        [DelegateProviderBase.DelegateRequest(2, 10, VisitorRequest.Visit)]
        protected virtual void VisitRowSecurity(NzRowSecurity node, TContext ctx)
        {
            // Like types 0 to 4 and 6 to 9, this uses the unqualified Compound call rather than
            // base.
            VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 10, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowSecurity(NzRowSecurity node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 10, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowSecurity(NzRowSecurity node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 10, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowSecurity(NzRowSecurity node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 10, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowSecurity(NzRowSecurity node, TContext ctx)
        {
            // ExitNode for type 10 defaults to ExitNodeCompound.
            ExitNodeCompound(node, ctx);
        }

        #endregion
        #region NzKeyword visitor template methods

        /// <summary>
        /// Built for (2, 17), the highest astType that CreateDelegate maps. It is an atom-style
        /// node like operators and punctuators.
        /// </summary>
        sealed class KeywordDelegate : AstDelegate<NzKeyword, TContext>
        {
            /// <summary>
            /// Assigned from the constructor argument and used for every callback.
            /// </summary>
            readonly NzDelegateProvider<TContext> owner;
            public KeywordDelegate(NzDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitKeyword on the owner.
            /// </summary>
            protected override void Visit(NzKeyword node, TContext ctx)
            {
                owner.VisitKeyword(node, ctx);
            }

            protected override void BeforeChildren(NzKeyword node, TContext ctx)
            {
                owner.BeforeChildrenKeyword(node, ctx);
            }

            protected override void AfterChildren(NzKeyword node, TContext ctx)
            {
                owner.AfterChildrenKeyword(node, ctx);
            }

            protected override void EnterNode(NzKeyword node, TContext ctx)
            {
                owner.EnterNodeKeyword(node, ctx);
            }

            protected override void ExitNode(NzKeyword node, TContext ctx)
            {
                owner.ExitNodeKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Registered for (2, 17, Visit).
        /// </summary>
        [DelegateProviderBase.DelegateRequest(2, 17, VisitorRequest.Visit)]
        protected virtual void VisitKeyword(NzKeyword node, TContext ctx)
        {
            // Keywords default to the base provider's atom handling, unlike NzTypeAliasKeyword,
            // which uses its own base handlers.
            base.VisitAtom(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 17, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKeyword(NzKeyword node, TContext ctx)
        {
            base.BeforeChildrenAtom(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 17, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKeyword(NzKeyword node, TContext ctx)
        {
            base.AfterChildrenAtom(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 17, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKeyword(NzKeyword node, TContext ctx)
        {
            base.EnterNodeAtom(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 17, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKeyword(NzKeyword node, TContext ctx)
        {
            // ExitNode for type 17 defaults to ExitNodeAtom.
            base.ExitNodeAtom(node, ctx);
        }

        #endregion
        #region NzDoubleDotIdentifier visitor template methods

        /// <summary>
        /// Built for (2, 11). It forwards NzDoubleDotIdentifier callbacks to the
        /// DoubleDotIdentifier hooks.
        /// </summary>
        sealed class DoubleDotIdentifierDelegate : AstDelegate<NzDoubleDotIdentifier, TContext>
        {
            /// <summary>
            /// Owner provider fixed at construction.
            /// </summary>
            readonly NzDelegateProvider<TContext> owner;
            public DoubleDotIdentifierDelegate(NzDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit callback for type 11, forwarded to VisitDoubleDotIdentifier.
            /// </summary>
            protected override void Visit(NzDoubleDotIdentifier node, TContext ctx)
            {
                owner.VisitDoubleDotIdentifier(node, ctx);
            }

            protected override void BeforeChildren(NzDoubleDotIdentifier node, TContext ctx)
            {
                owner.BeforeChildrenDoubleDotIdentifier(node, ctx);
            }

            protected override void AfterChildren(NzDoubleDotIdentifier node, TContext ctx)
            {
                owner.AfterChildrenDoubleDotIdentifier(node, ctx);
            }

            protected override void EnterNode(NzDoubleDotIdentifier node, TContext ctx)
            {
                owner.EnterNodeDoubleDotIdentifier(node, ctx);
            }

            protected override void ExitNode(NzDoubleDotIdentifier node, TContext ctx)
            {
                owner.ExitNodeDoubleDotIdentifier(node, ctx);
            }
        }

        /// <summary>
        /// Registered for (2, 11, Visit).
        /// </summary>
        [DelegateProviderBase.DelegateRequest(2, 11, VisitorRequest.Visit)]
        protected virtual void VisitDoubleDotIdentifier(NzDoubleDotIdentifier node, TContext ctx)
        {
            // Handled as a name by default: the call ends in the base provider's VisitName, not in
            // atom or compound handling.
            base.VisitName(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 11, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDoubleDotIdentifier(NzDoubleDotIdentifier node, TContext ctx)
        {
            base.BeforeChildrenName(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 11, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDoubleDotIdentifier(NzDoubleDotIdentifier node, TContext ctx)
        {
            base.AfterChildrenName(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 11, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDoubleDotIdentifier(NzDoubleDotIdentifier node, TContext ctx)
        {
            base.EnterNodeName(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 11, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDoubleDotIdentifier(NzDoubleDotIdentifier node, TContext ctx)
        {
            // ExitNode for type 11 defaults to ExitNodeName.
            base.ExitNodeName(node, ctx);
        }

        #endregion
        #region NzSetCatalogStatement visitor template methods

        /// <summary>
        /// Built for (2, 12). It forwards NzSetCatalogStatement callbacks.
        /// </summary>
        sealed class SetCatalogStatementDelegate : AstDelegate<NzSetCatalogStatement, TContext>
        {
            /// <summary>
            /// Set once in the constructor.
            /// </summary>
            readonly NzDelegateProvider<TContext> owner;
            public SetCatalogStatementDelegate(NzDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitSetCatalogStatement.
            /// </summary>
            protected override void Visit(NzSetCatalogStatement node, TContext ctx)
            {
                owner.VisitSetCatalogStatement(node, ctx);
            }

            protected override void BeforeChildren(NzSetCatalogStatement node, TContext ctx)
            {
                owner.BeforeChildrenSetCatalogStatement(node, ctx);
            }

            protected override void AfterChildren(NzSetCatalogStatement node, TContext ctx)
            {
                owner.AfterChildrenSetCatalogStatement(node, ctx);
            }

            protected override void EnterNode(NzSetCatalogStatement node, TContext ctx)
            {
                owner.EnterNodeSetCatalogStatement(node, ctx);
            }

            protected override void ExitNode(NzSetCatalogStatement node, TContext ctx)
            {
                owner.ExitNodeSetCatalogStatement(node, ctx);
            }
        }

        /// <summary>
        /// Registered for (2, 12, Visit).
        /// </summary>
        [DelegateProviderBase.DelegateRequest(2, 12, VisitorRequest.Visit)]
        protected virtual void VisitSetCatalogStatement(NzSetCatalogStatement node, TContext ctx)
        {
            // Goes directly to the base provider's VisitStat and skips this class's NzStat hooks.
            // Overriding VisitStat(NzStat) therefore does not affect this node type.
            base.VisitStat(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 12, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetCatalogStatement(NzSetCatalogStatement node, TContext ctx)
        {
            base.BeforeChildrenStat(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 12, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetCatalogStatement(NzSetCatalogStatement node, TContext ctx)
        {
            base.AfterChildrenStat(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 12, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetCatalogStatement(NzSetCatalogStatement node, TContext ctx)
        {
            base.EnterNodeStat(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 12, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetCatalogStatement(NzSetCatalogStatement node, TContext ctx)
        {
            // ExitNode for type 12 also goes straight to the base provider's ExitNodeStat.
            base.ExitNodeStat(node, ctx);
        }

        #endregion
        #region NzStat visitor template methods

        /// <summary>
        /// Every hook in this delegate passes the node typed as NzStat to the owner, so overload
        /// resolution chooses the NzStat hooks declared below.
        /// </summary>
        sealed class StatDelegate : AstDelegate<NzStat, TContext>
        {
            /// <summary>
            /// Owner provider used by all five forwarded calls.
            /// </summary>
            readonly NzDelegateProvider<TContext> owner;
            public StatDelegate(NzDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                // Assigned once, the same as in every other nested delegate.
                this.owner = owner;
            }

            protected override void Visit(NzStat node, TContext ctx)
            {
                // The node is typed as NzStat, so the NzStat overload of the same name is chosen.
                owner.VisitStat(node, ctx);
            }

            /// <summary>
            /// BeforeChildren maps to BeforeChildrenStat, keeping the phase unchanged.
            /// </summary>
            protected override void BeforeChildren(NzStat node, TContext ctx)
            {
                owner.BeforeChildrenStat(node, ctx);
            }

            protected override void AfterChildren(NzStat node, TContext ctx)
            {
                owner.AfterChildrenStat(node, ctx);
            }

            protected override void EnterNode(NzStat node, TContext ctx)
            {
                owner.EnterNodeStat(node, ctx);
            }

            protected override void ExitNode(NzStat node, TContext ctx)
            {
                owner.ExitNodeStat(node, ctx);
            }
        }

        /// <summary>
        /// The NzStat hooks are called by StatDelegate, which passes the node typed as NzStat.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(2, 13, VisitorRequest.Visit)]
        protected virtual void VisitStat(NzStat node, TContext ctx)
        {
            // base. is required here. An unqualified VisitStat(node, ctx) with an NzStat node
            // would bind to this same overload and recurse until the stack overflows.
            base.VisitStat(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 13, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStat(NzStat node, TContext ctx)
        {
            // The same base qualification applies to each NzStat hook for the same reason.
            base.BeforeChildrenStat(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 13, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStat(NzStat node, TContext ctx)
        {
            base.AfterChildrenStat(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 13, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStat(NzStat node, TContext ctx)
        {
            base.EnterNodeStat(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 13, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStat(NzStat node, TContext ctx)
        {
            // ExitNode for type 13 ends in the base provider's ExitNodeStat.
            base.ExitNodeStat(node, ctx);
        }

        #endregion

        #region NzCompound visitor template methods

        /// <summary>
        /// Registered for (2, 18), the astType named in the class's DelegateProviderRoot attribute.
        /// CreateDelegate builds no delegate for 18, so these hooks are reached by the direct calls
        /// from the compound-style hooks above.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(2, 18, VisitorRequest.Visit)]
        protected virtual void VisitCompound(NzCompound node, TContext ctx)
        {
            // Must stay base.-qualified. Unqualified, the call would bind to this same NzCompound
            // overload and recurse.
            base.VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 18, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompound(NzCompound node, TContext ctx)
        {
            // Passes BeforeChildren on to the base provider. This is where the compound path of
            // types 0 to 4 and 6 to 10 leaves this class.
            base.BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 18, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompound(NzCompound node, TContext ctx)
        {
            // AfterChildren counterpart, also forwarded to the base with the same node and
            // context.
            base.AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 18, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompound(NzCompound node, TContext ctx)
        {
            // EnterNode on the compound path, forwarded to the base provider.
            base.EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(2, 18, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompound(NzCompound node, TContext ctx)
        {
            // Final ExitNode step on the compound path. An override that replaces it must call
            // this base method itself if the base provider's ExitNodeCompound should still run.
            base.ExitNodeCompound(node, ctx);
        }

        #endregion
    }
}
