/*
 * Connects the syntax-tree walker to the abstract SqlDelegateProvider for ALTER statements, their
 * actions and a series of keyword and operator nodes. Each nested class is an AstDelegate bound to
 * one node type. It reaches its provider through an owner reference, and each hook it overrides
 * (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode) makes one call to the provider
 * method whose name joins the hook and the node type, passing the node and the context unchanged.
 * The delegates hold no state of their own beyond that reference, so anything collected during a
 * walk must live in the TContext value or in the provider subclass. When each hook fires is left
 * to the AstDelegate base class, which receives the VisitorRequest. Adding a node type here means
 * adding the delegate and the provider methods it names, or the calls will not compile.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    [DelegateProviderBase.DelegateProviderRoot(0, 992)]
    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        #region Delegated Methods
        private partial class AlterTableAttachPartitionDelegate : AstDelegate<SqlAlterTableAttachPartition, TContext>
        {
            /// <summary>
            /// Forwards to the provider's before-children handler for attach-partition nodes.
            /// Nothing runs before or after the call, so a subclass changes the behaviour by
            /// overriding that provider method, not this delegate.
            /// </summary>
            protected override void BeforeChildren(SqlAlterTableAttachPartition node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterTableAttachPartition(node, ctx);
            }

            protected override void AfterChildren(SqlAlterTableAttachPartition node, TContext ctx)
            {
                this.owner.AfterChildrenAlterTableAttachPartition(node, ctx);
            }

            /// <summary>
            /// EnterNode and ExitNode go to provider methods separate from the BeforeChildren and
            /// AfterChildren ones. A subclass can therefore act at either pair of points for the
            /// same node without one handler having to tell the two pairs apart.
            /// </summary>
            protected override void EnterNode(SqlAlterTableAttachPartition node, TContext ctx)
            {
                this.owner.EnterNodeAlterTableAttachPartition(node, ctx);
            }

            protected override void ExitNode(SqlAlterTableAttachPartition node, TContext ctx)
            {
                this.owner.ExitNodeAlterTableAttachPartition(node, ctx);
            }
        }

        /// <summary>
        /// Binds SqlAlterTableConstraintDefinition nodes to the provider. As with every delegate in
        /// this region, each override is a single forwarding call, so any change to how constraint
        /// definitions are handled belongs in the provider's matching methods.
        /// </summary>
        private class AlterTableConstraintDefinitionDelegate : AstDelegate<SqlAlterTableConstraintDefinition, TContext>
        {
            /// <summary>
            /// Readonly, so it is set once in the constructor and the delegate stays tied to the
            /// provider that built it. There is no null check here, so a null owner only shows up
            /// as an exception when a hook first calls through it.
            /// </summary>
            private readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The request is handed straight to the AstDelegate constructor and is never read in
            /// this class. Whatever it configures about the walk is applied by the base class.
            /// </summary>
            public AlterTableConstraintDefinitionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The hook returns void, so the provider can report back only by changing ctx, the
            /// node or its own fields. The delegate discards nothing because it receives nothing
            /// back.
            /// </summary>
            protected override void Visit(SqlAlterTableConstraintDefinition node, TContext ctx)
            {
                this.owner.VisitAlterTableConstraintDefinition(node, ctx);
            }

            /// <summary>
            /// BeforeChildren and AfterChildren are forwarded as a matched pair. State that a
            /// provider sets in one and clears in the other has to be kept in ctx or in the
            /// provider, because this delegate keeps nothing between calls.
            /// </summary>
            protected override void BeforeChildren(SqlAlterTableConstraintDefinition node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterTableConstraintDefinition(node, ctx);
            }

            protected override void AfterChildren(SqlAlterTableConstraintDefinition node, TContext ctx)
            {
                this.owner.AfterChildrenAlterTableConstraintDefinition(node, ctx);
            }

            protected override void EnterNode(SqlAlterTableConstraintDefinition node, TContext ctx)
            {
                this.owner.EnterNodeAlterTableConstraintDefinition(node, ctx);
            }

            protected override void ExitNode(SqlAlterTableConstraintDefinition node, TContext ctx)
            {
                this.owner.ExitNodeAlterTableConstraintDefinition(node, ctx);
            }
        }

        /// <summary>
        /// Has the same forwarding shape as the constraint-definition delegate, typed to
        /// SqlAlterTableDetachPartition. The generic argument of AstDelegate fixes the node type,
        /// so each override gets an already typed node and needs no cast before calling the
        /// provider.
        /// </summary>
        private class AlterTableDetachPartitionDelegate : AstDelegate<SqlAlterTableDetachPartition, TContext>
        {
            /// <summary>
            /// Provider whose detach-partition methods receive every hook of this delegate.
            /// </summary>
            private readonly SqlDelegateProvider<TContext> owner;

            public AlterTableDetachPartitionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes the same ctx instance the walker supplied. The provider sees the shared
            /// context, not a copy made by the delegate.
            /// </summary>
            protected override void Visit(SqlAlterTableDetachPartition node, TContext ctx)
            {
                this.owner.VisitAlterTableDetachPartition(node, ctx);
            }

            protected override void BeforeChildren(SqlAlterTableDetachPartition node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterTableDetachPartition(node, ctx);
            }

            protected override void AfterChildren(SqlAlterTableDetachPartition node, TContext ctx)
            {
                this.owner.AfterChildrenAlterTableDetachPartition(node, ctx);
            }

            protected override void EnterNode(SqlAlterTableDetachPartition node, TContext ctx)
            {
                this.owner.EnterNodeAlterTableDetachPartition(node, ctx);
            }

            protected override void ExitNode(SqlAlterTableDetachPartition node, TContext ctx)
            {
                this.owner.ExitNodeAlterTableDetachPartition(node, ctx);
            }
        }

        /// <summary>
        /// Routes hooks for SqlAlterTableRename nodes. The provider's rename methods are the only
        /// place this node type gets custom handling through this delegate.
        /// </summary>
        private class AlterTableRenameDelegate : AstDelegate<SqlAlterTableRename, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Both arguments are kept or passed on unchanged; the constructor performs no
            /// validation or lookup.
            /// </summary>
            public AlterTableRenameDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Calls the provider's Visit handler for rename nodes with the node and context as
            /// received.
            /// </summary>
            protected override void Visit(SqlAlterTableRename node, TContext ctx)
            {
                this.owner.VisitAlterTableRename(node, ctx);
            }

            protected override void BeforeChildren(SqlAlterTableRename node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterTableRename(node, ctx);
            }

            protected override void AfterChildren(SqlAlterTableRename node, TContext ctx)
            {
                this.owner.AfterChildrenAlterTableRename(node, ctx);
            }

            protected override void EnterNode(SqlAlterTableRename node, TContext ctx)
            {
                this.owner.EnterNodeAlterTableRename(node, ctx);
            }

            /// <summary>
            /// The exit call mirrors EnterNode above. A provider that opens a scope on enter closes
            /// it here, and the delegate does not enforce that the two are paired.
            /// </summary>
            protected override void ExitNode(SqlAlterTableRename node, TContext ctx)
            {
                this.owner.ExitNodeAlterTableRename(node, ctx);
            }
        }

        /// <summary>
        /// Dispatches SqlDropTableAction nodes to the provider. Its five hooks map one to one onto
        /// five provider methods with DropTableAction in their names.
        /// </summary>
        private class DropTableActionDelegate : AstDelegate<SqlDropTableAction, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public DropTableActionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Only forwards. If the provider's VisitDropTableAction throws, the exception
            /// propagates out of this hook unhandled, since no try block surrounds the call.
            /// </summary>
            protected override void Visit(SqlDropTableAction node, TContext ctx)
            {
                this.owner.VisitDropTableAction(node, ctx);
            }

            protected override void BeforeChildren(SqlDropTableAction node, TContext ctx)
            {
                this.owner.BeforeChildrenDropTableAction(node, ctx);
            }

            protected override void AfterChildren(SqlDropTableAction node, TContext ctx)
            {
                this.owner.AfterChildrenDropTableAction(node, ctx);
            }

            protected override void EnterNode(SqlDropTableAction node, TContext ctx)
            {
                this.owner.EnterNodeDropTableAction(node, ctx);
            }

            protected override void ExitNode(SqlDropTableAction node, TContext ctx)
            {
                this.owner.ExitNodeDropTableAction(node, ctx);
            }
        }

        /// <summary>
        /// The field named owner below is the provider. It is unrelated to the SqlOwnerTo node type
        /// that this delegate handles, despite the similar names.
        /// </summary>
        private class OwnerToDelegate : AstDelegate<SqlOwnerTo, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public OwnerToDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Sends SqlOwnerTo nodes to VisitOwnerTo. The node is passed as its declared type, so
            /// provider code can use its members directly.
            /// </summary>
            protected override void Visit(SqlOwnerTo node, TContext ctx)
            {
                this.owner.VisitOwnerTo(node, ctx);
            }

            protected override void BeforeChildren(SqlOwnerTo node, TContext ctx)
            {
                this.owner.BeforeChildrenOwnerTo(node, ctx);
            }

            protected override void AfterChildren(SqlOwnerTo node, TContext ctx)
            {
                this.owner.AfterChildrenOwnerTo(node, ctx);
            }

            protected override void EnterNode(SqlOwnerTo node, TContext ctx)
            {
                this.owner.EnterNodeOwnerTo(node, ctx);
            }

            protected override void ExitNode(SqlOwnerTo node, TContext ctx)
            {
                this.owner.ExitNodeOwnerTo(node, ctx);
            }
        }

        /// <summary>
        /// Handles SqlAddAttributeElement nodes. Its counterpart for drop elements follows, and the
        /// two reach distinct provider methods, so adding and dropping an attribute can be handled
        /// independently.
        /// </summary>
        private class AddAttributeElementDelegate : AstDelegate<SqlAddAttributeElement, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public AddAttributeElementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards the visit for add-attribute elements to the provider with no filtering by
            /// node content.
            /// </summary>
            protected override void Visit(SqlAddAttributeElement node, TContext ctx)
            {
                this.owner.VisitAddAttributeElement(node, ctx);
            }

            protected override void BeforeChildren(SqlAddAttributeElement node, TContext ctx)
            {
                this.owner.BeforeChildrenAddAttributeElement(node, ctx);
            }

            protected override void AfterChildren(SqlAddAttributeElement node, TContext ctx)
            {
                this.owner.AfterChildrenAddAttributeElement(node, ctx);
            }

            protected override void EnterNode(SqlAddAttributeElement node, TContext ctx)
            {
                this.owner.EnterNodeAddAttributeElement(node, ctx);
            }

            protected override void ExitNode(SqlAddAttributeElement node, TContext ctx)
            {
                this.owner.ExitNodeAddAttributeElement(node, ctx);
            }
        }

        /// <summary>
        /// Handles SqlDropAttributeElement nodes in the same way as the add-attribute delegate
        /// above, through the provider's DropAttributeElement methods.
        /// </summary>
        private class DropAttributeElementDelegate : AstDelegate<SqlDropAttributeElement, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public DropAttributeElementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlDropAttributeElement node, TContext ctx)
            {
                this.owner.VisitDropAttributeElement(node, ctx);
            }

            /// <summary>
            /// Before-children call for drop-attribute elements. Work the provider does here
            /// happens before any child of the node is handled, if the base class follows the
            /// before and after naming it uses for these hooks.
            /// </summary>
            protected override void BeforeChildren(SqlDropAttributeElement node, TContext ctx)
            {
                this.owner.BeforeChildrenDropAttributeElement(node, ctx);
            }

            protected override void AfterChildren(SqlDropAttributeElement node, TContext ctx)
            {
                this.owner.AfterChildrenDropAttributeElement(node, ctx);
            }

            protected override void EnterNode(SqlDropAttributeElement node, TContext ctx)
            {
                this.owner.EnterNodeDropAttributeElement(node, ctx);
            }

            protected override void ExitNode(SqlDropAttributeElement node, TContext ctx)
            {
                this.owner.ExitNodeDropAttributeElement(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlAlterTypeStatement nodes. A provider that tracks the statement being altered
        /// can use EnterNode and ExitNode here to set and clear that information in ctx.
        /// </summary>
        private class AlterTypeStatementDelegate : AstDelegate<SqlAlterTypeStatement, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public AlterTypeStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit handler for ALTER TYPE statements. The delegate does not inspect the node, so
            /// every instance of this type reaching the hook is forwarded.
            /// </summary>
            protected override void Visit(SqlAlterTypeStatement node, TContext ctx)
            {
                this.owner.VisitAlterTypeStatement(node, ctx);
            }

            protected override void BeforeChildren(SqlAlterTypeStatement node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterTypeStatement(node, ctx);
            }

            protected override void AfterChildren(SqlAlterTypeStatement node, TContext ctx)
            {
                this.owner.AfterChildrenAlterTypeStatement(node, ctx);
            }

            protected override void EnterNode(SqlAlterTypeStatement node, TContext ctx)
            {
                this.owner.EnterNodeAlterTypeStatement(node, ctx);
            }

            protected override void ExitNode(SqlAlterTypeStatement node, TContext ctx)
            {
                this.owner.ExitNodeAlterTypeStatement(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlAlterIndex nodes to the provider's AlterIndex methods.
        /// </summary>
        private class AlterIndexDelegate : AstDelegate<SqlAlterIndex, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public AlterIndexDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// One call and nothing more. Skipping or filtering index nodes has to be done in the
            /// provider method or by the walker.
            /// </summary>
            protected override void Visit(SqlAlterIndex node, TContext ctx)
            {
                this.owner.VisitAlterIndex(node, ctx);
            }

            protected override void BeforeChildren(SqlAlterIndex node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterIndex(node, ctx);
            }

            protected override void AfterChildren(SqlAlterIndex node, TContext ctx)
            {
                this.owner.AfterChildrenAlterIndex(node, ctx);
            }

            protected override void EnterNode(SqlAlterIndex node, TContext ctx)
            {
                this.owner.EnterNodeAlterIndex(node, ctx);
            }

            protected override void ExitNode(SqlAlterIndex node, TContext ctx)
            {
                this.owner.ExitNodeAlterIndex(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlAlterSynonym nodes to the provider's AlterSynonym methods, with the same five
        /// hooks as the other statement delegates.
        /// </summary>
        private class AlterSynonymDelegate : AstDelegate<SqlAlterSynonym, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public AlterSynonymDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlAlterSynonym node, TContext ctx)
            {
                this.owner.VisitAlterSynonym(node, ctx);
            }

            protected override void BeforeChildren(SqlAlterSynonym node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterSynonym(node, ctx);
            }

            protected override void AfterChildren(SqlAlterSynonym node, TContext ctx)
            {
                this.owner.AfterChildrenAlterSynonym(node, ctx);
            }

            protected override void EnterNode(SqlAlterSynonym node, TContext ctx)
            {
                this.owner.EnterNodeAlterSynonym(node, ctx);
            }

            /// <summary>
            /// Exit hook for synonym nodes, forwarded unchanged.
            /// </summary>
            protected override void ExitNode(SqlAlterSynonym node, TContext ctx)
            {
                this.owner.ExitNodeAlterSynonym(node, ctx);
            }
        }

        /// <summary>
        /// Covers the ALTER TABLE statement node itself. Attach, detach, rename and
        /// constraint-definition nodes have delegates of their own above, so a provider gets a
        /// separate set of calls for each of those nodes the walk reaches, not one combined call
        /// here.
        /// </summary>
        private class AlterTableStatementDelegate : AstDelegate<SqlAlterTableStatement, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public AlterTableStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for the whole ALTER TABLE statement. The provider receives the statement node
            /// and the shared context.
            /// </summary>
            protected override void Visit(SqlAlterTableStatement node, TContext ctx)
            {
                this.owner.VisitAlterTableStatement(node, ctx);
            }

            protected override void BeforeChildren(SqlAlterTableStatement node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterTableStatement(node, ctx);
            }

            protected override void AfterChildren(SqlAlterTableStatement node, TContext ctx)
            {
                this.owner.AfterChildrenAlterTableStatement(node, ctx);
            }

            protected override void EnterNode(SqlAlterTableStatement node, TContext ctx)
            {
                this.owner.EnterNodeAlterTableStatement(node, ctx);
            }

            protected override void ExitNode(SqlAlterTableStatement node, TContext ctx)
            {
                this.owner.ExitNodeAlterTableStatement(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlAlterViewStatement nodes. It follows the same pattern as the ALTER TABLE
        /// delegate, with provider methods named AlterViewStatement.
        /// </summary>
        private class AlterViewStatementDelegate : AstDelegate<SqlAlterViewStatement, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public AlterViewStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlAlterViewStatement node, TContext ctx)
            {
                this.owner.VisitAlterViewStatement(node, ctx);
            }

            protected override void BeforeChildren(SqlAlterViewStatement node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterViewStatement(node, ctx);
            }

            /// <summary>
            /// After-children hook for view statements. A provider that gathers data from the
            /// children can finish its work here, because the context passed is the same object
            /// seen in BeforeChildren.
            /// </summary>
            protected override void AfterChildren(SqlAlterViewStatement node, TContext ctx)
            {
                this.owner.AfterChildrenAlterViewStatement(node, ctx);
            }

            protected override void EnterNode(SqlAlterViewStatement node, TContext ctx)
            {
                this.owner.EnterNodeAlterViewStatement(node, ctx);
            }

            protected override void ExitNode(SqlAlterViewStatement node, TContext ctx)
            {
                this.owner.ExitNodeAlterViewStatement(node, ctx);
            }
        }

        /// <summary>
        /// Keyword delegates begin here. They handle single keyword or operator nodes, but are
        /// built the same way as the statement delegates, with all five hooks forwarded, so a
        /// provider can react to a keyword just as it does to a statement.
        /// </summary>
        private class ActionKeywordDelegate : AstDelegate<SqlActionKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public ActionKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards visits of SqlActionKeyword nodes to the provider.
            /// </summary>
            protected override void Visit(SqlActionKeyword node, TContext ctx)
            {
                this.owner.VisitActionKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlActionKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenActionKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlActionKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenActionKeyword(node, ctx);
            }

            protected override void EnterNode(SqlActionKeyword node, TContext ctx)
            {
                this.owner.EnterNodeActionKeyword(node, ctx);
            }

            protected override void ExitNode(SqlActionKeyword node, TContext ctx)
            {
                this.owner.ExitNodeActionKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlAlterActionKeyword nodes. This node type is distinct from SqlActionKeyword
        /// above and has its own provider methods, so overriding one handler does not affect the
        /// other.
        /// </summary>
        private class AlterActionKeywordDelegate : AstDelegate<SqlAlterActionKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public AlterActionKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlAlterActionKeyword node, TContext ctx)
            {
                this.owner.VisitAlterActionKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlAlterActionKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterActionKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlAlterActionKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenAlterActionKeyword(node, ctx);
            }

            protected override void EnterNode(SqlAlterActionKeyword node, TContext ctx)
            {
                this.owner.EnterNodeAlterActionKeyword(node, ctx);
            }

            protected override void ExitNode(SqlAlterActionKeyword node, TContext ctx)
            {
                this.owner.ExitNodeAlterActionKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlAlterModifyKeyword nodes to the provider's AlterModifyKeyword methods.
        /// </summary>
        private class AlterModifyKeywordDelegate : AstDelegate<SqlAlterModifyKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public AlterModifyKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards the visit with node and context unchanged.
            /// </summary>
            protected override void Visit(SqlAlterModifyKeyword node, TContext ctx)
            {
                this.owner.VisitAlterModifyKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlAlterModifyKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterModifyKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlAlterModifyKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenAlterModifyKeyword(node, ctx);
            }

            protected override void EnterNode(SqlAlterModifyKeyword node, TContext ctx)
            {
                this.owner.EnterNodeAlterModifyKeyword(node, ctx);
            }

            protected override void ExitNode(SqlAlterModifyKeyword node, TContext ctx)
            {
                this.owner.ExitNodeAlterModifyKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlAlterRenameElementKeyword nodes. It is separate from the AlterTableRename
        /// delegate, so a rename statement and this keyword node reach different provider methods.
        /// </summary>
        private class AlterRenameElementKeywordDelegate : AstDelegate<SqlAlterRenameElementKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public AlterRenameElementKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlAlterRenameElementKeyword node, TContext ctx)
            {
                this.owner.VisitAlterRenameElementKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlAlterRenameElementKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterRenameElementKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlAlterRenameElementKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenAlterRenameElementKeyword(node, ctx);
            }

            protected override void EnterNode(SqlAlterRenameElementKeyword node, TContext ctx)
            {
                this.owner.EnterNodeAlterRenameElementKeyword(node, ctx);
            }

            protected override void ExitNode(SqlAlterRenameElementKeyword node, TContext ctx)
            {
                this.owner.ExitNodeAlterRenameElementKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlAndKeyword nodes. SqlAndOrKeyword below has its own delegate, and the two
        /// types do not share provider methods.
        /// </summary>
        private class AndKeywordDelegate : AstDelegate<SqlAndKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public AndKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for AND keyword nodes, forwarded as received.
            /// </summary>
            protected override void Visit(SqlAndKeyword node, TContext ctx)
            {
                this.owner.VisitAndKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlAndKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenAndKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlAndKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenAndKeyword(node, ctx);
            }

            protected override void EnterNode(SqlAndKeyword node, TContext ctx)
            {
                this.owner.EnterNodeAndKeyword(node, ctx);
            }

            protected override void ExitNode(SqlAndKeyword node, TContext ctx)
            {
                this.owner.ExitNodeAndKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlAndOrKeyword nodes to the provider's AndOrKeyword methods.
        /// </summary>
        private class AndOrKeywordDelegate : AstDelegate<SqlAndOrKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public AndOrKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Single forwarding call. Any inspection of the node is done by the provider.
            /// </summary>
            protected override void Visit(SqlAndOrKeyword node, TContext ctx)
            {
                this.owner.VisitAndOrKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlAndOrKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenAndOrKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlAndOrKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenAndOrKeyword(node, ctx);
            }

            protected override void EnterNode(SqlAndOrKeyword node, TContext ctx)
            {
                this.owner.EnterNodeAndOrKeyword(node, ctx);
            }

            protected override void ExitNode(SqlAndOrKeyword node, TContext ctx)
            {
                this.owner.ExitNodeAndOrKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlAsIsKeyword nodes, forwarding all five hooks.
        /// </summary>
        private class AsIsKeywordDelegate : AstDelegate<SqlAsIsKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public AsIsKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlAsIsKeyword node, TContext ctx)
            {
                this.owner.VisitAsIsKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlAsIsKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenAsIsKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlAsIsKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenAsIsKeyword(node, ctx);
            }

            protected override void EnterNode(SqlAsIsKeyword node, TContext ctx)
            {
                this.owner.EnterNodeAsIsKeyword(node, ctx);
            }

            protected override void ExitNode(SqlAsIsKeyword node, TContext ctx)
            {
                this.owner.ExitNodeAsIsKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlAssignOperator nodes. It is an operator, not a keyword, but it is forwarded
        /// through the same five hooks.
        /// </summary>
        private class AssignOperatorDelegate : AstDelegate<SqlAssignOperator, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public AssignOperatorDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for assignment operators. The provider decides what, if anything, to record in
            /// ctx.
            /// </summary>
            protected override void Visit(SqlAssignOperator node, TContext ctx)
            {
                this.owner.VisitAssignOperator(node, ctx);
            }

            protected override void BeforeChildren(SqlAssignOperator node, TContext ctx)
            {
                this.owner.BeforeChildrenAssignOperator(node, ctx);
            }

            protected override void AfterChildren(SqlAssignOperator node, TContext ctx)
            {
                this.owner.AfterChildrenAssignOperator(node, ctx);
            }

            protected override void EnterNode(SqlAssignOperator node, TContext ctx)
            {
                this.owner.EnterNodeAssignOperator(node, ctx);
            }

            protected override void ExitNode(SqlAssignOperator node, TContext ctx)
            {
                this.owner.ExitNodeAssignOperator(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlBeginStartKeyword nodes to the provider's BeginStartKeyword methods.
        /// </summary>
        private class BeginStartKeywordDelegate : AstDelegate<SqlBeginStartKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public BeginStartKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlBeginStartKeyword node, TContext ctx)
            {
                this.owner.VisitBeginStartKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlBeginStartKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenBeginStartKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlBeginStartKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenBeginStartKeyword(node, ctx);
            }

            protected override void EnterNode(SqlBeginStartKeyword node, TContext ctx)
            {
                this.owner.EnterNodeBeginStartKeyword(node, ctx);
            }

            protected override void ExitNode(SqlBeginStartKeyword node, TContext ctx)
            {
                this.owner.ExitNodeBeginStartKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlBernoulliSystemKeyword nodes to the provider's BernoulliSystemKeyword methods.
        /// </summary>
        private class BernoulliSystemKeywordDelegate : AstDelegate<SqlBernoulliSystemKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public BernoulliSystemKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards the visit. Node type and method name stay in step because the provider
            /// method is named after the node class without its Sql prefix.
            /// </summary>
            protected override void Visit(SqlBernoulliSystemKeyword node, TContext ctx)
            {
                this.owner.VisitBernoulliSystemKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlBernoulliSystemKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenBernoulliSystemKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlBernoulliSystemKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenBernoulliSystemKeyword(node, ctx);
            }

            protected override void EnterNode(SqlBernoulliSystemKeyword node, TContext ctx)
            {
                this.owner.EnterNodeBernoulliSystemKeyword(node, ctx);
            }

            protected override void ExitNode(SqlBernoulliSystemKeyword node, TContext ctx)
            {
                this.owner.ExitNodeBernoulliSystemKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlCascadeRestrictKeyword nodes. Any choice between behaviours that depends on
        /// the node's content is left to the provider.
        /// </summary>
        private class CascadeRestrictKeywordDelegate : AstDelegate<SqlCascadeRestrictKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public CascadeRestrictKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit forwarded to VisitCascadeRestrictKeyword with the same node and context.
            /// </summary>
            protected override void Visit(SqlCascadeRestrictKeyword node, TContext ctx)
            {
                this.owner.VisitCascadeRestrictKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlCascadeRestrictKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenCascadeRestrictKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlCascadeRestrictKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenCascadeRestrictKeyword(node, ctx);
            }

            protected override void EnterNode(SqlCascadeRestrictKeyword node, TContext ctx)
            {
                this.owner.EnterNodeCascadeRestrictKeyword(node, ctx);
            }

            protected override void ExitNode(SqlCascadeRestrictKeyword node, TContext ctx)
            {
                this.owner.ExitNodeCascadeRestrictKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlCharCharacterKeyword nodes to the provider's CharCharacterKeyword methods.
        /// </summary>
        private class CharCharacterKeywordDelegate : AstDelegate<SqlCharCharacterKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public CharCharacterKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlCharCharacterKeyword node, TContext ctx)
            {
                this.owner.VisitCharCharacterKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlCharCharacterKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenCharCharacterKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlCharCharacterKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenCharCharacterKeyword(node, ctx);
            }

            protected override void EnterNode(SqlCharCharacterKeyword node, TContext ctx)
            {
                this.owner.EnterNodeCharCharacterKeyword(node, ctx);
            }

            protected override void ExitNode(SqlCharCharacterKeyword node, TContext ctx)
            {
                this.owner.ExitNodeCharCharacterKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlColumnKeyword nodes to the provider's ColumnKeyword methods.
        /// </summary>
        private class ColumnKeywordDelegate : AstDelegate<SqlColumnKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public ColumnKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwarded unchanged. Column keyword nodes get no special handling in the delegate.
            /// </summary>
            protected override void Visit(SqlColumnKeyword node, TContext ctx)
            {
                this.owner.VisitColumnKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlColumnKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenColumnKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlColumnKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenColumnKeyword(node, ctx);
            }

            protected override void EnterNode(SqlColumnKeyword node, TContext ctx)
            {
                this.owner.EnterNodeColumnKeyword(node, ctx);
            }

            protected override void ExitNode(SqlColumnKeyword node, TContext ctx)
            {
                this.owner.ExitNodeColumnKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlComputationalOperationKeyword nodes to the provider's
        /// ComputationalOperationKeyword methods.
        /// </summary>
        private class ComputationalOperationKeywordDelegate : AstDelegate<SqlComputationalOperationKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public ComputationalOperationKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for computational operation keywords, passed through to the provider.
            /// </summary>
            protected override void Visit(SqlComputationalOperationKeyword node, TContext ctx)
            {
                this.owner.VisitComputationalOperationKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlComputationalOperationKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenComputationalOperationKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlComputationalOperationKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenComputationalOperationKeyword(node, ctx);
            }

            protected override void EnterNode(SqlComputationalOperationKeyword node, TContext ctx)
            {
                this.owner.EnterNodeComputationalOperationKeyword(node, ctx);
            }

            protected override void ExitNode(SqlComputationalOperationKeyword node, TContext ctx)
            {
                this.owner.ExitNodeComputationalOperationKeyword(node, ctx);
            }
        }

        private partial class ConditionalUnconditionalKeywordDelegate : AstDelegate<SqlConditionalUnconditionalKeyword, TContext>
        {
            /// <summary>
            /// Provider for the conditional and unconditional keyword hooks. Like the other owner
            /// fields, it is readonly and set only by the constructor below.
            /// </summary>
            private readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// As in the other delegates, the request goes to the base class and the owner is
            /// stored for the forwarding calls.
            /// </summary>
            public ConditionalUnconditionalKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit forwarded to the provider's ConditionalUnconditionalKeyword handler.
            /// </summary>
            protected override void Visit(SqlConditionalUnconditionalKeyword node, TContext ctx)
            {
                this.owner.VisitConditionalUnconditionalKeyword(node, ctx);
            }

            /// <summary>
            /// Before-children hook for this keyword. It is forwarded like the others, so a
            /// provider override here runs with the same ctx that Visit received.
            /// </summary>
            protected override void BeforeChildren(SqlConditionalUnconditionalKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenConditionalUnconditionalKeyword(node, ctx);
            }
        }
        #endregion
    }
}
