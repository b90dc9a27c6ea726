/*
 * Connects a set of RS SQL AST node types to per-type hook methods on the provider. Each nested
 * class derives from AstDelegate for one node type. In every class except
 * TruncateTablePrivilegeDelegate, each of the five hooks (Visit, BeforeChildren, AfterChildren,
 * EnterNode and ExitNode) forwards the node and context unchanged to one owner method. That
 * method's name is the hook name followed by the node type name without its RS prefix. The classes
 * keep no state except a readonly owner reference and the VisitorRequest handed to the base
 * constructor. When and in what order hooks fire is decided by AstDelegate, and what happens for a
 * node lives in the owner's methods.
 */
namespace Miberia.RS.Sql.Ast;

using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

public abstract partial class RSDelegateProvider<TContext> : Miberia.Pg.Sql.Ast.PgDelegateProvider<TContext>
{
    private partial class ViaCatalogOptionDelegate : AstDelegate<RSViaCatalogOption, TContext>
    {
        /// <summary>
        /// Passes the RSViaCatalogOption node and the context to the owner as they arrive. Like
        /// every hook in this class, it returns nothing and adds no logic, so any exception thrown
        /// by the owner's method reaches whatever invoked the delegate.
        /// </summary>
        protected override void Visit(RSViaCatalogOption node, TContext ctx)
        {
            owner.VisitViaCatalogOption(node, ctx);
        }

        /// <summary>
        /// This override does not visit children and does not decide whether they are visited. It
        /// only hands the node and ctx to the owner's BeforeChildren method for this node type.
        /// </summary>
        protected override void BeforeChildren(RSViaCatalogOption node, TContext ctx)
        {
            owner.BeforeChildrenViaCatalogOption(node, ctx);
        }

        /// <summary>
        /// This is the counterpart of BeforeChildren, mapped to a separate owner method. An owner
        /// that reacts only before children can leave this one without effect.
        /// </summary>
        protected override void AfterChildren(RSViaCatalogOption node, TContext ctx)
        {
            owner.AfterChildrenViaCatalogOption(node, ctx);
        }

        /// <summary>
        /// EnterNode and ExitNode are hooks distinct from BeforeChildren and AfterChildren. Each is
        /// routed to its own owner method, so the owner can handle one pair without touching the
        /// other.
        /// </summary>
        protected override void EnterNode(RSViaCatalogOption node, TContext ctx)
        {
            owner.EnterNodeViaCatalogOption(node, ctx);
        }

        /// <summary>
        /// Pairs with EnterNode and ends this delegate's set of five relays for RSViaCatalogOption.
        /// </summary>
        protected override void ExitNode(RSViaCatalogOption node, TContext ctx)
        {
            owner.ExitNodeViaCatalogOption(node, ctx);
        }
    }

    /// <summary>
    /// Routes the five hooks for RSExternalFunctionForPrivilege nodes to the owner's methods ending
    /// in ExternalFunctionForPrivilege. The generic argument fixes the node type, so the owner
    /// receives a typed node and no cast is needed here.
    /// </summary>
    private class ExternalFunctionForPrivilegeDelegate : AstDelegate<RSExternalFunctionForPrivilege, TContext>
    {
        /// <summary>
        /// Set once in the constructor and read by every hook. If the provider passed in is null,
        /// the first hook call throws NullReferenceException rather than the constructor.
        /// </summary>
        private readonly RSDelegateProvider<TContext> owner;

        /// <summary>
        /// The request goes unchanged to the AstDelegate base constructor, and this class never
        /// reads it. The owner argument is stored without a null check.
        /// </summary>
        public ExternalFunctionForPrivilegeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The owner method name is built from the hook and the node type. Visit plus
        /// RSExternalFunctionForPrivilege, with RS dropped, gives
        /// VisitExternalFunctionForPrivilege. The other four hooks and the other delegates in this
        /// file follow the same rule.
        /// </summary>
        protected override void Visit(RSExternalFunctionForPrivilege node, TContext ctx)
        {
            owner.VisitExternalFunctionForPrivilege(node, ctx);
        }

        protected override void BeforeChildren(RSExternalFunctionForPrivilege node, TContext ctx)
        {
            owner.BeforeChildrenExternalFunctionForPrivilege(node, ctx);
        }

        protected override void AfterChildren(RSExternalFunctionForPrivilege node, TContext ctx)
        {
            owner.AfterChildrenExternalFunctionForPrivilege(node, ctx);
        }

        protected override void EnterNode(RSExternalFunctionForPrivilege node, TContext ctx)
        {
            owner.EnterNodeExternalFunctionForPrivilege(node, ctx);
        }

        protected override void ExitNode(RSExternalFunctionForPrivilege node, TContext ctx)
        {
            owner.ExitNodeExternalFunctionForPrivilege(node, ctx);
        }
    }

    /// <summary>
    /// Routes RSKeywordForPrivilege nodes to the owner's KeywordForPrivilege hooks, with the same
    /// shape as the other delegates: one readonly owner, a constructor and five one-line relays.
    /// </summary>
    private class KeywordForPrivilegeDelegate : AstDelegate<RSKeywordForPrivilege, TContext>
    {
        /// <summary>
        /// Ties this delegate to the single provider that created it, since the readonly field
        /// cannot be reassigned after construction.
        /// </summary>
        private readonly RSDelegateProvider<TContext> owner;

        /// <summary>
        /// Like the other constructors here, it performs no work beyond storing owner and
        /// forwarding request, so creating a delegate has no effect on the provider.
        /// </summary>
        public KeywordForPrivilegeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards the node and context unchanged. Any handling of RSKeywordForPrivilege nodes,
        /// including doing nothing, is decided by VisitKeywordForPrivilege on the owner.
        /// </summary>
        protected override void Visit(RSKeywordForPrivilege node, TContext ctx)
        {
            owner.VisitKeywordForPrivilege(node, ctx);
        }

        protected override void BeforeChildren(RSKeywordForPrivilege node, TContext ctx)
        {
            owner.BeforeChildrenKeywordForPrivilege(node, ctx);
        }

        protected override void AfterChildren(RSKeywordForPrivilege node, TContext ctx)
        {
            owner.AfterChildrenKeywordForPrivilege(node, ctx);
        }

        protected override void EnterNode(RSKeywordForPrivilege node, TContext ctx)
        {
            owner.EnterNodeKeywordForPrivilege(node, ctx);
        }

        protected override void ExitNode(RSKeywordForPrivilege node, TContext ctx)
        {
            owner.ExitNodeKeywordForPrivilege(node, ctx);
        }
    }

    /// <summary>
    /// Routes RSForPrivilegeClause nodes to the owner's ForPrivilegeClause hooks. Its name is the
    /// only one in this file without Privilege as a suffix, so its owner methods end in
    /// ForPrivilegeClause.
    /// </summary>
    private class ForPrivilegeClauseDelegate : AstDelegate<RSForPrivilegeClause, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        /// <summary>
        /// Stores owner and passes request to the base unchanged.
        /// </summary>
        public ForPrivilegeClauseDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// A null node or ctx is not checked here. It reaches VisitForPrivilegeClause as given, and
        /// whether that fails depends on the owner's method.
        /// </summary>
        protected override void Visit(RSForPrivilegeClause node, TContext ctx)
        {
            owner.VisitForPrivilegeClause(node, ctx);
        }

        protected override void BeforeChildren(RSForPrivilegeClause node, TContext ctx)
        {
            owner.BeforeChildrenForPrivilegeClause(node, ctx);
        }

        protected override void AfterChildren(RSForPrivilegeClause node, TContext ctx)
        {
            owner.AfterChildrenForPrivilegeClause(node, ctx);
        }

        protected override void EnterNode(RSForPrivilegeClause node, TContext ctx)
        {
            owner.EnterNodeForPrivilegeClause(node, ctx);
        }

        protected override void ExitNode(RSForPrivilegeClause node, TContext ctx)
        {
            owner.ExitNodeForPrivilegeClause(node, ctx);
        }
    }

    /// <summary>
    /// Routes RSAllOrDefaultPrivilege nodes to the owner's AllOrDefaultPrivilege hooks. The
    /// delegate treats the node as opaque and reads none of its members.
    /// </summary>
    private class AllOrDefaultPrivilegeDelegate : AstDelegate<RSAllOrDefaultPrivilege, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public AllOrDefaultPrivilegeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The single call keeps hook and owner method in one-to-one correspondence. Renaming
        /// either side means changing both the owner method and this call.
        /// </summary>
        protected override void Visit(RSAllOrDefaultPrivilege node, TContext ctx)
        {
            owner.VisitAllOrDefaultPrivilege(node, ctx);
        }

        protected override void BeforeChildren(RSAllOrDefaultPrivilege node, TContext ctx)
        {
            owner.BeforeChildrenAllOrDefaultPrivilege(node, ctx);
        }

        protected override void AfterChildren(RSAllOrDefaultPrivilege node, TContext ctx)
        {
            owner.AfterChildrenAllOrDefaultPrivilege(node, ctx);
        }

        protected override void EnterNode(RSAllOrDefaultPrivilege node, TContext ctx)
        {
            owner.EnterNodeAllOrDefaultPrivilege(node, ctx);
        }

        protected override void ExitNode(RSAllOrDefaultPrivilege node, TContext ctx)
        {
            owner.ExitNodeAllOrDefaultPrivilege(node, ctx);
        }
    }

    /// <summary>
    /// Routes RSExternalObjectPrivilege nodes to the owner's ExternalObjectPrivilege hooks.
    /// </summary>
    private class ExternalObjectPrivilegeDelegate : AstDelegate<RSExternalObjectPrivilege, TContext>
    {
        /// <summary>
        /// The owner reference is the delegate's only state. Hooks on one instance share nothing
        /// else, and per-traversal data travels in ctx.
        /// </summary>
        private readonly RSDelegateProvider<TContext> owner;

        public ExternalObjectPrivilegeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Relays both arguments to VisitExternalObjectPrivilege and returns, so nothing this
        /// delegate does depends on the node's contents.
        /// </summary>
        protected override void Visit(RSExternalObjectPrivilege node, TContext ctx)
        {
            owner.VisitExternalObjectPrivilege(node, ctx);
        }

        protected override void BeforeChildren(RSExternalObjectPrivilege node, TContext ctx)
        {
            owner.BeforeChildrenExternalObjectPrivilege(node, ctx);
        }

        protected override void AfterChildren(RSExternalObjectPrivilege node, TContext ctx)
        {
            owner.AfterChildrenExternalObjectPrivilege(node, ctx);
        }

        protected override void EnterNode(RSExternalObjectPrivilege node, TContext ctx)
        {
            owner.EnterNodeExternalObjectPrivilege(node, ctx);
        }

        protected override void ExitNode(RSExternalObjectPrivilege node, TContext ctx)
        {
            owner.ExitNodeExternalObjectPrivilege(node, ctx);
        }
    }

    /// <summary>
    /// Routes RSLiteralExprPrivilege nodes to the owner's LiteralExprPrivilege hooks.
    /// </summary>
    private class LiteralExprPrivilegeDelegate : AstDelegate<RSLiteralExprPrivilege, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        /// <summary>
        /// The owner is kept as RSDelegateProvider of the same TContext, so the ctx each hook
        /// receives can be passed on without conversion.
        /// </summary>
        public LiteralExprPrivilegeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Hands the literal-expression privilege node straight to VisitLiteralExprPrivilege.
        /// </summary>
        protected override void Visit(RSLiteralExprPrivilege node, TContext ctx)
        {
            owner.VisitLiteralExprPrivilege(node, ctx);
        }

        protected override void BeforeChildren(RSLiteralExprPrivilege node, TContext ctx)
        {
            owner.BeforeChildrenLiteralExprPrivilege(node, ctx);
        }

        protected override void AfterChildren(RSLiteralExprPrivilege node, TContext ctx)
        {
            owner.AfterChildrenLiteralExprPrivilege(node, ctx);
        }

        protected override void EnterNode(RSLiteralExprPrivilege node, TContext ctx)
        {
            owner.EnterNodeLiteralExprPrivilege(node, ctx);
        }

        protected override void ExitNode(RSLiteralExprPrivilege node, TContext ctx)
        {
            owner.ExitNodeLiteralExprPrivilege(node, ctx);
        }
    }

    /// <summary>
    /// Routes RSAlterDataSharePrivilege nodes to the owner's AlterDataSharePrivilege hooks.
    /// </summary>
    private class AlterDataSharePrivilegeDelegate : AstDelegate<RSAlterDataSharePrivilege, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public AlterDataSharePrivilegeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// As in every relay here, the owner's method has the same node and context parameter types
        /// as this override, so arguments pass through directly.
        /// </summary>
        protected override void Visit(RSAlterDataSharePrivilege node, TContext ctx)
        {
            owner.VisitAlterDataSharePrivilege(node, ctx);
        }

        protected override void BeforeChildren(RSAlterDataSharePrivilege node, TContext ctx)
        {
            owner.BeforeChildrenAlterDataSharePrivilege(node, ctx);
        }

        protected override void AfterChildren(RSAlterDataSharePrivilege node, TContext ctx)
        {
            owner.AfterChildrenAlterDataSharePrivilege(node, ctx);
        }

        protected override void EnterNode(RSAlterDataSharePrivilege node, TContext ctx)
        {
            owner.EnterNodeAlterDataSharePrivilege(node, ctx);
        }

        protected override void ExitNode(RSAlterDataSharePrivilege node, TContext ctx)
        {
            owner.ExitNodeAlterDataSharePrivilege(node, ctx);
        }
    }

    /// <summary>
    /// Routes RSAlterDefaultPrivilege nodes to the owner's AlterDefaultPrivilege hooks.
    /// </summary>
    private class AlterDefaultPrivilegeDelegate : AstDelegate<RSAlterDefaultPrivilege, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public AlterDefaultPrivilegeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Calls VisitAlterDefaultPrivilege with the node and ctx and returns nothing of its own.
        /// </summary>
        protected override void Visit(RSAlterDefaultPrivilege node, TContext ctx)
        {
            owner.VisitAlterDefaultPrivilege(node, ctx);
        }

        protected override void BeforeChildren(RSAlterDefaultPrivilege node, TContext ctx)
        {
            owner.BeforeChildrenAlterDefaultPrivilege(node, ctx);
        }

        protected override void AfterChildren(RSAlterDefaultPrivilege node, TContext ctx)
        {
            owner.AfterChildrenAlterDefaultPrivilege(node, ctx);
        }

        protected override void EnterNode(RSAlterDefaultPrivilege node, TContext ctx)
        {
            owner.EnterNodeAlterDefaultPrivilege(node, ctx);
        }

        protected override void ExitNode(RSAlterDefaultPrivilege node, TContext ctx)
        {
            owner.ExitNodeAlterDefaultPrivilege(node, ctx);
        }
    }

    /// <summary>
    /// Routes RSAlterTablePrivilege nodes to the owner's AlterTablePrivilege hooks.
    /// </summary>
    private class AlterTablePrivilegeDelegate : AstDelegate<RSAlterTablePrivilege, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        /// <summary>
        /// Stores the provider reference used by the five relays below and passes request to the
        /// base constructor.
        /// </summary>
        public AlterTablePrivilegeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(RSAlterTablePrivilege node, TContext ctx)
        {
            owner.VisitAlterTablePrivilege(node, ctx);
        }

        protected override void BeforeChildren(RSAlterTablePrivilege node, TContext ctx)
        {
            owner.BeforeChildrenAlterTablePrivilege(node, ctx);
        }

        protected override void AfterChildren(RSAlterTablePrivilege node, TContext ctx)
        {
            owner.AfterChildrenAlterTablePrivilege(node, ctx);
        }

        protected override void EnterNode(RSAlterTablePrivilege node, TContext ctx)
        {
            owner.EnterNodeAlterTablePrivilege(node, ctx);
        }

        protected override void ExitNode(RSAlterTablePrivilege node, TContext ctx)
        {
            owner.ExitNodeAlterTablePrivilege(node, ctx);
        }
    }

    /// <summary>
    /// Routes RSAlterUserPrivilege nodes to the owner's AlterUserPrivilege hooks.
    /// </summary>
    private class AlterUserPrivilegeDelegate : AstDelegate<RSAlterUserPrivilege, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public AlterUserPrivilegeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(RSAlterUserPrivilege node, TContext ctx)
        {
            owner.VisitAlterUserPrivilege(node, ctx);
        }

        /// <summary>
        /// Passes the node to BeforeChildrenAlterUserPrivilege. The child nodes themselves are not
        /// touched by this override.
        /// </summary>
        protected override void BeforeChildren(RSAlterUserPrivilege node, TContext ctx)
        {
            owner.BeforeChildrenAlterUserPrivilege(node, ctx);
        }

        protected override void AfterChildren(RSAlterUserPrivilege node, TContext ctx)
        {
            owner.AfterChildrenAlterUserPrivilege(node, ctx);
        }

        protected override void EnterNode(RSAlterUserPrivilege node, TContext ctx)
        {
            owner.EnterNodeAlterUserPrivilege(node, ctx);
        }

        protected override void ExitNode(RSAlterUserPrivilege node, TContext ctx)
        {
            owner.ExitNodeAlterUserPrivilege(node, ctx);
        }
    }

    /// <summary>
    /// Routes RSAnalyzePrivilege nodes to the owner's AnalyzePrivilege hooks.
    /// </summary>
    private class AnalyzePrivilegeDelegate : AstDelegate<RSAnalyzePrivilege, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public AnalyzePrivilegeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitAnalyzePrivilege and keeps no record of the call, so repeated visits of
        /// the same node reach the owner each time.
        /// </summary>
        protected override void Visit(RSAnalyzePrivilege node, TContext ctx)
        {
            owner.VisitAnalyzePrivilege(node, ctx);
        }

        protected override void BeforeChildren(RSAnalyzePrivilege node, TContext ctx)
        {
            owner.BeforeChildrenAnalyzePrivilege(node, ctx);
        }

        protected override void AfterChildren(RSAnalyzePrivilege node, TContext ctx)
        {
            owner.AfterChildrenAnalyzePrivilege(node, ctx);
        }

        protected override void EnterNode(RSAnalyzePrivilege node, TContext ctx)
        {
            owner.EnterNodeAnalyzePrivilege(node, ctx);
        }

        protected override void ExitNode(RSAnalyzePrivilege node, TContext ctx)
        {
            owner.ExitNodeAnalyzePrivilege(node, ctx);
        }
    }

    /// <summary>
    /// Routes RSCancelPrivilege nodes to the owner's CancelPrivilege hooks.
    /// </summary>
    private class CancelPrivilegeDelegate : AstDelegate<RSCancelPrivilege, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public CancelPrivilegeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitCancelPrivilege. An exception thrown there is not caught and leaves
        /// this hook unchanged.
        /// </summary>
        protected override void Visit(RSCancelPrivilege node, TContext ctx)
        {
            owner.VisitCancelPrivilege(node, ctx);
        }

        protected override void BeforeChildren(RSCancelPrivilege node, TContext ctx)
        {
            owner.BeforeChildrenCancelPrivilege(node, ctx);
        }

        protected override void AfterChildren(RSCancelPrivilege node, TContext ctx)
        {
            owner.AfterChildrenCancelPrivilege(node, ctx);
        }

        protected override void EnterNode(RSCancelPrivilege node, TContext ctx)
        {
            owner.EnterNodeCancelPrivilege(node, ctx);
        }

        protected override void ExitNode(RSCancelPrivilege node, TContext ctx)
        {
            owner.ExitNodeCancelPrivilege(node, ctx);
        }
    }

    /// <summary>
    /// Routes RSColumnPrivileges nodes to the owner's ColumnPrivileges hooks. Unlike most types
    /// here, the name is plural, and the owner methods keep that plural form, as in
    /// VisitColumnPrivileges.
    /// </summary>
    private class ColumnPrivilegesDelegate : AstDelegate<RSColumnPrivileges, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public ColumnPrivilegesDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards the whole node once. Any per-column handling happens in the owner's method or
        /// in child visits, not here.
        /// </summary>
        protected override void Visit(RSColumnPrivileges node, TContext ctx)
        {
            owner.VisitColumnPrivileges(node, ctx);
        }

        protected override void BeforeChildren(RSColumnPrivileges node, TContext ctx)
        {
            owner.BeforeChildrenColumnPrivileges(node, ctx);
        }

        protected override void AfterChildren(RSColumnPrivileges node, TContext ctx)
        {
            owner.AfterChildrenColumnPrivileges(node, ctx);
        }

        protected override void EnterNode(RSColumnPrivileges node, TContext ctx)
        {
            owner.EnterNodeColumnPrivileges(node, ctx);
        }

        protected override void ExitNode(RSColumnPrivileges node, TContext ctx)
        {
            owner.ExitNodeColumnPrivileges(node, ctx);
        }
    }

    /// <summary>
    /// Routes RSCreateDataSharePrivilege nodes to the owner's CreateDataSharePrivilege hooks.
    /// </summary>
    private class CreateDataSharePrivilegeDelegate : AstDelegate<RSCreateDataSharePrivilege, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public CreateDataSharePrivilegeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Hands the node to VisitCreateDataSharePrivilege unchanged.
        /// </summary>
        protected override void Visit(RSCreateDataSharePrivilege node, TContext ctx)
        {
            owner.VisitCreateDataSharePrivilege(node, ctx);
        }

        protected override void BeforeChildren(RSCreateDataSharePrivilege node, TContext ctx)
        {
            owner.BeforeChildrenCreateDataSharePrivilege(node, ctx);
        }

        protected override void AfterChildren(RSCreateDataSharePrivilege node, TContext ctx)
        {
            owner.AfterChildrenCreateDataSharePrivilege(node, ctx);
        }

        protected override void EnterNode(RSCreateDataSharePrivilege node, TContext ctx)
        {
            owner.EnterNodeCreateDataSharePrivilege(node, ctx);
        }

        protected override void ExitNode(RSCreateDataSharePrivilege node, TContext ctx)
        {
            owner.ExitNodeCreateDataSharePrivilege(node, ctx);
        }
    }

    /// <summary>
    /// Routes RSCreateExternalFunctionPrivilege nodes to the owner's
    /// CreateExternalFunctionPrivilege hooks. These are separate from the
    /// ExternalFunctionForPrivilege hooks above because the node types differ.
    /// </summary>
    private class CreateExternalFunctionPrivilegeDelegate : AstDelegate<RSCreateExternalFunctionPrivilege, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public CreateExternalFunctionPrivilegeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitCreateExternalFunctionPrivilege, not to VisitCreateFunctionPrivilege.
        /// Each node type keeps its own owner method even where names overlap.
        /// </summary>
        protected override void Visit(RSCreateExternalFunctionPrivilege node, TContext ctx)
        {
            owner.VisitCreateExternalFunctionPrivilege(node, ctx);
        }

        protected override void BeforeChildren(RSCreateExternalFunctionPrivilege node, TContext ctx)
        {
            owner.BeforeChildrenCreateExternalFunctionPrivilege(node, ctx);
        }

        protected override void AfterChildren(RSCreateExternalFunctionPrivilege node, TContext ctx)
        {
            owner.AfterChildrenCreateExternalFunctionPrivilege(node, ctx);
        }

        protected override void EnterNode(RSCreateExternalFunctionPrivilege node, TContext ctx)
        {
            owner.EnterNodeCreateExternalFunctionPrivilege(node, ctx);
        }

        protected override void ExitNode(RSCreateExternalFunctionPrivilege node, TContext ctx)
        {
            owner.ExitNodeCreateExternalFunctionPrivilege(node, ctx);
        }
    }

    /// <summary>
    /// Routes RSCreateFunctionPrivilege nodes to the owner's CreateFunctionPrivilege hooks.
    /// </summary>
    private class CreateFunctionPrivilegeDelegate : AstDelegate<RSCreateFunctionPrivilege, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public CreateFunctionPrivilegeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Passes node and ctx to VisitCreateFunctionPrivilege.
        /// </summary>
        protected override void Visit(RSCreateFunctionPrivilege node, TContext ctx)
        {
            owner.VisitCreateFunctionPrivilege(node, ctx);
        }

        protected override void BeforeChildren(RSCreateFunctionPrivilege node, TContext ctx)
        {
            owner.BeforeChildrenCreateFunctionPrivilege(node, ctx);
        }

        protected override void AfterChildren(RSCreateFunctionPrivilege node, TContext ctx)
        {
            owner.AfterChildrenCreateFunctionPrivilege(node, ctx);
        }

        protected override void EnterNode(RSCreateFunctionPrivilege node, TContext ctx)
        {
            owner.EnterNodeCreateFunctionPrivilege(node, ctx);
        }

        protected override void ExitNode(RSCreateFunctionPrivilege node, TContext ctx)
        {
            owner.ExitNodeCreateFunctionPrivilege(node, ctx);
        }
    }

    /// <summary>
    /// Routes RSCreateLibraryPrivilege nodes to the owner's CreateLibraryPrivilege hooks.
    /// </summary>
    private class CreateLibraryPrivilegeDelegate : AstDelegate<RSCreateLibraryPrivilege, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public CreateLibraryPrivilegeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitCreateLibraryPrivilege.
        /// </summary>
        protected override void Visit(RSCreateLibraryPrivilege node, TContext ctx)
        {
            owner.VisitCreateLibraryPrivilege(node, ctx);
        }

        protected override void BeforeChildren(RSCreateLibraryPrivilege node, TContext ctx)
        {
            owner.BeforeChildrenCreateLibraryPrivilege(node, ctx);
        }

        protected override void AfterChildren(RSCreateLibraryPrivilege node, TContext ctx)
        {
            owner.AfterChildrenCreateLibraryPrivilege(node, ctx);
        }

        protected override void EnterNode(RSCreateLibraryPrivilege node, TContext ctx)
        {
            owner.EnterNodeCreateLibraryPrivilege(node, ctx);
        }

        protected override void ExitNode(RSCreateLibraryPrivilege node, TContext ctx)
        {
            owner.ExitNodeCreateLibraryPrivilege(node, ctx);
        }
    }

    /// <summary>
    /// Routes RSCreateModelPrivilege nodes to the owner's CreateModelPrivilege hooks.
    /// </summary>
    private class CreateModelPrivilegeDelegate : AstDelegate<RSCreateModelPrivilege, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public CreateModelPrivilegeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitCreateModelPrivilege.
        /// </summary>
        protected override void Visit(RSCreateModelPrivilege node, TContext ctx)
        {
            owner.VisitCreateModelPrivilege(node, ctx);
        }

        protected override void BeforeChildren(RSCreateModelPrivilege node, TContext ctx)
        {
            owner.BeforeChildrenCreateModelPrivilege(node, ctx);
        }

        protected override void AfterChildren(RSCreateModelPrivilege node, TContext ctx)
        {
            owner.AfterChildrenCreateModelPrivilege(node, ctx);
        }

        protected override void EnterNode(RSCreateModelPrivilege node, TContext ctx)
        {
            owner.EnterNodeCreateModelPrivilege(node, ctx);
        }

        protected override void ExitNode(RSCreateModelPrivilege node, TContext ctx)
        {
            owner.ExitNodeCreateModelPrivilege(node, ctx);
        }
    }

    /// <summary>
    /// Routes RSCreateProcedurePrivilege nodes to the owner's CreateProcedurePrivilege hooks.
    /// </summary>
    private class CreateProcedurePrivilegeDelegate : AstDelegate<RSCreateProcedurePrivilege, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public CreateProcedurePrivilegeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitCreateProcedurePrivilege.
        /// </summary>
        protected override void Visit(RSCreateProcedurePrivilege node, TContext ctx)
        {
            owner.VisitCreateProcedurePrivilege(node, ctx);
        }

        protected override void BeforeChildren(RSCreateProcedurePrivilege node, TContext ctx)
        {
            owner.BeforeChildrenCreateProcedurePrivilege(node, ctx);
        }

        protected override void AfterChildren(RSCreateProcedurePrivilege node, TContext ctx)
        {
            owner.AfterChildrenCreateProcedurePrivilege(node, ctx);
        }

        protected override void EnterNode(RSCreateProcedurePrivilege node, TContext ctx)
        {
            owner.EnterNodeCreateProcedurePrivilege(node, ctx);
        }

        protected override void ExitNode(RSCreateProcedurePrivilege node, TContext ctx)
        {
            owner.ExitNodeCreateProcedurePrivilege(node, ctx);
        }
    }

    /// <summary>
    /// Routes RSCreateSchemaPrivilege nodes to the owner's CreateSchemaPrivilege hooks.
    /// </summary>
    private class CreateSchemaPrivilegeDelegate : AstDelegate<RSCreateSchemaPrivilege, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public CreateSchemaPrivilegeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitCreateSchemaPrivilege.
        /// </summary>
        protected override void Visit(RSCreateSchemaPrivilege node, TContext ctx)
        {
            owner.VisitCreateSchemaPrivilege(node, ctx);
        }

        protected override void BeforeChildren(RSCreateSchemaPrivilege node, TContext ctx)
        {
            owner.BeforeChildrenCreateSchemaPrivilege(node, ctx);
        }

        protected override void AfterChildren(RSCreateSchemaPrivilege node, TContext ctx)
        {
            owner.AfterChildrenCreateSchemaPrivilege(node, ctx);
        }

        protected override void EnterNode(RSCreateSchemaPrivilege node, TContext ctx)
        {
            owner.EnterNodeCreateSchemaPrivilege(node, ctx);
        }

        protected override void ExitNode(RSCreateSchemaPrivilege node, TContext ctx)
        {
            owner.ExitNodeCreateSchemaPrivilege(node, ctx);
        }
    }

    /// <summary>
    /// Routes RSCreateViewPrivilege nodes to the owner's CreateViewPrivilege hooks.
    /// </summary>
    private class CreateViewPrivilegeDelegate : AstDelegate<RSCreateViewPrivilege, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public CreateViewPrivilegeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitCreateViewPrivilege.
        /// </summary>
        protected override void Visit(RSCreateViewPrivilege node, TContext ctx)
        {
            owner.VisitCreateViewPrivilege(node, ctx);
        }

        protected override void BeforeChildren(RSCreateViewPrivilege node, TContext ctx)
        {
            owner.BeforeChildrenCreateViewPrivilege(node, ctx);
        }

        protected override void AfterChildren(RSCreateViewPrivilege node, TContext ctx)
        {
            owner.AfterChildrenCreateViewPrivilege(node, ctx);
        }

        protected override void EnterNode(RSCreateViewPrivilege node, TContext ctx)
        {
            owner.EnterNodeCreateViewPrivilege(node, ctx);
        }

        protected override void ExitNode(RSCreateViewPrivilege node, TContext ctx)
        {
            owner.ExitNodeCreateViewPrivilege(node, ctx);
        }
    }

    /// <summary>
    /// Routes RSDropDataSharePrivilege nodes to the owner's DropDataSharePrivilege hooks. This is
    /// the drop counterpart of the create and alter data share delegates above, each bound to its
    /// own node type.
    /// </summary>
    private class DropDataSharePrivilegeDelegate : AstDelegate<RSDropDataSharePrivilege, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public DropDataSharePrivilegeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitDropDataSharePrivilege.
        /// </summary>
        protected override void Visit(RSDropDataSharePrivilege node, TContext ctx)
        {
            owner.VisitDropDataSharePrivilege(node, ctx);
        }

        protected override void BeforeChildren(RSDropDataSharePrivilege node, TContext ctx)
        {
            owner.BeforeChildrenDropDataSharePrivilege(node, ctx);
        }

        protected override void AfterChildren(RSDropDataSharePrivilege node, TContext ctx)
        {
            owner.AfterChildrenDropDataSharePrivilege(node, ctx);
        }

        protected override void EnterNode(RSDropDataSharePrivilege node, TContext ctx)
        {
            owner.EnterNodeDropDataSharePrivilege(node, ctx);
        }

        protected override void ExitNode(RSDropDataSharePrivilege node, TContext ctx)
        {
            owner.ExitNodeDropDataSharePrivilege(node, ctx);
        }
    }

    /// <summary>
    /// Routes RSDropLibraryPrivilege nodes to the owner's DropLibraryPrivilege hooks.
    /// </summary>
    private class DropLibraryPrivilegeDelegate : AstDelegate<RSDropLibraryPrivilege, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public DropLibraryPrivilegeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitDropLibraryPrivilege.
        /// </summary>
        protected override void Visit(RSDropLibraryPrivilege node, TContext ctx)
        {
            owner.VisitDropLibraryPrivilege(node, ctx);
        }

        protected override void BeforeChildren(RSDropLibraryPrivilege node, TContext ctx)
        {
            owner.BeforeChildrenDropLibraryPrivilege(node, ctx);
        }

        protected override void AfterChildren(RSDropLibraryPrivilege node, TContext ctx)
        {
            owner.AfterChildrenDropLibraryPrivilege(node, ctx);
        }

        protected override void EnterNode(RSDropLibraryPrivilege node, TContext ctx)
        {
            owner.EnterNodeDropLibraryPrivilege(node, ctx);
        }

        protected override void ExitNode(RSDropLibraryPrivilege node, TContext ctx)
        {
            owner.ExitNodeDropLibraryPrivilege(node, ctx);
        }
    }

    /// <summary>
    /// Routes RSDropModelPrivilege nodes to the owner's DropModelPrivilege hooks.
    /// </summary>
    private class DropModelPrivilegeDelegate : AstDelegate<RSDropModelPrivilege, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public DropModelPrivilegeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitDropModelPrivilege.
        /// </summary>
        protected override void Visit(RSDropModelPrivilege node, TContext ctx)
        {
            owner.VisitDropModelPrivilege(node, ctx);
        }

        protected override void BeforeChildren(RSDropModelPrivilege node, TContext ctx)
        {
            owner.BeforeChildrenDropModelPrivilege(node, ctx);
        }

        protected override void AfterChildren(RSDropModelPrivilege node, TContext ctx)
        {
            owner.AfterChildrenDropModelPrivilege(node, ctx);
        }

        protected override void EnterNode(RSDropModelPrivilege node, TContext ctx)
        {
            owner.EnterNodeDropModelPrivilege(node, ctx);
        }

        protected override void ExitNode(RSDropModelPrivilege node, TContext ctx)
        {
            owner.ExitNodeDropModelPrivilege(node, ctx);
        }
    }

    /// <summary>
    /// Routes RSDropSchemaPrivilege nodes to the owner's DropSchemaPrivilege hooks.
    /// </summary>
    private class DropSchemaPrivilegeDelegate : AstDelegate<RSDropSchemaPrivilege, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public DropSchemaPrivilegeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitDropSchemaPrivilege.
        /// </summary>
        protected override void Visit(RSDropSchemaPrivilege node, TContext ctx)
        {
            owner.VisitDropSchemaPrivilege(node, ctx);
        }

        protected override void BeforeChildren(RSDropSchemaPrivilege node, TContext ctx)
        {
            owner.BeforeChildrenDropSchemaPrivilege(node, ctx);
        }

        protected override void AfterChildren(RSDropSchemaPrivilege node, TContext ctx)
        {
            owner.AfterChildrenDropSchemaPrivilege(node, ctx);
        }

        protected override void EnterNode(RSDropSchemaPrivilege node, TContext ctx)
        {
            owner.EnterNodeDropSchemaPrivilege(node, ctx);
        }

        /// <summary>
        /// Forwards to ExitNodeDropSchemaPrivilege, the last of this delegate's five relays.
        /// </summary>
        protected override void ExitNode(RSDropSchemaPrivilege node, TContext ctx)
        {
            owner.ExitNodeDropSchemaPrivilege(node, ctx);
        }
    }

    private partial class TruncateTablePrivilegeDelegate : AstDelegate<RSTruncateTablePrivilege, TContext>
    {
        /// <summary>
        /// Holds the provider for this RSTruncateTablePrivilege delegate. It is readonly and
        /// assigned only in the constructor below.
        /// </summary>
        private readonly RSDelegateProvider<TContext> owner;

        /// <summary>
        /// Stores owner without a null check and passes request unchanged to the AstDelegate base,
        /// matching the other constructors here.
        /// </summary>
        public TruncateTablePrivilegeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    }
}
