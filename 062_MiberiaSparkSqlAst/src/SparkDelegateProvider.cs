using Zenletia.Common.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Spark.Sql.Ast;

/// <summary>
/// Provides specialized delegate methods for Spark (Hive) SQL AST nodes.
/// </summary>
/// <typeparam name="TContext">The type of the context passed through AST visits.</typeparam>
[ExcludeFromCodeCoverage]
[DelegateProviderRoot(2, 101)]
public abstract partial class SparkDelegateProvider<TContext> : HvDelegateProvider<TContext> where TContext : class
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SparkDelegateProvider{TContext}"/> class with Spark language services.
    /// </summary>
    protected SparkDelegateProvider() : this(SparkLanguageServices.Instance)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SparkDelegateProvider{TContext}"/> class with the given language services.
    /// </summary>
    /// <param name="language">The Spark language services.</param>
    protected SparkDelegateProvider(LanguageServices language) : base(language)
    {
    }

    /// <summary>
    /// Visits a Spark initially deferrable constraint node.
    /// </summary>
    /// <param name="node">The initially deferrable node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 0, VisitorRequest.Visit)]
    protected virtual void VisitInitiallyDeferrable(SparkInitiallyDeferrable node, TContext ctx)
    {
        // This forwards to the general deferrable handler, so an override of VisitDeferrable in a
        // subclass also covers this node. Override this method only when the initially deferrable
        // form needs different output.
        VisitDeferrable(node, ctx);
    }

    /// <summary>
    /// Called before visiting children of a Spark initially deferrable constraint node.
    /// </summary>
    /// <param name="node">The initially deferrable node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 0, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInitiallyDeferrable(SparkInitiallyDeferrable node, TContext ctx)
    {
        // This keeps the before-children step on the same parent kind as the Visit hook, so a
        // subclass sees one consistent parent for all hooks of this node.
        BeforeChildrenDeferrable(node, ctx);
    }

    /// <summary>
    /// Called after visiting children of a Spark initially deferrable constraint node.
    /// </summary>
    /// <param name="node">The initially deferrable node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 0, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInitiallyDeferrable(SparkInitiallyDeferrable node, TContext ctx)
    {
        // After-children goes to the deferrable parent and pairs with the before-children call
        // above.
        AfterChildrenDeferrable(node, ctx);
    }

    /// <summary>
    /// Called upon entering a Spark initially deferrable constraint node.
    /// </summary>
    /// <param name="node">The initially deferrable node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 0, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInitiallyDeferrable(SparkInitiallyDeferrable node, TContext ctx)
    {
        // Enter forwards to the deferrable parent. Any scope a subclass opens in
        // EnterNodeDeferrable is opened for this node too.
        EnterNodeDeferrable(node, ctx);
    }

    /// <summary>
    /// Called upon exiting a Spark initially deferrable constraint node.
    /// </summary>
    /// <param name="node">The initially deferrable node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 0, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInitiallyDeferrable(SparkInitiallyDeferrable node, TContext ctx)
    {
        // Exit mirrors the enter call above, so the deferrable parent sees a balanced enter and
        // exit for this node.
        ExitNodeDeferrable(node, ctx);
    }

    /// <summary>
    /// Visits a Spark NO RELY constraint node.
    /// Delegates to VisitCompound since the implementation has no additional logic.
    /// </summary>
    /// <param name="node">The no rely constraint node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 1, VisitorRequest.Visit)]
    protected virtual void VisitNoRelyConstraint(SparkNoRelyConstraint node, TContext ctx)
    {
        // NO RELY has no handling of its own, so it goes to the general compound handler.
        // Overrides of VisitCompound therefore reach this node.
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// Called before visiting children of a Spark NO RELY constraint node.
    /// Delegates to BeforeChildrenCompound since the implementation has no additional logic.
    /// </summary>
    /// <param name="node">The no rely constraint node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 1, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNoRelyConstraint(SparkNoRelyConstraint node, TContext ctx)
    {
        // This goes to the compound parent, the same as the Visit hook of this node.
        BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Called after visiting children of a Spark NO RELY constraint node.
    /// Delegates to AfterChildrenCompound since the implementation has no additional logic.
    /// </summary>
    /// <param name="node">The no rely constraint node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 1, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNoRelyConstraint(SparkNoRelyConstraint node, TContext ctx)
    {
        // This closes the before-children step at the compound parent.
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Called upon entering a Spark NO RELY constraint node.
    /// Delegates to EnterNodeCompound since the implementation has no additional logic.
    /// </summary>
    /// <param name="node">The no rely constraint node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 1, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNoRelyConstraint(SparkNoRelyConstraint node, TContext ctx)
    {
        // Enter forwards to the compound parent. It must stay paired with the exit forward below.
        EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Called upon exiting a Spark NO RELY constraint node.
    /// Delegates to ExitNodeCompound since the implementation has no additional logic.
    /// </summary>
    /// <param name="node">The no rely constraint node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 1, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNoRelyConstraint(SparkNoRelyConstraint node, TContext ctx)
    {
        // Exit goes to the same compound parent as the enter, so enter and exit stay balanced.
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Visits a Spark time series column item node.
    /// </summary>
    /// <param name="node">The time series column item node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 2, VisitorRequest.Visit)]
    protected virtual void VisitTimeSeriesColumnItem(SparkTimeSeriesColumnItem node, TContext ctx)
    {
        // A time series column item is handled as a plain column name element. Any column name
        // handling in a subclass therefore also applies to it.
        VisitColumnNameElement(node, ctx);
    }

    /// <summary>
    /// Called before visiting children of a Spark time series column item node.
    /// </summary>
    /// <param name="node">The time series column item node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 2, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTimeSeriesColumnItem(SparkTimeSeriesColumnItem node, TContext ctx)
    {
        // This uses the column name element parent, the same as the Visit hook.
        BeforeChildrenColumnNameElement(node, ctx);
    }

    /// <summary>
    /// Called after visiting children of a Spark time series column item node.
    /// </summary>
    /// <param name="node">The time series column item node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 2, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTimeSeriesColumnItem(SparkTimeSeriesColumnItem node, TContext ctx)
    {
        // This pairs with the before-children column name element call.
        AfterChildrenColumnNameElement(node, ctx);
    }

    /// <summary>
    /// Called upon entering a Spark time series column item node.
    /// </summary>
    /// <param name="node">The time series column item node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 2, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTimeSeriesColumnItem(SparkTimeSeriesColumnItem node, TContext ctx)
    {
        // Enter forwards to the column name element parent. It stays paired with the exit below.
        EnterNodeColumnNameElement(node, ctx);
    }

    /// <summary>
    /// Called upon exiting a Spark time series column item node.
    /// </summary>
    /// <param name="node">The time series column item node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 2, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTimeSeriesColumnItem(SparkTimeSeriesColumnItem node, TContext ctx)
    {
        // Exit matches the column name element enter above.
        ExitNodeColumnNameElement(node, ctx);
    }

    /// <summary>
    /// Visits a Spark alter column comment action node.
    /// </summary>
    /// <param name="node">The alter column comment node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 3, VisitorRequest.Visit)]
    protected virtual void VisitAlterColumnComment(SparkAlterColumnComment node, TContext ctx)
    {
        // The comment change is treated as an ordinary alter column action. Overrides of
        // VisitAlterColumnAction also reach it.
        VisitAlterColumnAction(node, ctx);
    }

    /// <summary>
    /// Called before visiting children of a Spark alter column comment action node.
    /// </summary>
    /// <param name="node">The alter column comment node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 3, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterColumnComment(SparkAlterColumnComment node, TContext ctx)
    {
        // This uses the alter column action parent, consistent with the Visit hook.
        BeforeChildrenAlterColumnAction(node, ctx);
    }

    /// <summary>
    /// Called after visiting children of a Spark alter column comment action node.
    /// </summary>
    /// <param name="node">The alter column comment node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 3, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterColumnComment(SparkAlterColumnComment node, TContext ctx)
    {
        // This pairs with the before-children alter column action call.
        AfterChildrenAlterColumnAction(node, ctx);
    }

    /// <summary>
    /// Called upon entering a Spark alter column comment action node.
    /// </summary>
    /// <param name="node">The alter column comment node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 3, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterColumnComment(SparkAlterColumnComment node, TContext ctx)
    {
        // Enter forwards to the alter column action parent. It must match the exit below.
        EnterNodeAlterColumnAction(node, ctx);
    }

    /// <summary>
    /// Called upon exiting a Spark alter column comment action node.
    /// </summary>
    /// <param name="node">The alter column comment node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 3, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterColumnComment(SparkAlterColumnComment node, TContext ctx)
    {
        // Exit matches the alter column action enter.
        ExitNodeAlterColumnAction(node, ctx);
    }

    /// <summary>
    /// Visits a Spark alter column definition node.
    /// </summary>
    /// <param name="node">The alter column definition node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 4, VisitorRequest.Visit)]
    protected virtual void VisitAlterColumnDefinition(SparkAlterColumnDefinition node, TContext ctx)
    {
        // This forwards to the alter table action handler, not the alter column action handler
        // that the comment, mask and identity nodes use. An override of VisitAlterColumnAction
        // therefore never sees this node; only an override of VisitAlterTableAction does.
        VisitAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Called before visiting children of a Spark alter column definition node.
    /// </summary>
    /// <param name="node">The alter column definition node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 4, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterColumnDefinition(SparkAlterColumnDefinition node, TContext ctx)
    {
        // This goes to the alter table action parent, matching the Visit hook above. If one hook
        // of this node is moved to the alter column parent, all five should move, or a subclass
        // gets enter and leave calls from different parent handlers.
        BeforeChildrenAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Called after visiting children of a Spark alter column definition node.
    /// </summary>
    /// <param name="node">The alter column definition node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 4, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterColumnDefinition(SparkAlterColumnDefinition node, TContext ctx)
    {
        // This follows the same alter table action parent as the other hooks of this node. Any
        // state opened in BeforeChildrenAlterTableAction is closed here for this node.
        AfterChildrenAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Called upon entering a Spark alter column definition node.
    /// </summary>
    /// <param name="node">The alter column definition node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 4, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterColumnDefinition(SparkAlterColumnDefinition node, TContext ctx)
    {
        // Enter uses the alter table action parent here. If this were changed alone, the matching
        // ExitNodeAlterTableAction below would run without its enter.
        EnterNodeAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Called upon exiting a Spark alter column definition node.
    /// </summary>
    /// <param name="node">The alter column definition node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 4, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterColumnDefinition(SparkAlterColumnDefinition node, TContext ctx)
    {
        // Exit pairs with the alter table action enter above. Both must name the same parent kind
        // so balanced enter and exit bookkeeping in a subclass stays balanced.
        ExitNodeAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Visits a Spark mask drop action node.
    /// </summary>
    /// <param name="node">The mask drop node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 5, VisitorRequest.Visit)]
    protected virtual void VisitMaskDrop(SparkMaskDrop node, TContext ctx)
    {
        // Dropping a mask is handled as a generic alter column action, the same parent as the mask
        // set node.
        VisitAlterColumnAction(node, ctx);
    }

    /// <summary>
    /// Called before visiting children of a Spark mask drop action node.
    /// </summary>
    /// <param name="node">The mask drop node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 5, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMaskDrop(SparkMaskDrop node, TContext ctx)
    {
        // This uses the alter column action parent, as the Visit hook does.
        BeforeChildrenAlterColumnAction(node, ctx);
    }

    /// <summary>
    /// Called after visiting children of a Spark mask drop action node.
    /// </summary>
    /// <param name="node">The mask drop node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 5, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMaskDrop(SparkMaskDrop node, TContext ctx)
    {
        // This pairs with the before-children call of this node.
        AfterChildrenAlterColumnAction(node, ctx);
    }

    /// <summary>
    /// Called upon entering a Spark mask drop action node.
    /// </summary>
    /// <param name="node">The mask drop node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 5, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMaskDrop(SparkMaskDrop node, TContext ctx)
    {
        // Enter forwards to the alter column action parent. It stays paired with the exit below.
        EnterNodeAlterColumnAction(node, ctx);
    }

    /// <summary>
    /// Called upon exiting a Spark mask drop action node.
    /// </summary>
    /// <param name="node">The mask drop node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 5, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMaskDrop(SparkMaskDrop node, TContext ctx)
    {
        // Exit matches the alter column action enter.
        ExitNodeAlterColumnAction(node, ctx);
    }

    /// <summary>
    /// Visits a Spark mask set action node.
    /// </summary>
    /// <param name="node">The mask set node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 6, VisitorRequest.Visit)]
    protected virtual void VisitMaskSet(SparkMaskSet node, TContext ctx)
    {
        // Setting a mask goes to the same alter column action parent as dropping one. A shared
        // override sees both nodes, so check the node type there if they must differ.
        VisitAlterColumnAction(node, ctx);
    }

    /// <summary>
    /// Called before visiting children of a Spark mask set action node.
    /// </summary>
    /// <param name="node">The mask set node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 6, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMaskSet(SparkMaskSet node, TContext ctx)
    {
        // This uses the alter column action parent, consistent with the Visit hook.
        BeforeChildrenAlterColumnAction(node, ctx);
    }

    /// <summary>
    /// Called after visiting children of a Spark mask set action node.
    /// </summary>
    /// <param name="node">The mask set node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 6, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMaskSet(SparkMaskSet node, TContext ctx)
    {
        // This pairs with the before-children call of this node.
        AfterChildrenAlterColumnAction(node, ctx);
    }

    /// <summary>
    /// Called upon entering a Spark mask set action node.
    /// </summary>
    /// <param name="node">The mask set node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 6, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMaskSet(SparkMaskSet node, TContext ctx)
    {
        // Enter forwards to the alter column action parent, paired with the exit below.
        EnterNodeAlterColumnAction(node, ctx);
    }

    /// <summary>
    /// Called upon exiting a Spark mask set action node.
    /// </summary>
    /// <param name="node">The mask set node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 6, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMaskSet(SparkMaskSet node, TContext ctx)
    {
        // Exit matches the alter column action enter.
        ExitNodeAlterColumnAction(node, ctx);
    }

    /// <summary>
    /// Visits a Spark set/drop not null action node.
    /// </summary>
    /// <param name="node">The set/drop not null node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 7, VisitorRequest.Visit)]
    protected virtual void VisitSetDropNotNull(SparkSetDropNotNull node, TContext ctx)
    {
        // One node covers both set and drop of NOT NULL. The parent handler receives it without
        // any split by direction.
        VisitAlterColumnAction(node, ctx);
    }

    /// <summary>
    /// Called before visiting children of a Spark set/drop not null action node.
    /// </summary>
    /// <param name="node">The set/drop not null node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 7, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSetDropNotNull(SparkSetDropNotNull node, TContext ctx)
    {
        // This uses the alter column action parent, consistent with the Visit hook.
        BeforeChildrenAlterColumnAction(node, ctx);
    }

    /// <summary>
    /// Called after visiting children of a Spark set/drop not null action node.
    /// </summary>
    /// <param name="node">The set/drop not null node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 7, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSetDropNotNull(SparkSetDropNotNull node, TContext ctx)
    {
        // This pairs with the before-children call of this node.
        AfterChildrenAlterColumnAction(node, ctx);
    }

    /// <summary>
    /// Called upon entering a Spark set/drop not null action node.
    /// </summary>
    /// <param name="node">The set/drop not null node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 7, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSetDropNotNull(SparkSetDropNotNull node, TContext ctx)
    {
        // Enter forwards to the alter column action parent, paired with the exit below.
        EnterNodeAlterColumnAction(node, ctx);
    }

    /// <summary>
    /// Called upon exiting a Spark set/drop not null action node.
    /// </summary>
    /// <param name="node">The set/drop not null node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 7, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSetDropNotNull(SparkSetDropNotNull node, TContext ctx)
    {
        // Exit matches the alter column action enter.
        ExitNodeAlterColumnAction(node, ctx);
    }

    /// <summary>
    /// Visits a Spark sync identity action node.
    /// </summary>
    /// <param name="node">The sync identity node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 8, VisitorRequest.Visit)]
    protected virtual void VisitSyncIdentity(SparkSyncIdentity node, TContext ctx)
    {
        // Identity sync is handled as a generic alter column action, so overrides of
        // VisitAlterColumnAction reach it.
        VisitAlterColumnAction(node, ctx);
    }

    /// <summary>
    /// Called before visiting children of a Spark sync identity action node.
    /// </summary>
    /// <param name="node">The sync identity node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 8, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSyncIdentity(SparkSyncIdentity node, TContext ctx)
    {
        // This uses the alter column action parent, consistent with the Visit hook.
        BeforeChildrenAlterColumnAction(node, ctx);
    }

    /// <summary>
    /// Called after visiting children of a Spark sync identity action node.
    /// </summary>
    /// <param name="node">The sync identity node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 8, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSyncIdentity(SparkSyncIdentity node, TContext ctx)
    {
        // This pairs with the before-children call of this node.
        AfterChildrenAlterColumnAction(node, ctx);
    }

    /// <summary>
    /// Called upon entering a Spark sync identity action node.
    /// </summary>
    /// <param name="node">The sync identity node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 8, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSyncIdentity(SparkSyncIdentity node, TContext ctx)
    {
        // Enter forwards to the alter column action parent, paired with the exit below.
        EnterNodeAlterColumnAction(node, ctx);
    }

    /// <summary>
    /// Called upon exiting a Spark sync identity action node.
    /// </summary>
    /// <param name="node">The sync identity node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 8, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSyncIdentity(SparkSyncIdentity node, TContext ctx)
    {
        // Exit matches the alter column action enter.
        ExitNodeAlterColumnAction(node, ctx);
    }

    /// <summary>
    /// Visits a Spark drop alter table action node.
    /// </summary>
    /// <param name="node">The drop alter table action node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 9, VisitorRequest.Visit)]
    protected virtual void VisitDropAlterTableAction(SparkDropAlterTableAction node, TContext ctx)
    {
        // This drop node forwards to the alter table action handler, while the constraint, key and
        // partition drops forward to the drop action handler. An override of VisitDropAction does
        // not see it.
        VisitAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Called before visiting children of a Spark drop alter table action node.
    /// </summary>
    /// <param name="node">The drop alter table action node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 9, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDropAlterTableAction(SparkDropAlterTableAction node, TContext ctx)
    {
        // This uses the alter table action parent, the same as the Visit hook of this node.
        BeforeChildrenAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Called after visiting children of a Spark drop alter table action node.
    /// </summary>
    /// <param name="node">The drop alter table action node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 9, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDropAlterTableAction(SparkDropAlterTableAction node, TContext ctx)
    {
        // This pairs with the before-children alter table action call.
        AfterChildrenAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Called upon entering a Spark drop alter table action node.
    /// </summary>
    /// <param name="node">The drop alter table action node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 9, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDropAlterTableAction(SparkDropAlterTableAction node, TContext ctx)
    {
        // Enter forwards to the alter table action parent, paired with the exit below.
        EnterNodeAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Called upon exiting a Spark drop alter table action node.
    /// </summary>
    /// <param name="node">The drop alter table action node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 9, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDropAlterTableAction(SparkDropAlterTableAction node, TContext ctx)
    {
        // Exit matches the alter table action enter.
        ExitNodeAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Visits a Spark drop constraint action node.
    /// </summary>
    /// <param name="node">The drop constraint node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 10, VisitorRequest.Visit)]
    protected virtual void VisitDropConstraint(SparkDropConstraint node, TContext ctx)
    {
        // This forwards to the general drop action handler shared by the foreign key, partition,
        // primary key and row filter drops.
        VisitDropAction(node, ctx);
    }

    /// <summary>
    /// Called before visiting children of a Spark drop constraint action node.
    /// Delegates to BeforeChildrenDropAction since the implementation has no additional logic.
    /// </summary>
    /// <param name="node">The drop constraint node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 10, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDropConstraint(SparkDropConstraint node, TContext ctx)
    {
        // This uses the drop action parent, consistent with the Visit hook.
        BeforeChildrenDropAction(node, ctx);
    }

    /// <summary>
    /// Called after visiting children of a Spark drop constraint action node.
    /// Delegates to AfterChildrenDropAction since the implementation has no additional logic.
    /// </summary>
    /// <param name="node">The drop constraint node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 10, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDropConstraint(SparkDropConstraint node, TContext ctx)
    {
        // This pairs with the before-children drop action call.
        AfterChildrenDropAction(node, ctx);
    }

    /// <summary>
    /// Called upon entering a Spark drop constraint action node.
    /// Delegates to EnterNodeDropAction since the implementation has no additional logic.
    /// </summary>
    /// <param name="node">The drop constraint node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 10, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDropConstraint(SparkDropConstraint node, TContext ctx)
    {
        // Enter forwards to the drop action parent, paired with the exit below.
        EnterNodeDropAction(node, ctx);
    }

    /// <summary>
    /// Called upon exiting a Spark drop constraint action node.
    /// Delegates to ExitNodeDropAction since the implementation has no additional logic.
    /// </summary>
    /// <param name="node">The drop constraint node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 10, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDropConstraint(SparkDropConstraint node, TContext ctx)
    {
        // Exit matches the drop action enter.
        ExitNodeDropAction(node, ctx);
    }

    /// <summary>
    /// Visits a Spark drop foreign key action node.
    /// </summary>
    /// <param name="node">The drop foreign key node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 11, VisitorRequest.Visit)]
    protected virtual void VisitDropForeignKey(SparkDropForeignKey node, TContext ctx)
    {
        // A foreign key drop has no handling of its own and goes to the drop action handler.
        VisitDropAction(node, ctx);
    }

    /// <summary>
    /// Called before visiting children of a Spark drop foreign key action node.
    /// Delegates to BeforeChildrenDropAction since the implementation has no additional logic.
    /// </summary>
    /// <param name="node">The drop foreign key node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 11, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDropForeignKey(SparkDropForeignKey node, TContext ctx)
    {
        // This uses the drop action parent, consistent with the Visit hook.
        BeforeChildrenDropAction(node, ctx);
    }

    /// <summary>
    /// Called after visiting children of a Spark drop foreign key action node.
    /// Delegates to AfterChildrenDropAction since the implementation has no additional logic.
    /// </summary>
    /// <param name="node">The drop foreign key node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 11, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDropForeignKey(SparkDropForeignKey node, TContext ctx)
    {
        // This pairs with the before-children drop action call.
        AfterChildrenDropAction(node, ctx);
    }

    /// <summary>
    /// Called upon entering a Spark drop foreign key action node.
    /// Delegates to EnterNodeDropAction since the implementation has no additional logic.
    /// </summary>
    /// <param name="node">The drop foreign key node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 11, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDropForeignKey(SparkDropForeignKey node, TContext ctx)
    {
        // Enter forwards to the drop action parent, paired with the exit below.
        EnterNodeDropAction(node, ctx);
    }

    /// <summary>
    /// Called upon exiting a Spark drop foreign key action node.
    /// Delegates to ExitNodeDropAction since the implementation has no additional logic.
    /// </summary>
    /// <param name="node">The drop foreign key node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 11, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDropForeignKey(SparkDropForeignKey node, TContext ctx)
    {
        // Exit matches the drop action enter.
        ExitNodeDropAction(node, ctx);
    }

    /// <summary>
    /// Visits a Spark drop partition action node.
    /// </summary>
    /// <param name="node">The drop partition node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 12, VisitorRequest.Visit)]
    protected virtual void VisitDropPartition(SparkDropPartition node, TContext ctx)
    {
        // A partition drop is handled as a generic drop action.
        VisitDropAction(node, ctx);
    }

    /// <summary>
    /// Called before visiting children of a Spark drop partition action node.
    /// Delegates to BeforeChildrenDropAction since the implementation has no additional logic.
    /// </summary>
    /// <param name="node">The drop partition node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 12, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDropPartition(SparkDropPartition node, TContext ctx)
    {
        // This uses the drop action parent, consistent with the Visit hook.
        BeforeChildrenDropAction(node, ctx);
    }

    /// <summary>
    /// Called after visiting children of a Spark drop partition action node.
    /// Delegates to AfterChildrenDropAction since the implementation has no additional logic.
    /// </summary>
    /// <param name="node">The drop partition node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 12, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDropPartition(SparkDropPartition node, TContext ctx)
    {
        // This pairs with the before-children drop action call.
        AfterChildrenDropAction(node, ctx);
    }

    /// <summary>
    /// Called upon entering a Spark drop partition action node.
    /// Delegates to EnterNodeDropAction since the implementation has no additional logic.
    /// </summary>
    /// <param name="node">The drop partition node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 12, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDropPartition(SparkDropPartition node, TContext ctx)
    {
        // Enter forwards to the drop action parent, paired with the exit below.
        EnterNodeDropAction(node, ctx);
    }

    /// <summary>
    /// Called upon exiting a Spark drop partition action node.
    /// Delegates to ExitNodeDropAction since the implementation has no additional logic.
    /// </summary>
    /// <param name="node">The drop partition node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 12, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDropPartition(SparkDropPartition node, TContext ctx)
    {
        // Exit matches the drop action enter.
        ExitNodeDropAction(node, ctx);
    }

    /// <summary>
    /// Visits a Spark drop primary key action node.
    /// </summary>
    /// <param name="node">The drop primary key node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 13, VisitorRequest.Visit)]
    protected virtual void VisitDropPrimaryKey(SparkDropPrimaryKey node, TContext ctx)
    {
        // A primary key drop is handled as a generic drop action.
        VisitDropAction(node, ctx);
    }

    /// <summary>
    /// Called before visiting children of a Spark drop primary key action node.
    /// Delegates to BeforeChildrenDropAction since the implementation has no additional logic.
    /// </summary>
    /// <param name="node">The drop primary key node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 13, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDropPrimaryKey(SparkDropPrimaryKey node, TContext ctx)
    {
        // This uses the drop action parent, consistent with the Visit hook.
        BeforeChildrenDropAction(node, ctx);
    }

    /// <summary>
    /// Called after visiting children of a Spark drop primary key action node.
    /// Delegates to AfterChildrenDropAction since the implementation has no additional logic.
    /// </summary>
    /// <param name="node">The drop primary key node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 13, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDropPrimaryKey(SparkDropPrimaryKey node, TContext ctx)
    {
        // This pairs with the before-children drop action call.
        AfterChildrenDropAction(node, ctx);
    }

    /// <summary>
    /// Called upon entering a Spark drop primary key action node.
    /// Delegates to EnterNodeDropAction since the implementation has no additional logic.
    /// </summary>
    /// <param name="node">The drop primary key node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 13, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDropPrimaryKey(SparkDropPrimaryKey node, TContext ctx)
    {
        // Enter forwards to the drop action parent, paired with the exit below.
        EnterNodeDropAction(node, ctx);
    }

    /// <summary>
    /// Called upon exiting a Spark drop primary key action node.
    /// Delegates to ExitNodeDropAction since the implementation has no additional logic.
    /// </summary>
    /// <param name="node">The drop primary key node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 13, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDropPrimaryKey(SparkDropPrimaryKey node, TContext ctx)
    {
        // Exit matches the drop action enter.
        ExitNodeDropAction(node, ctx);
    }

    /// <summary>
    /// Visits a Spark drop row filter action node.
    /// </summary>
    /// <param name="node">The drop row filter node.</param>
    /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(2, 14, VisitorRequest.Visit)]
    protected virtual void VisitDropRowFilter(SparkDropRowFilter node, TContext ctx)
    {
        // This node registers only a Visit handler and forwards it to the general drop action
        // handler. Its before, after, enter and leave steps get no dialect-level handler from this
        // class.
        VisitDropAction(node, ctx);
    }
}
