/*
 * Routes tree-walk callbacks for Pg-dialect SQL syntax nodes to overridable hook methods on the
 * enclosing PgDelegateProvider. Each nested delegate is bound to one node type through
 * AstDelegate<TNode, TContext> and receives the provider plus a VisitorRequest when it is built.
 * The complete delegates override Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode.
 * Each override calls the provider method named after the hook followed by the node type without
 * its Pg prefix, passing the node and the context on. The delegates keep no walk state, so
 * anything a pass must carry between hooks lives in the TContext value or on the provider, and the
 * order in which hooks fire is set by AstDelegate rather than here.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast;

[ExcludeFromCodeCoverage]
[DelegateProviderBase.DelegateProviderRootAttribute(1, 426)]
public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Binds PgRoutineBodyDollarTag nodes to the provider's RoutineBodyDollarTag hooks. The
    /// primary-constructor parameter owner is read by every override below, while request goes
    /// straight to the AstDelegate base constructor and is not used again in this class; the
    /// delegates that follow repeat this shape, so the notes here apply to them as well.
    /// </summary>
    private class RoutineBodyDollarTagDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<PgRoutineBodyDollarTag, TContext>(request)
    {
        /// <summary>
        /// Does no work of its own: node and ctx reach the provider as given, so a subclass of
        /// PgDelegateProvider changes what happens for this node type only by overriding
        /// VisitRoutineBodyDollarTag, never by touching this delegate.
        /// </summary>
        protected override void Visit(PgRoutineBodyDollarTag node, TContext ctx)
        {
            owner.VisitRoutineBodyDollarTag(node, ctx);
        }

        /// <summary>
        /// The provider receives the same ctx instance that arrives here, so any value carried from
        /// this hook to AfterChildrenRoutineBodyDollarTag has to be stored in ctx or on the
        /// provider, because the delegate itself stores nothing between calls.
        /// </summary>
        protected override void BeforeChildren(PgRoutineBodyDollarTag node, TContext ctx)
        {
            owner.BeforeChildrenRoutineBodyDollarTag(node, ctx);
        }

        protected override void AfterChildren(PgRoutineBodyDollarTag node, TContext ctx)
        {
            owner.AfterChildrenRoutineBodyDollarTag(node, ctx);
        }

        /// <summary>
        /// EnterNode and ExitNode forward to their own provider hooks, separate from the
        /// BeforeChildren and AfterChildren pair, so a subclass can override one pair for this node
        /// type without changing the other.
        /// </summary>
        protected override void EnterNode(PgRoutineBodyDollarTag node, TContext ctx)
        {
            owner.EnterNodeRoutineBodyDollarTag(node, ctx);
        }

        protected override void ExitNode(PgRoutineBodyDollarTag node, TContext ctx)
        {
            owner.ExitNodeRoutineBodyDollarTag(node, ctx);
        }
    }

    /// <summary>
    /// Binds PgCreateFunction nodes to the provider's CreateFunction hooks. Unlike its neighbours,
    /// every override here casts the node to SqlCreateFunction before forwarding, so the provider
    /// members it reaches are the ones whose parameter is typed SqlCreateFunction rather than
    /// PgCreateFunction.
    /// </summary>
    private class CreateFunctionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<PgCreateFunction, TContext>(request)
    {
        protected override void Visit(PgCreateFunction node, TContext ctx)
        {
            // The explicit cast fixes which VisitCreateFunction overload the call binds to at
            // compile time; without it the call would bind to whichever overload best matches
            // PgCreateFunction, which could be a different method. The same cast is repeated in
            // all five overrides so every hook for this node reaches the same
            // SqlCreateFunction-typed family.
            owner.VisitCreateFunction((SqlCreateFunction)node, ctx);
        }

        protected override void BeforeChildren(PgCreateFunction node, TContext ctx)
        {
            owner.BeforeChildrenCreateFunction((SqlCreateFunction)node, ctx);
        }

        protected override void AfterChildren(PgCreateFunction node, TContext ctx)
        {
            owner.AfterChildrenCreateFunction((SqlCreateFunction)node, ctx);
        }

        protected override void EnterNode(PgCreateFunction node, TContext ctx)
        {
            owner.EnterNodeCreateFunction((SqlCreateFunction)node, ctx);
        }

        protected override void ExitNode(PgCreateFunction node, TContext ctx)
        {
            owner.ExitNodeCreateFunction((SqlCreateFunction)node, ctx);
        }
    }

    /// <summary>
    /// Binds PgCreateGroup nodes to the CreateGroup hooks, forwarding all five callbacks with the
    /// node kept in its own type and the context passed through untouched.
    /// </summary>
    private class CreateGroupDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<PgCreateGroup, TContext>(request)
    {
        protected override void Visit(PgCreateGroup node, TContext ctx)
        {
            owner.VisitCreateGroup(node, ctx);
        }

        protected override void BeforeChildren(PgCreateGroup node, TContext ctx)
        {
            owner.BeforeChildrenCreateGroup(node, ctx);
        }

        protected override void AfterChildren(PgCreateGroup node, TContext ctx)
        {
            owner.AfterChildrenCreateGroup(node, ctx);
        }

        protected override void EnterNode(PgCreateGroup node, TContext ctx)
        {
            owner.EnterNodeCreateGroup(node, ctx);
        }

        protected override void ExitNode(PgCreateGroup node, TContext ctx)
        {
            owner.ExitNodeCreateGroup(node, ctx);
        }
    }

    private partial class CreateIndexDelegate : AstDelegate<PgCreateIndex, TContext>
    {
        /// <summary>
        /// Provider reference held by this delegate; because the field is readonly it can be set
        /// only in a constructor or initializer, so the delegate stays tied to one provider for its
        /// whole lifetime and cannot be pointed at another one mid-walk.
        /// </summary>
        private readonly PgDelegateProvider<TContext> owner;
    }

    /// <summary>
    /// Binds PgCreateAggregateStatement nodes to the CreateAggregateStatement hooks. Each hook here
    /// receives the statement node typed as PgCreateAggregateStatement; aggregate arguments,
    /// options and ORDER BY nodes are typed differently and have delegates of their own below.
    /// </summary>
    private class CreateAggregateStatementDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<PgCreateAggregateStatement, TContext>(request)
    {
        protected override void Visit(PgCreateAggregateStatement node, TContext ctx)
        {
            owner.VisitCreateAggregateStatement(node, ctx);
        }

        protected override void BeforeChildren(PgCreateAggregateStatement node, TContext ctx)
        {
            owner.BeforeChildrenCreateAggregateStatement(node, ctx);
        }

        protected override void AfterChildren(PgCreateAggregateStatement node, TContext ctx)
        {
            owner.AfterChildrenCreateAggregateStatement(node, ctx);
        }

        protected override void EnterNode(PgCreateAggregateStatement node, TContext ctx)
        {
            owner.EnterNodeCreateAggregateStatement(node, ctx);
        }

        protected override void ExitNode(PgCreateAggregateStatement node, TContext ctx)
        {
            owner.ExitNodeCreateAggregateStatement(node, ctx);
        }
    }

    /// <summary>
    /// Binds PgAggregateArgument nodes to the AggregateArgument hooks, passing node and ctx through
    /// without inspecting or changing either, so any checks on the argument belong in the
    /// provider's overrides.
    /// </summary>
    private class AggregateArgumentDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<PgAggregateArgument, TContext>(request)
    {
        protected override void Visit(PgAggregateArgument node, TContext ctx)
        {
            owner.VisitAggregateArgument(node, ctx);
        }

        protected override void BeforeChildren(PgAggregateArgument node, TContext ctx)
        {
            owner.BeforeChildrenAggregateArgument(node, ctx);
        }

        protected override void AfterChildren(PgAggregateArgument node, TContext ctx)
        {
            owner.AfterChildrenAggregateArgument(node, ctx);
        }

        protected override void EnterNode(PgAggregateArgument node, TContext ctx)
        {
            owner.EnterNodeAggregateArgument(node, ctx);
        }

        protected override void ExitNode(PgAggregateArgument node, TContext ctx)
        {
            owner.ExitNodeAggregateArgument(node, ctx);
        }
    }

    /// <summary>
    /// Binds PgAggregateArgumentListClause nodes to the AggregateArgumentListClause hooks. It is a
    /// separate delegate from the one for PgAggregateArgument, so code that must react both to this
    /// clause and to PgAggregateArgument nodes needs overrides in both hook families.
    /// </summary>
    private class AggregateArgumentListClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<PgAggregateArgumentListClause, TContext>(request)
    {
        protected override void Visit(PgAggregateArgumentListClause node, TContext ctx)
        {
            owner.VisitAggregateArgumentListClause(node, ctx);
        }

        protected override void BeforeChildren(PgAggregateArgumentListClause node, TContext ctx)
        {
            owner.BeforeChildrenAggregateArgumentListClause(node, ctx);
        }

        protected override void AfterChildren(PgAggregateArgumentListClause node, TContext ctx)
        {
            owner.AfterChildrenAggregateArgumentListClause(node, ctx);
        }

        protected override void EnterNode(PgAggregateArgumentListClause node, TContext ctx)
        {
            owner.EnterNodeAggregateArgumentListClause(node, ctx);
        }

        protected override void ExitNode(PgAggregateArgumentListClause node, TContext ctx)
        {
            owner.ExitNodeAggregateArgumentListClause(node, ctx);
        }
    }

    /// <summary>
    /// Binds PgAggregateExpressionOption nodes to the AggregateExpressionOption hooks; the five
    /// overrides differ only in which provider method they call, each named by the hook plus the
    /// node type without its Pg prefix.
    /// </summary>
    private class AggregateExpressionOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<PgAggregateExpressionOption, TContext>(request)
    {
        protected override void Visit(PgAggregateExpressionOption node, TContext ctx)
        {
            owner.VisitAggregateExpressionOption(node, ctx);
        }

        protected override void BeforeChildren(PgAggregateExpressionOption node, TContext ctx)
        {
            owner.BeforeChildrenAggregateExpressionOption(node, ctx);
        }

        protected override void AfterChildren(PgAggregateExpressionOption node, TContext ctx)
        {
            owner.AfterChildrenAggregateExpressionOption(node, ctx);
        }

        protected override void EnterNode(PgAggregateExpressionOption node, TContext ctx)
        {
            owner.EnterNodeAggregateExpressionOption(node, ctx);
        }

        protected override void ExitNode(PgAggregateExpressionOption node, TContext ctx)
        {
            owner.ExitNodeAggregateExpressionOption(node, ctx);
        }
    }

    /// <summary>
    /// Binds PgAggregateFinalFuncModifyOption nodes to the AggregateFinalFuncModifyOption hooks.
    /// Renaming the node type means renaming all five provider methods with it, since each override
    /// calls its method by that exact name.
    /// </summary>
    private class AggregateFinalFuncModifyOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<PgAggregateFinalFuncModifyOption, TContext>(request)
    {
        protected override void Visit(PgAggregateFinalFuncModifyOption node, TContext ctx)
        {
            owner.VisitAggregateFinalFuncModifyOption(node, ctx);
        }

        protected override void BeforeChildren(PgAggregateFinalFuncModifyOption node, TContext ctx)
        {
            owner.BeforeChildrenAggregateFinalFuncModifyOption(node, ctx);
        }

        protected override void AfterChildren(PgAggregateFinalFuncModifyOption node, TContext ctx)
        {
            owner.AfterChildrenAggregateFinalFuncModifyOption(node, ctx);
        }

        protected override void EnterNode(PgAggregateFinalFuncModifyOption node, TContext ctx)
        {
            owner.EnterNodeAggregateFinalFuncModifyOption(node, ctx);
        }

        protected override void ExitNode(PgAggregateFinalFuncModifyOption node, TContext ctx)
        {
            owner.ExitNodeAggregateFinalFuncModifyOption(node, ctx);
        }
    }

    /// <summary>
    /// Binds PgAggregateNameOption nodes to the AggregateNameOption hooks, with the same forwarding
    /// of all five callbacks and no state between them.
    /// </summary>
    private class AggregateNameOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<PgAggregateNameOption, TContext>(request)
    {
        protected override void Visit(PgAggregateNameOption node, TContext ctx)
        {
            owner.VisitAggregateNameOption(node, ctx);
        }

        protected override void BeforeChildren(PgAggregateNameOption node, TContext ctx)
        {
            owner.BeforeChildrenAggregateNameOption(node, ctx);
        }

        protected override void AfterChildren(PgAggregateNameOption node, TContext ctx)
        {
            owner.AfterChildrenAggregateNameOption(node, ctx);
        }

        protected override void EnterNode(PgAggregateNameOption node, TContext ctx)
        {
            owner.EnterNodeAggregateNameOption(node, ctx);
        }

        protected override void ExitNode(PgAggregateNameOption node, TContext ctx)
        {
            owner.ExitNodeAggregateNameOption(node, ctx);
        }
    }

    /// <summary>
    /// Binds PgAggregateOption nodes to the AggregateOption hooks. This type has its own delegate
    /// alongside the more specific aggregate option types here; which delegate receives a given
    /// node is decided by how AstDelegate matches node types, not by anything in this class.
    /// </summary>
    private class AggregateOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<PgAggregateOption, TContext>(request)
    {
        protected override void Visit(PgAggregateOption node, TContext ctx)
        {
            owner.VisitAggregateOption(node, ctx);
        }

        protected override void BeforeChildren(PgAggregateOption node, TContext ctx)
        {
            owner.BeforeChildrenAggregateOption(node, ctx);
        }

        protected override void AfterChildren(PgAggregateOption node, TContext ctx)
        {
            owner.AfterChildrenAggregateOption(node, ctx);
        }

        protected override void EnterNode(PgAggregateOption node, TContext ctx)
        {
            owner.EnterNodeAggregateOption(node, ctx);
        }

        protected override void ExitNode(PgAggregateOption node, TContext ctx)
        {
            owner.ExitNodeAggregateOption(node, ctx);
        }
    }

    /// <summary>
    /// Binds PgAggregateParallelOption nodes to the AggregateParallelOption hooks; like the other
    /// option delegates it leaves node and ctx as they are, so a provider override that changes ctx
    /// affects the hooks that run after it.
    /// </summary>
    private class AggregateParallelOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<PgAggregateParallelOption, TContext>(request)
    {
        protected override void Visit(PgAggregateParallelOption node, TContext ctx)
        {
            owner.VisitAggregateParallelOption(node, ctx);
        }

        protected override void BeforeChildren(PgAggregateParallelOption node, TContext ctx)
        {
            owner.BeforeChildrenAggregateParallelOption(node, ctx);
        }

        protected override void AfterChildren(PgAggregateParallelOption node, TContext ctx)
        {
            owner.AfterChildrenAggregateParallelOption(node, ctx);
        }

        protected override void EnterNode(PgAggregateParallelOption node, TContext ctx)
        {
            owner.EnterNodeAggregateParallelOption(node, ctx);
        }

        protected override void ExitNode(PgAggregateParallelOption node, TContext ctx)
        {
            owner.ExitNodeAggregateParallelOption(node, ctx);
        }
    }

    /// <summary>
    /// Binds PgAggregateTypeOption nodes to the AggregateTypeOption hooks, forwarding Visit,
    /// BeforeChildren, AfterChildren, EnterNode and ExitNode one to one.
    /// </summary>
    private class AggregateTypeOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<PgAggregateTypeOption, TContext>(request)
    {
        protected override void Visit(PgAggregateTypeOption node, TContext ctx)
        {
            owner.VisitAggregateTypeOption(node, ctx);
        }

        protected override void BeforeChildren(PgAggregateTypeOption node, TContext ctx)
        {
            owner.BeforeChildrenAggregateTypeOption(node, ctx);
        }

        protected override void AfterChildren(PgAggregateTypeOption node, TContext ctx)
        {
            owner.AfterChildrenAggregateTypeOption(node, ctx);
        }

        protected override void EnterNode(PgAggregateTypeOption node, TContext ctx)
        {
            owner.EnterNodeAggregateTypeOption(node, ctx);
        }

        protected override void ExitNode(PgAggregateTypeOption node, TContext ctx)
        {
            owner.ExitNodeAggregateTypeOption(node, ctx);
        }
    }

    /// <summary>
    /// Binds PgAggregateOptionClause nodes to the AggregateOptionClause hooks. It is distinct from
    /// the per-option delegates above, so work tied to the clause as a whole goes in these hooks
    /// and work for a single option goes in that option's hooks.
    /// </summary>
    private class AggregateOptionClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<PgAggregateOptionClause, TContext>(request)
    {
        protected override void Visit(PgAggregateOptionClause node, TContext ctx)
        {
            owner.VisitAggregateOptionClause(node, ctx);
        }

        protected override void BeforeChildren(PgAggregateOptionClause node, TContext ctx)
        {
            owner.BeforeChildrenAggregateOptionClause(node, ctx);
        }

        protected override void AfterChildren(PgAggregateOptionClause node, TContext ctx)
        {
            owner.AfterChildrenAggregateOptionClause(node, ctx);
        }

        protected override void EnterNode(PgAggregateOptionClause node, TContext ctx)
        {
            owner.EnterNodeAggregateOptionClause(node, ctx);
        }

        protected override void ExitNode(PgAggregateOptionClause node, TContext ctx)
        {
            owner.ExitNodeAggregateOptionClause(node, ctx);
        }
    }

    /// <summary>
    /// Binds PgAggregateOrderBy nodes to the AggregateOrderBy hooks, each override handing the node
    /// to the provider in its own type with no cast.
    /// </summary>
    private class AggregateOrderByDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<PgAggregateOrderBy, TContext>(request)
    {
        protected override void Visit(PgAggregateOrderBy node, TContext ctx)
        {
            owner.VisitAggregateOrderBy(node, ctx);
        }

        protected override void BeforeChildren(PgAggregateOrderBy node, TContext ctx)
        {
            owner.BeforeChildrenAggregateOrderBy(node, ctx);
        }

        protected override void AfterChildren(PgAggregateOrderBy node, TContext ctx)
        {
            owner.AfterChildrenAggregateOrderBy(node, ctx);
        }

        protected override void EnterNode(PgAggregateOrderBy node, TContext ctx)
        {
            owner.EnterNodeAggregateOrderBy(node, ctx);
        }

        protected override void ExitNode(PgAggregateOrderBy node, TContext ctx)
        {
            owner.ExitNodeAggregateOrderBy(node, ctx);
        }
    }

    /// <summary>
    /// Binds PgCopyStatement nodes to the CopyStatement hooks. The COPY option node types below
    /// have delegates of their own, so each hook here receives the statement node typed as
    /// PgCopyStatement.
    /// </summary>
    private class CopyStatementDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<PgCopyStatement, TContext>(request)
    {
        protected override void Visit(PgCopyStatement node, TContext ctx)
        {
            owner.VisitCopyStatement(node, ctx);
        }

        protected override void BeforeChildren(PgCopyStatement node, TContext ctx)
        {
            owner.BeforeChildrenCopyStatement(node, ctx);
        }

        protected override void AfterChildren(PgCopyStatement node, TContext ctx)
        {
            owner.AfterChildrenCopyStatement(node, ctx);
        }

        protected override void EnterNode(PgCopyStatement node, TContext ctx)
        {
            owner.EnterNodeCopyStatement(node, ctx);
        }

        protected override void ExitNode(PgCopyStatement node, TContext ctx)
        {
            owner.ExitNodeCopyStatement(node, ctx);
        }
    }

    /// <summary>
    /// Binds PgCopyWithOption nodes to the CopyWithOption hooks; the request given at construction
    /// is consumed by the base constructor and the owner is the only thing the overrides read.
    /// </summary>
    private class CopyWithOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<PgCopyWithOption, TContext>(request)
    {
        protected override void Visit(PgCopyWithOption node, TContext ctx)
        {
            owner.VisitCopyWithOption(node, ctx);
        }

        protected override void BeforeChildren(PgCopyWithOption node, TContext ctx)
        {
            owner.BeforeChildrenCopyWithOption(node, ctx);
        }

        protected override void AfterChildren(PgCopyWithOption node, TContext ctx)
        {
            owner.AfterChildrenCopyWithOption(node, ctx);
        }

        protected override void EnterNode(PgCopyWithOption node, TContext ctx)
        {
            owner.EnterNodeCopyWithOption(node, ctx);
        }

        protected override void ExitNode(PgCopyWithOption node, TContext ctx)
        {
            owner.ExitNodeCopyWithOption(node, ctx);
        }
    }

    /// <summary>
    /// Binds PgCopyColumnOption nodes to the CopyColumnOption hooks, passing each callback on
    /// unchanged so that all decisions about this node are made in the provider.
    /// </summary>
    private class CopyColumnOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<PgCopyColumnOption, TContext>(request)
    {
        protected override void Visit(PgCopyColumnOption node, TContext ctx)
        {
            owner.VisitCopyColumnOption(node, ctx);
        }

        protected override void BeforeChildren(PgCopyColumnOption node, TContext ctx)
        {
            owner.BeforeChildrenCopyColumnOption(node, ctx);
        }

        protected override void AfterChildren(PgCopyColumnOption node, TContext ctx)
        {
            owner.AfterChildrenCopyColumnOption(node, ctx);
        }

        protected override void EnterNode(PgCopyColumnOption node, TContext ctx)
        {
            owner.EnterNodeCopyColumnOption(node, ctx);
        }

        protected override void ExitNode(PgCopyColumnOption node, TContext ctx)
        {
            owner.ExitNodeCopyColumnOption(node, ctx);
        }
    }

    /// <summary>
    /// Binds PgCopyQueryOption nodes to the CopyQueryOption hooks, one provider call per override
    /// and no other logic.
    /// </summary>
    private class CopyQueryOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<PgCopyQueryOption, TContext>(request)
    {
        protected override void Visit(PgCopyQueryOption node, TContext ctx)
        {
            owner.VisitCopyQueryOption(node, ctx);
        }

        protected override void BeforeChildren(PgCopyQueryOption node, TContext ctx)
        {
            owner.BeforeChildrenCopyQueryOption(node, ctx);
        }

        protected override void AfterChildren(PgCopyQueryOption node, TContext ctx)
        {
            owner.AfterChildrenCopyQueryOption(node, ctx);
        }

        protected override void EnterNode(PgCopyQueryOption node, TContext ctx)
        {
            owner.EnterNodeCopyQueryOption(node, ctx);
        }

        protected override void ExitNode(PgCopyQueryOption node, TContext ctx)
        {
            owner.ExitNodeCopyQueryOption(node, ctx);
        }
    }

    private partial class CopyWithClauseOptionDelegate : AstDelegate<PgCopyWithClauseOption, TContext>
    {
        /// <summary>
        /// Forwards the exit callback for PgCopyWithClauseOption to ExitNodeCopyWithClauseOption
        /// through owner, in the same way as the complete delegates, keeping ctx and the node
        /// unchanged.
        /// </summary>
        protected override void ExitNode(PgCopyWithClauseOption node, TContext ctx)
        {
            owner.ExitNodeCopyWithClauseOption(node, ctx);
        }
    }

    /// <summary>
    /// Binds PgOwnerAttribute nodes to the OwnerAttribute hooks. The constructor parameter named
    /// owner is the provider, not anything taken from the node, so the name is not tied to this
    /// node type.
    /// </summary>
    private class OwnerAttributeDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<PgOwnerAttribute, TContext>(request)
    {
        protected override void Visit(PgOwnerAttribute node, TContext ctx)
        {
            owner.VisitOwnerAttribute(node, ctx);
        }

        protected override void BeforeChildren(PgOwnerAttribute node, TContext ctx)
        {
            owner.BeforeChildrenOwnerAttribute(node, ctx);
        }

        protected override void AfterChildren(PgOwnerAttribute node, TContext ctx)
        {
            owner.AfterChildrenOwnerAttribute(node, ctx);
        }

        protected override void EnterNode(PgOwnerAttribute node, TContext ctx)
        {
            owner.EnterNodeOwnerAttribute(node, ctx);
        }

        protected override void ExitNode(PgOwnerAttribute node, TContext ctx)
        {
            owner.ExitNodeOwnerAttribute(node, ctx);
        }
    }

    /// <summary>
    /// Binds PgEncodingAttribute nodes to the EncodingAttribute hooks, forwarding the five
    /// callbacks with node and ctx untouched.
    /// </summary>
    private class EncodingAttributeDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<PgEncodingAttribute, TContext>(request)
    {
        protected override void Visit(PgEncodingAttribute node, TContext ctx)
        {
            owner.VisitEncodingAttribute(node, ctx);
        }

        protected override void BeforeChildren(PgEncodingAttribute node, TContext ctx)
        {
            owner.BeforeChildrenEncodingAttribute(node, ctx);
        }

        protected override void AfterChildren(PgEncodingAttribute node, TContext ctx)
        {
            owner.AfterChildrenEncodingAttribute(node, ctx);
        }

        protected override void EnterNode(PgEncodingAttribute node, TContext ctx)
        {
            owner.EnterNodeEncodingAttribute(node, ctx);
        }

        protected override void ExitNode(PgEncodingAttribute node, TContext ctx)
        {
            owner.ExitNodeEncodingAttribute(node, ctx);
        }
    }

    /// <summary>
    /// Binds PgCostClause nodes to the CostClause hooks; the delegate reads no value from the
    /// clause, so anything derived from it is computed in the provider's overrides.
    /// </summary>
    private class CostClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<PgCostClause, TContext>(request)
    {
        protected override void Visit(PgCostClause node, TContext ctx)
        {
            owner.VisitCostClause(node, ctx);
        }

        protected override void BeforeChildren(PgCostClause node, TContext ctx)
        {
            owner.BeforeChildrenCostClause(node, ctx);
        }

        protected override void AfterChildren(PgCostClause node, TContext ctx)
        {
            owner.AfterChildrenCostClause(node, ctx);
        }

        protected override void EnterNode(PgCostClause node, TContext ctx)
        {
            owner.EnterNodeCostClause(node, ctx);
        }

        protected override void ExitNode(PgCostClause node, TContext ctx)
        {
            owner.ExitNodeCostClause(node, ctx);
        }
    }

    /// <summary>
    /// Binds PgLeakproofClause nodes to the LeakproofClause hooks, with each override making a
    /// single provider call.
    /// </summary>
    private class LeakproofClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<PgLeakproofClause, TContext>(request)
    {
        protected override void Visit(PgLeakproofClause node, TContext ctx)
        {
            owner.VisitLeakproofClause(node, ctx);
        }

        protected override void BeforeChildren(PgLeakproofClause node, TContext ctx)
        {
            owner.BeforeChildrenLeakproofClause(node, ctx);
        }

        protected override void AfterChildren(PgLeakproofClause node, TContext ctx)
        {
            owner.AfterChildrenLeakproofClause(node, ctx);
        }

        protected override void EnterNode(PgLeakproofClause node, TContext ctx)
        {
            owner.EnterNodeLeakproofClause(node, ctx);
        }

        protected override void ExitNode(PgLeakproofClause node, TContext ctx)
        {
            owner.ExitNodeLeakproofClause(node, ctx);
        }
    }

    /// <summary>
    /// Binds PgParallelClause nodes to the ParallelClause hooks. It is a separate type and delegate
    /// from PgAggregateParallelOption, so handling one does not cover the other.
    /// </summary>
    private class ParallelClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<PgParallelClause, TContext>(request)
    {
        protected override void Visit(PgParallelClause node, TContext ctx)
        {
            owner.VisitParallelClause(node, ctx);
        }

        protected override void BeforeChildren(PgParallelClause node, TContext ctx)
        {
            owner.BeforeChildrenParallelClause(node, ctx);
        }

        protected override void AfterChildren(PgParallelClause node, TContext ctx)
        {
            owner.AfterChildrenParallelClause(node, ctx);
        }

        protected override void EnterNode(PgParallelClause node, TContext ctx)
        {
            owner.EnterNodeParallelClause(node, ctx);
        }

        protected override void ExitNode(PgParallelClause node, TContext ctx)
        {
            owner.ExitNodeParallelClause(node, ctx);
        }
    }

    /// <summary>
    /// Binds PgReturnBehaviorClause nodes to the ReturnBehaviorClause hooks, passing node and ctx
    /// on as received.
    /// </summary>
    private class ReturnBehaviorClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<PgReturnBehaviorClause, TContext>(request)
    {
        protected override void Visit(PgReturnBehaviorClause node, TContext ctx)
        {
            owner.VisitReturnBehaviorClause(node, ctx);
        }

        protected override void BeforeChildren(PgReturnBehaviorClause node, TContext ctx)
        {
            owner.BeforeChildrenReturnBehaviorClause(node, ctx);
        }

        protected override void AfterChildren(PgReturnBehaviorClause node, TContext ctx)
        {
            owner.AfterChildrenReturnBehaviorClause(node, ctx);
        }

        protected override void EnterNode(PgReturnBehaviorClause node, TContext ctx)
        {
            owner.EnterNodeReturnBehaviorClause(node, ctx);
        }

        protected override void ExitNode(PgReturnBehaviorClause node, TContext ctx)
        {
            owner.ExitNodeReturnBehaviorClause(node, ctx);
        }
    }

    /// <summary>
    /// Binds PgRowsClause nodes to the RowsClause hooks; as with the cost clause, no value is read
    /// here, so any check on the clause belongs in the provider.
    /// </summary>
    private class RowsClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<PgRowsClause, TContext>(request)
    {
        protected override void Visit(PgRowsClause node, TContext ctx)
        {
            owner.VisitRowsClause(node, ctx);
        }

        protected override void BeforeChildren(PgRowsClause node, TContext ctx)
        {
            owner.BeforeChildrenRowsClause(node, ctx);
        }

        protected override void AfterChildren(PgRowsClause node, TContext ctx)
        {
            owner.AfterChildrenRowsClause(node, ctx);
        }

        protected override void EnterNode(PgRowsClause node, TContext ctx)
        {
            owner.EnterNodeRowsClause(node, ctx);
        }

        protected override void ExitNode(PgRowsClause node, TContext ctx)
        {
            owner.ExitNodeRowsClause(node, ctx);
        }
    }

    /// <summary>
    /// Binds PgSupportFunctionClause nodes to the SupportFunctionClause hooks, forwarding Visit,
    /// the two child hooks and the enter and exit hooks one to one.
    /// </summary>
    private class SupportFunctionClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<PgSupportFunctionClause, TContext>(request)
    {
        protected override void Visit(PgSupportFunctionClause node, TContext ctx)
        {
            owner.VisitSupportFunctionClause(node, ctx);
        }

        protected override void BeforeChildren(PgSupportFunctionClause node, TContext ctx)
        {
            owner.BeforeChildrenSupportFunctionClause(node, ctx);
        }

        protected override void AfterChildren(PgSupportFunctionClause node, TContext ctx)
        {
            owner.AfterChildrenSupportFunctionClause(node, ctx);
        }

        protected override void EnterNode(PgSupportFunctionClause node, TContext ctx)
        {
            owner.EnterNodeSupportFunctionClause(node, ctx);
        }

        protected override void ExitNode(PgSupportFunctionClause node, TContext ctx)
        {
            owner.ExitNodeSupportFunctionClause(node, ctx);
        }
    }

    /// <summary>
    /// Binds PgWindowRoutineClause nodes to the WindowRoutineClause hooks. Adding a hook to
    /// AstDelegate would mean adding a matching override and provider method here and in every
    /// delegate above that forwards the full set.
    /// </summary>
    private class WindowRoutineClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<PgWindowRoutineClause, TContext>(request)
    {
        protected override void Visit(PgWindowRoutineClause node, TContext ctx)
        {
            owner.VisitWindowRoutineClause(node, ctx);
        }

        protected override void BeforeChildren(PgWindowRoutineClause node, TContext ctx)
        {
            owner.BeforeChildrenWindowRoutineClause(node, ctx);
        }

        protected override void AfterChildren(PgWindowRoutineClause node, TContext ctx)
        {
            owner.AfterChildrenWindowRoutineClause(node, ctx);
        }

        protected override void EnterNode(PgWindowRoutineClause node, TContext ctx)
        {
            owner.EnterNodeWindowRoutineClause(node, ctx);
        }

        protected override void ExitNode(PgWindowRoutineClause node, TContext ctx)
        {
            owner.ExitNodeWindowRoutineClause(node, ctx);
        }
    }
}
