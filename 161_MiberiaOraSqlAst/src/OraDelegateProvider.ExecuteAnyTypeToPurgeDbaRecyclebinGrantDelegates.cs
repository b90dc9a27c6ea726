/*
 * Routes visitor callbacks for a group of Ora grant and privilege AST nodes back to the enclosing
 * OraDelegateProvider. Each nested delegate derives from AstDelegate for exactly one node type. It
 * keeps the provider it was built with and turns each hook it overrides into a call on a provider
 * method whose name joins the hook name to the node name. Apart from that provider reference the
 * delegates declare no state and add no logic, so AstDelegate sets the traversal order and the
 * provider sets the behaviour. Node and context pass through untouched, so any result can only
 * flow back through ctx or through the provider's own state.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    private sealed partial class ExecuteAnyProgramGrantDelegate : AstDelegate<OraExecuteAnyProgramGrant, TContext>
    {
        /// <summary>
        /// Its sibling delegates override five hooks, but this declaration overrides only ExitNode.
        /// It reaches the provider through owner rather than an _owner field, so a change to the
        /// siblings' field name or constructor pattern does not carry over to this delegate
        /// automatically.
        /// </summary>
        protected override void ExitNode(OraExecuteAnyProgramGrant node, TContext ctx)
            => owner.ExitNodeExecuteAnyProgramGrant(node, ctx);
    }

    /// <summary>
    /// Binds the five hooks for OraExecuteAnyTypeGrant to the provider. Because the class is
    /// private and nested, only OraDelegateProvider code can create it. Because it is sealed, the
    /// forwarding cannot be overridden again in a further subclass.
    /// </summary>
    private sealed class ExecuteAnyTypeGrantDelegate : AstDelegate<OraExecuteAnyTypeGrant, TContext>
    {
        /// <summary>
        /// Assigned once in the constructor and readonly afterwards, so every hook on this delegate
        /// calls into the same provider instance for the delegate's whole lifetime.
        /// </summary>
        private readonly OraDelegateProvider<TContext> _owner;

        /// <summary>
        /// The request goes to the AstDelegate base constructor, which runs before the body assigns
        /// _owner. The delegate itself does nothing else with the request.
        /// </summary>
        public ExecuteAnyTypeGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => _owner = owner;

        /// <summary>
        /// Hands node and ctx over exactly as received. Since the hook returns void, anything the
        /// provider works out has to be kept in ctx or in the provider.
        /// </summary>
        protected override void Visit(OraExecuteAnyTypeGrant node, TContext ctx)
            => _owner.VisitExecuteAnyTypeGrant(node, ctx);

        /// <summary>
        /// This delegate does not decide when this hook runs relative to the node's children.
        /// AstDelegate calls it, and the provider method alone decides what happens.
        /// </summary>
        protected override void BeforeChildren(OraExecuteAnyTypeGrant node, TContext ctx)
            => _owner.BeforeChildrenExecuteAnyTypeGrant(node, ctx);

        /// <summary>
        /// Forwarded to its own provider method, separate from BeforeChildren, so code placed in
        /// one of the two provider methods never runs for the other hook.
        /// </summary>
        protected override void AfterChildren(OraExecuteAnyTypeGrant node, TContext ctx)
            => _owner.AfterChildrenExecuteAnyTypeGrant(node, ctx);

        /// <summary>
        /// EnterNode and ExitNode are distinct from the BeforeChildren and AfterChildren pair. Each
        /// of the four maps to a different provider method, so overriding one of them on the
        /// provider changes only that phase.
        /// </summary>
        protected override void EnterNode(OraExecuteAnyTypeGrant node, TContext ctx)
            => _owner.EnterNodeExecuteAnyTypeGrant(node, ctx);

        /// <summary>
        /// Last forwarding hook for this node type; after it returns, the delegate holds nothing
        /// about the node, so no per-node state survives in the delegate between visits.
        /// </summary>
        protected override void ExitNode(OraExecuteAnyTypeGrant node, TContext ctx)
            => _owner.ExitNodeExecuteAnyTypeGrant(node, ctx);
    }

    /// <summary>
    /// Same forwarding pattern for OraExecuteIndexTypeGrant. The provider method names are written
    /// out directly, so renaming one of them means changing the matching line here, and the
    /// compiler reports any mismatch.
    /// </summary>
    private sealed class ExecuteIndexTypeGrantDelegate : AstDelegate<OraExecuteIndexTypeGrant, TContext>
    {
        private readonly OraDelegateProvider<TContext> _owner;

        public ExecuteIndexTypeGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => _owner = owner;

        /// <summary>
        /// The node arrives already typed as OraExecuteIndexTypeGrant, so the provider method
        /// receives the specific node type without a cast.
        /// </summary>
        protected override void Visit(OraExecuteIndexTypeGrant node, TContext ctx)
            => _owner.VisitExecuteIndexTypeGrant(node, ctx);

        protected override void BeforeChildren(OraExecuteIndexTypeGrant node, TContext ctx)
            => _owner.BeforeChildrenExecuteIndexTypeGrant(node, ctx);

        protected override void AfterChildren(OraExecuteIndexTypeGrant node, TContext ctx)
            => _owner.AfterChildrenExecuteIndexTypeGrant(node, ctx);

        protected override void EnterNode(OraExecuteIndexTypeGrant node, TContext ctx)
            => _owner.EnterNodeExecuteIndexTypeGrant(node, ctx);

        protected override void ExitNode(OraExecuteIndexTypeGrant node, TContext ctx)
            => _owner.ExitNodeExecuteIndexTypeGrant(node, ctx);
    }

    /// <summary>
    /// Forwards OraExecuteLibraryGrant hooks. There is no try or catch, so an exception thrown by a
    /// provider method propagates unchanged to the AstDelegate code that invoked the hook.
    /// </summary>
    private sealed class ExecuteLibraryGrantDelegate : AstDelegate<OraExecuteLibraryGrant, TContext>
    {
        private readonly OraDelegateProvider<TContext> _owner;

        /// <summary>
        /// TContext here is the enclosing provider's type parameter, so this delegate can only be
        /// built for a provider closed over the same context type it will later receive.
        /// </summary>
        public ExecuteLibraryGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => _owner = owner;

        protected override void Visit(OraExecuteLibraryGrant node, TContext ctx)
            => _owner.VisitExecuteLibraryGrant(node, ctx);

        /// <summary>
        /// TContext has no constraint. If it is a value type, each hook hands the provider a copy
        /// of ctx, and changes made to that copy are not seen by later hooks. With a reference
        /// type, the hooks share one context object.
        /// </summary>
        protected override void BeforeChildren(OraExecuteLibraryGrant node, TContext ctx)
            => _owner.BeforeChildrenExecuteLibraryGrant(node, ctx);

        protected override void AfterChildren(OraExecuteLibraryGrant node, TContext ctx)
            => _owner.AfterChildrenExecuteLibraryGrant(node, ctx);

        protected override void EnterNode(OraExecuteLibraryGrant node, TContext ctx)
            => _owner.EnterNodeExecuteLibraryGrant(node, ctx);

        protected override void ExitNode(OraExecuteLibraryGrant node, TContext ctx)
            => _owner.ExitNodeExecuteLibraryGrant(node, ctx);
    }

    /// <summary>
    /// Delegate for OraExecuteOperatorGrant. It is built like its siblings, so changing how one of
    /// these delegates forwards usually means repeating the change in each of them to keep
    /// behaviour uniform.
    /// </summary>
    private sealed class ExecuteOperatorGrantDelegate : AstDelegate<OraExecuteOperatorGrant, TContext>
    {
        private readonly OraDelegateProvider<TContext> _owner;

        public ExecuteOperatorGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => _owner = owner;

        /// <summary>
        /// Neither node nor ctx is checked here. Whatever value arrives, null included, reaches
        /// VisitExecuteOperatorGrant as is.
        /// </summary>
        protected override void Visit(OraExecuteOperatorGrant node, TContext ctx)
            => _owner.VisitExecuteOperatorGrant(node, ctx);

        protected override void BeforeChildren(OraExecuteOperatorGrant node, TContext ctx)
            => _owner.BeforeChildrenExecuteOperatorGrant(node, ctx);

        protected override void AfterChildren(OraExecuteOperatorGrant node, TContext ctx)
            => _owner.AfterChildrenExecuteOperatorGrant(node, ctx);

        protected override void EnterNode(OraExecuteOperatorGrant node, TContext ctx)
            => _owner.EnterNodeExecuteOperatorGrant(node, ctx);

        protected override void ExitNode(OraExecuteOperatorGrant node, TContext ctx)
            => _owner.ExitNodeExecuteOperatorGrant(node, ctx);
    }

    /// <summary>
    /// Delegate for OraExemptAccessPolicyGrant. Its constructor takes the provider explicitly
    /// instead of reaching the outer instance implicitly, because a nested C# class has no
    /// automatic access to an instance of its enclosing class.
    /// </summary>
    private sealed class ExemptAccessPolicyGrantDelegate : AstDelegate<OraExemptAccessPolicyGrant, TContext>
    {
        private readonly OraDelegateProvider<TContext> _owner;

        public ExemptAccessPolicyGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => _owner = owner;

        /// <summary>
        /// The call goes through the stored _owner, so a subclass of the abstract provider that
        /// customises VisitExemptAccessPolicyGrant gets that behaviour only if the method can be
        /// overridden on the provider.
        /// </summary>
        protected override void Visit(OraExemptAccessPolicyGrant node, TContext ctx)
            => _owner.VisitExemptAccessPolicyGrant(node, ctx);

        protected override void BeforeChildren(OraExemptAccessPolicyGrant node, TContext ctx)
            => _owner.BeforeChildrenExemptAccessPolicyGrant(node, ctx);

        protected override void AfterChildren(OraExemptAccessPolicyGrant node, TContext ctx)
            => _owner.AfterChildrenExemptAccessPolicyGrant(node, ctx);

        protected override void EnterNode(OraExemptAccessPolicyGrant node, TContext ctx)
            => _owner.EnterNodeExemptAccessPolicyGrant(node, ctx);

        protected override void ExitNode(OraExemptAccessPolicyGrant node, TContext ctx)
            => _owner.ExitNodeExemptAccessPolicyGrant(node, ctx);
    }

    /// <summary>
    /// Forwards the hooks for OraExemptRedactionPolicyGrant to the provider methods carrying the
    /// same node name.
    /// </summary>
    private sealed class ExemptRedactionPolicyGrantDelegate : AstDelegate<OraExemptRedactionPolicyGrant, TContext>
    {
        private readonly OraDelegateProvider<TContext> _owner;

        public ExemptRedactionPolicyGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => _owner = owner;

        protected override void Visit(OraExemptRedactionPolicyGrant node, TContext ctx)
            => _owner.VisitExemptRedactionPolicyGrant(node, ctx);

        protected override void BeforeChildren(OraExemptRedactionPolicyGrant node, TContext ctx)
            => _owner.BeforeChildrenExemptRedactionPolicyGrant(node, ctx);

        protected override void AfterChildren(OraExemptRedactionPolicyGrant node, TContext ctx)
            => _owner.AfterChildrenExemptRedactionPolicyGrant(node, ctx);

        protected override void EnterNode(OraExemptRedactionPolicyGrant node, TContext ctx)
            => _owner.EnterNodeExemptRedactionPolicyGrant(node, ctx);

        protected override void ExitNode(OraExemptRedactionPolicyGrant node, TContext ctx)
            => _owner.ExitNodeExemptRedactionPolicyGrant(node, ctx);
    }

    /// <summary>
    /// Delegate for OraFlashbackAnyTableGrant. The node type in the AstDelegate base and the
    /// parameter type of every override must match, or the overrides would not compile against the
    /// base.
    /// </summary>
    private sealed class FlashbackAnyTableGrantDelegate : AstDelegate<OraFlashbackAnyTableGrant, TContext>
    {
        private readonly OraDelegateProvider<TContext> _owner;

        public FlashbackAnyTableGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => _owner = owner;

        protected override void Visit(OraFlashbackAnyTableGrant node, TContext ctx)
            => _owner.VisitFlashbackAnyTableGrant(node, ctx);

        protected override void BeforeChildren(OraFlashbackAnyTableGrant node, TContext ctx)
            => _owner.BeforeChildrenFlashbackAnyTableGrant(node, ctx);

        protected override void AfterChildren(OraFlashbackAnyTableGrant node, TContext ctx)
            => _owner.AfterChildrenFlashbackAnyTableGrant(node, ctx);

        protected override void EnterNode(OraFlashbackAnyTableGrant node, TContext ctx)
            => _owner.EnterNodeFlashbackAnyTableGrant(node, ctx);

        protected override void ExitNode(OraFlashbackAnyTableGrant node, TContext ctx)
            => _owner.ExitNodeFlashbackAnyTableGrant(node, ctx);
    }

    /// <summary>
    /// Forwards OraFlashbackArchiveGrant hooks. The delegate only rethreads the call, so the
    /// archive-grant handling a maintainer may want to change lives in the provider methods, not
    /// here.
    /// </summary>
    private sealed class FlashbackArchiveGrantDelegate : AstDelegate<OraFlashbackArchiveGrant, TContext>
    {
        private readonly OraDelegateProvider<TContext> _owner;

        public FlashbackArchiveGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => _owner = owner;

        protected override void Visit(OraFlashbackArchiveGrant node, TContext ctx)
            => _owner.VisitFlashbackArchiveGrant(node, ctx);

        protected override void BeforeChildren(OraFlashbackArchiveGrant node, TContext ctx)
            => _owner.BeforeChildrenFlashbackArchiveGrant(node, ctx);

        protected override void AfterChildren(OraFlashbackArchiveGrant node, TContext ctx)
            => _owner.AfterChildrenFlashbackArchiveGrant(node, ctx);

        protected override void EnterNode(OraFlashbackArchiveGrant node, TContext ctx)
            => _owner.EnterNodeFlashbackArchiveGrant(node, ctx);

        protected override void ExitNode(OraFlashbackArchiveGrant node, TContext ctx)
            => _owner.ExitNodeFlashbackArchiveGrant(node, ctx);
    }

    /// <summary>
    /// Delegate for OraForceTransactionGrant. Each of its hooks is an expression-bodied method with
    /// a single call, so it adds no branching that a context or node value could change.
    /// </summary>
    private sealed class ForceTransactionGrantDelegate : AstDelegate<OraForceTransactionGrant, TContext>
    {
        private readonly OraDelegateProvider<TContext> _owner;

        public ForceTransactionGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => _owner = owner;

        protected override void Visit(OraForceTransactionGrant node, TContext ctx)
            => _owner.VisitForceTransactionGrant(node, ctx);

        protected override void BeforeChildren(OraForceTransactionGrant node, TContext ctx)
            => _owner.BeforeChildrenForceTransactionGrant(node, ctx);

        protected override void AfterChildren(OraForceTransactionGrant node, TContext ctx)
            => _owner.AfterChildrenForceTransactionGrant(node, ctx);

        protected override void EnterNode(OraForceTransactionGrant node, TContext ctx)
            => _owner.EnterNodeForceTransactionGrant(node, ctx);

        protected override void ExitNode(OraForceTransactionGrant node, TContext ctx)
            => _owner.ExitNodeForceTransactionGrant(node, ctx);
    }

    /// <summary>
    /// Delegate for OraGrantAnyPrivilegeGrant, following the same one-node-type-per-delegate rule
    /// as the rest of the file.
    /// </summary>
    private sealed class GrantAnyPrivilegeGrantDelegate : AstDelegate<OraGrantAnyPrivilegeGrant, TContext>
    {
        private readonly OraDelegateProvider<TContext> _owner;

        /// <summary>
        /// Storing the provider reference is the constructor's only step; the request is not kept
        /// by this class.
        /// </summary>
        public GrantAnyPrivilegeGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => _owner = owner;

        protected override void Visit(OraGrantAnyPrivilegeGrant node, TContext ctx)
            => _owner.VisitGrantAnyPrivilegeGrant(node, ctx);

        protected override void BeforeChildren(OraGrantAnyPrivilegeGrant node, TContext ctx)
            => _owner.BeforeChildrenGrantAnyPrivilegeGrant(node, ctx);

        protected override void AfterChildren(OraGrantAnyPrivilegeGrant node, TContext ctx)
            => _owner.AfterChildrenGrantAnyPrivilegeGrant(node, ctx);

        protected override void EnterNode(OraGrantAnyPrivilegeGrant node, TContext ctx)
            => _owner.EnterNodeGrantAnyPrivilegeGrant(node, ctx);

        protected override void ExitNode(OraGrantAnyPrivilegeGrant node, TContext ctx)
            => _owner.ExitNodeGrantAnyPrivilegeGrant(node, ctx);
    }

    /// <summary>
    /// Forwards the five hooks for OraGrantAnyRoleGrant. Adding a sixth hook to AstDelegate would
    /// leave it at its base behaviour here until an override and a matching provider method are
    /// added.
    /// </summary>
    private sealed class GrantAnyRoleGrantDelegate : AstDelegate<OraGrantAnyRoleGrant, TContext>
    {
        private readonly OraDelegateProvider<TContext> _owner;

        public GrantAnyRoleGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => _owner = owner;

        protected override void Visit(OraGrantAnyRoleGrant node, TContext ctx)
            => _owner.VisitGrantAnyRoleGrant(node, ctx);

        protected override void BeforeChildren(OraGrantAnyRoleGrant node, TContext ctx)
            => _owner.BeforeChildrenGrantAnyRoleGrant(node, ctx);

        protected override void AfterChildren(OraGrantAnyRoleGrant node, TContext ctx)
            => _owner.AfterChildrenGrantAnyRoleGrant(node, ctx);

        protected override void EnterNode(OraGrantAnyRoleGrant node, TContext ctx)
            => _owner.EnterNodeGrantAnyRoleGrant(node, ctx);

        protected override void ExitNode(OraGrantAnyRoleGrant node, TContext ctx)
            => _owner.ExitNodeGrantAnyRoleGrant(node, ctx);
    }

    /// <summary>
    /// Delegate for OraInheritPrivilegesGrant. Its hooks keep the same parameter order, node then
    /// ctx, as the provider methods they call.
    /// </summary>
    private sealed class InheritPrivilegesGrantDelegate : AstDelegate<OraInheritPrivilegesGrant, TContext>
    {
        private readonly OraDelegateProvider<TContext> _owner;

        public InheritPrivilegesGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => _owner = owner;

        protected override void Visit(OraInheritPrivilegesGrant node, TContext ctx)
            => _owner.VisitInheritPrivilegesGrant(node, ctx);

        protected override void BeforeChildren(OraInheritPrivilegesGrant node, TContext ctx)
            => _owner.BeforeChildrenInheritPrivilegesGrant(node, ctx);

        protected override void AfterChildren(OraInheritPrivilegesGrant node, TContext ctx)
            => _owner.AfterChildrenInheritPrivilegesGrant(node, ctx);

        protected override void EnterNode(OraInheritPrivilegesGrant node, TContext ctx)
            => _owner.EnterNodeInheritPrivilegesGrant(node, ctx);

        protected override void ExitNode(OraInheritPrivilegesGrant node, TContext ctx)
            => _owner.ExitNodeInheritPrivilegesGrant(node, ctx);
    }

    /// <summary>
    /// Delegate for OraInheritRemotePrivilegesGrant. It is a separate node type from
    /// OraInheritPrivilegesGrant, so the two grants reach different provider methods even though
    /// their names overlap.
    /// </summary>
    private sealed class InheritRemotePrivilegesGrantDelegate : AstDelegate<OraInheritRemotePrivilegesGrant, TContext>
    {
        private readonly OraDelegateProvider<TContext> _owner;

        public InheritRemotePrivilegesGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => _owner = owner;

        protected override void Visit(OraInheritRemotePrivilegesGrant node, TContext ctx)
            => _owner.VisitInheritRemotePrivilegesGrant(node, ctx);

        protected override void BeforeChildren(OraInheritRemotePrivilegesGrant node, TContext ctx)
            => _owner.BeforeChildrenInheritRemotePrivilegesGrant(node, ctx);

        protected override void AfterChildren(OraInheritRemotePrivilegesGrant node, TContext ctx)
            => _owner.AfterChildrenInheritRemotePrivilegesGrant(node, ctx);

        protected override void EnterNode(OraInheritRemotePrivilegesGrant node, TContext ctx)
            => _owner.EnterNodeInheritRemotePrivilegesGrant(node, ctx);

        protected override void ExitNode(OraInheritRemotePrivilegesGrant node, TContext ctx)
            => _owner.ExitNodeInheritRemotePrivilegesGrant(node, ctx);
    }

    /// <summary>
    /// Forwards OraInsertAnyTableGrant hooks to the provider.
    /// </summary>
    private sealed class InsertAnyTableGrantDelegate : AstDelegate<OraInsertAnyTableGrant, TContext>
    {
        private readonly OraDelegateProvider<TContext> _owner;

        public InsertAnyTableGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => _owner = owner;

        protected override void Visit(OraInsertAnyTableGrant node, TContext ctx)
            => _owner.VisitInsertAnyTableGrant(node, ctx);

        protected override void BeforeChildren(OraInsertAnyTableGrant node, TContext ctx)
            => _owner.BeforeChildrenInsertAnyTableGrant(node, ctx);

        protected override void AfterChildren(OraInsertAnyTableGrant node, TContext ctx)
            => _owner.AfterChildrenInsertAnyTableGrant(node, ctx);

        protected override void EnterNode(OraInsertAnyTableGrant node, TContext ctx)
            => _owner.EnterNodeInsertAnyTableGrant(node, ctx);

        protected override void ExitNode(OraInsertAnyTableGrant node, TContext ctx)
            => _owner.ExitNodeInsertAnyTableGrant(node, ctx);
    }

    /// <summary>
    /// Delegate for OraInsertCubeGrant, bound to its provider through the same readonly _owner
    /// field pattern.
    /// </summary>
    private sealed class InsertCubeGrantDelegate : AstDelegate<OraInsertCubeGrant, TContext>
    {
        private readonly OraDelegateProvider<TContext> _owner;

        public InsertCubeGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => _owner = owner;

        protected override void Visit(OraInsertCubeGrant node, TContext ctx)
            => _owner.VisitInsertCubeGrant(node, ctx);

        protected override void BeforeChildren(OraInsertCubeGrant node, TContext ctx)
            => _owner.BeforeChildrenInsertCubeGrant(node, ctx);

        protected override void AfterChildren(OraInsertCubeGrant node, TContext ctx)
            => _owner.AfterChildrenInsertCubeGrant(node, ctx);

        protected override void EnterNode(OraInsertCubeGrant node, TContext ctx)
            => _owner.EnterNodeInsertCubeGrant(node, ctx);

        protected override void ExitNode(OraInsertCubeGrant node, TContext ctx)
            => _owner.ExitNodeInsertCubeGrant(node, ctx);
    }

    /// <summary>
    /// Forwards OraInsertMeasureFolderGrant hooks. Any logic for this node belongs in the matching
    /// provider methods so that the delegate stays a plain router.
    /// </summary>
    private sealed class InsertMeasureFolderGrantDelegate : AstDelegate<OraInsertMeasureFolderGrant, TContext>
    {
        private readonly OraDelegateProvider<TContext> _owner;

        public InsertMeasureFolderGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => _owner = owner;

        protected override void Visit(OraInsertMeasureFolderGrant node, TContext ctx)
            => _owner.VisitInsertMeasureFolderGrant(node, ctx);

        protected override void BeforeChildren(OraInsertMeasureFolderGrant node, TContext ctx)
            => _owner.BeforeChildrenInsertMeasureFolderGrant(node, ctx);

        protected override void AfterChildren(OraInsertMeasureFolderGrant node, TContext ctx)
            => _owner.AfterChildrenInsertMeasureFolderGrant(node, ctx);

        protected override void EnterNode(OraInsertMeasureFolderGrant node, TContext ctx)
            => _owner.EnterNodeInsertMeasureFolderGrant(node, ctx);

        protected override void ExitNode(OraInsertMeasureFolderGrant node, TContext ctx)
            => _owner.ExitNodeInsertMeasureFolderGrant(node, ctx);
    }

    /// <summary>
    /// Delegate for OraKeepDatetimeGrant.
    /// </summary>
    private sealed class KeepDatetimeGrantDelegate : AstDelegate<OraKeepDatetimeGrant, TContext>
    {
        private readonly OraDelegateProvider<TContext> _owner;

        public KeepDatetimeGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => _owner = owner;

        protected override void Visit(OraKeepDatetimeGrant node, TContext ctx)
            => _owner.VisitKeepDatetimeGrant(node, ctx);

        protected override void BeforeChildren(OraKeepDatetimeGrant node, TContext ctx)
            => _owner.BeforeChildrenKeepDatetimeGrant(node, ctx);

        protected override void AfterChildren(OraKeepDatetimeGrant node, TContext ctx)
            => _owner.AfterChildrenKeepDatetimeGrant(node, ctx);

        protected override void EnterNode(OraKeepDatetimeGrant node, TContext ctx)
            => _owner.EnterNodeKeepDatetimeGrant(node, ctx);

        protected override void ExitNode(OraKeepDatetimeGrant node, TContext ctx)
            => _owner.ExitNodeKeepDatetimeGrant(node, ctx);
    }

    /// <summary>
    /// Delegate for OraKeepSequenceGrant; its hooks map one to one onto provider methods named with
    /// KeepSequenceGrant.
    /// </summary>
    private sealed class KeepSequenceGrantDelegate : AstDelegate<OraKeepSequenceGrant, TContext>
    {
        private readonly OraDelegateProvider<TContext> _owner;

        public KeepSequenceGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => _owner = owner;

        protected override void Visit(OraKeepSequenceGrant node, TContext ctx)
            => _owner.VisitKeepSequenceGrant(node, ctx);

        protected override void BeforeChildren(OraKeepSequenceGrant node, TContext ctx)
            => _owner.BeforeChildrenKeepSequenceGrant(node, ctx);

        protected override void AfterChildren(OraKeepSequenceGrant node, TContext ctx)
            => _owner.AfterChildrenKeepSequenceGrant(node, ctx);

        protected override void EnterNode(OraKeepSequenceGrant node, TContext ctx)
            => _owner.EnterNodeKeepSequenceGrant(node, ctx);

        protected override void ExitNode(OraKeepSequenceGrant node, TContext ctx)
            => _owner.ExitNodeKeepSequenceGrant(node, ctx);
    }

    /// <summary>
    /// Delegate for OraKeepSysguidGrant; it follows the same construction and forwarding as
    /// KeepDatetimeGrantDelegate and KeepSequenceGrantDelegate.
    /// </summary>
    private sealed class KeepSysguidGrantDelegate : AstDelegate<OraKeepSysguidGrant, TContext>
    {
        private readonly OraDelegateProvider<TContext> _owner;

        public KeepSysguidGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => _owner = owner;

        protected override void Visit(OraKeepSysguidGrant node, TContext ctx)
            => _owner.VisitKeepSysguidGrant(node, ctx);

        protected override void BeforeChildren(OraKeepSysguidGrant node, TContext ctx)
            => _owner.BeforeChildrenKeepSysguidGrant(node, ctx);

        protected override void AfterChildren(OraKeepSysguidGrant node, TContext ctx)
            => _owner.AfterChildrenKeepSysguidGrant(node, ctx);

        protected override void EnterNode(OraKeepSysguidGrant node, TContext ctx)
            => _owner.EnterNodeKeepSysguidGrant(node, ctx);

        protected override void ExitNode(OraKeepSysguidGrant node, TContext ctx)
            => _owner.ExitNodeKeepSysguidGrant(node, ctx);
    }

    /// <summary>
    /// Forwards OraLockAnyTableGrant hooks to the provider.
    /// </summary>
    private sealed class LockAnyTableGrantDelegate : AstDelegate<OraLockAnyTableGrant, TContext>
    {
        private readonly OraDelegateProvider<TContext> _owner;

        public LockAnyTableGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => _owner = owner;

        protected override void Visit(OraLockAnyTableGrant node, TContext ctx)
            => _owner.VisitLockAnyTableGrant(node, ctx);

        protected override void BeforeChildren(OraLockAnyTableGrant node, TContext ctx)
            => _owner.BeforeChildrenLockAnyTableGrant(node, ctx);

        protected override void AfterChildren(OraLockAnyTableGrant node, TContext ctx)
            => _owner.AfterChildrenLockAnyTableGrant(node, ctx);

        protected override void EnterNode(OraLockAnyTableGrant node, TContext ctx)
            => _owner.EnterNodeLockAnyTableGrant(node, ctx);

        protected override void ExitNode(OraLockAnyTableGrant node, TContext ctx)
            => _owner.ExitNodeLockAnyTableGrant(node, ctx);
    }

    /// <summary>
    /// Delegate for OraManageSchedulerGrant.
    /// </summary>
    private sealed class ManageSchedulerGrantDelegate : AstDelegate<OraManageSchedulerGrant, TContext>
    {
        private readonly OraDelegateProvider<TContext> _owner;

        public ManageSchedulerGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => _owner = owner;

        protected override void Visit(OraManageSchedulerGrant node, TContext ctx)
            => _owner.VisitManageSchedulerGrant(node, ctx);

        protected override void BeforeChildren(OraManageSchedulerGrant node, TContext ctx)
            => _owner.BeforeChildrenManageSchedulerGrant(node, ctx);

        protected override void AfterChildren(OraManageSchedulerGrant node, TContext ctx)
            => _owner.AfterChildrenManageSchedulerGrant(node, ctx);

        protected override void EnterNode(OraManageSchedulerGrant node, TContext ctx)
            => _owner.EnterNodeManageSchedulerGrant(node, ctx);

        protected override void ExitNode(OraManageSchedulerGrant node, TContext ctx)
            => _owner.ExitNodeManageSchedulerGrant(node, ctx);
    }

    /// <summary>
    /// Delegate for OraManageTablespaceGrant; the node and context reach the provider methods
    /// without any change in between.
    /// </summary>
    private sealed class ManageTablespaceGrantDelegate : AstDelegate<OraManageTablespaceGrant, TContext>
    {
        private readonly OraDelegateProvider<TContext> _owner;

        public ManageTablespaceGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => _owner = owner;

        protected override void Visit(OraManageTablespaceGrant node, TContext ctx)
            => _owner.VisitManageTablespaceGrant(node, ctx);

        protected override void BeforeChildren(OraManageTablespaceGrant node, TContext ctx)
            => _owner.BeforeChildrenManageTablespaceGrant(node, ctx);

        protected override void AfterChildren(OraManageTablespaceGrant node, TContext ctx)
            => _owner.AfterChildrenManageTablespaceGrant(node, ctx);

        protected override void EnterNode(OraManageTablespaceGrant node, TContext ctx)
            => _owner.EnterNodeManageTablespaceGrant(node, ctx);

        protected override void ExitNode(OraManageTablespaceGrant node, TContext ctx)
            => _owner.ExitNodeManageTablespaceGrant(node, ctx);
    }

    /// <summary>
    /// Forwards OraMergeViewGrant hooks.
    /// </summary>
    private sealed class MergeViewGrantDelegate : AstDelegate<OraMergeViewGrant, TContext>
    {
        private readonly OraDelegateProvider<TContext> _owner;

        public MergeViewGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => _owner = owner;

        protected override void Visit(OraMergeViewGrant node, TContext ctx)
            => _owner.VisitMergeViewGrant(node, ctx);

        protected override void BeforeChildren(OraMergeViewGrant node, TContext ctx)
            => _owner.BeforeChildrenMergeViewGrant(node, ctx);

        protected override void AfterChildren(OraMergeViewGrant node, TContext ctx)
            => _owner.AfterChildrenMergeViewGrant(node, ctx);

        protected override void EnterNode(OraMergeViewGrant node, TContext ctx)
            => _owner.EnterNodeMergeViewGrant(node, ctx);

        protected override void ExitNode(OraMergeViewGrant node, TContext ctx)
            => _owner.ExitNodeMergeViewGrant(node, ctx);
    }

    /// <summary>
    /// Delegate for OraOnCommitRefreshGrant.
    /// </summary>
    private sealed class OnCommitRefreshGrantDelegate : AstDelegate<OraOnCommitRefreshGrant, TContext>
    {
        private readonly OraDelegateProvider<TContext> _owner;

        public OnCommitRefreshGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => _owner = owner;

        protected override void Visit(OraOnCommitRefreshGrant node, TContext ctx)
            => _owner.VisitOnCommitRefreshGrant(node, ctx);

        protected override void BeforeChildren(OraOnCommitRefreshGrant node, TContext ctx)
            => _owner.BeforeChildrenOnCommitRefreshGrant(node, ctx);

        protected override void AfterChildren(OraOnCommitRefreshGrant node, TContext ctx)
            => _owner.AfterChildrenOnCommitRefreshGrant(node, ctx);

        protected override void EnterNode(OraOnCommitRefreshGrant node, TContext ctx)
            => _owner.EnterNodeOnCommitRefreshGrant(node, ctx);

        protected override void ExitNode(OraOnCommitRefreshGrant node, TContext ctx)
            => _owner.ExitNodeOnCommitRefreshGrant(node, ctx);
    }

    /// <summary>
    /// Forwards hooks for OraPrivilegeAction. Unlike the other node types here, its name does not
    /// end in Grant, but it uses the same five-hook forwarding.
    /// </summary>
    private sealed class PrivilegeActionDelegate : AstDelegate<OraPrivilegeAction, TContext>
    {
        private readonly OraDelegateProvider<TContext> _owner;

        public PrivilegeActionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => _owner = owner;

        /// <summary>
        /// Routed to VisitPrivilegeAction; the method name drops the Ora prefix just as the other
        /// provider method names do.
        /// </summary>
        protected override void Visit(OraPrivilegeAction node, TContext ctx)
            => _owner.VisitPrivilegeAction(node, ctx);

        protected override void BeforeChildren(OraPrivilegeAction node, TContext ctx)
            => _owner.BeforeChildrenPrivilegeAction(node, ctx);

        protected override void AfterChildren(OraPrivilegeAction node, TContext ctx)
            => _owner.AfterChildrenPrivilegeAction(node, ctx);

        protected override void EnterNode(OraPrivilegeAction node, TContext ctx)
            => _owner.EnterNodePrivilegeAction(node, ctx);

        protected override void ExitNode(OraPrivilegeAction node, TContext ctx)
            => _owner.ExitNodePrivilegeAction(node, ctx);
    }

    private sealed partial class PurgeDbaRecyclebinGrantDelegate : AstDelegate<OraPurgeDbaRecyclebinGrant, TContext>
    {
        /// <summary>
        /// The provider this delegate forwards to, kept readonly for the delegate's lifetime.
        /// </summary>
        private readonly OraDelegateProvider<TContext> _owner;

        /// <summary>
        /// Passes the request to AstDelegate and records the provider, matching the constructor of
        /// the non-partial siblings.
        /// </summary>
        public PurgeDbaRecyclebinGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => _owner = owner;

        /// <summary>
        /// Only Visit is overridden in this declaration of the partial class, so the remaining
        /// hooks for OraPurgeDbaRecyclebinGrant keep AstDelegate's behaviour unless another
        /// declaration overrides them.
        /// </summary>
        protected override void Visit(OraPurgeDbaRecyclebinGrant node, TContext ctx)
            => _owner.VisitPurgeDbaRecyclebinGrant(node, ctx);
    }
}
