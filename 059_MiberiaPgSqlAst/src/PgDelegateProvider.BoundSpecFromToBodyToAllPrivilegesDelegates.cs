/*
 * Connects each PostgreSQL-specific AST node type to the provider's per-node handler methods, so a
 * traversal driven by the AstDelegate base can reach them. Each nested class is a thin AstDelegate
 * for one node type. It keeps the PgDelegateProvider that built it and turns each overridden hook
 * (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode) into a call on that provider,
 * passing the same node and context. The delegates hold no state beyond that provider reference,
 * so anything a handler needs to carry between hooks must travel in the TContext argument or live
 * on the provider. Several delegates first cast the Pg node to an Sql type, which routes those
 * nodes to the ANSI-level handlers instead of Pg-named ones.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    public abstract partial class PgDelegateProvider<TContext>: Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
        private partial class BoundSpecFromToDelegate : AstDelegate<PgBoundSpecFromTo, TContext>
        {
            /// <summary>
            /// Each hook passes the node and ctx straight to the matching BoundSpecFromTo method on
            /// owner. The hooks return void, so whatever the handler produces has to be kept in ctx
            /// or on the provider itself.
            /// </summary>
            protected override void BeforeChildren(PgBoundSpecFromTo node, TContext ctx) => owner.BeforeChildrenBoundSpecFromTo(node, ctx);
            protected override void AfterChildren(PgBoundSpecFromTo node, TContext ctx) => owner.AfterChildrenBoundSpecFromTo(node, ctx);
            /// <summary>
            /// EnterNode and ExitNode have their own handlers, separate from BeforeChildren and
            /// AfterChildren. A provider subclass can therefore react at four distinct points
            /// around one PgBoundSpecFromTo without touching this class.
            /// </summary>
            protected override void EnterNode(PgBoundSpecFromTo node, TContext ctx) => owner.EnterNodeBoundSpecFromTo(node, ctx);
            protected override void ExitNode(PgBoundSpecFromTo node, TContext ctx) => owner.ExitNodeBoundSpecFromTo(node, ctx);
        }

        /// <summary>
        /// Delegate for the body node of a FROM ... TO bound spec. It is separate from
        /// BoundSpecFromToDelegate, so the two node types reach separately named handlers even when
        /// one is nested inside the other.
        /// </summary>
        private class BoundSpecFromToBodyDelegate : AstDelegate<PgBoundSpecFromToBody, TContext>
        {
            /// <summary>
            /// The provider that created this delegate. It is assigned once in the constructor and
            /// is readonly, so every hook on this instance calls into that same provider.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes unchanged to the AstDelegate base constructor, and owner is stored
            /// only after that base constructor has run.
            /// </summary>
            public BoundSpecFromToBodyDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            /// <summary>
            /// Visit is forwarded like the other hooks. What actually happens for the node is
            /// decided entirely by owner.VisitBoundSpecFromToBody.
            /// </summary>
            protected override void Visit(PgBoundSpecFromToBody node, TContext ctx) => owner.VisitBoundSpecFromToBody(node, ctx);
            protected override void BeforeChildren(PgBoundSpecFromToBody node, TContext ctx) => owner.BeforeChildrenBoundSpecFromToBody(node, ctx);
            protected override void AfterChildren(PgBoundSpecFromToBody node, TContext ctx) => owner.AfterChildrenBoundSpecFromToBody(node, ctx);
            protected override void EnterNode(PgBoundSpecFromToBody node, TContext ctx) => owner.EnterNodeBoundSpecFromToBody(node, ctx);
            protected override void ExitNode(PgBoundSpecFromToBody node, TContext ctx) => owner.ExitNodeBoundSpecFromToBody(node, ctx);
        }

        /// <summary>
        /// Routes PgBoundSpecIn nodes to the owner's BoundSpecIn handlers. It has the same shape as
        /// its neighbours: one readonly owner and five one-line forwards with no cast.
        /// </summary>
        private class BoundSpecInDelegate : AstDelegate<PgBoundSpecIn, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public BoundSpecInDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            /// <summary>
            /// If TContext is a reference type, changes a handler makes to ctx are visible to later
            /// hooks on the same traversal. If it is a value type, each call receives its own copy,
            /// so such changes do not carry over.
            /// </summary>
            protected override void Visit(PgBoundSpecIn node, TContext ctx) => owner.VisitBoundSpecIn(node, ctx);
            protected override void BeforeChildren(PgBoundSpecIn node, TContext ctx) => owner.BeforeChildrenBoundSpecIn(node, ctx);
            protected override void AfterChildren(PgBoundSpecIn node, TContext ctx) => owner.AfterChildrenBoundSpecIn(node, ctx);
            protected override void EnterNode(PgBoundSpecIn node, TContext ctx) => owner.EnterNodeBoundSpecIn(node, ctx);
            protected override void ExitNode(PgBoundSpecIn node, TContext ctx) => owner.ExitNodeBoundSpecIn(node, ctx);
        }

        /// <summary>
        /// Delegate for PgBoundSpecWith. Each of its five hooks calls the BoundSpecWith method on
        /// owner that carries the same hook name, with the same arguments.
        /// </summary>
        private class BoundSpecWithDelegate : AstDelegate<PgBoundSpecWith, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public BoundSpecWithDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            /// <summary>
            /// No filtering happens here: every PgBoundSpecWith handed to this hook reaches the
            /// handler, whatever it contains.
            /// </summary>
            protected override void Visit(PgBoundSpecWith node, TContext ctx) => owner.VisitBoundSpecWith(node, ctx);
            protected override void BeforeChildren(PgBoundSpecWith node, TContext ctx) => owner.BeforeChildrenBoundSpecWith(node, ctx);
            protected override void AfterChildren(PgBoundSpecWith node, TContext ctx) => owner.AfterChildrenBoundSpecWith(node, ctx);
            protected override void EnterNode(PgBoundSpecWith node, TContext ctx) => owner.EnterNodeBoundSpecWith(node, ctx);
            protected override void ExitNode(PgBoundSpecWith node, TContext ctx) => owner.ExitNodeBoundSpecWith(node, ctx);
        }

        /// <summary>
        /// Delegate for PgDefault. The handler names drop the Pg prefix, so VisitDefault and its
        /// sibling methods on owner are the ones to change to alter how this node is processed.
        /// </summary>
        private class DefaultDelegate : AstDelegate<PgDefault, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public DefaultDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            /// <summary>
            /// Visit is just another forward. Whether the base calls it alongside the children
            /// hooks or instead of them is decided by AstDelegate, not by this class.
            /// </summary>
            protected override void Visit(PgDefault node, TContext ctx) => owner.VisitDefault(node, ctx);
            protected override void BeforeChildren(PgDefault node, TContext ctx) => owner.BeforeChildrenDefault(node, ctx);
            protected override void AfterChildren(PgDefault node, TContext ctx) => owner.AfterChildrenDefault(node, ctx);
            protected override void EnterNode(PgDefault node, TContext ctx) => owner.EnterNodeDefault(node, ctx);
            protected override void ExitNode(PgDefault node, TContext ctx) => owner.ExitNodeDefault(node, ctx);
        }

        /// <summary>
        /// Forwards PgExcludeElement hooks to the owner's ExcludeElement handlers. PgExcludeBody
        /// and PgExcludeConstraintDefinition are different node types with their own delegates
        /// below, so each of the three gets its own handler set.
        /// </summary>
        private class ExcludeElementDelegate : AstDelegate<PgExcludeElement, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public ExcludeElementDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PgExcludeElement node, TContext ctx) => owner.VisitExcludeElement(node, ctx);
            protected override void BeforeChildren(PgExcludeElement node, TContext ctx) => owner.BeforeChildrenExcludeElement(node, ctx);
            protected override void AfterChildren(PgExcludeElement node, TContext ctx) => owner.AfterChildrenExcludeElement(node, ctx);
            protected override void EnterNode(PgExcludeElement node, TContext ctx) => owner.EnterNodeExcludeElement(node, ctx);
            protected override void ExitNode(PgExcludeElement node, TContext ctx) => owner.ExitNodeExcludeElement(node, ctx);
        }

        /// <summary>
        /// Delegate for PgForValues. Like the bound-spec delegates above, it forwards all five
        /// hooks without a cast, so the Pg-named handlers on owner receive the exact node type.
        /// </summary>
        private class ForValuesDelegate : AstDelegate<PgForValues, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public ForValuesDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            /// <summary>
            /// Changing this line only changes which provider method sees PgForValues nodes during
            /// Visit; the other four hooks are wired independently.
            /// </summary>
            protected override void Visit(PgForValues node, TContext ctx) => owner.VisitForValues(node, ctx);
            protected override void BeforeChildren(PgForValues node, TContext ctx) => owner.BeforeChildrenForValues(node, ctx);
            protected override void AfterChildren(PgForValues node, TContext ctx) => owner.AfterChildrenForValues(node, ctx);
            protected override void EnterNode(PgForValues node, TContext ctx) => owner.EnterNodeForValues(node, ctx);
            protected override void ExitNode(PgForValues node, TContext ctx) => owner.ExitNodeForValues(node, ctx);
        }

        /// <summary>
        /// Routes PgLikeOption hooks to the owner's LikeOption handlers, with node and ctx
        /// unchanged.
        /// </summary>
        private class LikeOptionDelegate : AstDelegate<PgLikeOption, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public LikeOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            /// <summary>
            /// The node is typed as PgLikeOption at this point, so the handler can use Pg-specific
            /// members without casting.
            /// </summary>
            protected override void Visit(PgLikeOption node, TContext ctx) => owner.VisitLikeOption(node, ctx);
            protected override void BeforeChildren(PgLikeOption node, TContext ctx) => owner.BeforeChildrenLikeOption(node, ctx);
            protected override void AfterChildren(PgLikeOption node, TContext ctx) => owner.AfterChildrenLikeOption(node, ctx);
            protected override void EnterNode(PgLikeOption node, TContext ctx) => owner.EnterNodeLikeOption(node, ctx);
            protected override void ExitNode(PgLikeOption node, TContext ctx) => owner.ExitNodeLikeOption(node, ctx);
        }

        /// <summary>
        /// Delegate for PgNullsClause. Each hook forwards to the NullsClause handler with the same
        /// hook name, so the five handlers map one to one onto the five hooks.
        /// </summary>
        private class NullsClauseDelegate : AstDelegate<PgNullsClause, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public NullsClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PgNullsClause node, TContext ctx) => owner.VisitNullsClause(node, ctx);
            protected override void BeforeChildren(PgNullsClause node, TContext ctx) => owner.BeforeChildrenNullsClause(node, ctx);
            protected override void AfterChildren(PgNullsClause node, TContext ctx) => owner.AfterChildrenNullsClause(node, ctx);
            /// <summary>
            /// EnterNode and ExitNode are forwarded to separate handlers, so work started on entry
            /// can be finished on exit using state held in ctx.
            /// </summary>
            protected override void EnterNode(PgNullsClause node, TContext ctx) => owner.EnterNodeNullsClause(node, ctx);
            protected override void ExitNode(PgNullsClause node, TContext ctx) => owner.ExitNodeNullsClause(node, ctx);
        }

        /// <summary>
        /// Delegate for PgOfTypeName. It forwards every hook to the OfTypeName handlers on owner,
        /// without a cast.
        /// </summary>
        private class OfTypeNameDelegate : AstDelegate<PgOfTypeName, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public OfTypeNameDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PgOfTypeName node, TContext ctx) => owner.VisitOfTypeName(node, ctx);
            protected override void BeforeChildren(PgOfTypeName node, TContext ctx) => owner.BeforeChildrenOfTypeName(node, ctx);
            protected override void AfterChildren(PgOfTypeName node, TContext ctx) => owner.AfterChildrenOfTypeName(node, ctx);
            protected override void EnterNode(PgOfTypeName node, TContext ctx) => owner.EnterNodeOfTypeName(node, ctx);
            protected override void ExitNode(PgOfTypeName node, TContext ctx) => owner.ExitNodeOfTypeName(node, ctx);
        }

        /// <summary>
        /// Delegate for PgPartitionOf. Its five hooks reach the PartitionOf handlers on owner in
        /// the same one-to-one way as the other uncast delegates.
        /// </summary>
        private class PartitionOfDelegate : AstDelegate<PgPartitionOf, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public PartitionOfDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            /// <summary>
            /// Visit takes the node as PgPartitionOf, so the handler receives the Pg type rather
            /// than an ANSI base type.
            /// </summary>
            protected override void Visit(PgPartitionOf node, TContext ctx) => owner.VisitPartitionOf(node, ctx);
            protected override void BeforeChildren(PgPartitionOf node, TContext ctx) => owner.BeforeChildrenPartitionOf(node, ctx);
            protected override void AfterChildren(PgPartitionOf node, TContext ctx) => owner.AfterChildrenPartitionOf(node, ctx);
            protected override void EnterNode(PgPartitionOf node, TContext ctx) => owner.EnterNodePartitionOf(node, ctx);
            protected override void ExitNode(PgPartitionOf node, TContext ctx) => owner.ExitNodePartitionOf(node, ctx);
        }

        /// <summary>
        /// Delegate for PgUnloggedTableScope. Each hook forwards to the UnloggedTableScope handler
        /// of the same name.
        /// </summary>
        private class UnloggedTableScopeDelegate : AstDelegate<PgUnloggedTableScope, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public UnloggedTableScopeDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PgUnloggedTableScope node, TContext ctx) => owner.VisitUnloggedTableScope(node, ctx);
            protected override void BeforeChildren(PgUnloggedTableScope node, TContext ctx) => owner.BeforeChildrenUnloggedTableScope(node, ctx);
            protected override void AfterChildren(PgUnloggedTableScope node, TContext ctx) => owner.AfterChildrenUnloggedTableScope(node, ctx);
            protected override void EnterNode(PgUnloggedTableScope node, TContext ctx) => owner.EnterNodeUnloggedTableScope(node, ctx);
            protected override void ExitNode(PgUnloggedTableScope node, TContext ctx) => owner.ExitNodeUnloggedTableScope(node, ctx);
        }

        /// <summary>
        /// Delegate for PgWithOptions. It is a separate node type from PgWithViewParameters, which
        /// has its own delegate further down, so the two never share handlers.
        /// </summary>
        private class WithOptionsDelegate : AstDelegate<PgWithOptions, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public WithOptionsDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PgWithOptions node, TContext ctx) => owner.VisitWithOptions(node, ctx);
            protected override void BeforeChildren(PgWithOptions node, TContext ctx) => owner.BeforeChildrenWithOptions(node, ctx);
            protected override void AfterChildren(PgWithOptions node, TContext ctx) => owner.AfterChildrenWithOptions(node, ctx);
            protected override void EnterNode(PgWithOptions node, TContext ctx) => owner.EnterNodeWithOptions(node, ctx);
            protected override void ExitNode(PgWithOptions node, TContext ctx) => owner.ExitNodeWithOptions(node, ctx);
        }

        /// <summary>
        /// Delegate for PgCheckTableConstraint. It forwards to CheckTableConstraint handlers that
        /// take the Pg node type directly.
        /// </summary>
        private class CheckTableConstraintDelegate : AstDelegate<PgCheckTableConstraint, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public CheckTableConstraintDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PgCheckTableConstraint node, TContext ctx) => owner.VisitCheckTableConstraint(node, ctx);
            protected override void BeforeChildren(PgCheckTableConstraint node, TContext ctx) => owner.BeforeChildrenCheckTableConstraint(node, ctx);
            protected override void AfterChildren(PgCheckTableConstraint node, TContext ctx) => owner.AfterChildrenCheckTableConstraint(node, ctx);
            protected override void EnterNode(PgCheckTableConstraint node, TContext ctx) => owner.EnterNodeCheckTableConstraint(node, ctx);
            protected override void ExitNode(PgCheckTableConstraint node, TContext ctx) => owner.ExitNodeCheckTableConstraint(node, ctx);
        }

        /// <summary>
        /// Delegate for PgExcludeBody. It keeps its own handler set, apart from the element and
        /// constraint-definition nodes of the same family.
        /// </summary>
        private class ExcludeBodyDelegate : AstDelegate<PgExcludeBody, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public ExcludeBodyDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PgExcludeBody node, TContext ctx) => owner.VisitExcludeBody(node, ctx);
            protected override void BeforeChildren(PgExcludeBody node, TContext ctx) => owner.BeforeChildrenExcludeBody(node, ctx);
            protected override void AfterChildren(PgExcludeBody node, TContext ctx) => owner.AfterChildrenExcludeBody(node, ctx);
            protected override void EnterNode(PgExcludeBody node, TContext ctx) => owner.EnterNodeExcludeBody(node, ctx);
            protected override void ExitNode(PgExcludeBody node, TContext ctx) => owner.ExitNodeExcludeBody(node, ctx);
        }

        /// <summary>
        /// Delegate for PgExcludeConstraintDefinition. Its hooks forward without a cast, unlike the
        /// unique-constraint delegate that follows.
        /// </summary>
        private class ExcludeConstraintDefinitionDelegate : AstDelegate<PgExcludeConstraintDefinition, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public ExcludeConstraintDefinitionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PgExcludeConstraintDefinition node, TContext ctx) => owner.VisitExcludeConstraintDefinition(node, ctx);
            protected override void BeforeChildren(PgExcludeConstraintDefinition node, TContext ctx) => owner.BeforeChildrenExcludeConstraintDefinition(node, ctx);
            protected override void AfterChildren(PgExcludeConstraintDefinition node, TContext ctx) => owner.AfterChildrenExcludeConstraintDefinition(node, ctx);
            protected override void EnterNode(PgExcludeConstraintDefinition node, TContext ctx) => owner.EnterNodeExcludeConstraintDefinition(node, ctx);
            protected override void ExitNode(PgExcludeConstraintDefinition node, TContext ctx) => owner.ExitNodeExcludeConstraintDefinition(node, ctx);
        }

        /// <summary>
        /// Delegate for PgUniqueConstraintDefinition. Every hook casts the node to
        /// SqlUniqueConstraintDefinition, so it shares the ANSI UniqueConstraintDefinition handlers
        /// rather than using Pg-named ones.
        /// </summary>
        private class UniqueConstraintDefinitionDelegate : AstDelegate<PgUniqueConstraintDefinition, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public UniqueConstraintDefinitionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            /// <summary>
            /// The explicit cast makes the call bind to the handler taking
            /// SqlUniqueConstraintDefinition. A handler that needs Pg-only members must therefore
            /// cast the node back to the Pg type itself.
            /// </summary>
            protected override void Visit(PgUniqueConstraintDefinition node, TContext ctx) => owner.VisitUniqueConstraintDefinition((SqlUniqueConstraintDefinition)node, ctx);
            protected override void BeforeChildren(PgUniqueConstraintDefinition node, TContext ctx) => owner.BeforeChildrenUniqueConstraintDefinition((SqlUniqueConstraintDefinition)node, ctx);
            protected override void AfterChildren(PgUniqueConstraintDefinition node, TContext ctx) => owner.AfterChildrenUniqueConstraintDefinition((SqlUniqueConstraintDefinition)node, ctx);
            protected override void EnterNode(PgUniqueConstraintDefinition node, TContext ctx) => owner.EnterNodeUniqueConstraintDefinition((SqlUniqueConstraintDefinition)node, ctx);
            /// <summary>
            /// ExitNode applies the same cast, so all five hooks for this node land on the
            /// ANSI-typed handlers consistently.
            /// </summary>
            protected override void ExitNode(PgUniqueConstraintDefinition node, TContext ctx) => owner.ExitNodeUniqueConstraintDefinition((SqlUniqueConstraintDefinition)node, ctx);
        }

        /// <summary>
        /// Delegate for PgUsingIndexMethod. It forwards each hook to the UsingIndexMethod handlers
        /// on owner, without a cast.
        /// </summary>
        private class UsingIndexMethodDelegate : AstDelegate<PgUsingIndexMethod, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public UsingIndexMethodDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PgUsingIndexMethod node, TContext ctx) => owner.VisitUsingIndexMethod(node, ctx);
            protected override void BeforeChildren(PgUsingIndexMethod node, TContext ctx) => owner.BeforeChildrenUsingIndexMethod(node, ctx);
            protected override void AfterChildren(PgUsingIndexMethod node, TContext ctx) => owner.AfterChildrenUsingIndexMethod(node, ctx);
            protected override void EnterNode(PgUsingIndexMethod node, TContext ctx) => owner.EnterNodeUsingIndexMethod(node, ctx);
            protected override void ExitNode(PgUsingIndexMethod node, TContext ctx) => owner.ExitNodeUsingIndexMethod(node, ctx);
        }

        /// <summary>
        /// Delegate for PgCreateUser. Its five hooks forward unchanged to the CreateUser handlers.
        /// </summary>
        private class CreateUserDelegate : AstDelegate<PgCreateUser, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public CreateUserDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            /// <summary>
            /// The handler receives the PgCreateUser node itself, so it has access to every member
            /// that node type exposes.
            /// </summary>
            protected override void Visit(PgCreateUser node, TContext ctx) => owner.VisitCreateUser(node, ctx);
            protected override void BeforeChildren(PgCreateUser node, TContext ctx) => owner.BeforeChildrenCreateUser(node, ctx);
            protected override void AfterChildren(PgCreateUser node, TContext ctx) => owner.AfterChildrenCreateUser(node, ctx);
            protected override void EnterNode(PgCreateUser node, TContext ctx) => owner.EnterNodeCreateUser(node, ctx);
            protected override void ExitNode(PgCreateUser node, TContext ctx) => owner.ExitNodeCreateUser(node, ctx);
        }

        /// <summary>
        /// Delegate for PgWithViewParameters. It forwards to the WithViewParameters handlers, which
        /// are separate from the WithOptions ones above.
        /// </summary>
        private class WithViewParametersDelegate : AstDelegate<PgWithViewParameters, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public WithViewParametersDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PgWithViewParameters node, TContext ctx) => owner.VisitWithViewParameters(node, ctx);
            protected override void BeforeChildren(PgWithViewParameters node, TContext ctx) => owner.BeforeChildrenWithViewParameters(node, ctx);
            protected override void AfterChildren(PgWithViewParameters node, TContext ctx) => owner.AfterChildrenWithViewParameters(node, ctx);
            protected override void EnterNode(PgWithViewParameters node, TContext ctx) => owner.EnterNodeWithViewParameters(node, ctx);
            protected override void ExitNode(PgWithViewParameters node, TContext ctx) => owner.ExitNodeWithViewParameters(node, ctx);
        }

        /// <summary>
        /// Delegate for PgCursorDeclare. Each hook casts the node to SqlCursorDeclare, so cursor
        /// declarations go to the ANSI CursorDeclare handlers.
        /// </summary>
        private class CursorDeclareDelegate : AstDelegate<PgCursorDeclare, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public CursorDeclareDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            /// <summary>
            /// Because of the cast, the Sql-typed VisitCursorDeclare on owner is the method that
            /// runs for this Pg node.
            /// </summary>
            protected override void Visit(PgCursorDeclare node, TContext ctx) => owner.VisitCursorDeclare((SqlCursorDeclare)node, ctx);
            protected override void BeforeChildren(PgCursorDeclare node, TContext ctx) => owner.BeforeChildrenCursorDeclare((SqlCursorDeclare)node, ctx);
            protected override void AfterChildren(PgCursorDeclare node, TContext ctx) => owner.AfterChildrenCursorDeclare((SqlCursorDeclare)node, ctx);
            protected override void EnterNode(PgCursorDeclare node, TContext ctx) => owner.EnterNodeCursorDeclare((SqlCursorDeclare)node, ctx);
            protected override void ExitNode(PgCursorDeclare node, TContext ctx) => owner.ExitNodeCursorDeclare((SqlCursorDeclare)node, ctx);
        }

        /// <summary>
        /// Delegate for PgCursorOpen. Unlike CursorDeclare, it forwards without a cast, to Pg-typed
        /// CursorOpen handlers.
        /// </summary>
        private class CursorOpenDelegate : AstDelegate<PgCursorOpen, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public CursorOpenDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PgCursorOpen node, TContext ctx) => owner.VisitCursorOpen(node, ctx);
            protected override void BeforeChildren(PgCursorOpen node, TContext ctx) => owner.BeforeChildrenCursorOpen(node, ctx);
            protected override void AfterChildren(PgCursorOpen node, TContext ctx) => owner.AfterChildrenCursorOpen(node, ctx);
            protected override void EnterNode(PgCursorOpen node, TContext ctx) => owner.EnterNodeCursorOpen(node, ctx);
            protected override void ExitNode(PgCursorOpen node, TContext ctx) => owner.ExitNodeCursorOpen(node, ctx);
        }

        /// <summary>
        /// Delegate for PgCursorOpenBound. It is separate from PgCursorOpen, so the two open forms
        /// reach different handler sets.
        /// </summary>
        private class CursorOpenBoundDelegate : AstDelegate<PgCursorOpenBound, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public CursorOpenBoundDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PgCursorOpenBound node, TContext ctx) => owner.VisitCursorOpenBound(node, ctx);
            protected override void BeforeChildren(PgCursorOpenBound node, TContext ctx) => owner.BeforeChildrenCursorOpenBound(node, ctx);
            protected override void AfterChildren(PgCursorOpenBound node, TContext ctx) => owner.AfterChildrenCursorOpenBound(node, ctx);
            protected override void EnterNode(PgCursorOpenBound node, TContext ctx) => owner.EnterNodeCursorOpenBound(node, ctx);
            protected override void ExitNode(PgCursorOpenBound node, TContext ctx) => owner.ExitNodeCursorOpenBound(node, ctx);
        }

        /// <summary>
        /// Delegate for PgCursorOpenBoundValue. It forwards its five hooks to the
        /// CursorOpenBoundValue handlers, without a cast.
        /// </summary>
        private class CursorOpenBoundValueDelegate : AstDelegate<PgCursorOpenBoundValue, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public CursorOpenBoundValueDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            /// <summary>
            /// Each call carries the same ctx the traversal supplied, so bound values seen here can
            /// be gathered into it for later hooks.
            /// </summary>
            protected override void Visit(PgCursorOpenBoundValue node, TContext ctx) => owner.VisitCursorOpenBoundValue(node, ctx);
            protected override void BeforeChildren(PgCursorOpenBoundValue node, TContext ctx) => owner.BeforeChildrenCursorOpenBoundValue(node, ctx);
            protected override void AfterChildren(PgCursorOpenBoundValue node, TContext ctx) => owner.AfterChildrenCursorOpenBoundValue(node, ctx);
            protected override void EnterNode(PgCursorOpenBoundValue node, TContext ctx) => owner.EnterNodeCursorOpenBoundValue(node, ctx);
            protected override void ExitNode(PgCursorOpenBoundValue node, TContext ctx) => owner.ExitNodeCursorOpenBoundValue(node, ctx);
        }

        /// <summary>
        /// Delegate for PgReference. Every hook casts the node to SqlReference, so Pg references
        /// reach the ANSI Reference handlers.
        /// </summary>
        private class ReferenceDelegate : AstDelegate<PgReference, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public ReferenceDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            /// <summary>
            /// The handler receives an SqlReference, so it sees Pg references through the ANSI type
            /// and must cast back to PgReference to use Pg-only members.
            /// </summary>
            protected override void Visit(PgReference node, TContext ctx) => owner.VisitReference((SqlReference)node, ctx);
            protected override void BeforeChildren(PgReference node, TContext ctx) => owner.BeforeChildrenReference((SqlReference)node, ctx);
            protected override void AfterChildren(PgReference node, TContext ctx) => owner.AfterChildrenReference((SqlReference)node, ctx);
            protected override void EnterNode(PgReference node, TContext ctx) => owner.EnterNodeReference((SqlReference)node, ctx);
            protected override void ExitNode(PgReference node, TContext ctx) => owner.ExitNodeReference((SqlReference)node, ctx);
        }

        /// <summary>
        /// Delegate for PgActionValue. It forwards each hook to the ActionValue handlers on owner,
        /// taking the Pg node type.
        /// </summary>
        private class ActionValueDelegate : AstDelegate<PgActionValue, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public ActionValueDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            /// <summary>
            /// The Visit forward has no condition, so every PgActionValue given to this hook is
            /// handed to VisitActionValue.
            /// </summary>
            protected override void Visit(PgActionValue node, TContext ctx) => owner.VisitActionValue(node, ctx);
            protected override void BeforeChildren(PgActionValue node, TContext ctx) => owner.BeforeChildrenActionValue(node, ctx);
            protected override void AfterChildren(PgActionValue node, TContext ctx) => owner.AfterChildrenActionValue(node, ctx);
            protected override void EnterNode(PgActionValue node, TContext ctx) => owner.EnterNodeActionValue(node, ctx);
            protected override void ExitNode(PgActionValue node, TContext ctx) => owner.ExitNodeActionValue(node, ctx);
        }

        private partial class AllPrivilegesDelegate : AstDelegate<PgAllPrivileges, TContext>
        {
            /// <summary>
            /// Holds the provider for PgAllPrivileges nodes. Like every other owner field, it is
            /// readonly after construction.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores owner after passing request to the base constructor, the same way the other
            /// delegates do.
            /// </summary>
            public AllPrivilegesDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            /// <summary>
            /// Casts the node to SqlAllPrivileges, so privilege grants go to the ANSI AllPrivileges
            /// handlers.
            /// </summary>
            protected override void Visit(PgAllPrivileges node, TContext ctx) => owner.VisitAllPrivileges((SqlAllPrivileges)node, ctx);
            protected override void BeforeChildren(PgAllPrivileges node, TContext ctx) => owner.BeforeChildrenAllPrivileges((SqlAllPrivileges)node, ctx);
            protected override void AfterChildren(PgAllPrivileges node, TContext ctx) => owner.AfterChildrenAllPrivileges((SqlAllPrivileges)node, ctx);
            /// <summary>
            /// EnterNode applies the same SqlAllPrivileges cast, so this hook also reaches the
            /// ANSI-typed handler.
            /// </summary>
            protected override void EnterNode(PgAllPrivileges node, TContext ctx) => owner.EnterNodeAllPrivileges((SqlAllPrivileges)node, ctx);
        }
    }
}
