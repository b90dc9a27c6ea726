/*
 * Routes tree-walk callbacks for a batch of grant node types (OraDrop...Grant from any-trigger
 * through tablespace, then several OraExecute...Grant types) to handler methods on the enclosing
 * OraDelegateProvider. Each nested delegate is tied to one node type through its AstDelegate base
 * type argument and keeps a readonly reference to the provider that created it. Each of its
 * overridden hooks (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode) passes the node and
 * ctx, as received, to the provider method named after the hook and node type. The delegates hold
 * no fields other than owner, so any state a traversal builds must be kept by the provider or be
 * reachable through ctx. Adding a grant type means adding a delegate here and the provider
 * handlers it calls, with names that match exactly.
 */
namespace Miberia.Ora.Sql.Ast;


public abstract partial class OraDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
  private partial class DropAnyTriggerGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropAnyTriggerGrant, TContext>
  {
    /// <summary>
    /// For OraDropAnyTriggerGrant nodes, ExitNode hands the node and ctx unchanged to the
    /// provider's ExitNodeDropAnyTriggerGrant. Nothing runs before or after that call, so any
    /// exception from the handler propagates straight out of the hook.
    /// </summary>
    protected override void ExitNode(Miberia.Ora.Sql.Ast.OraDropAnyTriggerGrant node, TContext ctx)
    {
      owner.ExitNodeDropAnyTriggerGrant(node, ctx);
    }
  }

  /// <summary>
  /// Ties the OraDropAnyViewGrant node type to the provider. The base AstDelegate is closed over
  /// that node type and TContext, so every override below is typed to that node. Because this is a
  /// private nested class, only the provider can construct it, and it may call the provider's
  /// handlers even if they are private or protected.
  /// </summary>
  private class DropAnyViewGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropAnyViewGrant, TContext>
  {
    /// <summary>
    /// The provider whose per-node handlers receive every forwarded call. It is readonly and set
    /// once in the constructor, so all five hooks of one delegate always reach the same provider.
    /// </summary>
    private readonly OraDelegateProvider<TContext> owner;
    /// <summary>
    /// The request goes to the AstDelegate base constructor untouched. The owner is stored without
    /// a null check, so a null owner only shows up as a NullReferenceException when the first hook
    /// runs.
    /// </summary>
    public DropAnyViewGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
    {
      this.owner = owner;
    }
    /// <summary>
    /// Relays to VisitDropAnyViewGrant. The hook returns void, so a handler that computes something
    /// has to record it in provider state or through ctx.
    /// </summary>
    protected override void Visit(Miberia.Ora.Sql.Ast.OraDropAnyViewGrant node, TContext ctx)
    {
      owner.VisitDropAnyViewGrant(node, ctx);
    }
    /// <summary>
    /// The delegate does not decide when this hook runs; the AstDelegate base calls it. This
    /// override only relays the same node and ctx to BeforeChildrenDropAnyViewGrant.
    /// </summary>
    protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraDropAnyViewGrant node, TContext ctx)
    {
      owner.BeforeChildrenDropAnyViewGrant(node, ctx);
    }
    /// <summary>
    /// Mirrors BeforeChildren for the after side and passes the same two arguments to
    /// AfterChildrenDropAnyViewGrant, so that handler sees the node exactly as the base supplies
    /// it.
    /// </summary>
    protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraDropAnyViewGrant node, TContext ctx)
    {
      owner.AfterChildrenDropAnyViewGrant(node, ctx);
    }

    /// <summary>
    /// EnterNode and ExitNode follow the same one-call relay as the hooks above, each to the
    /// handler whose name starts with the hook name.
    /// </summary>
    protected override void EnterNode(Miberia.Ora.Sql.Ast.OraDropAnyViewGrant node, TContext ctx)
    {
      owner.EnterNodeDropAnyViewGrant(node, ctx);
    }
    protected override void ExitNode(Miberia.Ora.Sql.Ast.OraDropAnyViewGrant node, TContext ctx)
    {
      owner.ExitNodeDropAnyViewGrant(node, ctx);
    }
  }

  /// <summary>
  /// Handler names follow a fixed pattern: the hook name plus the node type name without its Ora
  /// prefix. For example, OraDropAttributeDimensionGrant gives VisitDropAttributeDimensionGrant and
  /// ExitNodeDropAttributeDimensionGrant. Renaming a provider handler breaks the build here.
  /// </summary>
  private class DropAttributeDimensionGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropAttributeDimensionGrant, TContext>
  {
    private readonly OraDelegateProvider<TContext> owner;
    /// <summary>
    /// This class is nested in OraDelegateProvider&lt;TContext&gt; and reuses its TContext, so the
    /// ctx each hook receives already has the type the provider's handlers take.
    /// </summary>
    public DropAttributeDimensionGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
    {
      this.owner = owner;
    }
    protected override void Visit(Miberia.Ora.Sql.Ast.OraDropAttributeDimensionGrant node, TContext ctx)
    {
      owner.VisitDropAttributeDimensionGrant(node, ctx);
    }
    protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraDropAttributeDimensionGrant node, TContext ctx)
    {
      owner.BeforeChildrenDropAttributeDimensionGrant(node, ctx);
    }
    protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraDropAttributeDimensionGrant node, TContext ctx)
    {
      owner.AfterChildrenDropAttributeDimensionGrant(node, ctx);
    }

    protected override void EnterNode(Miberia.Ora.Sql.Ast.OraDropAttributeDimensionGrant node, TContext ctx)
    {
      owner.EnterNodeDropAttributeDimensionGrant(node, ctx);
    }
    /// <summary>
    /// Last of the five relays for this node type. Like the others, it adds no guard, so the
    /// handler runs for whatever node the base passes in, including null if one ever reaches it.
    /// </summary>
    protected override void ExitNode(Miberia.Ora.Sql.Ast.OraDropAttributeDimensionGrant node, TContext ctx)
    {
      owner.ExitNodeDropAttributeDimensionGrant(node, ctx);
    }
  }

  /// <summary>
  /// Relays the five hooks of OraDropClusterGrant nodes to the provider's DropClusterGrant
  /// handlers. The fully qualified parameter types below and the short name in the base type
  /// argument resolve to the same type, because the file's namespace is Miberia.Ora.Sql.Ast.
  /// </summary>
  private class DropClusterGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropClusterGrant, TContext>
  {
    private readonly OraDelegateProvider<TContext> owner;
    /// <summary>
    /// Stores only the owner. The request's effect on traversal belongs to the AstDelegate base,
    /// which receives it here.
    /// </summary>
    public DropClusterGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
    {
      this.owner = owner;
    }
    /// <summary>
    /// Visit goes to VisitDropClusterGrant with no filtering, so every OraDropClusterGrant node the
    /// base dispatches reaches that handler.
    /// </summary>
    protected override void Visit(Miberia.Ora.Sql.Ast.OraDropClusterGrant node, TContext ctx)
    {
      owner.VisitDropClusterGrant(node, ctx);
    }
    protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraDropClusterGrant node, TContext ctx)
    {
      owner.BeforeChildrenDropClusterGrant(node, ctx);
    }
    protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraDropClusterGrant node, TContext ctx)
    {
      owner.AfterChildrenDropClusterGrant(node, ctx);
    }

    protected override void EnterNode(Miberia.Ora.Sql.Ast.OraDropClusterGrant node, TContext ctx)
    {
      owner.EnterNodeDropClusterGrant(node, ctx);
    }
    protected override void ExitNode(Miberia.Ora.Sql.Ast.OraDropClusterGrant node, TContext ctx)
    {
      owner.ExitNodeDropClusterGrant(node, ctx);
    }
  }

  /// <summary>
  /// Forwards the hooks of OraDropCubeBuildProcessGrant nodes. With no logic of its own, it leaves
  /// the handlers of the same name on the provider as the only place to change behaviour for this
  /// node type.
  /// </summary>
  private class DropCubeBuildProcessGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropCubeBuildProcessGrant, TContext>
  {
    private readonly OraDelegateProvider<TContext> owner;
    /// <summary>
    /// Same constructor shape as every delegate here: the provider, then the request. A provider
    /// would typically pass itself as owner when it creates the delegate.
    /// </summary>
    public DropCubeBuildProcessGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
    {
      this.owner = owner;
    }
    protected override void Visit(Miberia.Ora.Sql.Ast.OraDropCubeBuildProcessGrant node, TContext ctx)
    {
      owner.VisitDropCubeBuildProcessGrant(node, ctx);
    }
    protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraDropCubeBuildProcessGrant node, TContext ctx)
    {
      owner.BeforeChildrenDropCubeBuildProcessGrant(node, ctx);
    }
    protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraDropCubeBuildProcessGrant node, TContext ctx)
    {
      owner.AfterChildrenDropCubeBuildProcessGrant(node, ctx);
    }

    protected override void EnterNode(Miberia.Ora.Sql.Ast.OraDropCubeBuildProcessGrant node, TContext ctx)
    {
      owner.EnterNodeDropCubeBuildProcessGrant(node, ctx);
    }
    protected override void ExitNode(Miberia.Ora.Sql.Ast.OraDropCubeBuildProcessGrant node, TContext ctx)
    {
      owner.ExitNodeDropCubeBuildProcessGrant(node, ctx);
    }
  }

  /// <summary>
  /// Delegate for OraDropCubeGrant. It is kept apart from the cube build process delegate above
  /// because each AstDelegate is closed over exactly one node type.
  /// </summary>
  private class DropCubeGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropCubeGrant, TContext>
  {
    private readonly OraDelegateProvider<TContext> owner;
    public DropCubeGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
    {
      this.owner = owner;
    }
    /// <summary>
    /// Sends the node to VisitDropCubeGrant; the override keeps the protected access of the base
    /// member, so only the base traversal or subclasses can call it.
    /// </summary>
    protected override void Visit(Miberia.Ora.Sql.Ast.OraDropCubeGrant node, TContext ctx)
    {
      owner.VisitDropCubeGrant(node, ctx);
    }
    protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraDropCubeGrant node, TContext ctx)
    {
      owner.BeforeChildrenDropCubeGrant(node, ctx);
    }
    protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraDropCubeGrant node, TContext ctx)
    {
      owner.AfterChildrenDropCubeGrant(node, ctx);
    }

    protected override void EnterNode(Miberia.Ora.Sql.Ast.OraDropCubeGrant node, TContext ctx)
    {
      owner.EnterNodeDropCubeGrant(node, ctx);
    }
    protected override void ExitNode(Miberia.Ora.Sql.Ast.OraDropCubeGrant node, TContext ctx)
    {
      owner.ExitNodeDropCubeGrant(node, ctx);
    }
  }

  /// <summary>
  /// Relays hooks for OraDropDatabaseLinkGrant nodes to the provider's DropDatabaseLinkGrant
  /// handlers. The call order across hooks is whatever the AstDelegate base uses; this class does
  /// not reorder or skip any.
  /// </summary>
  private class DropDatabaseLinkGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropDatabaseLinkGrant, TContext>
  {
    private readonly OraDelegateProvider<TContext> owner;
    public DropDatabaseLinkGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
    {
      this.owner = owner;
    }
    protected override void Visit(Miberia.Ora.Sql.Ast.OraDropDatabaseLinkGrant node, TContext ctx)
    {
      owner.VisitDropDatabaseLinkGrant(node, ctx);
    }
    /// <summary>
    /// Pairs with AfterChildren below; if a handler opens something in
    /// BeforeChildrenDropDatabaseLinkGrant, the matching close belongs in
    /// AfterChildrenDropDatabaseLinkGrant, since the delegate keeps nothing between the two calls.
    /// </summary>
    protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraDropDatabaseLinkGrant node, TContext ctx)
    {
      owner.BeforeChildrenDropDatabaseLinkGrant(node, ctx);
    }
    protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraDropDatabaseLinkGrant node, TContext ctx)
    {
      owner.AfterChildrenDropDatabaseLinkGrant(node, ctx);
    }

    protected override void EnterNode(Miberia.Ora.Sql.Ast.OraDropDatabaseLinkGrant node, TContext ctx)
    {
      owner.EnterNodeDropDatabaseLinkGrant(node, ctx);
    }
    protected override void ExitNode(Miberia.Ora.Sql.Ast.OraDropDatabaseLinkGrant node, TContext ctx)
    {
      owner.ExitNodeDropDatabaseLinkGrant(node, ctx);
    }
  }

  /// <summary>
  /// Delegate for OraDropDimensionGrant. Apart from the type names, its shape matches the attribute
  /// dimension and hierarchy delegates, which relay to their own differently named handlers.
  /// </summary>
  private class DropDimensionGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropDimensionGrant, TContext>
  {
    private readonly OraDelegateProvider<TContext> owner;
    public DropDimensionGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
    {
      this.owner = owner;
    }
    protected override void Visit(Miberia.Ora.Sql.Ast.OraDropDimensionGrant node, TContext ctx)
    {
      owner.VisitDropDimensionGrant(node, ctx);
    }
    protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraDropDimensionGrant node, TContext ctx)
    {
      owner.BeforeChildrenDropDimensionGrant(node, ctx);
    }
    protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraDropDimensionGrant node, TContext ctx)
    {
      owner.AfterChildrenDropDimensionGrant(node, ctx);
    }

    protected override void EnterNode(Miberia.Ora.Sql.Ast.OraDropDimensionGrant node, TContext ctx)
    {
      owner.EnterNodeDropDimensionGrant(node, ctx);
    }
    protected override void ExitNode(Miberia.Ora.Sql.Ast.OraDropDimensionGrant node, TContext ctx)
    {
      owner.ExitNodeDropDimensionGrant(node, ctx);
    }
  }

  /// <summary>
  /// Forwards OraDropHierarchyGrant hooks. Each hook body is a single call, so the wrapper adds no
  /// state between calls for the same node.
  /// </summary>
  private class DropHierarchyGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropHierarchyGrant, TContext>
  {
    private readonly OraDelegateProvider<TContext> owner;
    public DropHierarchyGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
    {
      this.owner = owner;
    }
    protected override void Visit(Miberia.Ora.Sql.Ast.OraDropHierarchyGrant node, TContext ctx)
    {
      owner.VisitDropHierarchyGrant(node, ctx);
    }
    protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraDropHierarchyGrant node, TContext ctx)
    {
      owner.BeforeChildrenDropHierarchyGrant(node, ctx);
    }
    protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraDropHierarchyGrant node, TContext ctx)
    {
      owner.AfterChildrenDropHierarchyGrant(node, ctx);
    }

    protected override void EnterNode(Miberia.Ora.Sql.Ast.OraDropHierarchyGrant node, TContext ctx)
    {
      owner.EnterNodeDropHierarchyGrant(node, ctx);
    }
    protected override void ExitNode(Miberia.Ora.Sql.Ast.OraDropHierarchyGrant node, TContext ctx)
    {
      owner.ExitNodeDropHierarchyGrant(node, ctx);
    }
  }

  /// <summary>
  /// Relays OraDropIndexTypeGrant hooks to handlers named with DropIndexTypeGrant; the provider
  /// must define all five, since every override below calls one.
  /// </summary>
  private class DropIndexTypeGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropIndexTypeGrant, TContext>
  {
    private readonly OraDelegateProvider<TContext> owner;
    public DropIndexTypeGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
    {
      this.owner = owner;
    }
    /// <summary>
    /// The node reaches VisitDropIndexTypeGrant typed as OraDropIndexTypeGrant, so the handler
    /// needs no cast.
    /// </summary>
    protected override void Visit(Miberia.Ora.Sql.Ast.OraDropIndexTypeGrant node, TContext ctx)
    {
      owner.VisitDropIndexTypeGrant(node, ctx);
    }
    protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraDropIndexTypeGrant node, TContext ctx)
    {
      owner.BeforeChildrenDropIndexTypeGrant(node, ctx);
    }
    protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraDropIndexTypeGrant node, TContext ctx)
    {
      owner.AfterChildrenDropIndexTypeGrant(node, ctx);
    }

    protected override void EnterNode(Miberia.Ora.Sql.Ast.OraDropIndexTypeGrant node, TContext ctx)
    {
      owner.EnterNodeDropIndexTypeGrant(node, ctx);
    }
    protected override void ExitNode(Miberia.Ora.Sql.Ast.OraDropIndexTypeGrant node, TContext ctx)
    {
      owner.ExitNodeDropIndexTypeGrant(node, ctx);
    }
  }

  /// <summary>
  /// Delegate for OraDropLibraryGrant nodes. The owner and request flow exactly as in the other
  /// delegates: owner kept here, request handed to the base.
  /// </summary>
  private class DropLibraryGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropLibraryGrant, TContext>
  {
    private readonly OraDelegateProvider<TContext> owner;
    public DropLibraryGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
    {
      this.owner = owner;
    }
    protected override void Visit(Miberia.Ora.Sql.Ast.OraDropLibraryGrant node, TContext ctx)
    {
      owner.VisitDropLibraryGrant(node, ctx);
    }
    protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraDropLibraryGrant node, TContext ctx)
    {
      owner.BeforeChildrenDropLibraryGrant(node, ctx);
    }
    protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraDropLibraryGrant node, TContext ctx)
    {
      owner.AfterChildrenDropLibraryGrant(node, ctx);
    }

    protected override void EnterNode(Miberia.Ora.Sql.Ast.OraDropLibraryGrant node, TContext ctx)
    {
      owner.EnterNodeDropLibraryGrant(node, ctx);
    }
    protected override void ExitNode(Miberia.Ora.Sql.Ast.OraDropLibraryGrant node, TContext ctx)
    {
      owner.ExitNodeDropLibraryGrant(node, ctx);
    }
  }

  /// <summary>
  /// Forwards OraDropLockdownProfileGrant hooks to the DropLockdownProfileGrant handlers. It is one
  /// of several profile-related delegates here, alongside DropSqlProfileGrant and
  /// DropSqlTranslationProfileGrant, each with its own node type and handlers.
  /// </summary>
  private class DropLockdownProfileGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropLockdownProfileGrant, TContext>
  {
    private readonly OraDelegateProvider<TContext> owner;
    public DropLockdownProfileGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
    {
      this.owner = owner;
    }
    protected override void Visit(Miberia.Ora.Sql.Ast.OraDropLockdownProfileGrant node, TContext ctx)
    {
      owner.VisitDropLockdownProfileGrant(node, ctx);
    }
    protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraDropLockdownProfileGrant node, TContext ctx)
    {
      owner.BeforeChildrenDropLockdownProfileGrant(node, ctx);
    }
    protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraDropLockdownProfileGrant node, TContext ctx)
    {
      owner.AfterChildrenDropLockdownProfileGrant(node, ctx);
    }

    protected override void EnterNode(Miberia.Ora.Sql.Ast.OraDropLockdownProfileGrant node, TContext ctx)
    {
      owner.EnterNodeDropLockdownProfileGrant(node, ctx);
    }
    /// <summary>
    /// Any work for the end of an OraDropLockdownProfileGrant node belongs in
    /// ExitNodeDropLockdownProfileGrant; this override only passes the call along.
    /// </summary>
    protected override void ExitNode(Miberia.Ora.Sql.Ast.OraDropLockdownProfileGrant node, TContext ctx)
    {
      owner.ExitNodeDropLockdownProfileGrant(node, ctx);
    }
  }

  /// <summary>
  /// Relays the hooks of OraDropMaterializedViewGrant, a node type separate from
  /// OraDropAnyViewGrant, so each has its own delegate and handler set.
  /// </summary>
  private class DropMaterializedViewGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropMaterializedViewGrant, TContext>
  {
    private readonly OraDelegateProvider<TContext> owner;
    public DropMaterializedViewGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
    {
      this.owner = owner;
    }
    protected override void Visit(Miberia.Ora.Sql.Ast.OraDropMaterializedViewGrant node, TContext ctx)
    {
      owner.VisitDropMaterializedViewGrant(node, ctx);
    }
    protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraDropMaterializedViewGrant node, TContext ctx)
    {
      owner.BeforeChildrenDropMaterializedViewGrant(node, ctx);
    }
    protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraDropMaterializedViewGrant node, TContext ctx)
    {
      owner.AfterChildrenDropMaterializedViewGrant(node, ctx);
    }

    protected override void EnterNode(Miberia.Ora.Sql.Ast.OraDropMaterializedViewGrant node, TContext ctx)
    {
      owner.EnterNodeDropMaterializedViewGrant(node, ctx);
    }
    protected override void ExitNode(Miberia.Ora.Sql.Ast.OraDropMaterializedViewGrant node, TContext ctx)
    {
      owner.ExitNodeDropMaterializedViewGrant(node, ctx);
    }
  }

  /// <summary>
  /// Delegate for OraDropMeasureFolderGrant. It keeps the same five-hook relay, so a traversal sees
  /// no difference between node types beyond which handler runs.
  /// </summary>
  private class DropMeasureFolderGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropMeasureFolderGrant, TContext>
  {
    private readonly OraDelegateProvider<TContext> owner;
    public DropMeasureFolderGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
    {
      this.owner = owner;
    }
    protected override void Visit(Miberia.Ora.Sql.Ast.OraDropMeasureFolderGrant node, TContext ctx)
    {
      owner.VisitDropMeasureFolderGrant(node, ctx);
    }
    protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraDropMeasureFolderGrant node, TContext ctx)
    {
      owner.BeforeChildrenDropMeasureFolderGrant(node, ctx);
    }
    protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraDropMeasureFolderGrant node, TContext ctx)
    {
      owner.AfterChildrenDropMeasureFolderGrant(node, ctx);
    }

    protected override void EnterNode(Miberia.Ora.Sql.Ast.OraDropMeasureFolderGrant node, TContext ctx)
    {
      owner.EnterNodeDropMeasureFolderGrant(node, ctx);
    }
    protected override void ExitNode(Miberia.Ora.Sql.Ast.OraDropMeasureFolderGrant node, TContext ctx)
    {
      owner.ExitNodeDropMeasureFolderGrant(node, ctx);
    }
  }

  /// <summary>
  /// Forwards OraDropMiningModelGrant hooks. Because owner is readonly and is the only field, one
  /// instance of this class can be reused for many nodes without carrying anything from one node to
  /// the next.
  /// </summary>
  private class DropMiningModelGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropMiningModelGrant, TContext>
  {
    private readonly OraDelegateProvider<TContext> owner;
    public DropMiningModelGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
    {
      this.owner = owner;
    }
    protected override void Visit(Miberia.Ora.Sql.Ast.OraDropMiningModelGrant node, TContext ctx)
    {
      owner.VisitDropMiningModelGrant(node, ctx);
    }
    protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraDropMiningModelGrant node, TContext ctx)
    {
      owner.BeforeChildrenDropMiningModelGrant(node, ctx);
    }
    protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraDropMiningModelGrant node, TContext ctx)
    {
      owner.AfterChildrenDropMiningModelGrant(node, ctx);
    }

    protected override void EnterNode(Miberia.Ora.Sql.Ast.OraDropMiningModelGrant node, TContext ctx)
    {
      owner.EnterNodeDropMiningModelGrant(node, ctx);
    }
    protected override void ExitNode(Miberia.Ora.Sql.Ast.OraDropMiningModelGrant node, TContext ctx)
    {
      owner.ExitNodeDropMiningModelGrant(node, ctx);
    }
  }

  /// <summary>
  /// Relays OraDropOperatorGrant hooks to the provider's DropOperatorGrant handlers, with node and
  /// ctx passed as received.
  /// </summary>
  private class DropOperatorGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropOperatorGrant, TContext>
  {
    private readonly OraDelegateProvider<TContext> owner;
    public DropOperatorGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
    {
      this.owner = owner;
    }
    protected override void Visit(Miberia.Ora.Sql.Ast.OraDropOperatorGrant node, TContext ctx)
    {
      owner.VisitDropOperatorGrant(node, ctx);
    }
    protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraDropOperatorGrant node, TContext ctx)
    {
      owner.BeforeChildrenDropOperatorGrant(node, ctx);
    }
    protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraDropOperatorGrant node, TContext ctx)
    {
      owner.AfterChildrenDropOperatorGrant(node, ctx);
    }

    protected override void EnterNode(Miberia.Ora.Sql.Ast.OraDropOperatorGrant node, TContext ctx)
    {
      owner.EnterNodeDropOperatorGrant(node, ctx);
    }
    protected override void ExitNode(Miberia.Ora.Sql.Ast.OraDropOperatorGrant node, TContext ctx)
    {
      owner.ExitNodeDropOperatorGrant(node, ctx);
    }
  }
  /// <summary>
  /// Delegate for OraDropOutlineGrant; with one handler call per hook, every handler is reached
  /// only through this class and the base that dispatches to it.
  /// </summary>
  private class DropOutlineGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropOutlineGrant, TContext>
  {
    private readonly OraDelegateProvider<TContext> owner;
    public DropOutlineGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
    {
      this.owner = owner;
    }
    protected override void Visit(Miberia.Ora.Sql.Ast.OraDropOutlineGrant node, TContext ctx)
    {
      owner.VisitDropOutlineGrant(node, ctx);
    }
    protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraDropOutlineGrant node, TContext ctx)
    {
      owner.BeforeChildrenDropOutlineGrant(node, ctx);
    }
    protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraDropOutlineGrant node, TContext ctx)
    {
      owner.AfterChildrenDropOutlineGrant(node, ctx);
    }

    protected override void EnterNode(Miberia.Ora.Sql.Ast.OraDropOutlineGrant node, TContext ctx)
    {
      owner.EnterNodeDropOutlineGrant(node, ctx);
    }
    protected override void ExitNode(Miberia.Ora.Sql.Ast.OraDropOutlineGrant node, TContext ctx)
    {
      owner.ExitNodeDropOutlineGrant(node, ctx);
    }
  }

  /// <summary>
  /// Forwards OraDropPublicSynonymGrant hooks. This is a different node type from
  /// OraDropSynonymGrant further down, so each needs its own delegate and handlers.
  /// </summary>
  private class DropPublicSynonymGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropPublicSynonymGrant, TContext>
  {
    private readonly OraDelegateProvider<TContext> owner;
    public DropPublicSynonymGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
    {
      this.owner = owner;
    }
    /// <summary>
    /// VisitDropPublicSynonymGrant receives the node typed as OraDropPublicSynonymGrant, not as the
    /// plain synonym grant, so each handler can assume its own node type.
    /// </summary>
    protected override void Visit(Miberia.Ora.Sql.Ast.OraDropPublicSynonymGrant node, TContext ctx)
    {
      owner.VisitDropPublicSynonymGrant(node, ctx);
    }
    protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraDropPublicSynonymGrant node, TContext ctx)
    {
      owner.BeforeChildrenDropPublicSynonymGrant(node, ctx);
    }
    protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraDropPublicSynonymGrant node, TContext ctx)
    {
      owner.AfterChildrenDropPublicSynonymGrant(node, ctx);
    }

    protected override void EnterNode(Miberia.Ora.Sql.Ast.OraDropPublicSynonymGrant node, TContext ctx)
    {
      owner.EnterNodeDropPublicSynonymGrant(node, ctx);
    }
    protected override void ExitNode(Miberia.Ora.Sql.Ast.OraDropPublicSynonymGrant node, TContext ctx)
    {
      owner.ExitNodeDropPublicSynonymGrant(node, ctx);
    }
  }
  /// <summary>
  /// Relays OraDropRollbackSegmentGrant hooks to handlers named with DropRollbackSegmentGrant.
  /// </summary>
  private class DropRollbackSegmentGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropRollbackSegmentGrant, TContext>
  {
    private readonly OraDelegateProvider<TContext> owner;
    public DropRollbackSegmentGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
    {
      this.owner = owner;
    }
    protected override void Visit(Miberia.Ora.Sql.Ast.OraDropRollbackSegmentGrant node, TContext ctx)
    {
      owner.VisitDropRollbackSegmentGrant(node, ctx);
    }
    protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraDropRollbackSegmentGrant node, TContext ctx)
    {
      owner.BeforeChildrenDropRollbackSegmentGrant(node, ctx);
    }
    protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraDropRollbackSegmentGrant node, TContext ctx)
    {
      owner.AfterChildrenDropRollbackSegmentGrant(node, ctx);
    }

    protected override void EnterNode(Miberia.Ora.Sql.Ast.OraDropRollbackSegmentGrant node, TContext ctx)
    {
      owner.EnterNodeDropRollbackSegmentGrant(node, ctx);
    }
    protected override void ExitNode(Miberia.Ora.Sql.Ast.OraDropRollbackSegmentGrant node, TContext ctx)
    {
      owner.ExitNodeDropRollbackSegmentGrant(node, ctx);
    }
  }

  /// <summary>
  /// Delegate for OraDropSequenceGrant. Like the others, it depends on the provider exposing all
  /// five DropSequenceGrant handlers with a node and TContext parameter.
  /// </summary>
  private class DropSequenceGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropSequenceGrant, TContext>
  {
    private readonly OraDelegateProvider<TContext> owner;
    public DropSequenceGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
    {
      this.owner = owner;
    }
    protected override void Visit(Miberia.Ora.Sql.Ast.OraDropSequenceGrant node, TContext ctx)
    {
      owner.VisitDropSequenceGrant(node, ctx);
    }
    protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraDropSequenceGrant node, TContext ctx)
    {
      owner.BeforeChildrenDropSequenceGrant(node, ctx);
    }
    protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraDropSequenceGrant node, TContext ctx)
    {
      owner.AfterChildrenDropSequenceGrant(node, ctx);
    }

    protected override void EnterNode(Miberia.Ora.Sql.Ast.OraDropSequenceGrant node, TContext ctx)
    {
      owner.EnterNodeDropSequenceGrant(node, ctx);
    }
    protected override void ExitNode(Miberia.Ora.Sql.Ast.OraDropSequenceGrant node, TContext ctx)
    {
      owner.ExitNodeDropSequenceGrant(node, ctx);
    }
  }

  /// <summary>
  /// Forwards OraDropSqlProfileGrant hooks to the DropSqlProfileGrant handlers.
  /// </summary>
  private class DropSqlProfileGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropSqlProfileGrant, TContext>
  {
    private readonly OraDelegateProvider<TContext> owner;
    public DropSqlProfileGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
    {
      this.owner = owner;
    }
    protected override void Visit(Miberia.Ora.Sql.Ast.OraDropSqlProfileGrant node, TContext ctx)
    {
      owner.VisitDropSqlProfileGrant(node, ctx);
    }
    protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraDropSqlProfileGrant node, TContext ctx)
    {
      owner.BeforeChildrenDropSqlProfileGrant(node, ctx);
    }
    protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraDropSqlProfileGrant node, TContext ctx)
    {
      owner.AfterChildrenDropSqlProfileGrant(node, ctx);
    }

    protected override void EnterNode(Miberia.Ora.Sql.Ast.OraDropSqlProfileGrant node, TContext ctx)
    {
      owner.EnterNodeDropSqlProfileGrant(node, ctx);
    }
    protected override void ExitNode(Miberia.Ora.Sql.Ast.OraDropSqlProfileGrant node, TContext ctx)
    {
      owner.ExitNodeDropSqlProfileGrant(node, ctx);
    }
  }

  /// <summary>
  /// Relays OraDropSqlTranslationProfileGrant hooks. The handler names strip only the Ora prefix,
  /// so they become VisitDropSqlTranslationProfileGrant and the like.
  /// </summary>
  private class DropSqlTranslationProfileGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropSqlTranslationProfileGrant, TContext>
  {
    private readonly OraDelegateProvider<TContext> owner;
    public DropSqlTranslationProfileGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
    {
      this.owner = owner;
    }
    protected override void Visit(Miberia.Ora.Sql.Ast.OraDropSqlTranslationProfileGrant node, TContext ctx)
    {
      owner.VisitDropSqlTranslationProfileGrant(node, ctx);
    }
    protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraDropSqlTranslationProfileGrant node, TContext ctx)
    {
      owner.BeforeChildrenDropSqlTranslationProfileGrant(node, ctx);
    }
    protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraDropSqlTranslationProfileGrant node, TContext ctx)
    {
      owner.AfterChildrenDropSqlTranslationProfileGrant(node, ctx);
    }

    protected override void EnterNode(Miberia.Ora.Sql.Ast.OraDropSqlTranslationProfileGrant node, TContext ctx)
    {
      owner.EnterNodeDropSqlTranslationProfileGrant(node, ctx);
    }
    protected override void ExitNode(Miberia.Ora.Sql.Ast.OraDropSqlTranslationProfileGrant node, TContext ctx)
    {
      owner.ExitNodeDropSqlTranslationProfileGrant(node, ctx);
    }
  }

  /// <summary>
  /// Delegate for OraDropSynonymGrant, separate from the public synonym delegate above because it
  /// is closed over a different node type.
  /// </summary>
  private class DropSynonymGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropSynonymGrant, TContext>
  {
    private readonly OraDelegateProvider<TContext> owner;
    public DropSynonymGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
    {
      this.owner = owner;
    }
    protected override void Visit(Miberia.Ora.Sql.Ast.OraDropSynonymGrant node, TContext ctx)
    {
      owner.VisitDropSynonymGrant(node, ctx);
    }
    protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraDropSynonymGrant node, TContext ctx)
    {
      owner.BeforeChildrenDropSynonymGrant(node, ctx);
    }
    protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraDropSynonymGrant node, TContext ctx)
    {
      owner.AfterChildrenDropSynonymGrant(node, ctx);
    }

    protected override void EnterNode(Miberia.Ora.Sql.Ast.OraDropSynonymGrant node, TContext ctx)
    {
      owner.EnterNodeDropSynonymGrant(node, ctx);
    }
    protected override void ExitNode(Miberia.Ora.Sql.Ast.OraDropSynonymGrant node, TContext ctx)
    {
      owner.ExitNodeDropSynonymGrant(node, ctx);
    }
  }

  /// <summary>
  /// Forwards OraDropTablespaceGrant hooks; this is the last drop-type delegate before the
  /// execute-any group.
  /// </summary>
  private class DropTablespaceGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropTablespaceGrant, TContext>
  {
    private readonly OraDelegateProvider<TContext> owner;
    public DropTablespaceGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
    {
      this.owner = owner;
    }
    protected override void Visit(Miberia.Ora.Sql.Ast.OraDropTablespaceGrant node, TContext ctx)
    {
      owner.VisitDropTablespaceGrant(node, ctx);
    }
    protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraDropTablespaceGrant node, TContext ctx)
    {
      owner.BeforeChildrenDropTablespaceGrant(node, ctx);
    }
    protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraDropTablespaceGrant node, TContext ctx)
    {
      owner.AfterChildrenDropTablespaceGrant(node, ctx);
    }

    protected override void EnterNode(Miberia.Ora.Sql.Ast.OraDropTablespaceGrant node, TContext ctx)
    {
      owner.EnterNodeDropTablespaceGrant(node, ctx);
    }
    protected override void ExitNode(Miberia.Ora.Sql.Ast.OraDropTablespaceGrant node, TContext ctx)
    {
      owner.ExitNodeDropTablespaceGrant(node, ctx);
    }
  }

  /// <summary>
  /// Starts the execute-any group and relays OraExecuteAnyClassGrant hooks to the
  /// ExecuteAnyClassGrant handlers. Because the node type name starts with OraExecute, the prefix
  /// after the hook name here is Execute, not Drop.
  /// </summary>
  private class ExecuteAnyClassGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraExecuteAnyClassGrant, TContext>
  {
    private readonly OraDelegateProvider<TContext> owner;
    /// <summary>
    /// Same wiring as the drop delegates: the provider is kept for forwarding, and the request goes
    /// to the base.
    /// </summary>
    public ExecuteAnyClassGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
    {
      this.owner = owner;
    }
    protected override void Visit(Miberia.Ora.Sql.Ast.OraExecuteAnyClassGrant node, TContext ctx)
    {
      owner.VisitExecuteAnyClassGrant(node, ctx);
    }
    protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraExecuteAnyClassGrant node, TContext ctx)
    {
      owner.BeforeChildrenExecuteAnyClassGrant(node, ctx);
    }
    protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraExecuteAnyClassGrant node, TContext ctx)
    {
      owner.AfterChildrenExecuteAnyClassGrant(node, ctx);
    }

    protected override void EnterNode(Miberia.Ora.Sql.Ast.OraExecuteAnyClassGrant node, TContext ctx)
    {
      owner.EnterNodeExecuteAnyClassGrant(node, ctx);
    }
    protected override void ExitNode(Miberia.Ora.Sql.Ast.OraExecuteAnyClassGrant node, TContext ctx)
    {
      owner.ExitNodeExecuteAnyClassGrant(node, ctx);
    }
  }

  /// <summary>
  /// Relays OraExecuteAnyProcedureGrant hooks to handlers named with ExecuteAnyProcedureGrant.
  /// </summary>
  private class ExecuteAnyProcedureGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraExecuteAnyProcedureGrant, TContext>
  {
    private readonly OraDelegateProvider<TContext> owner;
    public ExecuteAnyProcedureGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
    {
      this.owner = owner;
    }
    protected override void Visit(Miberia.Ora.Sql.Ast.OraExecuteAnyProcedureGrant node, TContext ctx)
    {
      owner.VisitExecuteAnyProcedureGrant(node, ctx);
    }
    protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraExecuteAnyProcedureGrant node, TContext ctx)
    {
      owner.BeforeChildrenExecuteAnyProcedureGrant(node, ctx);
    }
    protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraExecuteAnyProcedureGrant node, TContext ctx)
    {
      owner.AfterChildrenExecuteAnyProcedureGrant(node, ctx);
    }

    protected override void EnterNode(Miberia.Ora.Sql.Ast.OraExecuteAnyProcedureGrant node, TContext ctx)
    {
      owner.EnterNodeExecuteAnyProcedureGrant(node, ctx);
    }
    protected override void ExitNode(Miberia.Ora.Sql.Ast.OraExecuteAnyProcedureGrant node, TContext ctx)
    {
      owner.ExitNodeExecuteAnyProcedureGrant(node, ctx);
    }
  }

  private partial class ExecuteAnyProgramGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraExecuteAnyProgramGrant, TContext>
  {
    /// <summary>
    /// The provider that receives every relayed OraExecuteAnyProgramGrant hook in this class;
    /// readonly, so it is fixed once the constructor has run.
    /// </summary>
    private readonly OraDelegateProvider<TContext> owner;
    /// <summary>
    /// The constructor follows the same order as the others: request to the base, then the owner
    /// stored. Nothing else is set up, so the delegate is ready as soon as construction returns.
    /// </summary>
    public ExecuteAnyProgramGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
    {
      this.owner = owner;
    }
    /// <summary>
    /// Relays to VisitExecuteAnyProgramGrant with the node typed as OraExecuteAnyProgramGrant and
    /// ctx unchanged.
    /// </summary>
    protected override void Visit(Miberia.Ora.Sql.Ast.OraExecuteAnyProgramGrant node, TContext ctx)
    {
      owner.VisitExecuteAnyProgramGrant(node, ctx);
    }
    /// <summary>
    /// Passes the node and ctx to BeforeChildrenExecuteAnyProgramGrant; the base decides when this
    /// runs relative to the node's children.
    /// </summary>
    protected override void BeforeChildren(Miberia.Ora.Sql.Ast.OraExecuteAnyProgramGrant node, TContext ctx)
    {
      owner.BeforeChildrenExecuteAnyProgramGrant(node, ctx);
    }
    /// <summary>
    /// AfterChildrenExecuteAnyProgramGrant receives the same node and ctx. Any pairing with the
    /// before-children handler is the provider's job, because this class keeps nothing between the
    /// two calls.
    /// </summary>
    protected override void AfterChildren(Miberia.Ora.Sql.Ast.OraExecuteAnyProgramGrant node, TContext ctx)
    {
      owner.AfterChildrenExecuteAnyProgramGrant(node, ctx);
    }

    /// <summary>
    /// EnterNode relays to EnterNodeExecuteAnyProgramGrant in the same single-call way as every
    /// other hook in this file, adding no guard and no extra work.
    /// </summary>
    protected override void EnterNode(Miberia.Ora.Sql.Ast.OraExecuteAnyProgramGrant node, TContext ctx)
    {
      owner.EnterNodeExecuteAnyProgramGrant(node, ctx);
    }
  }
}
