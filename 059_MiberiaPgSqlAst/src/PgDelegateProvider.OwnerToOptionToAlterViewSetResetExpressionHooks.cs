namespace Miberia.Pg.Sql.Ast;

using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

/// <summary>
/// This is the default abstact representation of a DelegateProvider for the Pg languege.
/// DelegateProviders are helpers that provides to a visitor callbacks for every node type navigated.
/// </summary>
/// <see cref="PgVisitor{TResult}"/>
/// <typeparam name="TContext">Type of object passed to the visitor methods as 'node'.</typeparam>
public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
  /// <summary>
  /// This callback can be used to intercept nodes of type PgOwnerTo, the partial result will be used as node result
  /// </summary>
  [DelegateRequest(42, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenOwnerTo(PgOwnerTo node, TContext ctx)
  {
    // The default just delegates to the Compound hook, so an override here that skips the base
    // call also skips any Compound-level handling for this node.
    BeforeChildrenCompound(node, ctx);
  }

  /// <summary>
  /// All hooks for one node kind share the same Index, here 42, and only Kind tells them apart. A
  /// new node kind needs an Index not used by any other kind in this class.
  /// </summary>
  [DelegateRequest(42, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenOwnerTo(PgOwnerTo node, TContext ctx)
  {
    // Runs after the children of an owner-to node. The Compound fallback keeps generic handling
    // for nodes that are not overridden.
    AfterChildrenCompound(node, ctx);
  }

  [DelegateRequest(42, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeOwnerTo(PgOwnerTo node, TContext ctx)
  {
    // The enter hook forwards to Compound. If an override opens state here, it should close it in
    // the matching exit hook.
    EnterNodeCompound(node, ctx);
  }

  [DelegateRequest(42, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeOwnerTo(PgOwnerTo node, TContext ctx)
  {
    // Pairs with EnterNodeOwnerTo, and forwards to Compound in the same way.
    ExitNodeCompound(node, ctx);
  }

  /// <summary>
  /// This callback can be used to intercept nodes of type PgOwnerToOption, the partial result will be used as node result
  /// </summary>
  [DelegateRequest(43, VisitorRequest.Visit)]
  protected virtual void VisitOwnerToOption(PgOwnerToOption node, TContext ctx)
  {
    // Index 43 groups the five option hooks. The visit default forwards to Compound, like the
    // other kinds in this slice.
    VisitCompound(node, ctx);
  }

  /// <summary>
  /// Forwarding keeps Compound as the common fallback for option nodes that are not handled here.
  /// </summary>
  [DelegateRequest(43, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenOwnerToOption(PgOwnerToOption node, TContext ctx)
  {
    BeforeChildrenCompound(node, ctx);
  }

  [DelegateRequest(43, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenOwnerToOption(PgOwnerToOption node, TContext ctx)
  {
    AfterChildrenCompound(node, ctx);
  }

  [DelegateRequest(43, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeOwnerToOption(PgOwnerToOption node, TContext ctx)
  {
    EnterNodeCompound(node, ctx);
  }

  [DelegateRequest(43, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeOwnerToOption(PgOwnerToOption node, TContext ctx)
  {
    ExitNodeCompound(node, ctx);
  }

  /// <summary>
  /// This callback can be used to intercept nodes of type PgRenameToOption, the partial result will be used as node result
  /// </summary>
  [DelegateRequest(44, VisitorRequest.Visit)]
  protected virtual void VisitRenameToOption(PgRenameToOption node, TContext ctx)
  {
    // Rename options fall back to Compound at every phase. Override only the phase that needs
    // different behaviour.
    VisitCompound(node, ctx);
  }

  [DelegateRequest(44, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenRenameToOption(PgRenameToOption node, TContext ctx)
  {
    BeforeChildrenCompound(node, ctx);
  }

  [DelegateRequest(44, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenRenameToOption(PgRenameToOption node, TContext ctx)
  {
    AfterChildrenCompound(node, ctx);
  }

  [DelegateRequest(44, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeRenameToOption(PgRenameToOption node, TContext ctx)
  {
    EnterNodeCompound(node, ctx);
  }

  [DelegateRequest(44, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeRenameToOption(PgRenameToOption node, TContext ctx)
  {
    ExitNodeCompound(node, ctx);
  }

  /// <summary>
  /// This callback can be used to intercept nodes of type PgResetOption, the partial result will be used as node result
  /// </summary>
  [DelegateRequest(45, VisitorRequest.Visit)]
  protected virtual void VisitResetOption(PgResetOption node, TContext ctx)
  {
    // Reset options use Index 45 for all their hooks, and the defaults fall back to Compound.
    VisitCompound(node, ctx);
  }

  [DelegateRequest(45, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenResetOption(PgResetOption node, TContext ctx)
  {
    BeforeChildrenCompound(node, ctx);
  }

  [DelegateRequest(45, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenResetOption(PgResetOption node, TContext ctx)
  {
    AfterChildrenCompound(node, ctx);
  }

  [DelegateRequest(45, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeResetOption(PgResetOption node, TContext ctx)
  {
    EnterNodeCompound(node, ctx);
  }

  [DelegateRequest(45, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeResetOption(PgResetOption node, TContext ctx)
  {
    ExitNodeCompound(node, ctx);
  }

  /// <summary>
  /// This callback can be used to intercept nodes of type PgSetSchema, the partial result will be used as node result
  /// </summary>
  [DelegateRequest(46, VisitorRequest.Visit)]
  protected virtual void VisitSetSchema(PgSetSchema node, TContext ctx)
  {
    // Set-schema nodes use Index 46. The visit hook forwards to Compound unless it is overridden.
    VisitCompound(node, ctx);
  }

  [DelegateRequest(46, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenSetSchema(PgSetSchema node, TContext ctx)
  {
    BeforeChildrenCompound(node, ctx);
  }

  [DelegateRequest(46, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenSetSchema(PgSetSchema node, TContext ctx)
  {
    AfterChildrenCompound(node, ctx);
  }

  [DelegateRequest(46, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeSetSchema(PgSetSchema node, TContext ctx)
  {
    EnterNodeCompound(node, ctx);
  }

  [DelegateRequest(46, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeSetSchema(PgSetSchema node, TContext ctx)
  {
    ExitNodeCompound(node, ctx);
  }

  /// <summary>
  /// This callback can be used to intercept nodes of type PgSetSchemaOption, the partial result will be used as node result
  /// </summary>
  [DelegateRequest(47, VisitorRequest.Visit)]
  protected virtual void VisitSetSchemaOption(PgSetSchemaOption node, TContext ctx)
  {
    // The set-schema option uses its own Index, 47, which is separate from PgSetSchema even though
    // the names are alike.
    VisitCompound(node, ctx);
  }

  [DelegateRequest(47, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenSetSchemaOption(PgSetSchemaOption node, TContext ctx)
  {
    BeforeChildrenCompound(node, ctx);
  }

  [DelegateRequest(47, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenSetSchemaOption(PgSetSchemaOption node, TContext ctx)
  {
    AfterChildrenCompound(node, ctx);
  }

  [DelegateRequest(47, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeSetSchemaOption(PgSetSchemaOption node, TContext ctx)
  {
    EnterNodeCompound(node, ctx);
  }

  [DelegateRequest(47, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeSetSchemaOption(PgSetSchemaOption node, TContext ctx)
  {
    ExitNodeCompound(node, ctx);
  }

  /// <summary>
  /// This callback can be used to intercept nodes of type PgAddValue, the partial result will be used as node result
  /// </summary>
  [DelegateRequest(48, VisitorRequest.Visit)]
  protected virtual void VisitAddValue(PgAddValue node, TContext ctx)
  {
    // Add-value nodes use Index 48 and fall back to Compound.
    VisitCompound(node, ctx);
  }

  [DelegateRequest(48, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenAddValue(PgAddValue node, TContext ctx)
  {
    BeforeChildrenCompound(node, ctx);
  }

  [DelegateRequest(48, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenAddValue(PgAddValue node, TContext ctx)
  {
    AfterChildrenCompound(node, ctx);
  }

  [DelegateRequest(48, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeAddValue(PgAddValue node, TContext ctx)
  {
    EnterNodeCompound(node, ctx);
  }

  [DelegateRequest(48, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeAddValue(PgAddValue node, TContext ctx)
  {
    ExitNodeCompound(node, ctx);
  }

  /// <summary>
  /// This callback can be used to intercept nodes of type PgAfterOrBeforeStatement, the partial result will be used as node result
  /// </summary>
  [DelegateRequest(49, VisitorRequest.Visit)]
  protected virtual void VisitAfterOrBeforeStatement(PgAfterOrBeforeStatement node, TContext ctx)
  {
    // Index 49 covers the after-or-before statement. Its visit falls back to Compound.
    VisitCompound(node, ctx);
  }

  [DelegateRequest(49, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenAfterOrBeforeStatement(PgAfterOrBeforeStatement node, TContext ctx)
  {
    BeforeChildrenCompound(node, ctx);
  }

  [DelegateRequest(49, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenAfterOrBeforeStatement(PgAfterOrBeforeStatement node, TContext ctx)
  {
    AfterChildrenCompound(node, ctx);
  }

  [DelegateRequest(49, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeAfterOrBeforeStatement(PgAfterOrBeforeStatement node, TContext ctx)
  {
    EnterNodeCompound(node, ctx);
  }

  [DelegateRequest(49, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeAfterOrBeforeStatement(PgAfterOrBeforeStatement node, TContext ctx)
  {
    ExitNodeCompound(node, ctx);
  }

  /// <summary>
  /// This callback can be used to intercept nodes of type PgAlterAttributeElement, the partial result will be used as node result
  /// </summary>
  [DelegateRequest(50, VisitorRequest.Visit)]
  protected virtual void VisitAlterAttributeElement(PgAlterAttributeElement node, TContext ctx)
  {
    // Alter-attribute elements use Index 50 and fall back to Compound at each phase.
    VisitCompound(node, ctx);
  }

  [DelegateRequest(50, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenAlterAttributeElement(PgAlterAttributeElement node, TContext ctx)
  {
    BeforeChildrenCompound(node, ctx);
  }

  [DelegateRequest(50, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenAlterAttributeElement(PgAlterAttributeElement node, TContext ctx)
  {
    AfterChildrenCompound(node, ctx);
  }

  [DelegateRequest(50, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeAlterAttributeElement(PgAlterAttributeElement node, TContext ctx)
  {
    EnterNodeCompound(node, ctx);
  }

  [DelegateRequest(50, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeAlterAttributeElement(PgAlterAttributeElement node, TContext ctx)
  {
    ExitNodeCompound(node, ctx);
  }

  /// <summary>
  /// This callback can be used to intercept nodes of type PgRenameAttributeTo, the partial result will be used as node result
  /// </summary>
  [DelegateRequest(51, VisitorRequest.Visit)]
  protected virtual void VisitRenameAttributeTo(PgRenameAttributeTo node, TContext ctx)
  {
    // Rename-attribute nodes use Index 51, and the default forwards to Compound.
    VisitCompound(node, ctx);
  }

  [DelegateRequest(51, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenRenameAttributeTo(PgRenameAttributeTo node, TContext ctx)
  {
    BeforeChildrenCompound(node, ctx);
  }

  [DelegateRequest(51, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenRenameAttributeTo(PgRenameAttributeTo node, TContext ctx)
  {
    AfterChildrenCompound(node, ctx);
  }

  [DelegateRequest(51, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeRenameAttributeTo(PgRenameAttributeTo node, TContext ctx)
  {
    EnterNodeCompound(node, ctx);
  }

  [DelegateRequest(51, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeRenameAttributeTo(PgRenameAttributeTo node, TContext ctx)
  {
    ExitNodeCompound(node, ctx);
  }

  /// <summary>
  /// This callback can be used to intercept nodes of type PgRenameValue, the partial result will be used as node result
  /// </summary>
  [DelegateRequest(52, VisitorRequest.Visit)]
  protected virtual void VisitRenameValue(PgRenameValue node, TContext ctx)
  {
    // Rename-value nodes use Index 52, and the default forwards to Compound.
    VisitCompound(node, ctx);
  }

  [DelegateRequest(52, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenRenameValue(PgRenameValue node, TContext ctx)
  {
    BeforeChildrenCompound(node, ctx);
  }

  [DelegateRequest(52, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenRenameValue(PgRenameValue node, TContext ctx)
  {
    AfterChildrenCompound(node, ctx);
  }

  [DelegateRequest(52, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeRenameValue(PgRenameValue node, TContext ctx)
  {
    EnterNodeCompound(node, ctx);
  }

  [DelegateRequest(52, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeRenameValue(PgRenameValue node, TContext ctx)
  {
    ExitNodeCompound(node, ctx);
  }

  /// <summary>
  /// This callback can be used to intercept nodes of type PgAlterViewAlterColumn, the partial result will be used as node result
  /// </summary>
  [DelegateRequest(53, VisitorRequest.Visit)]
  protected virtual void VisitAlterViewAlterColumn(PgAlterViewAlterColumn node, TContext ctx)
  {
    // The alter-column node itself forwards to Compound. Only its Set and Drop subkinds go through
    // SetOrDrop.
    VisitCompound(node, ctx);
  }

  [DelegateRequest(53, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenAlterViewAlterColumn(PgAlterViewAlterColumn node, TContext ctx)
  {
    BeforeChildrenCompound(node, ctx);
  }

  [DelegateRequest(53, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenAlterViewAlterColumn(PgAlterViewAlterColumn node, TContext ctx)
  {
    AfterChildrenCompound(node, ctx);
  }

  [DelegateRequest(53, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeAlterViewAlterColumn(PgAlterViewAlterColumn node, TContext ctx)
  {
    EnterNodeCompound(node, ctx);
  }

  [DelegateRequest(53, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeAlterViewAlterColumn(PgAlterViewAlterColumn node, TContext ctx)
  {
    ExitNodeCompound(node, ctx);
  }

  /// <summary>
  /// This callback can be used to intercept nodes of type PgAlterViewAlterColumnDrop, the partial result will be used as node result
  /// </summary>
  [DelegateRequest(54, VisitorRequest.Visit)]
  protected virtual void VisitAlterViewAlterColumnDrop(PgAlterViewAlterColumnDrop node, TContext ctx)
  {
    // Drop nodes forward to the SetOrDrop hook, not straight to Compound. An override of the
    // SetOrDrop hooks therefore sees both Drop and Set nodes, and still falls back to Compound
    // unless it is overridden too.
    VisitAlterViewAlterColumnSetOrDrop(node, ctx);
  }

  [DelegateRequest(54, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenAlterViewAlterColumnDrop(PgAlterViewAlterColumnDrop node, TContext ctx)
  {
    // This goes through the SetOrDrop level like the other Drop hooks. Keep all five Drop hooks on
    // the same chain, or one phase of a Drop node would skip the SetOrDrop overrides.
    BeforeChildrenAlterViewAlterColumnSetOrDrop(node, ctx);
  }

  [DelegateRequest(54, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenAlterViewAlterColumnDrop(PgAlterViewAlterColumnDrop node, TContext ctx)
  {
    // AfterChildren for Drop runs the SetOrDrop hook once the children are done, matching its
    // BeforeChildren pairing.
    AfterChildrenAlterViewAlterColumnSetOrDrop(node, ctx);
  }

  [DelegateRequest(54, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeAlterViewAlterColumnDrop(PgAlterViewAlterColumnDrop node, TContext ctx)
  {
    // Entering a Drop node forwards to the SetOrDrop enter hook, so overrides there see the entry
    // of both Drop and Set nodes.
    EnterNodeAlterViewAlterColumnSetOrDrop(node, ctx);
  }

  [DelegateRequest(54, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeAlterViewAlterColumnDrop(PgAlterViewAlterColumnDrop node, TContext ctx)
  {
    // Exit for Drop closes through SetOrDrop, pairing with the enter hook above.
    ExitNodeAlterViewAlterColumnSetOrDrop(node, ctx);
  }

  /// <summary>
  /// This callback can be used to intercept nodes of type PgAlterViewAlterColumnSet, the partial result will be used as node result
  /// </summary>
  [DelegateRequest(55, VisitorRequest.Visit)]
  protected virtual void VisitAlterViewAlterColumnSet(PgAlterViewAlterColumnSet node, TContext ctx)
  {
    // Set shares the SetOrDrop chain with Drop, so a change to the SetOrDrop hooks affects both
    // node kinds at once.
    VisitAlterViewAlterColumnSetOrDrop(node, ctx);
  }

  [DelegateRequest(55, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenAlterViewAlterColumnSet(PgAlterViewAlterColumnSet node, TContext ctx)
  {
    // Like its Drop sibling, this BeforeChildren step forwards to SetOrDrop, so both kinds reach
    // the same hook before their children are walked.
    BeforeChildrenAlterViewAlterColumnSetOrDrop(node, ctx);
  }

  [DelegateRequest(55, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenAlterViewAlterColumnSet(PgAlterViewAlterColumnSet node, TContext ctx)
  {
    // AfterChildren for Set ends on the SetOrDrop hook, keeping before and after symmetric for
    // this kind.
    AfterChildrenAlterViewAlterColumnSetOrDrop(node, ctx);
  }

  [DelegateRequest(55, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeAlterViewAlterColumnSet(PgAlterViewAlterColumnSet node, TContext ctx)
  {
    // Entering a Set node uses the same SetOrDrop enter hook as Drop.
    EnterNodeAlterViewAlterColumnSetOrDrop(node, ctx);
  }

  [DelegateRequest(55, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeAlterViewAlterColumnSet(PgAlterViewAlterColumnSet node, TContext ctx)
  {
    // Exit for Set closes through SetOrDrop, pairing with its enter hook.
    ExitNodeAlterViewAlterColumnSetOrDrop(node, ctx);
  }

  /// <summary>
  /// This callback can be used to intercept nodes of type PgAlterViewOwnerTo, the partial result will be used as node result
  /// </summary>
  [DelegateRequest(56, VisitorRequest.Visit)]
  protected virtual void VisitAlterViewOwnerTo(PgAlterViewOwnerTo node, TContext ctx)
  {
    // View owner-to uses Index 56, which is distinct from the generic owner-to at 42. Overriding
    // one does not affect the other.
    VisitCompound(node, ctx);
  }

  [DelegateRequest(56, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenAlterViewOwnerTo(PgAlterViewOwnerTo node, TContext ctx)
  {
    BeforeChildrenCompound(node, ctx);
  }

  [DelegateRequest(56, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenAlterViewOwnerTo(PgAlterViewOwnerTo node, TContext ctx)
  {
    AfterChildrenCompound(node, ctx);
  }

  [DelegateRequest(56, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeAlterViewOwnerTo(PgAlterViewOwnerTo node, TContext ctx)
  {
    EnterNodeCompound(node, ctx);
  }

  [DelegateRequest(56, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeAlterViewOwnerTo(PgAlterViewOwnerTo node, TContext ctx)
  {
    ExitNodeCompound(node, ctx);
  }

  /// <summary>
  /// This callback can be used to intercept nodes of type PgAlterViewRename, the partial result will be used as node result
  /// </summary>
  [DelegateRequest(57, VisitorRequest.Visit)]
  protected virtual void VisitAlterViewRename(PgAlterViewRename node, TContext ctx)
  {
    // View rename uses Index 57 and falls back to Compound.
    VisitCompound(node, ctx);
  }

  [DelegateRequest(57, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenAlterViewRename(PgAlterViewRename node, TContext ctx)
  {
    BeforeChildrenCompound(node, ctx);
  }

  [DelegateRequest(57, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenAlterViewRename(PgAlterViewRename node, TContext ctx)
  {
    AfterChildrenCompound(node, ctx);
  }

  [DelegateRequest(57, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeAlterViewRename(PgAlterViewRename node, TContext ctx)
  {
    EnterNodeCompound(node, ctx);
  }

  [DelegateRequest(57, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeAlterViewRename(PgAlterViewRename node, TContext ctx)
  {
    ExitNodeCompound(node, ctx);
  }

  /// <summary>
  /// This callback can be used to intercept nodes of type PgAlterViewSetResetExpression, the partial result will be used as node result
  /// </summary>
  [DelegateRequest(58, VisitorRequest.Visit)]
  protected virtual void VisitAlterViewSetResetExpression(PgAlterViewSetResetExpression node, TContext ctx)
  {
    // Set/reset expressions on views use Index 58 and fall back to Compound.
    VisitCompound(node, ctx);
  }

  [DelegateRequest(58, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenAlterViewSetResetExpression(PgAlterViewSetResetExpression node, TContext ctx)
  {
    BeforeChildrenCompound(node, ctx);
  }

  [DelegateRequest(58, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenAlterViewSetResetExpression(PgAlterViewSetResetExpression node, TContext ctx)
  {
    AfterChildrenCompound(node, ctx);
  }

  [DelegateRequest(58, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeAlterViewSetResetExpression(PgAlterViewSetResetExpression node, TContext ctx)
  {
    // Entering forwards to Compound, so generic enter handling still applies to this node.
    EnterNodeCompound(node, ctx);
  }
}
