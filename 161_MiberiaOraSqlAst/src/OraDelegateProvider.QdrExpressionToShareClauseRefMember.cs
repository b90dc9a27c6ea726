/*
 * Gives a series of Oracle SQL syntax-tree node types their own overridable visitor hooks, one for
 * each traversal stage named by VisitorRequest: Visit, BeforeChildren, AfterChildren, EnterNode
 * and ExitNode. Each hook here only passes the node and context on to the hook for the same stage
 * in a broader family, such as Compound, Expr, HierNavigationExpression, MemberExpression or
 * ShareClauseRef. As written, a node type therefore does just what its family does. Every method
 * carries a DelegateRequest attribute holding the constant 1, a number shared by all hooks of one
 * node type (running from 839 to 857), and the stage. A subclass can override one node type's hook
 * to treat that type specially, or override the family hook to change every type routed to it;
 * TContext passes through untouched, so any state the hooks share lives in that object.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.Ora.Sql.Ast { 
public abstract partial class OraDelegateProvider<TContext>
{
  /// <summary>
  /// Hooks numbered 839 serve OraPositionFrom and route it to the Compound family. An override here
  /// that does not call base replaces the Compound behaviour for this node type alone, and leaves
  /// other Compound-routed types as they are.
  /// </summary>
  [DelegateRequest(1, 839, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenPositionFrom(OraPositionFrom node, TContext ctx) {
    // Passing the node straight to the Compound hook compiles only because OraPositionFrom fits
    // that hook's node parameter type, so changing either type hierarchy can break this forwarding
    // at build time.
    AfterChildrenCompound(node, ctx);
  }
  /// <summary>
  /// EnterNode and ExitNode go to separate Compound hooks, so overriding one of them for
  /// OraPositionFrom leaves the other on the shared Compound behaviour.
  /// </summary>
  [DelegateRequest(1, 839, VisitorRequest.EnterNode)]
  protected virtual void EnterNodePositionFrom(OraPositionFrom node, TContext ctx) {
    EnterNodeCompound(node, ctx);
  }
  [DelegateRequest(1, 839, VisitorRequest.ExitNode)]
  protected virtual void ExitNodePositionFrom(OraPositionFrom node, TContext ctx) {
    ExitNodeCompound(node, ctx);
  }
  /// <summary>
  /// Hooks numbered 840 serve OraQdrExpression and route it to the Expr family rather than
  /// Compound, so it follows whatever the Expr hooks do at each of the five stages.
  /// </summary>
  [DelegateRequest(1, 840, VisitorRequest.Visit)]
  protected virtual void VisitQdrExpression(OraQdrExpression node, TContext ctx) {
    VisitExpr(node, ctx);
  }
  /// <summary>
  /// BeforeChildren and AfterChildren are separate entries, so a subclass can act on either side of
  /// this node's children by overriding just one of them.
  /// </summary>
  [DelegateRequest(1, 840, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenQdrExpression(OraQdrExpression node, TContext ctx) {
    BeforeChildrenExpr(node, ctx);
  }
  [DelegateRequest(1, 840, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenQdrExpression(OraQdrExpression node, TContext ctx) {
    AfterChildrenExpr(node, ctx);
  }
  [DelegateRequest(1, 840, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeQdrExpression(OraQdrExpression node, TContext ctx) {
    EnterNodeExpr(node, ctx);
  }
  [DelegateRequest(1, 840, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeQdrExpression(OraQdrExpression node, TContext ctx) {
    ExitNodeExpr(node, ctx);
  }
  /// <summary>
  /// Hooks numbered 841 serve OraQualifier and route it to the Compound family, the same target as
  /// the position-from, rank-clause, share-clause and hierarchical lead/lag clause hooks in this
  /// file.
  /// </summary>
  [DelegateRequest(1, 841, VisitorRequest.Visit)]
  protected virtual void VisitQualifier(OraQualifier node, TContext ctx) {
    VisitCompound(node, ctx);
  }
  [DelegateRequest(1, 841, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenQualifier(OraQualifier node, TContext ctx) {
    BeforeChildrenCompound(node, ctx);
  }
  [DelegateRequest(1, 841, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenQualifier(OraQualifier node, TContext ctx) {
    AfterChildrenCompound(node, ctx);
  }
  [DelegateRequest(1, 841, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeQualifier(OraQualifier node, TContext ctx) {
    EnterNodeCompound(node, ctx);
  }
  [DelegateRequest(1, 841, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeQualifier(OraQualifier node, TContext ctx) {
    ExitNodeCompound(node, ctx);
  }
  /// <summary>
  /// Hooks numbered 842 serve OraRankClause via the Compound family, while the matching rank
  /// expression under 843 goes to Expr, so the clause and its expression can react differently to
  /// one family-level override.
  /// </summary>
  [DelegateRequest(1, 842, VisitorRequest.Visit)]
  protected virtual void VisitRankClause(OraRankClause node, TContext ctx) {
    VisitCompound(node, ctx);
  }
  [DelegateRequest(1, 842, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenRankClause(OraRankClause node, TContext ctx) {
    BeforeChildrenCompound(node, ctx);
  }
  [DelegateRequest(1, 842, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenRankClause(OraRankClause node, TContext ctx) {
    AfterChildrenCompound(node, ctx);
  }
  [DelegateRequest(1, 842, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeRankClause(OraRankClause node, TContext ctx) {
    EnterNodeCompound(node, ctx);
  }
  [DelegateRequest(1, 842, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeRankClause(OraRankClause node, TContext ctx) {
    ExitNodeCompound(node, ctx);
  }
  /// <summary>
  /// Hooks numbered 843 serve OraRankExpression via the Expr family; each stage maps one-to-one
  /// onto the Expr hook with the same stage prefix.
  /// </summary>
  [DelegateRequest(1, 843, VisitorRequest.Visit)]
  protected virtual void VisitRankExpression(OraRankExpression node, TContext ctx) {
    VisitExpr(node, ctx);
  }
  [DelegateRequest(1, 843, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenRankExpression(OraRankExpression node, TContext ctx) {
    BeforeChildrenExpr(node, ctx);
  }
  [DelegateRequest(1, 843, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenRankExpression(OraRankExpression node, TContext ctx) {
    AfterChildrenExpr(node, ctx);
  }
  [DelegateRequest(1, 843, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeRankExpression(OraRankExpression node, TContext ctx) {
    EnterNodeExpr(node, ctx);
  }
  [DelegateRequest(1, 843, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeRankExpression(OraRankExpression node, TContext ctx) {
    ExitNodeExpr(node, ctx);
  }
  /// <summary>
  /// Hooks numbered 844 serve OraRowNumExpr through the Expr family, so by default its traversal is
  /// the same as that of any other Expr-routed node in this file.
  /// </summary>
  [DelegateRequest(1, 844, VisitorRequest.Visit)]
  protected virtual void VisitRowNumExpr(OraRowNumExpr node, TContext ctx) {
    VisitExpr(node, ctx);
  }
  /// <summary>
  /// The stage name in the attribute matches the method prefix here and in every hook in this file,
  /// and each hook forwards to the family hook with that same prefix; keeping the three aligned
  /// keeps a hook from being attached to the wrong stage.
  /// </summary>
  [DelegateRequest(1, 844, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenRowNumExpr(OraRowNumExpr node, TContext ctx) {
    BeforeChildrenExpr(node, ctx);
  }
  [DelegateRequest(1, 844, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenRowNumExpr(OraRowNumExpr node, TContext ctx) {
    AfterChildrenExpr(node, ctx);
  }
  [DelegateRequest(1, 844, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeRowNumExpr(OraRowNumExpr node, TContext ctx) {
    EnterNodeExpr(node, ctx);
  }
  [DelegateRequest(1, 844, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeRowNumExpr(OraRowNumExpr node, TContext ctx) {
    ExitNodeExpr(node, ctx);
  }
  /// <summary>
  /// Hooks numbered 845 serve OraSeqCurrvalNextvalExpr through the Expr family; overriding these
  /// five methods is how a subclass gives this node type its own handling without touching other
  /// expressions.
  /// </summary>
  [DelegateRequest(1, 845, VisitorRequest.Visit)]
  protected virtual void VisitSeqCurrvalNextvalExpr(OraSeqCurrvalNextvalExpr node, TContext ctx) {
    VisitExpr(node, ctx);
  }
  [DelegateRequest(1, 845, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenSeqCurrvalNextvalExpr(OraSeqCurrvalNextvalExpr node, TContext ctx) {
    BeforeChildrenExpr(node, ctx);
  }
  [DelegateRequest(1, 845, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenSeqCurrvalNextvalExpr(OraSeqCurrvalNextvalExpr node, TContext ctx) {
    AfterChildrenExpr(node, ctx);
  }
  [DelegateRequest(1, 845, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeSeqCurrvalNextvalExpr(OraSeqCurrvalNextvalExpr node, TContext ctx) {
    EnterNodeExpr(node, ctx);
  }
  [DelegateRequest(1, 845, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeSeqCurrvalNextvalExpr(OraSeqCurrvalNextvalExpr node, TContext ctx) {
    ExitNodeExpr(node, ctx);
  }
  /// <summary>
  /// Hooks numbered 846 serve OraShareClause through the Compound family. The clause reference
  /// nodes under 856 and 857 go instead to the separate ShareClauseRef family, so an override here
  /// does not reach them.
  /// </summary>
  [DelegateRequest(1, 846, VisitorRequest.Visit)]
  protected virtual void VisitShareClause(OraShareClause node, TContext ctx) {
    VisitCompound(node, ctx);
  }
  [DelegateRequest(1, 846, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenShareClause(OraShareClause node, TContext ctx) {
    BeforeChildrenCompound(node, ctx);
  }
  [DelegateRequest(1, 846, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenShareClause(OraShareClause node, TContext ctx) {
    AfterChildrenCompound(node, ctx);
  }
  [DelegateRequest(1, 846, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeShareClause(OraShareClause node, TContext ctx) {
    EnterNodeCompound(node, ctx);
  }
  [DelegateRequest(1, 846, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeShareClause(OraShareClause node, TContext ctx) {
    ExitNodeCompound(node, ctx);
  }
  /// <summary>
  /// Hooks numbered 847 serve OraHierAncestorExpression through the HierNavigationExpression
  /// family, which the parent (850) and lead/lag (849) expressions also use; overriding a
  /// HierNavigationExpression hook changes all three at once.
  /// </summary>
  [DelegateRequest(1, 847, VisitorRequest.Visit)]
  protected virtual void VisitHierAncestorExpression(OraHierAncestorExpression node, TContext ctx) {
    // Routing to the navigation family rather than directly to Expr means any shared handling of
    // hierarchical navigation belongs in the HierNavigationExpression hooks.
    VisitHierNavigationExpression(node, ctx);
  }
  [DelegateRequest(1, 847, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenHierAncestorExpression(OraHierAncestorExpression node, TContext ctx) {
    BeforeChildrenHierNavigationExpression(node, ctx);
  }
  [DelegateRequest(1, 847, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenHierAncestorExpression(OraHierAncestorExpression node, TContext ctx) {
    AfterChildrenHierNavigationExpression(node, ctx);
  }
  [DelegateRequest(1, 847, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeHierAncestorExpression(OraHierAncestorExpression node, TContext ctx) {
    EnterNodeHierNavigationExpression(node, ctx);
  }
  [DelegateRequest(1, 847, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeHierAncestorExpression(OraHierAncestorExpression node, TContext ctx) {
    ExitNodeHierNavigationExpression(node, ctx);
  }
  /// <summary>
  /// Hooks numbered 848 serve OraHierLeadLagClause through the Compound family, even though the
  /// lead/lag expression under 849 goes through HierNavigationExpression, so the clause and the
  /// expression are handled by different families.
  /// </summary>
  [DelegateRequest(1, 848, VisitorRequest.Visit)]
  protected virtual void VisitHierLeadLagClause(OraHierLeadLagClause node, TContext ctx) {
    VisitCompound(node, ctx);
  }
  [DelegateRequest(1, 848, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenHierLeadLagClause(OraHierLeadLagClause node, TContext ctx) {
    BeforeChildrenCompound(node, ctx);
  }
  [DelegateRequest(1, 848, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenHierLeadLagClause(OraHierLeadLagClause node, TContext ctx) {
    AfterChildrenCompound(node, ctx);
  }
  [DelegateRequest(1, 848, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeHierLeadLagClause(OraHierLeadLagClause node, TContext ctx) {
    EnterNodeCompound(node, ctx);
  }
  [DelegateRequest(1, 848, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeHierLeadLagClause(OraHierLeadLagClause node, TContext ctx) {
    ExitNodeCompound(node, ctx);
  }
  /// <summary>
  /// Hooks numbered 849 serve OraHierLeadLagExpression through the HierNavigationExpression family,
  /// next to the ancestor (847) and parent (850) expressions.
  /// </summary>
  [DelegateRequest(1, 849, VisitorRequest.Visit)]
  protected virtual void VisitHierLeadLagExpression(OraHierLeadLagExpression node, TContext ctx) {
    VisitHierNavigationExpression(node, ctx);
  }
  [DelegateRequest(1, 849, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenHierLeadLagExpression(OraHierLeadLagExpression node, TContext ctx) {
    BeforeChildrenHierNavigationExpression(node, ctx);
  }
  [DelegateRequest(1, 849, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenHierLeadLagExpression(OraHierLeadLagExpression node, TContext ctx) {
    AfterChildrenHierNavigationExpression(node, ctx);
  }
  /// <summary>
  /// Overriding only the EnterNode hook of this type leaves its ExitNode on the shared navigation
  /// behaviour; if an override here changes something in ctx that must be reversed on exit, the
  /// ExitNode hook of this type needs a matching override.
  /// </summary>
  [DelegateRequest(1, 849, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeHierLeadLagExpression(OraHierLeadLagExpression node, TContext ctx) {
    EnterNodeHierNavigationExpression(node, ctx);
  }
  [DelegateRequest(1, 849, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeHierLeadLagExpression(OraHierLeadLagExpression node, TContext ctx) {
    ExitNodeHierNavigationExpression(node, ctx);
  }
  /// <summary>
  /// Hooks numbered 850 serve OraHierParentExpression through the HierNavigationExpression family,
  /// the last of the three node types routed there.
  /// </summary>
  [DelegateRequest(1, 850, VisitorRequest.Visit)]
  protected virtual void VisitHierParentExpression(OraHierParentExpression node, TContext ctx) {
    VisitHierNavigationExpression(node, ctx);
  }
  [DelegateRequest(1, 850, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenHierParentExpression(OraHierParentExpression node, TContext ctx) {
    BeforeChildrenHierNavigationExpression(node, ctx);
  }
  [DelegateRequest(1, 850, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenHierParentExpression(OraHierParentExpression node, TContext ctx) {
    AfterChildrenHierNavigationExpression(node, ctx);
  }
  [DelegateRequest(1, 850, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeHierParentExpression(OraHierParentExpression node, TContext ctx) {
    EnterNodeHierNavigationExpression(node, ctx);
  }
  [DelegateRequest(1, 850, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeHierParentExpression(OraHierParentExpression node, TContext ctx) {
    ExitNodeHierNavigationExpression(node, ctx);
  }
  /// <summary>
  /// Hooks numbered 851 to 855 serve five member-expression node types (All, Expr, Hier, Member,
  /// Null) that all go to the MemberExpression family, so one override there changes all five of
  /// them together.
  /// </summary>
  [DelegateRequest(1, 851, VisitorRequest.Visit)]
  protected virtual void VisitMemberExpressionAll(OraMemberExpressionAll node, TContext ctx) {
    VisitMemberExpression(node, ctx);
  }
  [DelegateRequest(1, 851, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenMemberExpressionAll(OraMemberExpressionAll node, TContext ctx) {
    BeforeChildrenMemberExpression(node, ctx);
  }
  [DelegateRequest(1, 851, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenMemberExpressionAll(OraMemberExpressionAll node, TContext ctx) {
    AfterChildrenMemberExpression(node, ctx);
  }
  [DelegateRequest(1, 851, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeMemberExpressionAll(OraMemberExpressionAll node, TContext ctx) {
    EnterNodeMemberExpression(node, ctx);
  }
  [DelegateRequest(1, 851, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeMemberExpressionAll(OraMemberExpressionAll node, TContext ctx) {
    ExitNodeMemberExpression(node, ctx);
  }
  /// <summary>
  /// Hooks numbered 852 serve OraMemberExpressionExpr; although its name ends in Expr, it is routed
  /// to MemberExpression and not to the Expr family.
  /// </summary>
  [DelegateRequest(1, 852, VisitorRequest.Visit)]
  protected virtual void VisitMemberExpressionExpr(OraMemberExpressionExpr node, TContext ctx) {
    VisitMemberExpression(node, ctx);
  }
  [DelegateRequest(1, 852, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenMemberExpressionExpr(OraMemberExpressionExpr node, TContext ctx) {
    BeforeChildrenMemberExpression(node, ctx);
  }
  [DelegateRequest(1, 852, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenMemberExpressionExpr(OraMemberExpressionExpr node, TContext ctx) {
    AfterChildrenMemberExpression(node, ctx);
  }
  [DelegateRequest(1, 852, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeMemberExpressionExpr(OraMemberExpressionExpr node, TContext ctx) {
    EnterNodeMemberExpression(node, ctx);
  }
  [DelegateRequest(1, 852, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeMemberExpressionExpr(OraMemberExpressionExpr node, TContext ctx) {
    ExitNodeMemberExpression(node, ctx);
  }
  /// <summary>
  /// Hooks numbered 853 serve OraMemberExpressionHier through MemberExpression, not through the
  /// HierNavigationExpression family used by the hierarchical navigation expressions above.
  /// </summary>
  [DelegateRequest(1, 853, VisitorRequest.Visit)]
  protected virtual void VisitMemberExpressionHier(OraMemberExpressionHier node, TContext ctx) {
    VisitMemberExpression(node, ctx);
  }
  [DelegateRequest(1, 853, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenMemberExpressionHier(OraMemberExpressionHier node, TContext ctx) {
    BeforeChildrenMemberExpression(node, ctx);
  }
  [DelegateRequest(1, 853, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenMemberExpressionHier(OraMemberExpressionHier node, TContext ctx) {
    AfterChildrenMemberExpression(node, ctx);
  }
  [DelegateRequest(1, 853, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeMemberExpressionHier(OraMemberExpressionHier node, TContext ctx) {
    EnterNodeMemberExpression(node, ctx);
  }
  [DelegateRequest(1, 853, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeMemberExpressionHier(OraMemberExpressionHier node, TContext ctx) {
    ExitNodeMemberExpression(node, ctx);
  }
  /// <summary>
  /// Hooks numbered 854 serve OraMemberExpressionMember through the MemberExpression family, the
  /// same five-stage pattern as its sibling member-expression types.
  /// </summary>
  [DelegateRequest(1, 854, VisitorRequest.Visit)]
  protected virtual void VisitMemberExpressionMember(OraMemberExpressionMember node, TContext ctx) {
    VisitMemberExpression(node, ctx);
  }
  [DelegateRequest(1, 854, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenMemberExpressionMember(OraMemberExpressionMember node, TContext ctx) {
    BeforeChildrenMemberExpression(node, ctx);
  }
  [DelegateRequest(1, 854, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenMemberExpressionMember(OraMemberExpressionMember node, TContext ctx) {
    AfterChildrenMemberExpression(node, ctx);
  }
  [DelegateRequest(1, 854, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeMemberExpressionMember(OraMemberExpressionMember node, TContext ctx) {
    EnterNodeMemberExpression(node, ctx);
  }
  [DelegateRequest(1, 854, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeMemberExpressionMember(OraMemberExpressionMember node, TContext ctx) {
    ExitNodeMemberExpression(node, ctx);
  }
  /// <summary>
  /// Hooks numbered 855 serve OraMemberExpressionNull; it goes through the same MemberExpression
  /// hooks as the other member expressions, so any special handling for this null form must be
  /// added by overriding these methods.
  /// </summary>
  [DelegateRequest(1, 855, VisitorRequest.Visit)]
  protected virtual void VisitMemberExpressionNull(OraMemberExpressionNull node, TContext ctx) {
    VisitMemberExpression(node, ctx);
  }
  [DelegateRequest(1, 855, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenMemberExpressionNull(OraMemberExpressionNull node, TContext ctx) {
    BeforeChildrenMemberExpression(node, ctx);
  }
  [DelegateRequest(1, 855, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenMemberExpressionNull(OraMemberExpressionNull node, TContext ctx) {
    AfterChildrenMemberExpression(node, ctx);
  }
  [DelegateRequest(1, 855, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeMemberExpressionNull(OraMemberExpressionNull node, TContext ctx) {
    EnterNodeMemberExpression(node, ctx);
  }
  [DelegateRequest(1, 855, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeMemberExpressionNull(OraMemberExpressionNull node, TContext ctx) {
    ExitNodeMemberExpression(node, ctx);
  }
  /// <summary>
  /// Hooks numbered 856 serve OraShareClauseRefLevel through the ShareClauseRef family, which it
  /// shares with the member reference under 857, so an override there changes both reference kinds.
  /// </summary>
  [DelegateRequest(1, 856, VisitorRequest.Visit)]
  protected virtual void VisitShareClauseRefLevel(OraShareClauseRefLevel node, TContext ctx) {
    VisitShareClauseRef(node, ctx);
  }
  [DelegateRequest(1, 856, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenShareClauseRefLevel(OraShareClauseRefLevel node, TContext ctx) {
    BeforeChildrenShareClauseRef(node, ctx);
  }
  [DelegateRequest(1, 856, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenShareClauseRefLevel(OraShareClauseRefLevel node, TContext ctx) {
    AfterChildrenShareClauseRef(node, ctx);
  }
  [DelegateRequest(1, 856, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeShareClauseRefLevel(OraShareClauseRefLevel node, TContext ctx) {
    EnterNodeShareClauseRef(node, ctx);
  }
  [DelegateRequest(1, 856, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeShareClauseRefLevel(OraShareClauseRefLevel node, TContext ctx) {
    ExitNodeShareClauseRef(node, ctx);
  }
  /// <summary>
  /// Hooks numbered 857 serve OraShareClauseRefMember through the ShareClauseRef family; here only
  /// the Visit and BeforeChildren stages are declared, and each forwards to the ShareClauseRef hook
  /// with the same prefix.
  /// </summary>
  [DelegateRequest(1, 857, VisitorRequest.Visit)]
  protected virtual void VisitShareClauseRefMember(OraShareClauseRefMember node, TContext ctx) {
    VisitShareClauseRef(node, ctx);
  }
  /// <summary>
  /// As with every hook here, the node is passed on as is, so the ShareClauseRef hook sees the
  /// concrete OraShareClauseRefMember object and can tell it apart from a level reference by its
  /// runtime type if it needs to.
  /// </summary>
  [DelegateRequest(1, 857, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenShareClauseRefMember(OraShareClauseRefMember node, TContext ctx) {
    BeforeChildrenShareClauseRef(node, ctx);
  }
}
}
