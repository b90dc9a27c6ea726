#pragma warning disable CA1505 // Avoid unmaintainable code
#pragma warning disable CA1502 // Excessive cyclomatic complexity
namespace Miberia.T12Data.Sql.Ast;

/// <summary>Sql visitor Languages.</summary>
/// <typeparam name="TContext">Any context.</typeparam>
public abstract partial class TdDelegateProvider<TContext> : global::Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
    #region Td_ AST 
    #region CompoundName
    /// <summary>
    /// Invokes VisitCompoundName.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 449, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCompoundName(TdCompoundName node, TContext ctx)
    {
        // A compound name is handled as a plain name unless this is overridden. The attribute's
        // last argument tells the hooks apart: 1 BeforeChildren, 2 Visit, 4 AfterChildren, 8
        // EnterNode, 16 ExitNode. Its middle number is shared by the five hooks of one node kind,
        // so a new hook must keep both the kind's number and the right flag.
        VisitName(node, ctx);
    }

    /// <summary>
    /// Invokes BeforeChildrenCompoundName.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 449, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCompoundName(TdCompoundName node, TContext ctx)
    {
        // Forwarding to the name hook lets a subclass that handles names before children also
        // cover compound names without extra code. Override here to treat compound names
        // differently.
        BeforeChildrenName(node, ctx);
    }

    /// <summary>
    /// Invokes AfterChildrenCompoundName.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 449, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCompoundName(TdCompoundName node, TContext ctx)
    {
        // AfterChildren for a compound name falls through to the general name hook, so
        // post-children work for names also runs here unless overridden.
        AfterChildrenName(node, ctx);
    }

    /// <summary>
    /// Invokes EnterNodeCompoundName.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 449, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCompoundName(TdCompoundName node, TContext ctx)
    {
        // Entry for a compound name is routed to EnterNodeName. If this is overridden without
        // calling it, anything EnterNodeName sets up is skipped for compound names.
        EnterNodeName(node, ctx);
    }

    /// <summary>
    /// Invokes ExitNodeCompoundName.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 449, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCompoundName(TdCompoundName node, TContext ctx)
    {
        // Keep this paired with EnterNodeCompoundName. If one is overridden to stop forwarding,
        // the other usually needs the same change so entry and exit stay balanced.
        ExitNodeName(node, ctx);
    }

    #endregion

    #region Connector
    /// <summary>
    /// Invokes VisitConnector.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 450, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitConnector(TdConnector node, TContext ctx)
    {
        // A connector is treated as a table reference by default, so table-reference handling in a
        // subclass also applies to connectors.
        VisitTableReference(node, ctx);
    }

    /// <summary>
    /// Invokes BeforeChildrenConnector.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 450, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenConnector(TdConnector node, TContext ctx)
    {
        // Forwarding to the table-reference hook keeps the before-children step for connectors the
        // same as for other table references.
        BeforeChildrenTableReference(node, ctx);
    }

    /// <summary>
    /// Invokes AfterChildrenConnector.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 450, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenConnector(TdConnector node, TContext ctx)
    {
        // Post-children handling for connectors defaults to the table-reference hook.
        AfterChildrenTableReference(node, ctx);
    }

    /// <summary>
    /// Invokes EnterNodeConnector.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 450, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeConnector(TdConnector node, TContext ctx)
    {
        // Entry for a connector goes to the table-reference entry hook. Pair any override with
        // ExitNodeConnector.
        EnterNodeTableReference(node, ctx);
    }

    /// <summary>
    /// Invokes ExitNodeConnector.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 450, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeConnector(TdConnector node, TContext ctx)
    {
        // Exit mirrors EnterNodeConnector, so both reach the same parent kind.
        ExitNodeTableReference(node, ctx);
    }

    #endregion

    #region CreateDatasetSchema
    /// <summary>
    /// Invokes VisitCreateDatasetSchema.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 451, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCreateDatasetSchema(TdCreateDatasetSchema node, TContext ctx)
    {
        // Many DDL statements in this file default to the general data-definition hook. One
        // override of VisitDataDefinitionLanguage covers all of them, and overriding this method
        // narrows the handling to dataset-schema creation only.
        VisitDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes BeforeChildrenCreateDatasetSchema.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 451, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateDatasetSchema(TdCreateDatasetSchema node, TContext ctx)
    {
        // Routed to the generic DDL hook, like the other create statements here.
        BeforeChildrenDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes AfterChildrenCreateDatasetSchema.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 451, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateDatasetSchema(TdCreateDatasetSchema node, TContext ctx)
    {
        // Post-children handling falls back to the generic DDL hook.
        AfterChildrenDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes EnterNodeCreateDatasetSchema.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 451, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateDatasetSchema(TdCreateDatasetSchema node, TContext ctx)
    {
        // Entry for this statement shares the generic DDL entry hook. Keep it paired with the exit
        // hook below.
        EnterNodeDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes ExitNodeCreateDatasetSchema.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 451, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateDatasetSchema(TdCreateDatasetSchema node, TContext ctx)
    {
        // Exit mirrors the entry hook and reaches the same DDL parent kind.
        ExitNodeDataDefinitionLanguage(node, ctx);
    }

    #endregion

    #region CreateErrorTable
    /// <summary>
    /// Invokes VisitCreateErrorTable.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 452, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCreateErrorTable(TdCreateErrorTable node, TContext ctx)
    {
        // An error-table creation is treated as generic DDL unless overridden here.
        VisitDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes BeforeChildrenCreateErrorTable.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 452, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateErrorTable(TdCreateErrorTable node, TContext ctx)
    {
        // Falls back to the generic DDL before-children hook.
        BeforeChildrenDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes AfterChildrenCreateErrorTable.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 452, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateErrorTable(TdCreateErrorTable node, TContext ctx)
    {
        // Falls back to the generic DDL after-children hook.
        AfterChildrenDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes EnterNodeCreateErrorTable.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 452, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateErrorTable(TdCreateErrorTable node, TContext ctx)
    {
        // Entry shares the generic DDL hook. Keep it paired with ExitNodeCreateErrorTable.
        EnterNodeDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes ExitNodeCreateErrorTable.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 452, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateErrorTable(TdCreateErrorTable node, TContext ctx)
    {
        // Exit reaches the same parent kind as entry.
        ExitNodeDataDefinitionLanguage(node, ctx);
    }

    #endregion

    #region CreateHashIndex
    /// <summary>
    /// Invokes VisitCreateHashIndex.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 453, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCreateHashIndex(TdCreateHashIndex node, TContext ctx)
    {
        // A hash-index creation defaults to the generic DDL handling.
        VisitDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes BeforeChildrenCreateHashIndex.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 453, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateHashIndex(TdCreateHashIndex node, TContext ctx)
    {
        // Falls back to the generic DDL before-children hook.
        BeforeChildrenDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes AfterChildrenCreateHashIndex.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 453, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateHashIndex(TdCreateHashIndex node, TContext ctx)
    {
        // Falls back to the generic DDL after-children hook.
        AfterChildrenDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes EnterNodeCreateHashIndex.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 453, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateHashIndex(TdCreateHashIndex node, TContext ctx)
    {
        // Entry shares the generic DDL hook. Keep it paired with exit.
        EnterNodeDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes ExitNodeCreateHashIndex.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 453, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateHashIndex(TdCreateHashIndex node, TContext ctx)
    {
        // Exit mirrors EnterNodeCreateHashIndex.
        ExitNodeDataDefinitionLanguage(node, ctx);
    }

    #endregion

    #region CreateIndex
    /// <summary>
    /// Invokes VisitCreateIndex.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 454, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCreateIndex(TdCreateIndex node, TContext ctx)
    {
        // This dialect's index creation is routed to generic DDL here, not to any index-specific
        // parent hook.
        VisitDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes BeforeChildrenCreateIndex.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 454, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateIndex(TdCreateIndex node, TContext ctx)
    {
        // Falls back to the generic DDL before-children hook.
        BeforeChildrenDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes AfterChildrenCreateIndex.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 454, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateIndex(TdCreateIndex node, TContext ctx)
    {
        // Falls back to the generic DDL after-children hook.
        AfterChildrenDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes EnterNodeCreateIndex.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 454, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateIndex(TdCreateIndex node, TContext ctx)
    {
        // Entry shares the generic DDL hook. Keep it paired with exit.
        EnterNodeDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes ExitNodeCreateIndex.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 454, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateIndex(TdCreateIndex node, TContext ctx)
    {
        // Exit mirrors EnterNodeCreateIndex.
        ExitNodeDataDefinitionLanguage(node, ctx);
    }

    #endregion

    #region CreateJoinIndex
    /// <summary>
    /// Invokes VisitCreateJoinIndex.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 455, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCreateJoinIndex(TdCreateJoinIndex node, TContext ctx)
    {
        // A join-index creation defaults to the generic DDL handling.
        VisitDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes BeforeChildrenCreateJoinIndex.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 455, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateJoinIndex(TdCreateJoinIndex node, TContext ctx)
    {
        // Falls back to the generic DDL before-children hook.
        BeforeChildrenDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes AfterChildrenCreateJoinIndex.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 455, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateJoinIndex(TdCreateJoinIndex node, TContext ctx)
    {
        // Falls back to the generic DDL after-children hook.
        AfterChildrenDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes EnterNodeCreateJoinIndex.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 455, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateJoinIndex(TdCreateJoinIndex node, TContext ctx)
    {
        // Entry shares the generic DDL hook. Keep it paired with exit.
        EnterNodeDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes ExitNodeCreateJoinIndex.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 455, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateJoinIndex(TdCreateJoinIndex node, TContext ctx)
    {
        // Exit mirrors EnterNodeCreateJoinIndex.
        ExitNodeDataDefinitionLanguage(node, ctx);
    }

    #endregion

    #region CreateMacro
    /// <summary>
    /// Invokes VisitCreateMacro.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 456, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCreateMacro(TdCreateMacro node, TContext ctx)
    {
        // The macro creation statement itself is DDL, while its start node below forwards to the
        // macro-start hooks. The two are handled separately.
        VisitDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes BeforeChildrenCreateMacro.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 456, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateMacro(TdCreateMacro node, TContext ctx)
    {
        // Falls back to the generic DDL before-children hook.
        BeforeChildrenDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes AfterChildrenCreateMacro.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 456, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateMacro(TdCreateMacro node, TContext ctx)
    {
        // Falls back to the generic DDL after-children hook.
        AfterChildrenDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes EnterNodeCreateMacro.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 456, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateMacro(TdCreateMacro node, TContext ctx)
    {
        // Entry shares the generic DDL hook. Keep it paired with exit.
        EnterNodeDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes ExitNodeCreateMacro.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 456, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateMacro(TdCreateMacro node, TContext ctx)
    {
        // Exit mirrors EnterNodeCreateMacro.
        ExitNodeDataDefinitionLanguage(node, ctx);
    }

    #endregion

    #region CreateMacroStart
    /// <summary>
    /// Invokes VisitCreateMacroStart.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 457, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCreateMacroStart(TdCreateMacroStart node, TContext ctx)
    {
        // Unlike CreateMacro, this node forwards to the macro-start hooks, not to DDL. Overriding
        // the DDL hooks does not affect it.
        VisitMacroStart(node, ctx);
    }

    /// <summary>
    /// Invokes BeforeChildrenCreateMacroStart.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 457, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateMacroStart(TdCreateMacroStart node, TContext ctx)
    {
        // Falls back to the macro-start before-children hook.
        BeforeChildrenMacroStart(node, ctx);
    }

    /// <summary>
    /// Invokes AfterChildrenCreateMacroStart.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 457, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateMacroStart(TdCreateMacroStart node, TContext ctx)
    {
        // Falls back to the macro-start after-children hook.
        AfterChildrenMacroStart(node, ctx);
    }

    /// <summary>
    /// Invokes EnterNodeCreateMacroStart.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 457, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateMacroStart(TdCreateMacroStart node, TContext ctx)
    {
        // Entry shares the macro-start hook. Keep it paired with exit.
        EnterNodeMacroStart(node, ctx);
    }

    /// <summary>
    /// Invokes ExitNodeCreateMacroStart.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 457, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateMacroStart(TdCreateMacroStart node, TContext ctx)
    {
        // Exit mirrors EnterNodeCreateMacroStart.
        ExitNodeMacroStart(node, ctx);
    }

    #endregion

    #region CreateMap
    /// <summary>
    /// Invokes VisitCreateMap.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 458, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCreateMap(TdCreateMap node, TContext ctx)
    {
        // A map creation defaults to the generic DDL handling.
        VisitDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes BeforeChildrenCreateMap.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 458, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateMap(TdCreateMap node, TContext ctx)
    {
        // Falls back to the generic DDL before-children hook.
        BeforeChildrenDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes AfterChildrenCreateMap.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 458, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateMap(TdCreateMap node, TContext ctx)
    {
        // Falls back to the generic DDL after-children hook.
        AfterChildrenDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes EnterNodeCreateMap.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 458, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateMap(TdCreateMap node, TContext ctx)
    {
        // Entry shares the generic DDL hook. Keep it paired with exit.
        EnterNodeDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes ExitNodeCreateMap.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 458, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateMap(TdCreateMap node, TContext ctx)
    {
        // Exit mirrors EnterNodeCreateMap.
        ExitNodeDataDefinitionLanguage(node, ctx);
    }

    #endregion

    #region CreateViewAsOf
    /// <summary>
    /// Invokes VisitCreateViewAsOf.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 459, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCreateViewAsOf(TdCreateViewAsOf node, TContext ctx)
    {
        // The explicit cast to SqlCompound fixes which VisitCompound overload binds. Without it,
        // the call could resolve to another overload that takes this node's type or a closer base,
        // or fail as ambiguous. Either way, CreateViewAsOf nodes would no longer reach the general
        // compound hook.
        VisitCompound((global::Miberia.AnsiSql.AST.SqlCompound)node, ctx);
    }

    /// <summary>
    /// Invokes BeforeChildrenCreateViewAsOf.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 459, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateViewAsOf(TdCreateViewAsOf node, TContext ctx)
    {
        // The cast pins the call to the SqlCompound overload of BeforeChildrenCompound, for the
        // same reason as in VisitCreateViewAsOf. Keep all five CreateViewAsOf hooks casting to the
        // same type so they land on one parent kind.
        BeforeChildrenCompound((global::Miberia.AnsiSql.AST.SqlCompound)node, ctx);
    }

    /// <summary>
    /// Invokes AfterChildrenCreateViewAsOf.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 459, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateViewAsOf(TdCreateViewAsOf node, TContext ctx)
    {
        // The cast selects the SqlCompound overload so AfterChildren work for this node matches
        // the compound handling used by the other CreateViewAsOf hooks.
        AfterChildrenCompound((global::Miberia.AnsiSql.AST.SqlCompound)node, ctx);
    }

    /// <summary>
    /// Invokes EnterNodeCreateViewAsOf.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 459, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateViewAsOf(TdCreateViewAsOf node, TContext ctx)
    {
        // The cast keeps EnterNode on the SqlCompound overload. If Enter and Exit resolved to
        // different parent kinds, state pushed on entry might not be popped on exit.
        EnterNodeCompound((global::Miberia.AnsiSql.AST.SqlCompound)node, ctx);
    }

    /// <summary>
    /// Invokes ExitNodeCreateViewAsOf.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 459, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateViewAsOf(TdCreateViewAsOf node, TContext ctx)
    {
        // The cast must pick the same SqlCompound overload as EnterNodeCreateViewAsOf, so entry
        // and exit handling stay paired for this node.
        ExitNodeCompound((global::Miberia.AnsiSql.AST.SqlCompound)node, ctx);
    }

    #endregion

    #region CreateZone
    /// <summary>
    /// Invokes VisitCreateZone.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 460, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCreateZone(TdCreateZone node, TContext ctx)
    {
        // A zone creation defaults to the generic DDL handling.
        VisitDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes BeforeChildrenCreateZone.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 460, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateZone(TdCreateZone node, TContext ctx)
    {
        // Falls back to the generic DDL before-children hook.
        BeforeChildrenDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes AfterChildrenCreateZone.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 460, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateZone(TdCreateZone node, TContext ctx)
    {
        // Falls back to the generic DDL after-children hook.
        AfterChildrenDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes EnterNodeCreateZone.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 460, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateZone(TdCreateZone node, TContext ctx)
    {
        // Entry shares the generic DDL hook. Keep it paired with exit.
        EnterNodeDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Invokes ExitNodeCreateZone.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 460, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateZone(TdCreateZone node, TContext ctx)
    {
        // Exit mirrors EnterNodeCreateZone.
        ExitNodeDataDefinitionLanguage(node, ctx);
    }

    #endregion

    #region CursorToClientDestination
    /// <summary>
    /// Invokes VisitCursorToClientDestination.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 461, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCursorToClientDestination(TdCursorToClientDestination node, TContext ctx)
    {
        // Both the to-client and to-caller destinations default to the same
        // cursor-return-destination hook. To treat them differently, override one of them here.
        VisitCursorReturnDestination(node, ctx);
    }

    /// <summary>
    /// Invokes BeforeChildrenCursorToClientDestination.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 461, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCursorToClientDestination(TdCursorToClientDestination node, TContext ctx)
    {
        // Falls back to the cursor-return-destination before-children hook.
        BeforeChildrenCursorReturnDestination(node, ctx);
    }

    /// <summary>
    /// Invokes AfterChildrenCursorToClientDestination.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 461, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCursorToClientDestination(TdCursorToClientDestination node, TContext ctx)
    {
        // Falls back to the cursor-return-destination after-children hook.
        AfterChildrenCursorReturnDestination(node, ctx);
    }

    /// <summary>
    /// Invokes EnterNodeCursorToClientDestination.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 461, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCursorToClientDestination(TdCursorToClientDestination node, TContext ctx)
    {
        // Entry shares the parent hook. Keep it paired with exit.
        EnterNodeCursorReturnDestination(node, ctx);
    }

    /// <summary>
    /// Invokes ExitNodeCursorToClientDestination.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 461, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCursorToClientDestination(TdCursorToClientDestination node, TContext ctx)
    {
        // Exit mirrors EnterNodeCursorToClientDestination.
        ExitNodeCursorReturnDestination(node, ctx);
    }

    #endregion

    #region CursorToCallerDestination
    /// <summary>
    /// Invokes VisitCursorToCallerDestination.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 462, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCursorToCallerDestination(TdCursorToCallerDestination node, TContext ctx)
    {
        // Shares the parent hook with the to-client destination, so by default the two are handled
        // alike.
        VisitCursorReturnDestination(node, ctx);
    }

    /// <summary>
    /// Invokes BeforeChildrenCursorToCallerDestination.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 462, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCursorToCallerDestination(TdCursorToCallerDestination node, TContext ctx)
    {
        // Falls back to the cursor-return-destination before-children hook.
        BeforeChildrenCursorReturnDestination(node, ctx);
    }

    /// <summary>
    /// Invokes AfterChildrenCursorToCallerDestination.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 462, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCursorToCallerDestination(TdCursorToCallerDestination node, TContext ctx)
    {
        // Falls back to the cursor-return-destination after-children hook.
        AfterChildrenCursorReturnDestination(node, ctx);
    }

    /// <summary>
    /// Invokes EnterNodeCursorToCallerDestination.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 462, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCursorToCallerDestination(TdCursorToCallerDestination node, TContext ctx)
    {
        // Entry shares the parent hook. Keep it paired with exit.
        EnterNodeCursorReturnDestination(node, ctx);
    }

    /// <summary>
    /// Invokes ExitNodeCursorToCallerDestination.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 462, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCursorToCallerDestination(TdCursorToCallerDestination node, TContext ctx)
    {
        // Exit mirrors EnterNodeCursorToCallerDestination.
        ExitNodeCursorReturnDestination(node, ctx);
    }

    #endregion

    #region CursorWithReturn
    /// <summary>
    /// Invokes VisitCursorWithReturn.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 463, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCursorWithReturn(TdCursorWithReturn node, TContext ctx)
    {
        // A with-return cursor clause is treated as a general cursor-returnability node by
        // default.
        VisitCursorReturnability(node, ctx);
    }

    /// <summary>
    /// Invokes BeforeChildrenCursorWithReturn.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 463, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCursorWithReturn(TdCursorWithReturn node, TContext ctx)
    {
        // Falls back to the cursor-returnability before-children hook.
        BeforeChildrenCursorReturnability(node, ctx);
    }

    /// <summary>
    /// Invokes AfterChildrenCursorWithReturn.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 463, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCursorWithReturn(TdCursorWithReturn node, TContext ctx)
    {
        // Falls back to the cursor-returnability after-children hook.
        AfterChildrenCursorReturnability(node, ctx);
    }

    /// <summary>
    /// Invokes EnterNodeCursorWithReturn.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 463, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCursorWithReturn(TdCursorWithReturn node, TContext ctx)
    {
        // Entry shares the parent hook. Keep it paired with exit.
        EnterNodeCursorReturnability(node, ctx);
    }

    /// <summary>
    /// Invokes ExitNodeCursorWithReturn.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 463, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCursorWithReturn(TdCursorWithReturn node, TContext ctx)
    {
        // Exit mirrors EnterNodeCursorWithReturn.
        ExitNodeCursorReturnability(node, ctx);
    }

    #endregion

    #region DateCastCurlyBraces
    /// <summary>
    /// Invokes VisitDateCastCurlyBraces.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 464, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitDateCastCurlyBraces(TdDateCastCurlyBraces node, TContext ctx)
    {
        // The curly-brace date cast is handled as a plain expression, so general expression
        // handling applies unless this is overridden.
        VisitExpr(node, ctx);
    }

    /// <summary>
    /// Invokes BeforeChildrenDateCastCurlyBraces.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="ctx">User context.</param>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 464, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDateCastCurlyBraces(TdDateCastCurlyBraces node, TContext ctx)
    {
        // Falls back to the general expression before-children hook. Overriding this does not
        // change VisitDateCastCurlyBraces, and the reverse also holds.
        BeforeChildrenExpr(node, ctx);
    }

    #endregion

    #endregion
}
