/*
 * Connects the provider's hook methods to the generic AstDelegate visitor contract, with one
 * private nested adapter class per Oracle AST node type. Each adapter derives from AstDelegate
 * closed over its node type and TContext. It takes the owning provider and a VisitorRequest,
 * passes the request to the base constructor and keeps the provider. Its five overrides (Visit,
 * BeforeChildren, AfterChildren, EnterNode, ExitNode) forward the typed node and the context to
 * the owner method named by the hook name plus the node type name without its Ora prefix. The
 * adapters add no logic, and AstDelegate decides when and in what order the hooks run.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
namespace Miberia.Ora.Sql.Ast
{
  public abstract partial class OraDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
  {
    private partial class QualifierDelegate : AstDelegate<OraQualifier, TContext>
    {
      /// <summary>
      /// The base constructor runs with the request before this body stores owner, so whatever
      /// AstDelegate sets up from the request exists first. The owner argument is not checked: a
      /// null provider is accepted here and only fails later, with a NullReferenceException, when
      /// the first hook forwards to it.
      /// </summary>
      public QualifierDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
      {
        // Every override below calls through this reference, so an adapter built for one provider
        // instance always reports to that same instance.
        this.owner = owner;
      }
      /// <summary>
      /// Node and ctx are passed on as received. If TContext is a reference type, changes the owner
      /// makes to it are seen by later hooks. If it is a value type, the owner gets a copy and its
      /// changes do not flow back through this call.
      /// </summary>
      protected override void Visit(OraQualifier node, TContext ctx) => owner.VisitQualifier(node, ctx);
      /// <summary>
      /// BeforeChildren and AfterChildren map one-to-one onto owner methods with the same prefix.
      /// Wiring either line to the other's owner method would run the owner's code at the wrong
      /// point of the traversal.
      /// </summary>
      protected override void BeforeChildren(OraQualifier node, TContext ctx) => owner.BeforeChildrenQualifier(node, ctx);
      protected override void AfterChildren(OraQualifier node, TContext ctx) => owner.AfterChildrenQualifier(node, ctx);
      /// <summary>
      /// Every override returns void, so no result comes back through the adapter; the owner can
      /// act only on the node, the context or its own members.
      /// </summary>
      protected override void EnterNode(OraQualifier node, TContext ctx) => owner.EnterNodeQualifier(node, ctx);
      protected override void ExitNode(OraQualifier node, TContext ctx) => owner.ExitNodeQualifier(node, ctx);
    }
    /// <summary>
    /// Routes OraRankClause nodes to the provider's RankClause hooks. As a private nested type it
    /// can call owner members whatever their accessibility, and no code outside OraDelegateProvider
    /// can create it.
    /// </summary>
    private class RankClauseDelegate : AstDelegate<OraRankClause, TContext>
    {
      /// <summary>
      /// Readonly, so once constructed the adapter cannot be pointed at a different provider; this
      /// is the only field the class declares.
      /// </summary>
      private readonly OraDelegateProvider<TContext> owner;
      public RankClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
      {
        this.owner = owner;
      }
      /// <summary>
      /// Example: for a rank clause node n and context c, the base's call Visit(n, c) becomes
      /// owner.VisitRankClause(n, c), with nothing done before or after the forwarded call.
      /// </summary>
      protected override void Visit(OraRankClause node, TContext ctx) => owner.VisitRankClause(node, ctx);
      protected override void BeforeChildren(OraRankClause node, TContext ctx) => owner.BeforeChildrenRankClause(node, ctx);
      protected override void AfterChildren(OraRankClause node, TContext ctx) => owner.AfterChildrenRankClause(node, ctx);
      protected override void EnterNode(OraRankClause node, TContext ctx) => owner.EnterNodeRankClause(node, ctx);
      protected override void ExitNode(OraRankClause node, TContext ctx) => owner.ExitNodeRankClause(node, ctx);
    }
    /// <summary>
    /// Adapter for OraRankExpression, separate from the rank clause adapter because AstDelegate is
    /// closed over a single node type. Each hook here therefore receives a typed OraRankExpression
    /// without any cast.
    /// </summary>
    private class RankExpressionDelegate : AstDelegate<OraRankExpression, TContext>
    {
      private readonly OraDelegateProvider<TContext> owner;
      public RankExpressionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
      {
        this.owner = owner;
      }
      protected override void Visit(OraRankExpression node, TContext ctx) => owner.VisitRankExpression(node, ctx);
      protected override void BeforeChildren(OraRankExpression node, TContext ctx) => owner.BeforeChildrenRankExpression(node, ctx);
      protected override void AfterChildren(OraRankExpression node, TContext ctx) => owner.AfterChildrenRankExpression(node, ctx);
      /// <summary>
      /// EnterNode and ExitNode reach EnterNodeRankExpression and ExitNodeRankExpression, a pair
      /// distinct from the BeforeChildren and AfterChildren hooks, so work placed in one pair never
      /// runs through the other.
      /// </summary>
      protected override void EnterNode(OraRankExpression node, TContext ctx) => owner.EnterNodeRankExpression(node, ctx);
      protected override void ExitNode(OraRankExpression node, TContext ctx) => owner.ExitNodeRankExpression(node, ctx);
    }
    /// <summary>
    /// Adapter for OraRowNumExpr. Its constructor takes the same two arguments as every sibling, so
    /// code building these adapters differs only in which concrete type it creates.
    /// </summary>
    private class RowNumExprDelegate : AstDelegate<OraRowNumExpr, TContext>
    {
      private readonly OraDelegateProvider<TContext> owner;
      /// <summary>
      /// The request is handed on unchanged and never read again by this class; interpreting it is
      /// left to AstDelegate.
      /// </summary>
      public RowNumExprDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
      {
        this.owner = owner;
      }
      protected override void Visit(OraRowNumExpr node, TContext ctx) => owner.VisitRowNumExpr(node, ctx);
      protected override void BeforeChildren(OraRowNumExpr node, TContext ctx) => owner.BeforeChildrenRowNumExpr(node, ctx);
      protected override void AfterChildren(OraRowNumExpr node, TContext ctx) => owner.AfterChildrenRowNumExpr(node, ctx);
      protected override void EnterNode(OraRowNumExpr node, TContext ctx) => owner.EnterNodeRowNumExpr(node, ctx);
      protected override void ExitNode(OraRowNumExpr node, TContext ctx) => owner.ExitNodeRowNumExpr(node, ctx);
    }
    /// <summary>
    /// Adapter for OraSeqCurrvalNextvalExpr. Each owner method name repeats SeqCurrvalNextvalExpr
    /// exactly, so renaming the node's hooks means changing five owner methods and these five lines
    /// together.
    /// </summary>
    private class SeqCurrvalNextvalExprDelegate : AstDelegate<OraSeqCurrvalNextvalExpr, TContext>
    {
      private readonly OraDelegateProvider<TContext> owner;
      public SeqCurrvalNextvalExprDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
      {
        this.owner = owner;
      }
      /// <summary>
      /// Each expression-bodied override is a single call with no try/finally or catch. An
      /// exception thrown by the owner leaves the hook unchanged, and the base decides what happens
      /// next.
      /// </summary>
      protected override void Visit(OraSeqCurrvalNextvalExpr node, TContext ctx) => owner.VisitSeqCurrvalNextvalExpr(node, ctx);
      protected override void BeforeChildren(OraSeqCurrvalNextvalExpr node, TContext ctx) => owner.BeforeChildrenSeqCurrvalNextvalExpr(node, ctx);
      protected override void AfterChildren(OraSeqCurrvalNextvalExpr node, TContext ctx) => owner.AfterChildrenSeqCurrvalNextvalExpr(node, ctx);
      protected override void EnterNode(OraSeqCurrvalNextvalExpr node, TContext ctx) => owner.EnterNodeSeqCurrvalNextvalExpr(node, ctx);
      protected override void ExitNode(OraSeqCurrvalNextvalExpr node, TContext ctx) => owner.ExitNodeSeqCurrvalNextvalExpr(node, ctx);
    }
    /// <summary>
    /// Adapter for OraShareClause. Its hooks fire for the clause node itself, while the
    /// ShareClauseRefLevel, ShareClauseRefMember and ShareClauseRefParent node types each have
    /// their own adapter further down and reach different owner methods.
    /// </summary>
    private class ShareClauseDelegate : AstDelegate<OraShareClause, TContext>
    {
      private readonly OraDelegateProvider<TContext> owner;
      public ShareClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
      {
        this.owner = owner;
      }
      /// <summary>
      /// All five hooks share one ctx. A provider tracking nesting could, for example, push state
      /// in EnterNodeShareClause and pop it in ExitNodeShareClause, as long as the base calls the
      /// two in pairs.
      /// </summary>
      protected override void Visit(OraShareClause node, TContext ctx) => owner.VisitShareClause(node, ctx);
      protected override void BeforeChildren(OraShareClause node, TContext ctx) => owner.BeforeChildrenShareClause(node, ctx);
      protected override void AfterChildren(OraShareClause node, TContext ctx) => owner.AfterChildrenShareClause(node, ctx);
      protected override void EnterNode(OraShareClause node, TContext ctx) => owner.EnterNodeShareClause(node, ctx);
      protected override void ExitNode(OraShareClause node, TContext ctx) => owner.ExitNodeShareClause(node, ctx);
    }
    /// <summary>
    /// Adapter for OraHierAncestorExpression, the first of four Hier adapters (ancestor, lead/lag
    /// clause, lead/lag expression, parent), all with the same forwarding shape.
    /// </summary>
    private class HierAncestorExpressionDelegate : AstDelegate<OraHierAncestorExpression, TContext>
    {
      /// <summary>
      /// Keeping the provider instead of five separate method delegates means one reference serves
      /// every hook of this adapter.
      /// </summary>
      private readonly OraDelegateProvider<TContext> owner;
      public HierAncestorExpressionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
      {
        this.owner = owner;
      }
      protected override void Visit(OraHierAncestorExpression node, TContext ctx) => owner.VisitHierAncestorExpression(node, ctx);
      protected override void BeforeChildren(OraHierAncestorExpression node, TContext ctx) => owner.BeforeChildrenHierAncestorExpression(node, ctx);
      protected override void AfterChildren(OraHierAncestorExpression node, TContext ctx) => owner.AfterChildrenHierAncestorExpression(node, ctx);
      protected override void EnterNode(OraHierAncestorExpression node, TContext ctx) => owner.EnterNodeHierAncestorExpression(node, ctx);
      protected override void ExitNode(OraHierAncestorExpression node, TContext ctx) => owner.ExitNodeHierAncestorExpression(node, ctx);
    }
    /// <summary>
    /// Adapter for OraHierLeadLagClause. It and the next adapter handle a clause type and an
    /// expression type separately, so each kind of node reaches only its own owner hook family.
    /// </summary>
    private class HierLeadLagClauseDelegate : AstDelegate<OraHierLeadLagClause, TContext>
    {
      private readonly OraDelegateProvider<TContext> owner;
      public HierLeadLagClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
      {
        this.owner = owner;
      }
      protected override void Visit(OraHierLeadLagClause node, TContext ctx) => owner.VisitHierLeadLagClause(node, ctx);
      protected override void BeforeChildren(OraHierLeadLagClause node, TContext ctx) => owner.BeforeChildrenHierLeadLagClause(node, ctx);
      protected override void AfterChildren(OraHierLeadLagClause node, TContext ctx) => owner.AfterChildrenHierLeadLagClause(node, ctx);
      protected override void EnterNode(OraHierLeadLagClause node, TContext ctx) => owner.EnterNodeHierLeadLagClause(node, ctx);
      protected override void ExitNode(OraHierLeadLagClause node, TContext ctx) => owner.ExitNodeHierLeadLagClause(node, ctx);
    }
    /// <summary>
    /// Adapter for OraHierLeadLagExpression. Because owner is typed as
    /// OraDelegateProvider&lt;TContext&gt;, any concrete subclass of the abstract provider can be
    /// passed in at construction.
    /// </summary>
    private class HierLeadLagExpressionDelegate : AstDelegate<OraHierLeadLagExpression, TContext>
    {
      private readonly OraDelegateProvider<TContext> owner;
      public HierLeadLagExpressionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
      {
        this.owner = owner;
      }
      protected override void Visit(OraHierLeadLagExpression node, TContext ctx) => owner.VisitHierLeadLagExpression(node, ctx);
      protected override void BeforeChildren(OraHierLeadLagExpression node, TContext ctx) => owner.BeforeChildrenHierLeadLagExpression(node, ctx);
      protected override void AfterChildren(OraHierLeadLagExpression node, TContext ctx) => owner.AfterChildrenHierLeadLagExpression(node, ctx);
      protected override void EnterNode(OraHierLeadLagExpression node, TContext ctx) => owner.EnterNodeHierLeadLagExpression(node, ctx);
      protected override void ExitNode(OraHierLeadLagExpression node, TContext ctx) => owner.ExitNodeHierLeadLagExpression(node, ctx);
    }
    /// <summary>
    /// Adapter for OraHierParentExpression, the last of the four Hier adapters. Where the owner's
    /// hook methods are virtual, each forwarded call dispatches on the owner's runtime type, so a
    /// subclass override of such a method is the one that runs.
    /// </summary>
    private class HierParentExpressionDelegate : AstDelegate<OraHierParentExpression, TContext>
    {
      private readonly OraDelegateProvider<TContext> owner;
      public HierParentExpressionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
      {
        this.owner = owner;
      }
      protected override void Visit(OraHierParentExpression node, TContext ctx) => owner.VisitHierParentExpression(node, ctx);
      protected override void BeforeChildren(OraHierParentExpression node, TContext ctx) => owner.BeforeChildrenHierParentExpression(node, ctx);
      protected override void AfterChildren(OraHierParentExpression node, TContext ctx) => owner.AfterChildrenHierParentExpression(node, ctx);
      protected override void EnterNode(OraHierParentExpression node, TContext ctx) => owner.EnterNodeHierParentExpression(node, ctx);
      protected override void ExitNode(OraHierParentExpression node, TContext ctx) => owner.ExitNodeHierParentExpression(node, ctx);
    }
    /// <summary>
    /// Adapter for OraMemberExpressionAll, the first of five MemberExpression adapters (All, Expr,
    /// Hier, Member, Null). Each has its own node type argument and its own owner hook family, so
    /// behaviour can differ per variant.
    /// </summary>
    private class MemberExpressionAllDelegate : AstDelegate<OraMemberExpressionAll, TContext>
    {
      private readonly OraDelegateProvider<TContext> owner;
      public MemberExpressionAllDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
      {
        this.owner = owner;
      }
      protected override void Visit(OraMemberExpressionAll node, TContext ctx) => owner.VisitMemberExpressionAll(node, ctx);
      protected override void BeforeChildren(OraMemberExpressionAll node, TContext ctx) => owner.BeforeChildrenMemberExpressionAll(node, ctx);
      protected override void AfterChildren(OraMemberExpressionAll node, TContext ctx) => owner.AfterChildrenMemberExpressionAll(node, ctx);
      protected override void EnterNode(OraMemberExpressionAll node, TContext ctx) => owner.EnterNodeMemberExpressionAll(node, ctx);
      protected override void ExitNode(OraMemberExpressionAll node, TContext ctx) => owner.ExitNodeMemberExpressionAll(node, ctx);
    }
    /// <summary>
    /// Adapter for OraMemberExpressionExpr; it forwards to the MemberExpressionExpr hooks and
    /// shares nothing with the other variants but the owner reference.
    /// </summary>
    private class MemberExpressionExprDelegate : AstDelegate<OraMemberExpressionExpr, TContext>
    {
      private readonly OraDelegateProvider<TContext> owner;
      public MemberExpressionExprDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
      {
        this.owner = owner;
      }
      protected override void Visit(OraMemberExpressionExpr node, TContext ctx) => owner.VisitMemberExpressionExpr(node, ctx);
      protected override void BeforeChildren(OraMemberExpressionExpr node, TContext ctx) => owner.BeforeChildrenMemberExpressionExpr(node, ctx);
      protected override void AfterChildren(OraMemberExpressionExpr node, TContext ctx) => owner.AfterChildrenMemberExpressionExpr(node, ctx);
      protected override void EnterNode(OraMemberExpressionExpr node, TContext ctx) => owner.EnterNodeMemberExpressionExpr(node, ctx);
      protected override void ExitNode(OraMemberExpressionExpr node, TContext ctx) => owner.ExitNodeMemberExpressionExpr(node, ctx);
    }
    /// <summary>
    /// Adapter for OraMemberExpressionHier. Despite the Hier in its name, it forwards to the
    /// MemberExpressionHier hooks, not to the HierAncestor, HierLeadLag or HierParent families
    /// above.
    /// </summary>
    private class MemberExpressionHierDelegate : AstDelegate<OraMemberExpressionHier, TContext>
    {
      private readonly OraDelegateProvider<TContext> owner;
      public MemberExpressionHierDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
      {
        this.owner = owner;
      }
      protected override void Visit(OraMemberExpressionHier node, TContext ctx) => owner.VisitMemberExpressionHier(node, ctx);
      protected override void BeforeChildren(OraMemberExpressionHier node, TContext ctx) => owner.BeforeChildrenMemberExpressionHier(node, ctx);
      protected override void AfterChildren(OraMemberExpressionHier node, TContext ctx) => owner.AfterChildrenMemberExpressionHier(node, ctx);
      protected override void EnterNode(OraMemberExpressionHier node, TContext ctx) => owner.EnterNodeMemberExpressionHier(node, ctx);
      protected override void ExitNode(OraMemberExpressionHier node, TContext ctx) => owner.ExitNodeMemberExpressionHier(node, ctx);
    }
    /// <summary>
    /// Adapter for OraMemberExpressionMember, forwarding each hook to the owner method ending in
    /// MemberExpressionMember.
    /// </summary>
    private class MemberExpressionMemberDelegate : AstDelegate<OraMemberExpressionMember, TContext>
    {
      private readonly OraDelegateProvider<TContext> owner;
      public MemberExpressionMemberDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
      {
        this.owner = owner;
      }
      protected override void Visit(OraMemberExpressionMember node, TContext ctx) => owner.VisitMemberExpressionMember(node, ctx);
      protected override void BeforeChildren(OraMemberExpressionMember node, TContext ctx) => owner.BeforeChildrenMemberExpressionMember(node, ctx);
      protected override void AfterChildren(OraMemberExpressionMember node, TContext ctx) => owner.AfterChildrenMemberExpressionMember(node, ctx);
      protected override void EnterNode(OraMemberExpressionMember node, TContext ctx) => owner.EnterNodeMemberExpressionMember(node, ctx);
      protected override void ExitNode(OraMemberExpressionMember node, TContext ctx) => owner.ExitNodeMemberExpressionMember(node, ctx);
    }
    /// <summary>
    /// Adapter for OraMemberExpressionNull. Null is part of the node type name: the node passed on
    /// is whatever the base supplies, and this class substitutes no null value.
    /// </summary>
    private class MemberExpressionNullDelegate : AstDelegate<OraMemberExpressionNull, TContext>
    {
      private readonly OraDelegateProvider<TContext> owner;
      public MemberExpressionNullDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
      {
        this.owner = owner;
      }
      protected override void Visit(OraMemberExpressionNull node, TContext ctx) => owner.VisitMemberExpressionNull(node, ctx);
      protected override void BeforeChildren(OraMemberExpressionNull node, TContext ctx) => owner.BeforeChildrenMemberExpressionNull(node, ctx);
      protected override void AfterChildren(OraMemberExpressionNull node, TContext ctx) => owner.AfterChildrenMemberExpressionNull(node, ctx);
      protected override void EnterNode(OraMemberExpressionNull node, TContext ctx) => owner.EnterNodeMemberExpressionNull(node, ctx);
      protected override void ExitNode(OraMemberExpressionNull node, TContext ctx) => owner.ExitNodeMemberExpressionNull(node, ctx);
    }
    /// <summary>
    /// Adapter for OraShareClauseRefLevel, the first of three ShareClauseRef adapters. Each is a
    /// distinct node type, so a level reference and a member reference reach different owner
    /// methods.
    /// </summary>
    private class ShareClauseRefLevelDelegate : AstDelegate<OraShareClauseRefLevel, TContext>
    {
      private readonly OraDelegateProvider<TContext> owner;
      public ShareClauseRefLevelDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
      {
        this.owner = owner;
      }
      protected override void Visit(OraShareClauseRefLevel node, TContext ctx) => owner.VisitShareClauseRefLevel(node, ctx);
      protected override void BeforeChildren(OraShareClauseRefLevel node, TContext ctx) => owner.BeforeChildrenShareClauseRefLevel(node, ctx);
      protected override void AfterChildren(OraShareClauseRefLevel node, TContext ctx) => owner.AfterChildrenShareClauseRefLevel(node, ctx);
      protected override void EnterNode(OraShareClauseRefLevel node, TContext ctx) => owner.EnterNodeShareClauseRefLevel(node, ctx);
      protected override void ExitNode(OraShareClauseRefLevel node, TContext ctx) => owner.ExitNodeShareClauseRefLevel(node, ctx);
    }
    /// <summary>
    /// Adapter for OraShareClauseRefMember. Its forwarding lines name ShareClauseRefMember hooks
    /// only, so swapping in another ShareClauseRef owner method would route member references to
    /// the wrong handler.
    /// </summary>
    private class ShareClauseRefMemberDelegate : AstDelegate<OraShareClauseRefMember, TContext>
    {
      private readonly OraDelegateProvider<TContext> owner;
      public ShareClauseRefMemberDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
      {
        this.owner = owner;
      }
      protected override void Visit(OraShareClauseRefMember node, TContext ctx) => owner.VisitShareClauseRefMember(node, ctx);
      protected override void BeforeChildren(OraShareClauseRefMember node, TContext ctx) => owner.BeforeChildrenShareClauseRefMember(node, ctx);
      protected override void AfterChildren(OraShareClauseRefMember node, TContext ctx) => owner.AfterChildrenShareClauseRefMember(node, ctx);
      protected override void EnterNode(OraShareClauseRefMember node, TContext ctx) => owner.EnterNodeShareClauseRefMember(node, ctx);
      protected override void ExitNode(OraShareClauseRefMember node, TContext ctx) => owner.ExitNodeShareClauseRefMember(node, ctx);
    }
    /// <summary>
    /// Adapter for OraShareClauseRefParent, the last of the three ShareClauseRef adapters, built
    /// and wired exactly like its two siblings.
    /// </summary>
    private class ShareClauseRefParentDelegate : AstDelegate<OraShareClauseRefParent, TContext>
    {
      private readonly OraDelegateProvider<TContext> owner;
      public ShareClauseRefParentDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
      {
        this.owner = owner;
      }
      protected override void Visit(OraShareClauseRefParent node, TContext ctx) => owner.VisitShareClauseRefParent(node, ctx);
      protected override void BeforeChildren(OraShareClauseRefParent node, TContext ctx) => owner.BeforeChildrenShareClauseRefParent(node, ctx);
      protected override void AfterChildren(OraShareClauseRefParent node, TContext ctx) => owner.AfterChildrenShareClauseRefParent(node, ctx);
      protected override void EnterNode(OraShareClauseRefParent node, TContext ctx) => owner.EnterNodeShareClauseRefParent(node, ctx);
      protected override void ExitNode(OraShareClauseRefParent node, TContext ctx) => owner.ExitNodeShareClauseRefParent(node, ctx);
    }
    /// <summary>
    /// Adapter for OraWithInLevelParentAcross. It pairs with the WithInLevelParentAncestor adapter
    /// below, and each forwards to its own WithInLevelParent owner hook family.
    /// </summary>
    private class WithInLevelParentAcrossDelegate : AstDelegate<OraWithInLevelParentAcross, TContext>
    {
      private readonly OraDelegateProvider<TContext> owner;
      public WithInLevelParentAcrossDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
      {
        this.owner = owner;
      }
      protected override void Visit(OraWithInLevelParentAcross node, TContext ctx) => owner.VisitWithInLevelParentAcross(node, ctx);
      protected override void BeforeChildren(OraWithInLevelParentAcross node, TContext ctx) => owner.BeforeChildrenWithInLevelParentAcross(node, ctx);
      protected override void AfterChildren(OraWithInLevelParentAcross node, TContext ctx) => owner.AfterChildrenWithInLevelParentAcross(node, ctx);
      protected override void EnterNode(OraWithInLevelParentAcross node, TContext ctx) => owner.EnterNodeWithInLevelParentAcross(node, ctx);
      protected override void ExitNode(OraWithInLevelParentAcross node, TContext ctx) => owner.ExitNodeWithInLevelParentAcross(node, ctx);
    }
    /// <summary>
    /// Adapter for OraShareOfExpression, kept apart from the OraShareClause adapter so that the
    /// expression node and the clause node reach separate owner hooks.
    /// </summary>
    private class ShareOfExpressionDelegate : AstDelegate<OraShareOfExpression, TContext>
    {
      private readonly OraDelegateProvider<TContext> owner;
      public ShareOfExpressionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
      {
        this.owner = owner;
      }
      protected override void Visit(OraShareOfExpression node, TContext ctx) => owner.VisitShareOfExpression(node, ctx);
      protected override void BeforeChildren(OraShareOfExpression node, TContext ctx) => owner.BeforeChildrenShareOfExpression(node, ctx);
      protected override void AfterChildren(OraShareOfExpression node, TContext ctx) => owner.AfterChildrenShareOfExpression(node, ctx);
      protected override void EnterNode(OraShareOfExpression node, TContext ctx) => owner.EnterNodeShareOfExpression(node, ctx);
      protected override void ExitNode(OraShareOfExpression node, TContext ctx) => owner.ExitNodeShareOfExpression(node, ctx);
    }
    /// <summary>
    /// Adapter for OraWithInLevelParentAncestor; apart from the node type and the owner method
    /// names, it matches the WithInLevelParentAcross adapter above line for line.
    /// </summary>
    private class WithInLevelParentAncestorDelegate : AstDelegate<OraWithInLevelParentAncestor, TContext>
    {
      private readonly OraDelegateProvider<TContext> owner;
      public WithInLevelParentAncestorDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
      {
        this.owner = owner;
      }
      protected override void Visit(OraWithInLevelParentAncestor node, TContext ctx) => owner.VisitWithInLevelParentAncestor(node, ctx);
      protected override void BeforeChildren(OraWithInLevelParentAncestor node, TContext ctx) => owner.BeforeChildrenWithInLevelParentAncestor(node, ctx);
      protected override void AfterChildren(OraWithInLevelParentAncestor node, TContext ctx) => owner.AfterChildrenWithInLevelParentAncestor(node, ctx);
      protected override void EnterNode(OraWithInLevelParentAncestor node, TContext ctx) => owner.EnterNodeWithInLevelParentAncestor(node, ctx);
      protected override void ExitNode(OraWithInLevelParentAncestor node, TContext ctx) => owner.ExitNodeWithInLevelParentAncestor(node, ctx);
    }
    /// <summary>
    /// Adapter for OraExprList. The list node gets its own hooks, so any per-list work, such as
    /// work around its child expressions in BeforeChildrenExprList and AfterChildrenExprList,
    /// belongs in the owner.
    /// </summary>
    private class ExprListDelegate : AstDelegate<OraExprList, TContext>
    {
      private readonly OraDelegateProvider<TContext> owner;
      public ExprListDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
      {
        this.owner = owner;
      }
      protected override void Visit(OraExprList node, TContext ctx) => owner.VisitExprList(node, ctx);
      protected override void BeforeChildren(OraExprList node, TContext ctx) => owner.BeforeChildrenExprList(node, ctx);
      protected override void AfterChildren(OraExprList node, TContext ctx) => owner.AfterChildrenExprList(node, ctx);
      protected override void EnterNode(OraExprList node, TContext ctx) => owner.EnterNodeExprList(node, ctx);
      protected override void ExitNode(OraExprList node, TContext ctx) => owner.ExitNodeExprList(node, ctx);
    }
    /// <summary>
    /// Adapter for OraForceString, forwarding each hook to the owner method ending in ForceString
    /// with the node and context unchanged.
    /// </summary>
    private class ForceStringDelegate : AstDelegate<OraForceString, TContext>
    {
      private readonly OraDelegateProvider<TContext> owner;
      public ForceStringDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
      {
        this.owner = owner;
      }
      protected override void Visit(OraForceString node, TContext ctx) => owner.VisitForceString(node, ctx);
      protected override void BeforeChildren(OraForceString node, TContext ctx) => owner.BeforeChildrenForceString(node, ctx);
      protected override void AfterChildren(OraForceString node, TContext ctx) => owner.AfterChildrenForceString(node, ctx);
      protected override void EnterNode(OraForceString node, TContext ctx) => owner.EnterNodeForceString(node, ctx);
      protected override void ExitNode(OraForceString node, TContext ctx) => owner.ExitNodeForceString(node, ctx);
    }
    /// <summary>
    /// Adapter for OraForUpdateClause; its five hooks reach the owner's ForUpdateClause methods and
    /// do nothing else.
    /// </summary>
    private class ForUpdateClauseDelegate : AstDelegate<OraForUpdateClause, TContext>
    {
      private readonly OraDelegateProvider<TContext> owner;
      public ForUpdateClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
      {
        this.owner = owner;
      }
      protected override void Visit(OraForUpdateClause node, TContext ctx) => owner.VisitForUpdateClause(node, ctx);
      protected override void BeforeChildren(OraForUpdateClause node, TContext ctx) => owner.BeforeChildrenForUpdateClause(node, ctx);
      protected override void AfterChildren(OraForUpdateClause node, TContext ctx) => owner.AfterChildrenForUpdateClause(node, ctx);
      protected override void EnterNode(OraForUpdateClause node, TContext ctx) => owner.EnterNodeForUpdateClause(node, ctx);
      protected override void ExitNode(OraForUpdateClause node, TContext ctx) => owner.ExitNodeForUpdateClause(node, ctx);
    }
    /// <summary>
    /// Adapter for OraIdentifiedByClause. It is a different node type from
    /// OraIdentifiedByPasswordClause below, so the two never share an owner hook even though their
    /// names overlap.
    /// </summary>
    private class IdentifiedByClauseDelegate : AstDelegate<OraIdentifiedByClause, TContext>
    {
      private readonly OraDelegateProvider<TContext> owner;
      public IdentifiedByClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
      {
        this.owner = owner;
      }
      protected override void Visit(OraIdentifiedByClause node, TContext ctx) => owner.VisitIdentifiedByClause(node, ctx);
      protected override void BeforeChildren(OraIdentifiedByClause node, TContext ctx) => owner.BeforeChildrenIdentifiedByClause(node, ctx);
      protected override void AfterChildren(OraIdentifiedByClause node, TContext ctx) => owner.AfterChildrenIdentifiedByClause(node, ctx);
      protected override void EnterNode(OraIdentifiedByClause node, TContext ctx) => owner.EnterNodeIdentifiedByClause(node, ctx);
      protected override void ExitNode(OraIdentifiedByClause node, TContext ctx) => owner.ExitNodeIdentifiedByClause(node, ctx);
    }
    /// <summary>
    /// Adapter for OraIdentifiedByPasswordClause, forwarding to the owner's
    /// IdentifiedByPasswordClause hooks and holding no data from the node itself.
    /// </summary>
    private class IdentifiedByPasswordClauseDelegate : AstDelegate<OraIdentifiedByPasswordClause, TContext>
    {
      private readonly OraDelegateProvider<TContext> owner;
      public IdentifiedByPasswordClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
      {
        this.owner = owner;
      }
      protected override void Visit(OraIdentifiedByPasswordClause node, TContext ctx) => owner.VisitIdentifiedByPasswordClause(node, ctx);
      protected override void BeforeChildren(OraIdentifiedByPasswordClause node, TContext ctx) => owner.BeforeChildrenIdentifiedByPasswordClause(node, ctx);
      protected override void AfterChildren(OraIdentifiedByPasswordClause node, TContext ctx) => owner.AfterChildrenIdentifiedByPasswordClause(node, ctx);
      protected override void EnterNode(OraIdentifiedByPasswordClause node, TContext ctx) => owner.EnterNodeIdentifiedByPasswordClause(node, ctx);
      protected override void ExitNode(OraIdentifiedByPasswordClause node, TContext ctx) => owner.ExitNodeIdentifiedByPasswordClause(node, ctx);
    }
    /// <summary>
    /// Adapter for OraIdentWithColumnConstraintSeq. The hook names carry the full
    /// IdentWithColumnConstraintSeq suffix, which must match the owner methods exactly for this
    /// class to compile.
    /// </summary>
    private class IdentWithColumnConstraintSeqDelegate : AstDelegate<OraIdentWithColumnConstraintSeq, TContext>
    {
      private readonly OraDelegateProvider<TContext> owner;
      public IdentWithColumnConstraintSeqDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
      {
        this.owner = owner;
      }
      protected override void Visit(OraIdentWithColumnConstraintSeq node, TContext ctx) => owner.VisitIdentWithColumnConstraintSeq(node, ctx);
      protected override void BeforeChildren(OraIdentWithColumnConstraintSeq node, TContext ctx) => owner.BeforeChildrenIdentWithColumnConstraintSeq(node, ctx);
      protected override void AfterChildren(OraIdentWithColumnConstraintSeq node, TContext ctx) => owner.AfterChildrenIdentWithColumnConstraintSeq(node, ctx);
      protected override void EnterNode(OraIdentWithColumnConstraintSeq node, TContext ctx) => owner.EnterNodeIdentWithColumnConstraintSeq(node, ctx);
      protected override void ExitNode(OraIdentWithColumnConstraintSeq node, TContext ctx) => owner.ExitNodeIdentWithColumnConstraintSeq(node, ctx);
    }
    /// <summary>
    /// Adapter for OraIlmClause, the last in this set. To support a new node type, add a class with
    /// this same shape: an AstDelegate subclass for the node, the owner field and constructor, and
    /// five overrides each calling the matching owner method.
    /// </summary>
    private class IlmClauseDelegate : AstDelegate<OraIlmClause, TContext>
    {
      private readonly OraDelegateProvider<TContext> owner;
      public IlmClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
      {
        this.owner = owner;
      }
      protected override void Visit(OraIlmClause node, TContext ctx) => owner.VisitIlmClause(node, ctx);
      protected override void BeforeChildren(OraIlmClause node, TContext ctx) => owner.BeforeChildrenIlmClause(node, ctx);
      protected override void AfterChildren(OraIlmClause node, TContext ctx) => owner.AfterChildrenIlmClause(node, ctx);
      protected override void EnterNode(OraIlmClause node, TContext ctx) => owner.EnterNodeIlmClause(node, ctx);
      protected override void ExitNode(OraIlmClause node, TContext ctx) => owner.ExitNodeIlmClause(node, ctx);
    }
  }
}
