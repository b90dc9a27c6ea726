/*
 * Routes tree-walk callbacks for Oracle-specific syntax nodes to the enclosing
 * OraDelegateProvider. Each nested class derives from AstDelegate for a single node type, and most
 * override five hooks: Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode. Each hook
 * passes its node and context unchanged to an owner method whose name is the hook name followed by
 * the node type without its Ora prefix. The delegates do no work of their own, so any result of a
 * walk lives in the provider or in the TContext value threaded through every call. The
 * VisitorRequest given to each constructor goes straight to the base class.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        private partial class DomainIndexClauseDelegate : AstDelegate<OraDomainIndexClause, TContext>
        {
            /// <summary>
            /// The node arrives already typed as OraDomainIndexClause, so the provider method
            /// receives it with no cast and no type check in between.
            /// </summary>
            protected override void ExitNode(OraDomainIndexClause node, TContext ctx)
            {
                // Anything done on exit from this clause happens in the provider method called
                // here, because the override adds no handling of its own.
                owner.ExitNodeDomainIndexClause(node, ctx);
            }
        }

        /// <summary>
        /// Binds OraDropAll to five provider methods by a fixed naming rule: hook name plus the
        /// node type without Ora. For example, EnterNode maps to EnterNodeDropAll and AfterChildren
        /// maps to AfterChildrenDropAll. The calls are bound to those names at compile time, so
        /// renaming a provider method means changing the matching call here.
        /// </summary>
        private class DropAllDelegate : AstDelegate<OraDropAll, TContext>
        {
            /// <summary>
            /// The provider instance that receives every callback from this delegate. Because the
            /// field is readonly, it is fixed for the delegate's lifetime, so one delegate always
            /// reports to the same provider.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// Nothing here checks owner for null. A null owner would not fail at construction; it
            /// would surface as a NullReferenceException on the first hook that runs.
            /// </summary>
            public DropAllDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                // The assignment has to happen in the constructor, because a readonly field cannot
                // be assigned once construction is over.
                this.owner = owner;
            }

            /// <summary>
            /// Passes on the same node reference it received. Because the node is a reference, any
            /// change the provider makes to it is visible to whatever handles that node later.
            /// </summary>
            protected override void Visit(OraDropAll node, TContext ctx)
            {
                // If TContext is a value type, each call here hands the provider a copy. Changes
                // the provider makes to its ctx parameter then do not carry over to later hooks;
                // with a reference type, they do.
                owner.VisitDropAll(node, ctx);
            }

            protected override void BeforeChildren(OraDropAll node, TContext ctx)
            {
                // Like the other hooks, this one has no return value. Anything the provider wants
                // to keep from this step must be stored in ctx or in the provider itself.
                owner.BeforeChildrenDropAll(node, ctx);
            }

            protected override void AfterChildren(OraDropAll node, TContext ctx)
            {
                // AfterChildren and BeforeChildren call separate provider methods. Work started in
                // one and finished in the other therefore has to share state through ctx or fields
                // of the provider.
                owner.AfterChildrenDropAll(node, ctx);
            }

            protected override void EnterNode(OraDropAll node, TContext ctx)
            {
                // This forwards to EnterNodeDropAll only. Splitting work between the Enter and
                // Visit hooks is decided entirely by what the provider puts in each method.
                owner.EnterNodeDropAll(node, ctx);
            }

            protected override void ExitNode(OraDropAll node, TContext ctx)
            {
                // This is the last of the five forwards for OraDropAll. Each forward maps one hook
                // to one provider method, with no extra checks or branches.
                owner.ExitNodeDropAll(node, ctx);
            }
        }

        /// <summary>
        /// This delegate and the one for OraEvaluationEditionOption share the EvaluationEdition
        /// prefix but call separate provider method sets. That lets clause nodes and option nodes
        /// be handled differently.
        /// </summary>
        private class EvaluationEditionClauseDelegate : AstDelegate<OraEvaluationEditionClause, TContext>
        {
            /// <summary>
            /// Same role as in every delegate here: the only state the class holds, and the target
            /// of all five forwards.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes to the AstDelegate constructor untouched. This class never reads
            /// it, so it has no effect on which provider method runs.
            /// </summary>
            public EvaluationEditionClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraEvaluationEditionClause node, TContext ctx)
            {
                // Calls VisitEvaluationEditionClause, derived by the naming rule from the node
                // type OraEvaluationEditionClause minus its Ora prefix.
                owner.VisitEvaluationEditionClause(node, ctx);
            }

            protected override void BeforeChildren(OraEvaluationEditionClause node, TContext ctx)
            {
                owner.BeforeChildrenEvaluationEditionClause(node, ctx);
            }

            protected override void AfterChildren(OraEvaluationEditionClause node, TContext ctx)
            {
                // The provider's AfterChildren method for this clause receives the same ctx
                // instance that BeforeChildren received. That holds when TContext is a reference
                // type.
                owner.AfterChildrenEvaluationEditionClause(node, ctx);
            }

            protected override void EnterNode(OraEvaluationEditionClause node, TContext ctx)
            {
                owner.EnterNodeEvaluationEditionClause(node, ctx);
            }

            protected override void ExitNode(OraEvaluationEditionClause node, TContext ctx)
            {
                // ExitNodeEvaluationEditionClause is the only exit handling for these nodes
                // reached through this delegate.
                owner.ExitNodeEvaluationEditionClause(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraEvaluationEditionOption nodes. Its method names differ from the clause
        /// delegate's only in the final word, so check the suffix when editing either class.
        /// </summary>
        private class EvaluationEditionOptionDelegate : AstDelegate<OraEvaluationEditionOption, TContext>
        {
            /// <summary>
            /// Readonly, so the provider cannot be swapped after construction. A different provider
            /// needs a new delegate instance.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;
            public EvaluationEditionOptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraEvaluationEditionOption node, TContext ctx)
            {
                // Maps Visit to VisitEvaluationEditionOption. Mapping it to the clause method
                // instead would compile only if that method's parameter type accepted this node.
                owner.VisitEvaluationEditionOption(node, ctx);
            }

            protected override void BeforeChildren(OraEvaluationEditionOption node, TContext ctx)
            {
                owner.BeforeChildrenEvaluationEditionOption(node, ctx);
            }

            protected override void AfterChildren(OraEvaluationEditionOption node, TContext ctx)
            {
                // This forward sits after the children step, as its hook name says. The base class
                // decides when the hook runs, and this class adds no condition around it.
                owner.AfterChildrenEvaluationEditionOption(node, ctx);
            }

            protected override void EnterNode(OraEvaluationEditionOption node, TContext ctx)
            {
                owner.EnterNodeEvaluationEditionOption(node, ctx);
            }

            protected override void ExitNode(OraEvaluationEditionOption node, TContext ctx)
            {
                owner.ExitNodeEvaluationEditionOption(node, ctx);
            }
        }

        /// <summary>
        /// This is the first of five Boundary-prefixed delegates (CurrentMember, ExprFollowing,
        /// ExprPreceding, PrecedingFollowing, UnboundedFollowing). Each one calls only methods
        /// carrying its own full suffix, so a provider can tell these node types apart by which
        /// method was called.
        /// </summary>
        private class BoundaryCurrentMemberDelegate : AstDelegate<OraBoundaryCurrentMember, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public BoundaryCurrentMemberDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraBoundaryCurrentMember node, TContext ctx)
            {
                // The provider method name keeps the whole Boundary prefix:
                // VisitBoundaryCurrentMember. A separate VisitCurrentMember method is reached by
                // CurrentMemberDelegate further down.
                owner.VisitBoundaryCurrentMember(node, ctx);
            }

            protected override void BeforeChildren(OraBoundaryCurrentMember node, TContext ctx)
            {
                owner.BeforeChildrenBoundaryCurrentMember(node, ctx);
            }

            protected override void AfterChildren(OraBoundaryCurrentMember node, TContext ctx)
            {
                owner.AfterChildrenBoundaryCurrentMember(node, ctx);
            }

            protected override void EnterNode(OraBoundaryCurrentMember node, TContext ctx)
            {
                owner.EnterNodeBoundaryCurrentMember(node, ctx);
            }

            protected override void ExitNode(OraBoundaryCurrentMember node, TContext ctx)
            {
                // Exit for OraBoundaryCurrentMember goes to ExitNodeBoundaryCurrentMember, never
                // to the plain CurrentMember method set.
                owner.ExitNodeBoundaryCurrentMember(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraBoundaryExprFollowing nodes. The class name and the five method suffixes all
        /// read BoundaryExprFollowing, which is the node type minus Ora.
        /// </summary>
        private class BoundaryExprFollowingDelegate : AstDelegate<OraBoundaryExprFollowing, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public BoundaryExprFollowingDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraBoundaryExprFollowing node, TContext ctx)
            {
                // The node is already typed as OraBoundaryExprFollowing, so the provider method
                // can take that exact type as its parameter.
                owner.VisitBoundaryExprFollowing(node, ctx);
            }

            protected override void BeforeChildren(OraBoundaryExprFollowing node, TContext ctx)
            {
                owner.BeforeChildrenBoundaryExprFollowing(node, ctx);
            }

            protected override void AfterChildren(OraBoundaryExprFollowing node, TContext ctx)
            {
                // Calls the AfterChildren method for this boundary type only; the Preceding
                // variant has its own method.
                owner.AfterChildrenBoundaryExprFollowing(node, ctx);
            }

            protected override void EnterNode(OraBoundaryExprFollowing node, TContext ctx)
            {
                owner.EnterNodeBoundaryExprFollowing(node, ctx);
            }

            protected override void ExitNode(OraBoundaryExprFollowing node, TContext ctx)
            {
                owner.ExitNodeBoundaryExprFollowing(node, ctx);
            }
        }

        /// <summary>
        /// Mirrors BoundaryExprFollowingDelegate with Preceding in place of Following, for the
        /// OraBoundaryExprPreceding node type.
        /// </summary>
        private class BoundaryExprPrecedingDelegate : AstDelegate<OraBoundaryExprPreceding, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public BoundaryExprPrecedingDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraBoundaryExprPreceding node, TContext ctx)
            {
                // VisitBoundaryExprPreceding receives the node reference and ctx exactly as this
                // hook got them.
                owner.VisitBoundaryExprPreceding(node, ctx);
            }

            protected override void BeforeChildren(OraBoundaryExprPreceding node, TContext ctx)
            {
                owner.BeforeChildrenBoundaryExprPreceding(node, ctx);
            }

            protected override void AfterChildren(OraBoundaryExprPreceding node, TContext ctx)
            {
                owner.AfterChildrenBoundaryExprPreceding(node, ctx);
            }

            protected override void EnterNode(OraBoundaryExprPreceding node, TContext ctx)
            {
                owner.EnterNodeBoundaryExprPreceding(node, ctx);
            }

            protected override void ExitNode(OraBoundaryExprPreceding node, TContext ctx)
            {
                // Any exit logic for preceding boundary expressions sits in the provider method
                // this calls.
                owner.ExitNodeBoundaryExprPreceding(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraBoundaryPrecedingFollowing nodes to their own method set, separate from both
        /// the ExprPreceding and ExprFollowing delegates.
        /// </summary>
        private class BoundaryPrecedingFollowingDelegate : AstDelegate<OraBoundaryPrecedingFollowing, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public BoundaryPrecedingFollowingDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraBoundaryPrecedingFollowing node, TContext ctx)
            {
                // The suffix here is BoundaryPrecedingFollowing. Only this exact spelling matches
                // the provider method this delegate calls.
                owner.VisitBoundaryPrecedingFollowing(node, ctx);
            }

            protected override void BeforeChildren(OraBoundaryPrecedingFollowing node, TContext ctx)
            {
                owner.BeforeChildrenBoundaryPrecedingFollowing(node, ctx);
            }

            protected override void AfterChildren(OraBoundaryPrecedingFollowing node, TContext ctx)
            {
                owner.AfterChildrenBoundaryPrecedingFollowing(node, ctx);
            }

            protected override void EnterNode(OraBoundaryPrecedingFollowing node, TContext ctx)
            {
                owner.EnterNodeBoundaryPrecedingFollowing(node, ctx);
            }

            protected override void ExitNode(OraBoundaryPrecedingFollowing node, TContext ctx)
            {
                owner.ExitNodeBoundaryPrecedingFollowing(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraBoundaryUnboundedFollowing, the last of the Boundary-prefixed delegates in
        /// this declaration.
        /// </summary>
        private class BoundaryUnboundedFollowingDelegate : AstDelegate<OraBoundaryUnboundedFollowing, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public BoundaryUnboundedFollowingDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraBoundaryUnboundedFollowing node, TContext ctx)
            {
                // Visit maps to VisitBoundaryUnboundedFollowing, following the same
                // hook-plus-suffix rule as every other delegate.
                owner.VisitBoundaryUnboundedFollowing(node, ctx);
            }

            protected override void BeforeChildren(OraBoundaryUnboundedFollowing node, TContext ctx)
            {
                owner.BeforeChildrenBoundaryUnboundedFollowing(node, ctx);
            }

            protected override void AfterChildren(OraBoundaryUnboundedFollowing node, TContext ctx)
            {
                owner.AfterChildrenBoundaryUnboundedFollowing(node, ctx);
            }

            protected override void EnterNode(OraBoundaryUnboundedFollowing node, TContext ctx)
            {
                owner.EnterNodeBoundaryUnboundedFollowing(node, ctx);
            }

            protected override void ExitNode(OraBoundaryUnboundedFollowing node, TContext ctx)
            {
                owner.ExitNodeBoundaryUnboundedFollowing(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraCurrentMember nodes. Its methods lack the Boundary prefix, so they are
        /// distinct from those called by BoundaryCurrentMemberDelegate.
        /// </summary>
        private class CurrentMemberDelegate : AstDelegate<OraCurrentMember, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public CurrentMemberDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCurrentMember node, TContext ctx)
            {
                // VisitCurrentMember and VisitBoundaryCurrentMember are different provider
                // methods. Merging their handling would mean calling one from the other inside the
                // provider.
                owner.VisitCurrentMember(node, ctx);
            }

            protected override void BeforeChildren(OraCurrentMember node, TContext ctx)
            {
                owner.BeforeChildrenCurrentMember(node, ctx);
            }

            protected override void AfterChildren(OraCurrentMember node, TContext ctx)
            {
                owner.AfterChildrenCurrentMember(node, ctx);
            }

            protected override void EnterNode(OraCurrentMember node, TContext ctx)
            {
                owner.EnterNodeCurrentMember(node, ctx);
            }

            protected override void ExitNode(OraCurrentMember node, TContext ctx)
            {
                owner.ExitNodeCurrentMember(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraFollowingBoundary, whose name puts the words in reverse order from the
        /// Boundary-prefixed types. Its methods end in FollowingBoundary, not BoundaryFollowing.
        /// </summary>
        private class FollowingBoundaryDelegate : AstDelegate<OraFollowingBoundary, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public FollowingBoundaryDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraFollowingBoundary node, TContext ctx)
            {
                // Calls VisitFollowingBoundary, with the word order taken straight from the node
                // type name.
                owner.VisitFollowingBoundary(node, ctx);
            }

            protected override void BeforeChildren(OraFollowingBoundary node, TContext ctx)
            {
                owner.BeforeChildrenFollowingBoundary(node, ctx);
            }

            protected override void AfterChildren(OraFollowingBoundary node, TContext ctx)
            {
                owner.AfterChildrenFollowingBoundary(node, ctx);
            }

            protected override void EnterNode(OraFollowingBoundary node, TContext ctx)
            {
                owner.EnterNodeFollowingBoundary(node, ctx);
            }

            protected override void ExitNode(OraFollowingBoundary node, TContext ctx)
            {
                owner.ExitNodeFollowingBoundary(node, ctx);
            }
        }

        /// <summary>
        /// The preceding counterpart of FollowingBoundaryDelegate. It routes OraPrecedingBoundary
        /// to methods ending in PrecedingBoundary.
        /// </summary>
        private class PrecedingBoundaryDelegate : AstDelegate<OraPrecedingBoundary, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public PrecedingBoundaryDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPrecedingBoundary node, TContext ctx)
            {
                // Calls VisitPrecedingBoundary. No method name with the Boundary prefix first is
                // used here.
                owner.VisitPrecedingBoundary(node, ctx);
            }

            protected override void BeforeChildren(OraPrecedingBoundary node, TContext ctx)
            {
                owner.BeforeChildrenPrecedingBoundary(node, ctx);
            }

            protected override void AfterChildren(OraPrecedingBoundary node, TContext ctx)
            {
                owner.AfterChildrenPrecedingBoundary(node, ctx);
            }

            protected override void EnterNode(OraPrecedingBoundary node, TContext ctx)
            {
                owner.EnterNodePrecedingBoundary(node, ctx);
            }

            protected override void ExitNode(OraPrecedingBoundary node, TContext ctx)
            {
                owner.ExitNodePrecedingBoundary(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraAncestorAtLevel nodes to the five AncestorAtLevel provider methods.
        /// </summary>
        private class AncestorAtLevelDelegate : AstDelegate<OraAncestorAtLevel, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public AncestorAtLevelDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraAncestorAtLevel node, TContext ctx)
            {
                // Forwards to VisitAncestorAtLevel without looking at the node's contents, so any
                // handling based on the node's values happens in the provider.
                owner.VisitAncestorAtLevel(node, ctx);
            }

            protected override void BeforeChildren(OraAncestorAtLevel node, TContext ctx)
            {
                owner.BeforeChildrenAncestorAtLevel(node, ctx);
            }

            protected override void AfterChildren(OraAncestorAtLevel node, TContext ctx)
            {
                owner.AfterChildrenAncestorAtLevel(node, ctx);
            }

            protected override void EnterNode(OraAncestorAtLevel node, TContext ctx)
            {
                owner.EnterNodeAncestorAtLevel(node, ctx);
            }

            protected override void ExitNode(OraAncestorAtLevel node, TContext ctx)
            {
                // Exit handling for this node type reaches the provider only through
                // ExitNodeAncestorAtLevel.
                owner.ExitNodeAncestorAtLevel(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraAvHierExpression nodes. The Av and Hier parts of the name carry through to
        /// every provider method, as in VisitAvHierExpression.
        /// </summary>
        private class AvHierExpressionDelegate : AstDelegate<OraAvHierExpression, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public AvHierExpressionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraAvHierExpression node, TContext ctx)
            {
                // The node is passed as OraAvHierExpression, so the provider method needs no cast.
                owner.VisitAvHierExpression(node, ctx);
            }

            protected override void BeforeChildren(OraAvHierExpression node, TContext ctx)
            {
                owner.BeforeChildrenAvHierExpression(node, ctx);
            }

            protected override void AfterChildren(OraAvHierExpression node, TContext ctx)
            {
                owner.AfterChildrenAvHierExpression(node, ctx);
            }

            protected override void EnterNode(OraAvHierExpression node, TContext ctx)
            {
                owner.EnterNodeAvHierExpression(node, ctx);
            }

            protected override void ExitNode(OraAvHierExpression node, TContext ctx)
            {
                owner.ExitNodeAvHierExpression(node, ctx);
            }
        }

        /// <summary>
        /// This delegate and the one for OraAvWindowExpression share the AvWindow prefix but target
        /// separate methods, one ending in Clause and one in Expression.
        /// </summary>
        private class AvWindowClauseDelegate : AstDelegate<OraAvWindowClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public AvWindowClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraAvWindowClause node, TContext ctx)
            {
                // Calls VisitAvWindowClause. The expression delegate below calls
                // VisitAvWindowExpression instead.
                owner.VisitAvWindowClause(node, ctx);
            }

            protected override void BeforeChildren(OraAvWindowClause node, TContext ctx)
            {
                owner.BeforeChildrenAvWindowClause(node, ctx);
            }

            protected override void AfterChildren(OraAvWindowClause node, TContext ctx)
            {
                owner.AfterChildrenAvWindowClause(node, ctx);
            }

            protected override void EnterNode(OraAvWindowClause node, TContext ctx)
            {
                owner.EnterNodeAvWindowClause(node, ctx);
            }

            protected override void ExitNode(OraAvWindowClause node, TContext ctx)
            {
                owner.ExitNodeAvWindowClause(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraAvWindowExpression nodes to methods ending in AvWindowExpression.
        /// </summary>
        private class AvWindowExpressionDelegate : AstDelegate<OraAvWindowExpression, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public AvWindowExpressionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraAvWindowExpression node, TContext ctx)
            {
                // Same node and ctx go to the provider, so the provider can read state that the
                // AvWindowClause hooks stored in a shared reference-type ctx.
                owner.VisitAvWindowExpression(node, ctx);
            }

            protected override void BeforeChildren(OraAvWindowExpression node, TContext ctx)
            {
                owner.BeforeChildrenAvWindowExpression(node, ctx);
            }

            protected override void AfterChildren(OraAvWindowExpression node, TContext ctx)
            {
                owner.AfterChildrenAvWindowExpression(node, ctx);
            }

            protected override void EnterNode(OraAvWindowExpression node, TContext ctx)
            {
                owner.EnterNodeAvWindowExpression(node, ctx);
            }

            protected override void ExitNode(OraAvWindowExpression node, TContext ctx)
            {
                owner.ExitNodeAvWindowExpression(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraCursorExpression nodes to the CursorExpression provider methods.
        /// </summary>
        private class CursorExpressionDelegate : AstDelegate<OraCursorExpression, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public CursorExpressionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCursorExpression node, TContext ctx)
            {
                // Calls VisitCursorExpression and returns; no result is produced here.
                owner.VisitCursorExpression(node, ctx);
            }

            protected override void BeforeChildren(OraCursorExpression node, TContext ctx)
            {
                owner.BeforeChildrenCursorExpression(node, ctx);
            }

            protected override void AfterChildren(OraCursorExpression node, TContext ctx)
            {
                owner.AfterChildrenCursorExpression(node, ctx);
            }

            protected override void EnterNode(OraCursorExpression node, TContext ctx)
            {
                owner.EnterNodeCursorExpression(node, ctx);
            }

            protected override void ExitNode(OraCursorExpression node, TContext ctx)
            {
                owner.ExitNodeCursorExpression(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraIsType nodes. The short suffix IsType is used verbatim in all five provider
        /// method names.
        /// </summary>
        private class IsTypeDelegate : AstDelegate<OraIsType, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public IsTypeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraIsType node, TContext ctx)
            {
                // Calls VisitIsType, which is the hook name plus the node type minus Ora.
                owner.VisitIsType(node, ctx);
            }

            protected override void BeforeChildren(OraIsType node, TContext ctx)
            {
                owner.BeforeChildrenIsType(node, ctx);
            }

            protected override void AfterChildren(OraIsType node, TContext ctx)
            {
                owner.AfterChildrenIsType(node, ctx);
            }

            protected override void EnterNode(OraIsType node, TContext ctx)
            {
                owner.EnterNodeIsType(node, ctx);
            }

            protected override void ExitNode(OraIsType node, TContext ctx)
            {
                owner.ExitNodeIsType(node, ctx);
            }
        }

        /// <summary>
        /// This is the first of four LeadLagClause-prefixed delegates (LeadLagClause,
        /// LeadLagClauseAcross, LeadLagClauseWith) plus LeadLagExpression. Each calls only its own
        /// suffix's methods.
        /// </summary>
        private class LeadLagClauseDelegate : AstDelegate<OraLeadLagClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public LeadLagClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraLeadLagClause node, TContext ctx)
            {
                // Calls VisitLeadLagClause. The Across and With variants reach different Visit
                // methods.
                owner.VisitLeadLagClause(node, ctx);
            }

            protected override void BeforeChildren(OraLeadLagClause node, TContext ctx)
            {
                owner.BeforeChildrenLeadLagClause(node, ctx);
            }

            protected override void AfterChildren(OraLeadLagClause node, TContext ctx)
            {
                owner.AfterChildrenLeadLagClause(node, ctx);
            }

            protected override void EnterNode(OraLeadLagClause node, TContext ctx)
            {
                owner.EnterNodeLeadLagClause(node, ctx);
            }

            protected override void ExitNode(OraLeadLagClause node, TContext ctx)
            {
                owner.ExitNodeLeadLagClause(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraLeadLagClauseAcross nodes to methods ending in LeadLagClauseAcross.
        /// </summary>
        private class LeadLagClauseAcrossDelegate : AstDelegate<OraLeadLagClauseAcross, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public LeadLagClauseAcrossDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraLeadLagClauseAcross node, TContext ctx)
            {
                // The suffix here includes Across, so this is a separate provider method from
                // VisitLeadLagClause.
                owner.VisitLeadLagClauseAcross(node, ctx);
            }

            protected override void BeforeChildren(OraLeadLagClauseAcross node, TContext ctx)
            {
                owner.BeforeChildrenLeadLagClauseAcross(node, ctx);
            }

            protected override void AfterChildren(OraLeadLagClauseAcross node, TContext ctx)
            {
                owner.AfterChildrenLeadLagClauseAcross(node, ctx);
            }

            protected override void EnterNode(OraLeadLagClauseAcross node, TContext ctx)
            {
                owner.EnterNodeLeadLagClauseAcross(node, ctx);
            }

            protected override void ExitNode(OraLeadLagClauseAcross node, TContext ctx)
            {
                owner.ExitNodeLeadLagClauseAcross(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraAcrossAncestor nodes, a type separate from OraLeadLagClauseAcross, to methods
        /// ending in AcrossAncestor.
        /// </summary>
        private class AcrossAncestorDelegate : AstDelegate<OraAcrossAncestor, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public AcrossAncestorDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraAcrossAncestor node, TContext ctx)
            {
                // Calls VisitAcrossAncestor, keeping the word order of the node type name.
                owner.VisitAcrossAncestor(node, ctx);
            }

            protected override void BeforeChildren(OraAcrossAncestor node, TContext ctx)
            {
                owner.BeforeChildrenAcrossAncestor(node, ctx);
            }

            protected override void AfterChildren(OraAcrossAncestor node, TContext ctx)
            {
                owner.AfterChildrenAcrossAncestor(node, ctx);
            }

            protected override void EnterNode(OraAcrossAncestor node, TContext ctx)
            {
                owner.EnterNodeAcrossAncestor(node, ctx);
            }

            protected override void ExitNode(OraAcrossAncestor node, TContext ctx)
            {
                owner.ExitNodeAcrossAncestor(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraLeadLagClauseWith nodes to methods ending in LeadLagClauseWith.
        /// </summary>
        private class LeadLagClauseWithDelegate : AstDelegate<OraLeadLagClauseWith, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public LeadLagClauseWithDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraLeadLagClauseWith node, TContext ctx)
            {
                // The With suffix selects VisitLeadLagClauseWith rather than the plain clause
                // method.
                owner.VisitLeadLagClauseWith(node, ctx);
            }

            protected override void BeforeChildren(OraLeadLagClauseWith node, TContext ctx)
            {
                owner.BeforeChildrenLeadLagClauseWith(node, ctx);
            }

            protected override void AfterChildren(OraLeadLagClauseWith node, TContext ctx)
            {
                owner.AfterChildrenLeadLagClauseWith(node, ctx);
            }

            protected override void EnterNode(OraLeadLagClauseWith node, TContext ctx)
            {
                owner.EnterNodeLeadLagClauseWith(node, ctx);
            }

            protected override void ExitNode(OraLeadLagClauseWith node, TContext ctx)
            {
                owner.ExitNodeLeadLagClauseWith(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraLeadLagExpression nodes. This suffix has no Clause part, so its methods are
        /// distinct from all the LeadLagClause ones.
        /// </summary>
        private class LeadLagExpressionDelegate : AstDelegate<OraLeadLagExpression, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public LeadLagExpressionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraLeadLagExpression node, TContext ctx)
            {
                // Calls VisitLeadLagExpression.
                owner.VisitLeadLagExpression(node, ctx);
            }

            protected override void BeforeChildren(OraLeadLagExpression node, TContext ctx)
            {
                owner.BeforeChildrenLeadLagExpression(node, ctx);
            }

            protected override void AfterChildren(OraLeadLagExpression node, TContext ctx)
            {
                owner.AfterChildrenLeadLagExpression(node, ctx);
            }

            protected override void EnterNode(OraLeadLagExpression node, TContext ctx)
            {
                owner.EnterNodeLeadLagExpression(node, ctx);
            }

            protected override void ExitNode(OraLeadLagExpression node, TContext ctx)
            {
                owner.ExitNodeLeadLagExpression(node, ctx);
            }
        }

        /// <summary>
        /// This is the first of three PlSqlBulkExceptions delegates. The base type has no extra
        /// word, while the Count and Index types add one. Each calls only the methods for its own
        /// type.
        /// </summary>
        private class PlSqlBulkExceptionsDelegate : AstDelegate<OraPlSqlBulkExceptions, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public PlSqlBulkExceptionsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPlSqlBulkExceptions node, TContext ctx)
            {
                // Calls VisitPlSqlBulkExceptions, not the Count or Index variant.
                owner.VisitPlSqlBulkExceptions(node, ctx);
            }

            protected override void BeforeChildren(OraPlSqlBulkExceptions node, TContext ctx)
            {
                owner.BeforeChildrenPlSqlBulkExceptions(node, ctx);
            }

            protected override void AfterChildren(OraPlSqlBulkExceptions node, TContext ctx)
            {
                owner.AfterChildrenPlSqlBulkExceptions(node, ctx);
            }

            protected override void EnterNode(OraPlSqlBulkExceptions node, TContext ctx)
            {
                owner.EnterNodePlSqlBulkExceptions(node, ctx);
            }

            protected override void ExitNode(OraPlSqlBulkExceptions node, TContext ctx)
            {
                owner.ExitNodePlSqlBulkExceptions(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraPlSqlBulkExceptionsCount nodes to methods ending in PlSqlBulkExceptionsCount.
        /// </summary>
        private class PlSqlBulkExceptionsCountDelegate : AstDelegate<OraPlSqlBulkExceptionsCount, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public PlSqlBulkExceptionsCountDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPlSqlBulkExceptionsCount node, TContext ctx)
            {
                // The Count suffix makes this VisitPlSqlBulkExceptionsCount, a separate method
                // from the base bulk-exceptions visit.
                owner.VisitPlSqlBulkExceptionsCount(node, ctx);
            }

            protected override void BeforeChildren(OraPlSqlBulkExceptionsCount node, TContext ctx)
            {
                owner.BeforeChildrenPlSqlBulkExceptionsCount(node, ctx);
            }

            protected override void AfterChildren(OraPlSqlBulkExceptionsCount node, TContext ctx)
            {
                owner.AfterChildrenPlSqlBulkExceptionsCount(node, ctx);
            }

            protected override void EnterNode(OraPlSqlBulkExceptionsCount node, TContext ctx)
            {
                owner.EnterNodePlSqlBulkExceptionsCount(node, ctx);
            }

            protected override void ExitNode(OraPlSqlBulkExceptionsCount node, TContext ctx)
            {
                owner.ExitNodePlSqlBulkExceptionsCount(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraPlSqlBulkExceptionsIndex nodes to methods ending in PlSqlBulkExceptionsIndex.
        /// </summary>
        private class PlSqlBulkExceptionsIndexDelegate : AstDelegate<OraPlSqlBulkExceptionsIndex, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public PlSqlBulkExceptionsIndexDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPlSqlBulkExceptionsIndex node, TContext ctx)
            {
                // Calls VisitPlSqlBulkExceptionsIndex with the node and ctx unchanged.
                owner.VisitPlSqlBulkExceptionsIndex(node, ctx);
            }

            protected override void BeforeChildren(OraPlSqlBulkExceptionsIndex node, TContext ctx)
            {
                owner.BeforeChildrenPlSqlBulkExceptionsIndex(node, ctx);
            }

            protected override void AfterChildren(OraPlSqlBulkExceptionsIndex node, TContext ctx)
            {
                owner.AfterChildrenPlSqlBulkExceptionsIndex(node, ctx);
            }

            protected override void EnterNode(OraPlSqlBulkExceptionsIndex node, TContext ctx)
            {
                owner.EnterNodePlSqlBulkExceptionsIndex(node, ctx);
            }

            protected override void ExitNode(OraPlSqlBulkExceptionsIndex node, TContext ctx)
            {
                owner.ExitNodePlSqlBulkExceptionsIndex(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraPositionFrom nodes to the five PositionFrom provider methods.
        /// </summary>
        private class PositionFromDelegate : AstDelegate<OraPositionFrom, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public PositionFromDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPositionFrom node, TContext ctx)
            {
                // Calls VisitPositionFrom.
                owner.VisitPositionFrom(node, ctx);
            }

            protected override void BeforeChildren(OraPositionFrom node, TContext ctx)
            {
                owner.BeforeChildrenPositionFrom(node, ctx);
            }

            protected override void AfterChildren(OraPositionFrom node, TContext ctx)
            {
                owner.AfterChildrenPositionFrom(node, ctx);
            }

            protected override void EnterNode(OraPositionFrom node, TContext ctx)
            {
                owner.EnterNodePositionFrom(node, ctx);
            }

            protected override void ExitNode(OraPositionFrom node, TContext ctx)
            {
                owner.ExitNodePositionFrom(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraQdrExpression nodes. The Qdr part is used as it stands in every method name,
        /// as in VisitQdrExpression.
        /// </summary>
        private class QdrExpressionDelegate : AstDelegate<OraQdrExpression, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public QdrExpressionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraQdrExpression node, TContext ctx)
            {
                // Calls VisitQdrExpression and adds nothing else.
                owner.VisitQdrExpression(node, ctx);
            }

            protected override void BeforeChildren(OraQdrExpression node, TContext ctx)
            {
                owner.BeforeChildrenQdrExpression(node, ctx);
            }

            protected override void AfterChildren(OraQdrExpression node, TContext ctx)
            {
                owner.AfterChildrenQdrExpression(node, ctx);
            }

            protected override void EnterNode(OraQdrExpression node, TContext ctx)
            {
                owner.EnterNodeQdrExpression(node, ctx);
            }

            protected override void ExitNode(OraQdrExpression node, TContext ctx)
            {
                // ExitNodeQdrExpression is the last forward among the delegates shown with all
                // five hooks.
                owner.ExitNodeQdrExpression(node, ctx);
            }
        }

        private partial class QualifierDelegate : AstDelegate<OraQualifier, TContext>
        {
            /// <summary>
            /// This field is readonly, so it can only be assigned in a constructor or field
            /// initializer of QualifierDelegate. Any OraQualifier hook on this class would forward
            /// to the provider this field holds.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;
        }
    }
}
