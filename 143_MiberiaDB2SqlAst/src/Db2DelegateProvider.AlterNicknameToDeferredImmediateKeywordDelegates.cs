/*
 * Routes tree-walk callbacks for a set of Db2 statement, clause, keyword and operator node types
 * to methods on the enclosing Db2DelegateProvider that are named after each node type. Each nested
 * delegate is bound to one node type through AstDelegate<TNode, TContext> and overrides five
 * hooks: Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode. Every override hands the
 * node and the context on unchanged to the matching owner method, for example
 * VisitForeignKeyClause or ExitNodeCodeunitsKeyword. The delegates keep no state besides the owner
 * reference they call through, so all behaviour and any shared state sit in the provider and in
 * the TContext value passed to every call. The base type decides when the hooks fire and in what
 * order, not this code.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using static Zenletia.Common.Tools.DelegateProviderBase;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
    public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {

        private partial class AlterNicknameStatementDelegate : AstDelegate<Db2AlterNicknameStatement, TContext>
        {
            /// <summary>
            /// Passes the Visit hook for a Db2AlterNicknameStatement to the provider's
            /// VisitAlterNicknameStatement. The node arrives already typed by the generic base, so
            /// the provider method gets the concrete type and needs no cast.
            /// </summary>
            protected override void Visit(Db2AlterNicknameStatement node, TContext ctx)
            {
                owner.VisitAlterNicknameStatement(node, ctx);
            }
            /// <summary>
            /// Forwards to BeforeChildrenAlterNicknameStatement. ctx is handed on as received, so
            /// the provider works on the same context object that the traversal supplied to this
            /// hook.
            /// </summary>
            protected override void BeforeChildren(Db2AlterNicknameStatement node, TContext ctx)
            {
                owner.BeforeChildrenAlterNicknameStatement(node, ctx);
            }
            /// <summary>
            /// The AfterChildren counterpart forwards to AfterChildrenAlterNicknameStatement. Work
            /// that depends on the children being processed belongs in that provider method, not
            /// here.
            /// </summary>
            protected override void AfterChildren(Db2AlterNicknameStatement node, TContext ctx)
            {
                owner.AfterChildrenAlterNicknameStatement(node, ctx);
            }
            /// <summary>
            /// EnterNode and ExitNode forward to their own provider methods, separate from
            /// BeforeChildren and AfterChildren. A subclass can therefore hook each of the five
            /// points for this node type on its own.
            /// </summary>
            protected override void EnterNode(Db2AlterNicknameStatement node, TContext ctx)
            {
                owner.EnterNodeAlterNicknameStatement(node, ctx);
            }
            protected override void ExitNode(Db2AlterNicknameStatement node, TContext ctx)
            {
                owner.ExitNodeAlterNicknameStatement(node, ctx);
            }
        }


        /// <summary>
        /// Delegate for Db2CheckOrConstraintClause nodes. It binds that node type to the provider's
        /// CheckOrConstraintClause method family, and each of its five overrides makes exactly one
        /// owner call with the same arguments.
        /// </summary>
        private class CheckOrConstraintClauseDelegate : AstDelegate<Db2CheckOrConstraintClause, TContext>
        {
            /// <summary>
            /// The provider whose methods every hook calls. It is readonly, so it is fixed for the
            /// delegate's lifetime, and one delegate instance always reports to one provider.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes to the AstDelegate base constructor, which runs before this body
            /// assigns owner. A hook called from inside the base constructor would therefore still
            /// see owner as null.
            /// </summary>
            public CheckOrConstraintClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit forwards to VisitCheckOrConstraintClause with no filtering. Every node this
            /// delegate receives reaches the provider.
            /// </summary>
            protected override void Visit(Db2CheckOrConstraintClause node, TContext ctx)
            {
                owner.VisitCheckOrConstraintClause(node, ctx);
            }
            protected override void BeforeChildren(Db2CheckOrConstraintClause node, TContext ctx)
            {
                owner.BeforeChildrenCheckOrConstraintClause(node, ctx);
            }
            protected override void AfterChildren(Db2CheckOrConstraintClause node, TContext ctx)
            {
                owner.AfterChildrenCheckOrConstraintClause(node, ctx);
            }
            protected override void EnterNode(Db2CheckOrConstraintClause node, TContext ctx)
            {
                owner.EnterNodeCheckOrConstraintClause(node, ctx);
            }
            protected override void ExitNode(Db2CheckOrConstraintClause node, TContext ctx)
            {
                owner.ExitNodeCheckOrConstraintClause(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2ForeignKeyClause nodes. It has the same shape as the others: one owner
        /// field, one constructor and five single-line forwards to the ForeignKeyClause-named
        /// provider methods.
        /// </summary>
        private class ForeignKeyClauseDelegate : AstDelegate<Db2ForeignKeyClause, TContext>
        {
            /// <summary>
            /// Set once by the constructor and used by all five hooks. A null owner passed in is
            /// not checked here and would only fail when a hook dereferences it.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            public ForeignKeyClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwards the foreign-key clause node to VisitForeignKeyClause. The delegate returns
            /// nothing, so any result must be recorded by the provider, for example in ctx.
            /// </summary>
            protected override void Visit(Db2ForeignKeyClause node, TContext ctx)
            {
                owner.VisitForeignKeyClause(node, ctx);
            }
            protected override void BeforeChildren(Db2ForeignKeyClause node, TContext ctx)
            {
                owner.BeforeChildrenForeignKeyClause(node, ctx);
            }
            protected override void AfterChildren(Db2ForeignKeyClause node, TContext ctx)
            {
                owner.AfterChildrenForeignKeyClause(node, ctx);
            }
            protected override void EnterNode(Db2ForeignKeyClause node, TContext ctx)
            {
                owner.EnterNodeForeignKeyClause(node, ctx);
            }
            /// <summary>
            /// ExitNode for this node type goes to ExitNodeForeignKeyClause. It is the last of the
            /// five overrides in source order, but the base type decides the calling order.
            /// </summary>
            protected override void ExitNode(Db2ForeignKeyClause node, TContext ctx)
            {
                owner.ExitNodeForeignKeyClause(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2AlterNicknameOption nodes. Its calls go to the AlterNicknameOption
        /// provider methods, which are separate from the AlterNicknameStatement and
        /// AlterNicknameOptionClause families, so each level can be handled on its own.
        /// </summary>
        private class AlterNicknameOptionDelegate : AstDelegate<Db2AlterNicknameOption, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            /// <summary>
            /// As a nested class it can call the provider's members whatever their access level.
            /// The owner reference is the only thing it needs besides the request for the base.
            /// </summary>
            public AlterNicknameOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Sends the option node to VisitAlterNicknameOption. The node and ctx are not changed
            /// on the way.
            /// </summary>
            protected override void Visit(Db2AlterNicknameOption node, TContext ctx)
            {
                owner.VisitAlterNicknameOption(node, ctx);
            }
            protected override void BeforeChildren(Db2AlterNicknameOption node, TContext ctx)
            {
                owner.BeforeChildrenAlterNicknameOption(node, ctx);
            }
            protected override void AfterChildren(Db2AlterNicknameOption node, TContext ctx)
            {
                owner.AfterChildrenAlterNicknameOption(node, ctx);
            }
            protected override void EnterNode(Db2AlterNicknameOption node, TContext ctx)
            {
                owner.EnterNodeAlterNicknameOption(node, ctx);
            }
            protected override void ExitNode(Db2AlterNicknameOption node, TContext ctx)
            {
                owner.ExitNodeAlterNicknameOption(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2AlterNicknameOptionClause nodes. It pairs that node type with the
        /// AlterNicknameOptionClause methods on the provider.
        /// </summary>
        private class AlterNicknameOptionClauseDelegate : AstDelegate<Db2AlterNicknameOptionClause, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public AlterNicknameOptionClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit for the option clause forwards directly to VisitAlterNicknameOptionClause.
            /// </summary>
            protected override void Visit(Db2AlterNicknameOptionClause node, TContext ctx)
            {
                owner.VisitAlterNicknameOptionClause(node, ctx);
            }
            /// <summary>
            /// BeforeChildren forwards to BeforeChildrenAlterNicknameOptionClause. Preparation that
            /// the clause's children depend on would go in that provider method.
            /// </summary>
            protected override void BeforeChildren(Db2AlterNicknameOptionClause node, TContext ctx)
            {
                owner.BeforeChildrenAlterNicknameOptionClause(node, ctx);
            }
            protected override void AfterChildren(Db2AlterNicknameOptionClause node, TContext ctx)
            {
                owner.AfterChildrenAlterNicknameOptionClause(node, ctx);
            }
            protected override void EnterNode(Db2AlterNicknameOptionClause node, TContext ctx)
            {
                owner.EnterNodeAlterNicknameOptionClause(node, ctx);
            }
            protected override void ExitNode(Db2AlterNicknameOptionClause node, TContext ctx)
            {
                owner.ExitNodeAlterNicknameOptionClause(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2ActivateDeactivateKeyword nodes. Like every keyword delegate here, it
        /// only relays and does not look at the node's contents.
        /// </summary>
        private class ActivateDeactivateKeywordDelegate : AstDelegate<Db2ActivateDeactivateKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public ActivateDeactivateKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwards to VisitActivateDeactivateKeyword. Which keyword the node holds is left for
            /// the provider to read.
            /// </summary>
            protected override void Visit(Db2ActivateDeactivateKeyword node, TContext ctx)
            {
                owner.VisitActivateDeactivateKeyword(node, ctx);
            }
            protected override void BeforeChildren(Db2ActivateDeactivateKeyword node, TContext ctx)
            {
                owner.BeforeChildrenActivateDeactivateKeyword(node, ctx);
            }
            protected override void AfterChildren(Db2ActivateDeactivateKeyword node, TContext ctx)
            {
                owner.AfterChildrenActivateDeactivateKeyword(node, ctx);
            }
            /// <summary>
            /// EnterNode forwards to EnterNodeActivateDeactivateKeyword. This is the only link from
            /// the traversal to that provider method for this node type.
            /// </summary>
            protected override void EnterNode(Db2ActivateDeactivateKeyword node, TContext ctx)
            {
                owner.EnterNodeActivateDeactivateKeyword(node, ctx);
            }
            protected override void ExitNode(Db2ActivateDeactivateKeyword node, TContext ctx)
            {
                owner.ExitNodeActivateDeactivateKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2AddSetDropKeyword nodes. It maps the five hooks onto the
        /// AddSetDropKeyword provider methods.
        /// </summary>
        private class AddSetDropKeywordDelegate : AstDelegate<Db2AddSetDropKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public AddSetDropKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit forwards to VisitAddSetDropKeyword, passing the node as its concrete type.
            /// </summary>
            protected override void Visit(Db2AddSetDropKeyword node, TContext ctx)
            {
                owner.VisitAddSetDropKeyword(node, ctx);
            }
            protected override void BeforeChildren(Db2AddSetDropKeyword node, TContext ctx)
            {
                owner.BeforeChildrenAddSetDropKeyword(node, ctx);
            }
            protected override void AfterChildren(Db2AddSetDropKeyword node, TContext ctx)
            {
                owner.AfterChildrenAddSetDropKeyword(node, ctx);
            }
            protected override void EnterNode(Db2AddSetDropKeyword node, TContext ctx)
            {
                owner.EnterNodeAddSetDropKeyword(node, ctx);
            }
            /// <summary>
            /// ExitNode forwards to ExitNodeAddSetDropKeyword. Cleanup of any per-node state kept
            /// in ctx fits in that provider method.
            /// </summary>
            protected override void ExitNode(Db2AddSetDropKeyword node, TContext ctx)
            {
                owner.ExitNodeAddSetDropKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2AllowDisallowKeyword nodes. It is a one-to-one relay to the
        /// AllowDisallowKeyword methods.
        /// </summary>
        private class AllowDisallowKeywordDelegate : AstDelegate<Db2AllowDisallowKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public AllowDisallowKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwards to VisitAllowDisallowKeyword. Renaming that provider method means changing
            /// this call to match.
            /// </summary>
            protected override void Visit(Db2AllowDisallowKeyword node, TContext ctx)
            {
                owner.VisitAllowDisallowKeyword(node, ctx);
            }
            protected override void BeforeChildren(Db2AllowDisallowKeyword node, TContext ctx)
            {
                owner.BeforeChildrenAllowDisallowKeyword(node, ctx);
            }
            protected override void AfterChildren(Db2AllowDisallowKeyword node, TContext ctx)
            {
                owner.AfterChildrenAllowDisallowKeyword(node, ctx);
            }
            protected override void EnterNode(Db2AllowDisallowKeyword node, TContext ctx)
            {
                owner.EnterNodeAllowDisallowKeyword(node, ctx);
            }
            protected override void ExitNode(Db2AllowDisallowKeyword node, TContext ctx)
            {
                owner.ExitNodeAllowDisallowKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2AscDescRandomKeyword nodes. It binds them to the AscDescRandomKeyword
        /// provider methods.
        /// </summary>
        private class AscDescRandomKeywordDelegate : AstDelegate<Db2AscDescRandomKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public AscDescRandomKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit relays the keyword node to VisitAscDescRandomKeyword. The delegate makes no
            /// choice between the keyword's forms.
            /// </summary>
            protected override void Visit(Db2AscDescRandomKeyword node, TContext ctx)
            {
                owner.VisitAscDescRandomKeyword(node, ctx);
            }
            protected override void BeforeChildren(Db2AscDescRandomKeyword node, TContext ctx)
            {
                owner.BeforeChildrenAscDescRandomKeyword(node, ctx);
            }
            protected override void AfterChildren(Db2AscDescRandomKeyword node, TContext ctx)
            {
                owner.AfterChildrenAscDescRandomKeyword(node, ctx);
            }
            protected override void EnterNode(Db2AscDescRandomKeyword node, TContext ctx)
            {
                owner.EnterNodeAscDescRandomKeyword(node, ctx);
            }
            /// <summary>
            /// ExitNode relays to ExitNodeAscDescRandomKeyword with the same node and context that
            /// EnterNode received for this node.
            /// </summary>
            protected override void ExitNode(Db2AscDescRandomKeyword node, TContext ctx)
            {
                owner.ExitNodeAscDescRandomKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2BeginEndKeyword nodes. All five of its hooks go to the
        /// BeginEndKeyword-named provider methods.
        /// </summary>
        private class BeginEndKeywordDelegate : AstDelegate<Db2BeginEndKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public BeginEndKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwards to VisitBeginEndKeyword unchanged.
            /// </summary>
            protected override void Visit(Db2BeginEndKeyword node, TContext ctx)
            {
                owner.VisitBeginEndKeyword(node, ctx);
            }
            protected override void BeforeChildren(Db2BeginEndKeyword node, TContext ctx)
            {
                owner.BeforeChildrenBeginEndKeyword(node, ctx);
            }
            protected override void AfterChildren(Db2BeginEndKeyword node, TContext ctx)
            {
                owner.AfterChildrenBeginEndKeyword(node, ctx);
            }
            protected override void EnterNode(Db2BeginEndKeyword node, TContext ctx)
            {
                owner.EnterNodeBeginEndKeyword(node, ctx);
            }
            protected override void ExitNode(Db2BeginEndKeyword node, TContext ctx)
            {
                owner.ExitNodeBeginEndKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2BoolStyleKeyword nodes. It relays to the BoolStyleKeyword provider
        /// methods.
        /// </summary>
        private class BoolStyleKeywordDelegate : AstDelegate<Db2BoolStyleKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public BoolStyleKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit goes straight to VisitBoolStyleKeyword. The node's value is interpreted only
            /// by the provider.
            /// </summary>
            protected override void Visit(Db2BoolStyleKeyword node, TContext ctx)
            {
                owner.VisitBoolStyleKeyword(node, ctx);
            }
            protected override void BeforeChildren(Db2BoolStyleKeyword node, TContext ctx)
            {
                owner.BeforeChildrenBoolStyleKeyword(node, ctx);
            }
            protected override void AfterChildren(Db2BoolStyleKeyword node, TContext ctx)
            {
                owner.AfterChildrenBoolStyleKeyword(node, ctx);
            }
            protected override void EnterNode(Db2BoolStyleKeyword node, TContext ctx)
            {
                owner.EnterNodeBoolStyleKeyword(node, ctx);
            }
            protected override void ExitNode(Db2BoolStyleKeyword node, TContext ctx)
            {
                owner.ExitNodeBoolStyleKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2ByOnKeyword nodes. Its forwards target the ByOnKeyword family on the
        /// provider.
        /// </summary>
        private class ByOnKeywordDelegate : AstDelegate<Db2ByOnKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public ByOnKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwards to VisitByOnKeyword.
            /// </summary>
            protected override void Visit(Db2ByOnKeyword node, TContext ctx)
            {
                owner.VisitByOnKeyword(node, ctx);
            }
            protected override void BeforeChildren(Db2ByOnKeyword node, TContext ctx)
            {
                owner.BeforeChildrenByOnKeyword(node, ctx);
            }
            protected override void AfterChildren(Db2ByOnKeyword node, TContext ctx)
            {
                owner.AfterChildrenByOnKeyword(node, ctx);
            }
            protected override void EnterNode(Db2ByOnKeyword node, TContext ctx)
            {
                owner.EnterNodeByOnKeyword(node, ctx);
            }
            protected override void ExitNode(Db2ByOnKeyword node, TContext ctx)
            {
                owner.ExitNodeByOnKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2CallerClientKeyword nodes. It relays each hook to the
        /// CallerClientKeyword methods of the owner.
        /// </summary>
        private class CallerClientKeywordDelegate : AstDelegate<Db2CallerClientKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public CallerClientKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit relays to VisitCallerClientKeyword. The typed node parameter keeps callers
            /// from passing another node type.
            /// </summary>
            protected override void Visit(Db2CallerClientKeyword node, TContext ctx)
            {
                owner.VisitCallerClientKeyword(node, ctx);
            }
            protected override void BeforeChildren(Db2CallerClientKeyword node, TContext ctx)
            {
                owner.BeforeChildrenCallerClientKeyword(node, ctx);
            }
            protected override void AfterChildren(Db2CallerClientKeyword node, TContext ctx)
            {
                owner.AfterChildrenCallerClientKeyword(node, ctx);
            }
            protected override void EnterNode(Db2CallerClientKeyword node, TContext ctx)
            {
                owner.EnterNodeCallerClientKeyword(node, ctx);
            }
            protected override void ExitNode(Db2CallerClientKeyword node, TContext ctx)
            {
                owner.ExitNodeCallerClientKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2CcsiClauseKeywordValue nodes. Despite the Value suffix, it is handled
        /// exactly like the keyword delegates and forwards to the CcsiClauseKeywordValue methods.
        /// </summary>
        private class CcsiClauseKeywordValueDelegate : AstDelegate<Db2CcsiClauseKeywordValue, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public CcsiClauseKeywordValueDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwards to VisitCcsiClauseKeywordValue.
            /// </summary>
            protected override void Visit(Db2CcsiClauseKeywordValue node, TContext ctx)
            {
                owner.VisitCcsiClauseKeywordValue(node, ctx);
            }
            protected override void BeforeChildren(Db2CcsiClauseKeywordValue node, TContext ctx)
            {
                owner.BeforeChildrenCcsiClauseKeywordValue(node, ctx);
            }
            protected override void AfterChildren(Db2CcsiClauseKeywordValue node, TContext ctx)
            {
                owner.AfterChildrenCcsiClauseKeywordValue(node, ctx);
            }
            protected override void EnterNode(Db2CcsiClauseKeywordValue node, TContext ctx)
            {
                owner.EnterNodeCcsiClauseKeywordValue(node, ctx);
            }
            protected override void ExitNode(Db2CcsiClauseKeywordValue node, TContext ctx)
            {
                owner.ExitNodeCcsiClauseKeywordValue(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2ChangedAllKeyword nodes. It maps them to the ChangedAllKeyword provider
        /// methods.
        /// </summary>
        private class ChangedAllKeywordDelegate : AstDelegate<Db2ChangedAllKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public ChangedAllKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit forwards to VisitChangedAllKeyword with the node and ctx as given.
            /// </summary>
            protected override void Visit(Db2ChangedAllKeyword node, TContext ctx)
            {
                owner.VisitChangedAllKeyword(node, ctx);
            }
            protected override void BeforeChildren(Db2ChangedAllKeyword node, TContext ctx)
            {
                owner.BeforeChildrenChangedAllKeyword(node, ctx);
            }
            protected override void AfterChildren(Db2ChangedAllKeyword node, TContext ctx)
            {
                owner.AfterChildrenChangedAllKeyword(node, ctx);
            }
            protected override void EnterNode(Db2ChangedAllKeyword node, TContext ctx)
            {
                owner.EnterNodeChangedAllKeyword(node, ctx);
            }
            protected override void ExitNode(Db2ChangedAllKeyword node, TContext ctx)
            {
                owner.ExitNodeChangedAllKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2CharCharacterIntIntegerKeyword nodes. Its long name only has to match
        /// the generated provider method names, such as VisitCharCharacterIntIntegerKeyword.
        /// </summary>
        private class CharCharacterIntIntegerKeywordDelegate : AstDelegate<Db2CharCharacterIntIntegerKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public CharCharacterIntIntegerKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwards the node to VisitCharCharacterIntIntegerKeyword.
            /// </summary>
            protected override void Visit(Db2CharCharacterIntIntegerKeyword node, TContext ctx)
            {
                owner.VisitCharCharacterIntIntegerKeyword(node, ctx);
            }
            protected override void BeforeChildren(Db2CharCharacterIntIntegerKeyword node, TContext ctx)
            {
                owner.BeforeChildrenCharCharacterIntIntegerKeyword(node, ctx);
            }
            protected override void AfterChildren(Db2CharCharacterIntIntegerKeyword node, TContext ctx)
            {
                owner.AfterChildrenCharCharacterIntIntegerKeyword(node, ctx);
            }
            protected override void EnterNode(Db2CharCharacterIntIntegerKeyword node, TContext ctx)
            {
                owner.EnterNodeCharCharacterIntIntegerKeyword(node, ctx);
            }
            protected override void ExitNode(Db2CharCharacterIntIntegerKeyword node, TContext ctx)
            {
                owner.ExitNodeCharCharacterIntIntegerKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2CheckConstraintKeyword nodes. This family is separate from the
        /// CheckOrConstraintClause family above, so a keyword node and a clause node reach
        /// different provider methods.
        /// </summary>
        private class CheckConstraintKeywordDelegate : AstDelegate<Db2CheckConstraintKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public CheckConstraintKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwards to VisitCheckConstraintKeyword.
            /// </summary>
            protected override void Visit(Db2CheckConstraintKeyword node, TContext ctx)
            {
                owner.VisitCheckConstraintKeyword(node, ctx);
            }
            protected override void BeforeChildren(Db2CheckConstraintKeyword node, TContext ctx)
            {
                owner.BeforeChildrenCheckConstraintKeyword(node, ctx);
            }
            protected override void AfterChildren(Db2CheckConstraintKeyword node, TContext ctx)
            {
                owner.AfterChildrenCheckConstraintKeyword(node, ctx);
            }
            protected override void EnterNode(Db2CheckConstraintKeyword node, TContext ctx)
            {
                owner.EnterNodeCheckConstraintKeyword(node, ctx);
            }
            protected override void ExitNode(Db2CheckConstraintKeyword node, TContext ctx)
            {
                owner.ExitNodeCheckConstraintKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2ClientKeywordValue nodes. It relays to the ClientKeywordValue provider
        /// methods.
        /// </summary>
        private class ClientKeywordValueDelegate : AstDelegate<Db2ClientKeywordValue, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public ClientKeywordValueDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit relays to VisitClientKeywordValue.
            /// </summary>
            protected override void Visit(Db2ClientKeywordValue node, TContext ctx)
            {
                owner.VisitClientKeywordValue(node, ctx);
            }
            protected override void BeforeChildren(Db2ClientKeywordValue node, TContext ctx)
            {
                owner.BeforeChildrenClientKeywordValue(node, ctx);
            }
            protected override void AfterChildren(Db2ClientKeywordValue node, TContext ctx)
            {
                owner.AfterChildrenClientKeywordValue(node, ctx);
            }
            protected override void EnterNode(Db2ClientKeywordValue node, TContext ctx)
            {
                owner.EnterNodeClientKeywordValue(node, ctx);
            }
            protected override void ExitNode(Db2ClientKeywordValue node, TContext ctx)
            {
                owner.ExitNodeClientKeywordValue(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2CodeunitsKeyword nodes. It binds them to the CodeunitsKeyword method
        /// family.
        /// </summary>
        private class CodeunitsKeywordDelegate : AstDelegate<Db2CodeunitsKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public CodeunitsKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwards to VisitCodeunitsKeyword.
            /// </summary>
            protected override void Visit(Db2CodeunitsKeyword node, TContext ctx)
            {
                owner.VisitCodeunitsKeyword(node, ctx);
            }
            protected override void BeforeChildren(Db2CodeunitsKeyword node, TContext ctx)
            {
                owner.BeforeChildrenCodeunitsKeyword(node, ctx);
            }
            protected override void AfterChildren(Db2CodeunitsKeyword node, TContext ctx)
            {
                owner.AfterChildrenCodeunitsKeyword(node, ctx);
            }
            protected override void EnterNode(Db2CodeunitsKeyword node, TContext ctx)
            {
                owner.EnterNodeCodeunitsKeyword(node, ctx);
            }
            protected override void ExitNode(Db2CodeunitsKeyword node, TContext ctx)
            {
                owner.ExitNodeCodeunitsKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2ComparisonOperator nodes. It is the only operator type among these
        /// delegates but uses the same five-hook forwarding, to the ComparisonOperator methods.
        /// </summary>
        private class ComparisonOperatorDelegate : AstDelegate<Db2ComparisonOperator, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public ComparisonOperatorDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit forwards to VisitComparisonOperator. Reading which operator the node holds is
            /// up to the provider.
            /// </summary>
            protected override void Visit(Db2ComparisonOperator node, TContext ctx)
            {
                owner.VisitComparisonOperator(node, ctx);
            }
            protected override void BeforeChildren(Db2ComparisonOperator node, TContext ctx)
            {
                owner.BeforeChildrenComparisonOperator(node, ctx);
            }
            protected override void AfterChildren(Db2ComparisonOperator node, TContext ctx)
            {
                owner.AfterChildrenComparisonOperator(node, ctx);
            }
            protected override void EnterNode(Db2ComparisonOperator node, TContext ctx)
            {
                owner.EnterNodeComparisonOperator(node, ctx);
            }
            protected override void ExitNode(Db2ComparisonOperator node, TContext ctx)
            {
                owner.ExitNodeComparisonOperator(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2CompressOptionKeyword nodes. It relays to the CompressOptionKeyword
        /// provider methods.
        /// </summary>
        private class CompressOptionKeywordDelegate : AstDelegate<Db2CompressOptionKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public CompressOptionKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwards to VisitCompressOptionKeyword.
            /// </summary>
            protected override void Visit(Db2CompressOptionKeyword node, TContext ctx)
            {
                owner.VisitCompressOptionKeyword(node, ctx);
            }
            protected override void BeforeChildren(Db2CompressOptionKeyword node, TContext ctx)
            {
                owner.BeforeChildrenCompressOptionKeyword(node, ctx);
            }
            protected override void AfterChildren(Db2CompressOptionKeyword node, TContext ctx)
            {
                owner.AfterChildrenCompressOptionKeyword(node, ctx);
            }
            protected override void EnterNode(Db2CompressOptionKeyword node, TContext ctx)
            {
                owner.EnterNodeCompressOptionKeyword(node, ctx);
            }
            protected override void ExitNode(Db2CompressOptionKeyword node, TContext ctx)
            {
                owner.ExitNodeCompressOptionKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2ConditionInformationKeyword nodes. It maps the hooks onto the
        /// ConditionInformationKeyword family.
        /// </summary>
        private class ConditionInformationKeywordDelegate : AstDelegate<Db2ConditionInformationKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public ConditionInformationKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit forwards to VisitConditionInformationKeyword.
            /// </summary>
            protected override void Visit(Db2ConditionInformationKeyword node, TContext ctx)
            {
                owner.VisitConditionInformationKeyword(node, ctx);
            }
            protected override void BeforeChildren(Db2ConditionInformationKeyword node, TContext ctx)
            {
                owner.BeforeChildrenConditionInformationKeyword(node, ctx);
            }
            protected override void AfterChildren(Db2ConditionInformationKeyword node, TContext ctx)
            {
                owner.AfterChildrenConditionInformationKeyword(node, ctx);
            }
            protected override void EnterNode(Db2ConditionInformationKeyword node, TContext ctx)
            {
                owner.EnterNodeConditionInformationKeyword(node, ctx);
            }
            protected override void ExitNode(Db2ConditionInformationKeyword node, TContext ctx)
            {
                owner.ExitNodeConditionInformationKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2CurrentClientKeywordValue nodes. It is kept apart from
        /// ClientKeywordValueDelegate, so the two node types reach different provider methods.
        /// </summary>
        private class CurrentClientKeywordValueDelegate : AstDelegate<Db2CurrentClientKeywordValue, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public CurrentClientKeywordValueDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwards to VisitCurrentClientKeywordValue.
            /// </summary>
            protected override void Visit(Db2CurrentClientKeywordValue node, TContext ctx)
            {
                owner.VisitCurrentClientKeywordValue(node, ctx);
            }
            protected override void BeforeChildren(Db2CurrentClientKeywordValue node, TContext ctx)
            {
                owner.BeforeChildrenCurrentClientKeywordValue(node, ctx);
            }
            protected override void AfterChildren(Db2CurrentClientKeywordValue node, TContext ctx)
            {
                owner.AfterChildrenCurrentClientKeywordValue(node, ctx);
            }
            protected override void EnterNode(Db2CurrentClientKeywordValue node, TContext ctx)
            {
                owner.EnterNodeCurrentClientKeywordValue(node, ctx);
            }
            protected override void ExitNode(Db2CurrentClientKeywordValue node, TContext ctx)
            {
                owner.ExitNodeCurrentClientKeywordValue(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2DateTimeSpecialRegisterKeyword nodes. It relays to the
        /// DateTimeSpecialRegisterKeyword provider methods.
        /// </summary>
        private class DateTimeSpecialRegisterKeywordDelegate : AstDelegate<Db2DateTimeSpecialRegisterKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public DateTimeSpecialRegisterKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit forwards to VisitDateTimeSpecialRegisterKeyword with the typed node.
            /// </summary>
            protected override void Visit(Db2DateTimeSpecialRegisterKeyword node, TContext ctx)
            {
                owner.VisitDateTimeSpecialRegisterKeyword(node, ctx);
            }
            protected override void BeforeChildren(Db2DateTimeSpecialRegisterKeyword node, TContext ctx)
            {
                owner.BeforeChildrenDateTimeSpecialRegisterKeyword(node, ctx);
            }
            protected override void AfterChildren(Db2DateTimeSpecialRegisterKeyword node, TContext ctx)
            {
                owner.AfterChildrenDateTimeSpecialRegisterKeyword(node, ctx);
            }
            protected override void EnterNode(Db2DateTimeSpecialRegisterKeyword node, TContext ctx)
            {
                owner.EnterNodeDateTimeSpecialRegisterKeyword(node, ctx);
            }
            protected override void ExitNode(Db2DateTimeSpecialRegisterKeyword node, TContext ctx)
            {
                owner.ExitNodeDateTimeSpecialRegisterKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2DefaultConstantKeyword nodes. It maps them to the DefaultConstantKeyword
        /// provider methods.
        /// </summary>
        private class DefaultConstantKeywordDelegate : AstDelegate<Db2DefaultConstantKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public DefaultConstantKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwards to VisitDefaultConstantKeyword.
            /// </summary>
            protected override void Visit(Db2DefaultConstantKeyword node, TContext ctx)
            {
                owner.VisitDefaultConstantKeyword(node, ctx);
            }
            protected override void BeforeChildren(Db2DefaultConstantKeyword node, TContext ctx)
            {
                owner.BeforeChildrenDefaultConstantKeyword(node, ctx);
            }
            protected override void AfterChildren(Db2DefaultConstantKeyword node, TContext ctx)
            {
                owner.AfterChildrenDefaultConstantKeyword(node, ctx);
            }
            protected override void EnterNode(Db2DefaultConstantKeyword node, TContext ctx)
            {
                owner.EnterNodeDefaultConstantKeyword(node, ctx);
            }
            protected override void ExitNode(Db2DefaultConstantKeyword node, TContext ctx)
            {
                owner.ExitNodeDefaultConstantKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2DeferredImmediateKeyword nodes, the last binding here. Adding another
        /// node type means a new nested class of this same shape plus the five matching provider
        /// methods it calls.
        /// </summary>
        private class DeferredImmediateKeywordDelegate : AstDelegate<Db2DeferredImmediateKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider for the DeferredImmediateKeyword hooks. The request is only
            /// passed to the base type and is not kept here.
            /// </summary>
            public DeferredImmediateKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwards to VisitDeferredImmediateKeyword.
            /// </summary>
            protected override void Visit(Db2DeferredImmediateKeyword node, TContext ctx)
            {
                owner.VisitDeferredImmediateKeyword(node, ctx);
            }
            protected override void BeforeChildren(Db2DeferredImmediateKeyword node, TContext ctx)
            {
                owner.BeforeChildrenDeferredImmediateKeyword(node, ctx);
            }
            protected override void AfterChildren(Db2DeferredImmediateKeyword node, TContext ctx)
            {
                owner.AfterChildrenDeferredImmediateKeyword(node, ctx);
            }
            protected override void EnterNode(Db2DeferredImmediateKeyword node, TContext ctx)
            {
                owner.EnterNodeDeferredImmediateKeyword(node, ctx);
            }
            /// <summary>
            /// ExitNode relays to ExitNodeDeferredImmediateKeyword. This completes the five-way
            /// mapping for this node type.
            /// </summary>
            protected override void ExitNode(Db2DeferredImmediateKeyword node, TContext ctx)
            {
                owner.ExitNodeDeferredImmediateKeyword(node, ctx);
            }
        }

    }
}
