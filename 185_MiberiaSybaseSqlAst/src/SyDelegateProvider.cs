using Zenletia.Common.Tools;
using Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.AST;

using Zenletia.Common.Visitor;
using Miberia.Transact.Sql.Ast;



namespace Miberia.Sybase.Sql.Ast
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    [DelegateProviderRoot(VisitorRequest.AfterChildren | VisitorRequest.VisitNode | VisitorRequest.EnterNode | VisitorRequest.ExitNode | VisitorRequest.BeforeChildren, 70)]
    public abstract partial class SyDelegateProvider<TContext> : TSqlDelegateProvider<TContext>
    {

        /// <summary>
        /// With no arguments, the Sybase language services singleton is passed to the base.
        /// Subclasses that need different language services use the other constructor.
        /// </summary>
        protected SyDelegateProvider()
            : base(SyLanguageServices.Instance)
        {
        }


        /// <summary>
        /// Lets a subclass supply its own language services instead of the Sybase singleton. The
        /// value goes to the base unchanged.
        /// </summary>
        protected SyDelegateProvider(LanguageServices language)
            : base(language)
        {
        }


        /// <summary>
        /// Each DelegateRequest pairs one request kind with one node type. The parameter type must
        /// match the node class for that node type, or the registered hook would receive a node it
        /// cannot accept.
        /// </summary>
        [DelegateRequest(VisitorRequest.VisitNode, SyAstConstants.SybaseNodeTypes.SyBinaryOperator)]
        protected virtual void VisitBinaryOperator(SyBinaryOperator node, TContext ctx)
        {
            // Binary operators take two steps up: VisitOperator, then VisitAtom. Overriding
            // VisitOperator therefore also changes binary operators, unless VisitBinaryOperator is
            // overridden as well.
            VisitOperator(node, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren, SyAstConstants.SybaseNodeTypes.SyBinaryOperator)]
        protected virtual void BeforeChildrenBinaryOperator(SyBinaryOperator node, TContext ctx)
        {
            // Goes through the operator hook rather than straight to the atom hook, so that a
            // subclass handling all operators sees binary ones too.
            BeforeChildrenOperator(node, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren, SyAstConstants.SybaseNodeTypes.SyBinaryOperator)]
        protected virtual void AfterChildrenBinaryOperator(SyBinaryOperator node, TContext ctx)
        {
            // Goes through the operator hook, matching BeforeChildrenBinaryOperator.
            AfterChildrenOperator(node, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode, SyAstConstants.SybaseNodeTypes.SyBinaryOperator)]
        protected virtual void EnterNodeBinaryOperator(SyBinaryOperator node, TContext ctx)
        {
            // Goes through EnterNodeOperator. An override there that tracks state must expect
            // binary operators too.
            EnterNodeOperator(node, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode, SyAstConstants.SybaseNodeTypes.SyBinaryOperator)]
        protected virtual void ExitNodeBinaryOperator(SyBinaryOperator node, TContext ctx)
        {
            // Goes through ExitNodeOperator, the mirror of EnterNodeBinaryOperator.
            ExitNodeOperator(node, ctx);
        }


        /// <summary>
        /// Every keyword kind below forwards each hook to the matching general keyword hook.
        /// Overriding one specific hook narrows the behavior to that keyword kind only.
        /// </summary>
        [DelegateRequest(VisitorRequest.VisitNode, SyAstConstants.SybaseNodeTypes.SyCurrentValueKeyword)]
        protected virtual void VisitCurrentValueKeyword(SyCurrentValueKeyword node, TContext ctx)
        {
            // The call is virtual, so a subclass override of VisitKeyword receives this node
            // unless it overrides VisitCurrentValueKeyword first.
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren, SyAstConstants.SybaseNodeTypes.SyCurrentValueKeyword)]
        protected virtual void BeforeChildrenCurrentValueKeyword(SyCurrentValueKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren, SyAstConstants.SybaseNodeTypes.SyCurrentValueKeyword)]
        protected virtual void AfterChildrenCurrentValueKeyword(SyCurrentValueKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode, SyAstConstants.SybaseNodeTypes.SyCurrentValueKeyword)]
        protected virtual void EnterNodeCurrentValueKeyword(SyCurrentValueKeyword node, TContext ctx)
        {
            // Enter and exit forward to the same category, so keyword-level state stays balanced.
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode, SyAstConstants.SybaseNodeTypes.SyCurrentValueKeyword)]
        protected virtual void ExitNodeCurrentValueKeyword(SyCurrentValueKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        [DelegateRequest(VisitorRequest.VisitNode, SyAstConstants.SybaseNodeTypes.SyFileValueKeyword)]
        protected virtual void VisitFileValueKeyword(SyFileValueKeyword node, TContext ctx)
        {
            // Forwards to the general keyword hook, like the other keyword kinds.
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren, SyAstConstants.SybaseNodeTypes.SyFileValueKeyword)]
        protected virtual void BeforeChildrenFileValueKeyword(SyFileValueKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren, SyAstConstants.SybaseNodeTypes.SyFileValueKeyword)]
        protected virtual void AfterChildrenFileValueKeyword(SyFileValueKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode, SyAstConstants.SybaseNodeTypes.SyFileValueKeyword)]
        protected virtual void EnterNodeFileValueKeyword(SyFileValueKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode, SyAstConstants.SybaseNodeTypes.SyFileValueKeyword)]
        protected virtual void ExitNodeFileValueKeyword(SyFileValueKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        [DelegateRequest(VisitorRequest.VisitNode, SyAstConstants.SybaseNodeTypes.SyLockTypeKeyword)]
        protected virtual void VisitLockTypeKeyword(SyLockTypeKeyword node, TContext ctx)
        {
            // Forwards to the general keyword hook.
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren, SyAstConstants.SybaseNodeTypes.SyLockTypeKeyword)]
        protected virtual void BeforeChildrenLockTypeKeyword(SyLockTypeKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren, SyAstConstants.SybaseNodeTypes.SyLockTypeKeyword)]
        protected virtual void AfterChildrenLockTypeKeyword(SyLockTypeKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode, SyAstConstants.SybaseNodeTypes.SyLockTypeKeyword)]
        protected virtual void EnterNodeLockTypeKeyword(SyLockTypeKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode, SyAstConstants.SybaseNodeTypes.SyLockTypeKeyword)]
        protected virtual void ExitNodeLockTypeKeyword(SyLockTypeKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        [DelegateRequest(VisitorRequest.VisitNode, SyAstConstants.SybaseNodeTypes.SyMessageLogTypeKeyword)]
        protected virtual void VisitMessageLogTypeKeyword(SyMessageLogTypeKeyword node, TContext ctx)
        {
            // Forwards to the general keyword hook.
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren, SyAstConstants.SybaseNodeTypes.SyMessageLogTypeKeyword)]
        protected virtual void BeforeChildrenMessageLogTypeKeyword(SyMessageLogTypeKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren, SyAstConstants.SybaseNodeTypes.SyMessageLogTypeKeyword)]
        protected virtual void AfterChildrenMessageLogTypeKeyword(SyMessageLogTypeKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode, SyAstConstants.SybaseNodeTypes.SyMessageLogTypeKeyword)]
        protected virtual void EnterNodeMessageLogTypeKeyword(SyMessageLogTypeKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode, SyAstConstants.SybaseNodeTypes.SyMessageLogTypeKeyword)]
        protected virtual void ExitNodeMessageLogTypeKeyword(SyMessageLogTypeKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        [DelegateRequest(VisitorRequest.VisitNode, SyAstConstants.SybaseNodeTypes.SyMessageTypeKeyword)]
        protected virtual void VisitMessageTypeKeyword(SyMessageTypeKeyword node, TContext ctx)
        {
            // Forwards to the general keyword hook.
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren, SyAstConstants.SybaseNodeTypes.SyMessageTypeKeyword)]
        protected virtual void BeforeChildrenMessageTypeKeyword(SyMessageTypeKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren, SyAstConstants.SybaseNodeTypes.SyMessageTypeKeyword)]
        protected virtual void AfterChildrenMessageTypeKeyword(SyMessageTypeKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode, SyAstConstants.SybaseNodeTypes.SyMessageTypeKeyword)]
        protected virtual void EnterNodeMessageTypeKeyword(SyMessageTypeKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode, SyAstConstants.SybaseNodeTypes.SyMessageTypeKeyword)]
        protected virtual void ExitNodeMessageTypeKeyword(SyMessageTypeKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        [DelegateRequest(VisitorRequest.VisitNode, SyAstConstants.SybaseNodeTypes.SyObjectNameKeyword)]
        protected virtual void VisitObjectNameKeyword(SyObjectNameKeyword node, TContext ctx)
        {
            // SyObjectNameKeyword is a keyword and goes to the keyword category. SyObjectName,
            // further down, goes to the compound category instead. Overriding one does not affect
            // the other.
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren, SyAstConstants.SybaseNodeTypes.SyObjectNameKeyword)]
        protected virtual void BeforeChildrenObjectNameKeyword(SyObjectNameKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren, SyAstConstants.SybaseNodeTypes.SyObjectNameKeyword)]
        protected virtual void AfterChildrenObjectNameKeyword(SyObjectNameKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode, SyAstConstants.SybaseNodeTypes.SyObjectNameKeyword)]
        protected virtual void EnterNodeObjectNameKeyword(SyObjectNameKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode, SyAstConstants.SybaseNodeTypes.SyObjectNameKeyword)]
        protected virtual void ExitNodeObjectNameKeyword(SyObjectNameKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        [DelegateRequest(VisitorRequest.VisitNode, SyAstConstants.SybaseNodeTypes.SyOperator)]
        protected virtual void VisitOperator(SyOperator node, TContext ctx)
        {
            // Operators are the atom category. The call is virtual, so a subclass override of
            // VisitAtom also receives every operator and binary operator that no more specific
            // hook intercepts.
            VisitAtom(node, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren, SyAstConstants.SybaseNodeTypes.SyOperator)]
        protected virtual void BeforeChildrenOperator(SyOperator node, TContext ctx)
        {
            // Forwards to the atom category. Both SyOperator and SyBinaryOperator end up here by
            // default.
            BeforeChildrenAtom(node, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren, SyAstConstants.SybaseNodeTypes.SyOperator)]
        protected virtual void AfterChildrenOperator(SyOperator node, TContext ctx)
        {
            // Forwards to the atom category, mirroring BeforeChildrenOperator.
            AfterChildrenAtom(node, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode, SyAstConstants.SybaseNodeTypes.SyOperator)]
        protected virtual void EnterNodeOperator(SyOperator node, TContext ctx)
        {
            // Forwards to EnterNodeAtom. Enter and exit for operators must keep going to the same
            // category, or subclass state can become unbalanced.
            EnterNodeAtom(node, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode, SyAstConstants.SybaseNodeTypes.SyOperator)]
        protected virtual void ExitNodeOperator(SyOperator node, TContext ctx)
        {
            // Forwards to ExitNodeAtom, the mirror of EnterNodeOperator.
            ExitNodeAtom(node, ctx);
        }


        [DelegateRequest(VisitorRequest.VisitNode, SyAstConstants.SybaseNodeTypes.SyPartitionSubpartitionKeyword)]
        protected virtual void VisitPartitionSubpartitionKeyword(SyPartitionSubpartitionKeyword node, TContext ctx)
        {
            // Forwards to the general keyword hook.
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren, SyAstConstants.SybaseNodeTypes.SyPartitionSubpartitionKeyword)]
        protected virtual void BeforeChildrenPartitionSubpartitionKeyword(SyPartitionSubpartitionKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren, SyAstConstants.SybaseNodeTypes.SyPartitionSubpartitionKeyword)]
        protected virtual void AfterChildrenPartitionSubpartitionKeyword(SyPartitionSubpartitionKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode, SyAstConstants.SybaseNodeTypes.SyPartitionSubpartitionKeyword)]
        protected virtual void EnterNodePartitionSubpartitionKeyword(SyPartitionSubpartitionKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode, SyAstConstants.SybaseNodeTypes.SyPartitionSubpartitionKeyword)]
        protected virtual void ExitNodePartitionSubpartitionKeyword(SyPartitionSubpartitionKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        [DelegateRequest(VisitorRequest.VisitNode, SyAstConstants.SybaseNodeTypes.SyPunctuator)]
        protected virtual void VisitPunctuator(SyPunctuator node, TContext ctx)
        {
            // Punctuators go straight to the atom category with no intermediate hook. Overriding
            // the operator hooks leaves them untouched.
            VisitAtom(node, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren, SyAstConstants.SybaseNodeTypes.SyPunctuator)]
        protected virtual void BeforeChildrenPunctuator(SyPunctuator node, TContext ctx)
        {
            // Forwards directly to the atom category.
            BeforeChildrenAtom(node, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren, SyAstConstants.SybaseNodeTypes.SyPunctuator)]
        protected virtual void AfterChildrenPunctuator(SyPunctuator node, TContext ctx)
        {
            // Forwards directly to the atom category.
            AfterChildrenAtom(node, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode, SyAstConstants.SybaseNodeTypes.SyPunctuator)]
        protected virtual void EnterNodePunctuator(SyPunctuator node, TContext ctx)
        {
            // Forwards directly to EnterNodeAtom. It is kept paired with ExitNodePunctuator.
            EnterNodeAtom(node, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode, SyAstConstants.SybaseNodeTypes.SyPunctuator)]
        protected virtual void ExitNodePunctuator(SyPunctuator node, TContext ctx)
        {
            // Forwards directly to ExitNodeAtom.
            ExitNodeAtom(node, ctx);
        }


        [DelegateRequest(VisitorRequest.VisitNode, SyAstConstants.SybaseNodeTypes.SyStripModeKeyword)]
        protected virtual void VisitStripModeKeyword(SyStripModeKeyword node, TContext ctx)
        {
            // Forwards to the general keyword hook.
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren, SyAstConstants.SybaseNodeTypes.SyStripModeKeyword)]
        protected virtual void BeforeChildrenStripModeKeyword(SyStripModeKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren, SyAstConstants.SybaseNodeTypes.SyStripModeKeyword)]
        protected virtual void AfterChildrenStripModeKeyword(SyStripModeKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode, SyAstConstants.SybaseNodeTypes.SyStripModeKeyword)]
        protected virtual void EnterNodeStripModeKeyword(SyStripModeKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode, SyAstConstants.SybaseNodeTypes.SyStripModeKeyword)]
        protected virtual void ExitNodeStripModeKeyword(SyStripModeKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        [DelegateRequest(VisitorRequest.VisitNode, SyAstConstants.SybaseNodeTypes.SyTextBcpKeyword)]
        protected virtual void VisitTextBcpKeyword(SyTextBcpKeyword node, TContext ctx)
        {
            // Forwards to the general keyword hook.
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren, SyAstConstants.SybaseNodeTypes.SyTextBcpKeyword)]
        protected virtual void BeforeChildrenTextBcpKeyword(SyTextBcpKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren, SyAstConstants.SybaseNodeTypes.SyTextBcpKeyword)]
        protected virtual void AfterChildrenTextBcpKeyword(SyTextBcpKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode, SyAstConstants.SybaseNodeTypes.SyTextBcpKeyword)]
        protected virtual void EnterNodeTextBcpKeyword(SyTextBcpKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode, SyAstConstants.SybaseNodeTypes.SyTextBcpKeyword)]
        protected virtual void ExitNodeTextBcpKeyword(SyTextBcpKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        [DelegateRequest(VisitorRequest.VisitNode, SyAstConstants.SybaseNodeTypes.SyTypeAliasKeyword)]
        protected virtual void VisitTypeAliasKeyword(SyTypeAliasKeyword node, TContext ctx)
        {
            // Unlike the other keyword kinds in this class, the type-alias hooks do not forward to
            // the keyword hooks. They call the *TypeAliasKeywordBase helpers, so which general
            // category a type alias reaches depends on those helpers. Overriding VisitKeyword
            // alone does not guarantee that type aliases are affected.
            this.VisitTypeAliasKeywordBase(node, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren, SyAstConstants.SybaseNodeTypes.SyTypeAliasKeyword)]
        protected virtual void BeforeChildrenTypeAliasKeyword(SyTypeAliasKeyword node, TContext ctx)
        {
            // Same as VisitTypeAliasKeyword: this routes through the Base helper, not
            // BeforeChildrenKeyword. Keep all five type-alias hooks routed the same way so that
            // enter, exit and child callbacks stay paired for one category.
            this.BeforeChildrenTypeAliasKeywordBase(node, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren, SyAstConstants.SybaseNodeTypes.SyTypeAliasKeyword)]
        protected virtual void AfterChildrenTypeAliasKeyword(SyTypeAliasKeyword node, TContext ctx)
        {
            // Routes through the Base helper like the other type-alias hooks. If only this hook
            // were switched to AfterChildrenKeyword, a subclass could see the after-children call
            // without the matching before-children call.
            this.AfterChildrenTypeAliasKeywordBase(node, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode, SyAstConstants.SybaseNodeTypes.SyTypeAliasKeyword)]
        protected virtual void EnterNodeTypeAliasKeyword(SyTypeAliasKeyword node, TContext ctx)
        {
            // Routes through the Base helper, matching the visit and child hooks for type aliases.
            this.EnterNodeTypeAliasKeywordBase(node, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode, SyAstConstants.SybaseNodeTypes.SyTypeAliasKeyword)]
        protected virtual void ExitNodeTypeAliasKeyword(SyTypeAliasKeyword node, TContext ctx)
        {
            // Routes through the Base helper. It must stay symmetric with
            // EnterNodeTypeAliasKeyword so that state pushed on enter is popped on exit.
            this.ExitNodeTypeAliasKeywordBase(node, ctx);
        }


        [DelegateRequest(VisitorRequest.VisitNode, SyAstConstants.SybaseNodeTypes.SyObjectName)]
        protected virtual void VisitObjectName(SyObjectName node, TContext ctx)
        {
            // Object names are treated as compound nodes. Their child nodes get their own hooks
            // during traversal, separately from this one.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren, SyAstConstants.SybaseNodeTypes.SyObjectName)]
        protected virtual void BeforeChildrenObjectName(SyObjectName node, TContext ctx)
        {
            // Forwards to the compound category. It runs before the children of the object name
            // are visited.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren, SyAstConstants.SybaseNodeTypes.SyObjectName)]
        protected virtual void AfterChildrenObjectName(SyObjectName node, TContext ctx)
        {
            // Forwards to the compound category. It runs after all children are visited.
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode, SyAstConstants.SybaseNodeTypes.SyObjectName)]
        protected virtual void EnterNodeObjectName(SyObjectName node, TContext ctx)
        {
            // Forwards to EnterNodeCompound, kept paired with ExitNodeObjectName.
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode, SyAstConstants.SybaseNodeTypes.SyObjectName)]
        protected virtual void ExitNodeObjectName(SyObjectName node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        [DelegateRequest(VisitorRequest.VisitNode, SyAstConstants.SybaseNodeTypes.SyAtLocation)]
        protected virtual void VisitAtLocation(SyAtLocation node, TContext ctx)
        {
            // At-location nodes use the compound category, like object names.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren, SyAstConstants.SybaseNodeTypes.SyAtLocation)]
        protected virtual void BeforeChildrenAtLocation(SyAtLocation node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren, SyAstConstants.SybaseNodeTypes.SyAtLocation)]
        protected virtual void AfterChildrenAtLocation(SyAtLocation node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode, SyAstConstants.SybaseNodeTypes.SyAtLocation)]
        protected virtual void EnterNodeAtLocation(SyAtLocation node, TContext ctx)
        {
            // Forwards to EnterNodeCompound, kept paired with ExitNodeAtLocation.
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode, SyAstConstants.SybaseNodeTypes.SyAtLocation)]
        protected virtual void ExitNodeAtLocation(SyAtLocation node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        [DelegateRequest(VisitorRequest.VisitNode, SyAstConstants.SybaseNodeTypes.SyCompositePartitioningScheme)]
        protected virtual void VisitCompositePartitioningScheme(SyCompositePartitioningScheme node, TContext ctx)
        {
            // Composite partitioning schemes use the compound category.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren, SyAstConstants.SybaseNodeTypes.SyCompositePartitioningScheme)]
        protected virtual void BeforeChildrenCompositePartitioningScheme(SyCompositePartitioningScheme node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren, SyAstConstants.SybaseNodeTypes.SyCompositePartitioningScheme)]
        protected virtual void AfterChildrenCompositePartitioningScheme(SyCompositePartitioningScheme node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode, SyAstConstants.SybaseNodeTypes.SyCompositePartitioningScheme)]
        protected virtual void EnterNodeCompositePartitioningScheme(SyCompositePartitioningScheme node, TContext ctx)
        {
            // Forwards to EnterNodeCompound, kept paired with ExitNodeCompositePartitioningScheme.
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode, SyAstConstants.SybaseNodeTypes.SyCompositePartitioningScheme)]
        protected virtual void ExitNodeCompositePartitioningScheme(SyCompositePartitioningScheme node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        [DelegateRequest(VisitorRequest.VisitNode, SyAstConstants.SybaseNodeTypes.SyCurrent)]
        protected virtual void VisitCurrent(SyCurrent node, TContext ctx)
        {
            // SyCurrent goes to the expression category, not to the keyword category. This differs
            // from SyCurrentValueKeyword, so overriding VisitKeyword does not reach it.
            VisitExpr(node, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren, SyAstConstants.SybaseNodeTypes.SyCurrent)]
        protected virtual void BeforeChildrenCurrent(SyCurrent node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren, SyAstConstants.SybaseNodeTypes.SyCurrent)]
        protected virtual void AfterChildrenCurrent(SyCurrent node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode, SyAstConstants.SybaseNodeTypes.SyCurrent)]
        protected virtual void EnterNodeCurrent(SyCurrent node, TContext ctx)
        {
            // Forwards to EnterNodeExpr, kept paired with ExitNodeCurrent.
            EnterNodeExpr(node, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode, SyAstConstants.SybaseNodeTypes.SyCurrent)]
        protected virtual void ExitNodeCurrent(SyCurrent node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }


        [DelegateRequest(VisitorRequest.VisitNode, SyAstConstants.SybaseNodeTypes.SyCurrentRemoteUser)]
        protected virtual void VisitCurrentRemoteUser(SyCurrentRemoteUser node, TContext ctx)
        {
            // SyCurrentRemoteUser is treated as an expression, like SyCurrent.
            VisitExpr(node, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren, SyAstConstants.SybaseNodeTypes.SyCurrentRemoteUser)]
        protected virtual void BeforeChildrenCurrentRemoteUser(SyCurrentRemoteUser node, TContext ctx)
        {
            // Forwards to the expression category before the children are visited.
            BeforeChildrenExpr(node, ctx);
        }
    }
}
