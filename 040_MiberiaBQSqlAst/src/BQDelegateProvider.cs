/*
 * Routes visitor callbacks for the BQ node types onto the handlers of the more general SQL
 * provider it derives from, so a visitor built on it treats each BQ node like its nearest general
 * category unless a subclass overrides the BQ-specific method. Each node type gets up to five
 * protected virtual handlers, one per VisitorRequest value. Every handler carries a
 * DelegateRequest whose first number is 1, matching the first number of DelegateProviderRoot, and
 * whose second number is shared by all handlers of that node type. Most types forward to a
 * differently named category handler such as Compound, AlterStatement, AlterTableAction,
 * AlterColumnAction, Keyword or Atom; a few forward to a same-named handler through a cast to the
 * Sql node type. The class is abstract, so a concrete subclass chooses TContext, the
 * reference-typed state each handler passes along unchanged.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.BQ.Sql.Ast;

/// <summary>
/// BQDelegateProvider class. Implements all the visitor functions to be an implementation of the visitor pattern. 
/// Depth protocol:
///  - first level: language (e.g. MySql)
///  - second level: block name (e.g. create table)
///  - third level: node name (e.g. create, name, columns, etc)
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
[DelegateProviderRoot(1, 101)]
public abstract partial class BQDelegateProvider<TContext> 
            : SqlDelegateProvider<TContext> where TContext : class
{
    /// <summary>
    /// The parameterless constructor hands the base the shared BQLanguageServices.Instance, so
    /// every provider built this way uses that same language services object.
    /// </summary>
    protected BQDelegateProvider() : base(BQLanguageServices.Instance)
    {
    }

    /// <summary>
    /// Lets a subclass supply its own LanguageServices while keeping all the routing below; calling
    /// the parameterless constructor is the same as passing BQLanguageServices.Instance here.
    /// </summary>
    protected BQDelegateProvider(LanguageServices language) : base(language)
    {
    }
    #region BQ_Compound_statement_19
    #region BQ_AddOrDropReplica_20
	/// <summary>
	/// The default Visit treats BQAddOrDropReplica as a generic compound. A subclass override
	/// replaces that behaviour for this node type only, and must call base if it still wants the
	/// compound handling.
	/// </summary>
	[DelegateRequest(1, 0, VisitorRequest.Visit)]
    protected virtual void VisitAddOrDropReplica(BQAddOrDropReplica node, TContext ctx)
    {
        // No cast is needed because VisitCompound has a different name, so overload resolution
        // cannot select this method again.
        VisitCompound(node,ctx);
    }

	/// <summary>
	/// The other four phases follow the same pattern, each forwarding to the Compound handler for
	/// the same request, so all five phases of this node stay in one category.
	/// </summary>
	[DelegateRequest(1, 0, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAddOrDropReplica(BQAddOrDropReplica node, TContext ctx)
	{
        BeforeChildrenCompound(node,ctx);
    }

	[DelegateRequest(1, 0, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAddOrDropReplica(BQAddOrDropReplica node, TContext ctx)
	{
        AfterChildrenCompound(node,ctx);
    }

	[DelegateRequest(1, 0, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAddOrDropReplica(BQAddOrDropReplica node, TContext ctx)
	{
        EnterNodeCompound(node,ctx);
    }

	[DelegateRequest(1, 0, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAddOrDropReplica(BQAddOrDropReplica node, TContext ctx)
	{
        ExitNodeCompound(node,ctx);
    }

    #endregion BQ_AddOrDropReplica_20
    #region BQ_AlterSchema_21
	/// <summary>
	/// BQAlterSchema goes to the alter-statement handlers rather than Compound, so it shares
	/// behaviour with the other ALTER statements; id 1 ties its five handlers together.
	/// </summary>
	[DelegateRequest(1, 1, VisitorRequest.Visit)]
    protected virtual void VisitAlterSchema(BQAlterSchema node, TContext ctx)
    {
        // Passed without a cast, since BQAlterSchema converts implicitly to the parameter type
        // VisitAlterStatement accepts and the name differs.
        VisitAlterStatement(node,ctx);
    }

	[DelegateRequest(1, 1, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterSchema(BQAlterSchema node, TContext ctx)
	{
        BeforeChildrenAlterStatement(node,ctx);
    }

	[DelegateRequest(1, 1, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterSchema(BQAlterSchema node, TContext ctx)
	{
        AfterChildrenAlterStatement(node,ctx);
    }

	[DelegateRequest(1, 1, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterSchema(BQAlterSchema node, TContext ctx)
	{
        EnterNodeAlterStatement(node,ctx);
    }

	[DelegateRequest(1, 1, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterSchema(BQAlterSchema node, TContext ctx)
	{
        ExitNodeAlterStatement(node,ctx);
    }

    #endregion BQ_AlterSchema_21
    #region BQ_SetAlterSchema_22
	/// <summary>
	/// Unlike BQAlterSchema, BQSetAlterSchema falls back to the Compound handlers, so whatever the
	/// alter-statement handlers do does not reach it.
	/// </summary>
	[DelegateRequest(1, 2, VisitorRequest.Visit)]
    protected virtual void VisitSetAlterSchema(BQSetAlterSchema node, TContext ctx)
    {
        VisitCompound(node,ctx);
    }

	[DelegateRequest(1, 2, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSetAlterSchema(BQSetAlterSchema node, TContext ctx)
	{
        BeforeChildrenCompound(node,ctx);
    }

	[DelegateRequest(1, 2, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSetAlterSchema(BQSetAlterSchema node, TContext ctx)
	{
        AfterChildrenCompound(node,ctx);
    }

	[DelegateRequest(1, 2, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSetAlterSchema(BQSetAlterSchema node, TContext ctx)
	{
        EnterNodeCompound(node,ctx);
    }

	[DelegateRequest(1, 2, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSetAlterSchema(BQSetAlterSchema node, TContext ctx)
	{
        ExitNodeCompound(node,ctx);
    }

    #endregion BQ_SetAlterSchema_22
    #region BQ_AddTableElement_23
	/// <summary>
	/// Id 3 groups the five BQAddTableElement handlers, each of which reuses the general Sql
	/// handling for add-table elements under the same method name.
	/// </summary>
	[DelegateRequest(1, 3, VisitorRequest.Visit)]
    protected virtual void VisitAddTableElement(BQAddTableElement node, TContext ctx)
    {
        // The cast to SqlAddTableElement is what selects the base overload. Without it, overload
        // resolution picks this more specific BQAddTableElement overload, and the method calls
        // itself until the stack overflows.
        VisitAddTableElement((SqlAddTableElement)node,ctx);
    }

	[DelegateRequest(1, 3, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAddTableElement(BQAddTableElement node, TContext ctx)
	{
        // The same cast appears in every phase; dropping it from any one of them turns that
        // handler into unbounded recursion.
        BeforeChildrenAddTableElement((SqlAddTableElement)node,ctx);
    }

	[DelegateRequest(1, 3, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAddTableElement(BQAddTableElement node, TContext ctx)
	{
        AfterChildrenAddTableElement((SqlAddTableElement)node,ctx);
    }

	[DelegateRequest(1, 3, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAddTableElement(BQAddTableElement node, TContext ctx)
	{
        EnterNodeAddTableElement((SqlAddTableElement)node,ctx);
    }

	[DelegateRequest(1, 3, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAddTableElement(BQAddTableElement node, TContext ctx)
	{
        ExitNodeAddTableElement((SqlAddTableElement)node,ctx);
    }

    #endregion BQ_AddTableElement_23
    #region BQ_AlterTableDropColumn_24
	/// <summary>
	/// Ids 4 to 8 are the alter-table actions: drop column, drop constraint, drop primary key, set
	/// default collate and set options. All five fall back to the AlterTableAction handlers, so
	/// anything those handlers do applies to every one of them unless a subclass overrides the
	/// specific method.
	/// </summary>
	[DelegateRequest(1, 4, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableDropColumn(BQAlterTableDropColumn node, TContext ctx)
    {
        VisitAlterTableAction(node,ctx);
    }

	[DelegateRequest(1, 4, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterTableDropColumn(BQAlterTableDropColumn node, TContext ctx)
	{
        BeforeChildrenAlterTableAction(node,ctx);
    }

	[DelegateRequest(1, 4, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterTableDropColumn(BQAlterTableDropColumn node, TContext ctx)
	{
        AfterChildrenAlterTableAction(node,ctx);
    }

	[DelegateRequest(1, 4, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterTableDropColumn(BQAlterTableDropColumn node, TContext ctx)
	{
        EnterNodeAlterTableAction(node,ctx);
    }

	[DelegateRequest(1, 4, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterTableDropColumn(BQAlterTableDropColumn node, TContext ctx)
	{
        ExitNodeAlterTableAction(node,ctx);
    }

    #endregion BQ_AlterTableDropColumn_24
    #region BQ_AlterTableDropConstraint_25
	/// <summary>
	/// Drop constraint takes the same route as drop column, under id 5.
	/// </summary>
	[DelegateRequest(1, 5, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableDropConstraint(BQAlterTableDropConstraint node, TContext ctx)
    {
        VisitAlterTableAction(node,ctx);
    }

	[DelegateRequest(1, 5, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterTableDropConstraint(BQAlterTableDropConstraint node, TContext ctx)
	{
        BeforeChildrenAlterTableAction(node,ctx);
    }

	[DelegateRequest(1, 5, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterTableDropConstraint(BQAlterTableDropConstraint node, TContext ctx)
	{
        AfterChildrenAlterTableAction(node,ctx);
    }

	[DelegateRequest(1, 5, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterTableDropConstraint(BQAlterTableDropConstraint node, TContext ctx)
	{
        EnterNodeAlterTableAction(node,ctx);
    }

	[DelegateRequest(1, 5, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterTableDropConstraint(BQAlterTableDropConstraint node, TContext ctx)
	{
        ExitNodeAlterTableAction(node,ctx);
    }

    #endregion BQ_AlterTableDropConstraint_25
    #region BQ_AlterTableDropPrimaryKey_26
	/// <summary>
	/// Drop primary key, id 6, is routed as a plain alter-table action with no extra handling of
	/// its own.
	/// </summary>
	[DelegateRequest(1, 6, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableDropPrimaryKey(BQAlterTableDropPrimaryKey node, TContext ctx)
    {
        VisitAlterTableAction(node,ctx);
    }

	[DelegateRequest(1, 6, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterTableDropPrimaryKey(BQAlterTableDropPrimaryKey node, TContext ctx)
	{
        BeforeChildrenAlterTableAction(node,ctx);
    }

	[DelegateRequest(1, 6, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterTableDropPrimaryKey(BQAlterTableDropPrimaryKey node, TContext ctx)
	{
        AfterChildrenAlterTableAction(node,ctx);
    }

	[DelegateRequest(1, 6, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterTableDropPrimaryKey(BQAlterTableDropPrimaryKey node, TContext ctx)
	{
        EnterNodeAlterTableAction(node,ctx);
    }

	[DelegateRequest(1, 6, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterTableDropPrimaryKey(BQAlterTableDropPrimaryKey node, TContext ctx)
	{
        ExitNodeAlterTableAction(node,ctx);
    }

    #endregion BQ_AlterTableDropPrimaryKey_26
    #region BQ_AlterTableSetDefaultCollate_27
	/// <summary>
	/// Id 7; the collate change is handled exactly like the other alter-table actions.
	/// </summary>
	[DelegateRequest(1, 7, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableSetDefaultCollate(BQAlterTableSetDefaultCollate node, TContext ctx)
    {
        VisitAlterTableAction(node,ctx);
    }

	[DelegateRequest(1, 7, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterTableSetDefaultCollate(BQAlterTableSetDefaultCollate node, TContext ctx)
	{
        BeforeChildrenAlterTableAction(node,ctx);
    }

	[DelegateRequest(1, 7, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterTableSetDefaultCollate(BQAlterTableSetDefaultCollate node, TContext ctx)
	{
        AfterChildrenAlterTableAction(node,ctx);
    }

	[DelegateRequest(1, 7, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterTableSetDefaultCollate(BQAlterTableSetDefaultCollate node, TContext ctx)
	{
        EnterNodeAlterTableAction(node,ctx);
    }

	[DelegateRequest(1, 7, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterTableSetDefaultCollate(BQAlterTableSetDefaultCollate node, TContext ctx)
	{
        ExitNodeAlterTableAction(node,ctx);
    }

    #endregion BQ_AlterTableSetDefaultCollate_27
    #region BQ_AlterTableSetOptions_28
	/// <summary>
	/// Id 8. Table-level option setting is kept apart from BQSetOptions at id 13, which goes to
	/// Compound instead.
	/// </summary>
	[DelegateRequest(1, 8, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableSetOptions(BQAlterTableSetOptions node, TContext ctx)
    {
        VisitAlterTableAction(node,ctx);
    }

	[DelegateRequest(1, 8, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterTableSetOptions(BQAlterTableSetOptions node, TContext ctx)
	{
        BeforeChildrenAlterTableAction(node,ctx);
    }

	[DelegateRequest(1, 8, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterTableSetOptions(BQAlterTableSetOptions node, TContext ctx)
	{
        AfterChildrenAlterTableAction(node,ctx);
    }

	[DelegateRequest(1, 8, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterTableSetOptions(BQAlterTableSetOptions node, TContext ctx)
	{
        EnterNodeAlterTableAction(node,ctx);
    }

	[DelegateRequest(1, 8, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterTableSetOptions(BQAlterTableSetOptions node, TContext ctx)
	{
        ExitNodeAlterTableAction(node,ctx);
    }

    #endregion BQ_AlterTableSetOptions_28
    #region BQ_AlterTableStatement_29
	/// <summary>
	/// BQAlterTableStatement is the statement itself, routed like BQAlterSchema to the
	/// alter-statement handlers, while the actions it can hold at ids 4 to 8 go to the
	/// AlterTableAction handlers.
	/// </summary>
	[DelegateRequest(1, 9, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableStatement(BQAlterTableStatement node, TContext ctx)
    {
        VisitAlterStatement(node,ctx);
    }

	[DelegateRequest(1, 9, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterTableStatement(BQAlterTableStatement node, TContext ctx)
	{
        BeforeChildrenAlterStatement(node,ctx);
    }

	[DelegateRequest(1, 9, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterTableStatement(BQAlterTableStatement node, TContext ctx)
	{
        AfterChildrenAlterStatement(node,ctx);
    }

	[DelegateRequest(1, 9, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterTableStatement(BQAlterTableStatement node, TContext ctx)
	{
        EnterNodeAlterStatement(node,ctx);
    }

	[DelegateRequest(1, 9, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterTableStatement(BQAlterTableStatement node, TContext ctx)
	{
        ExitNodeAlterStatement(node,ctx);
    }

    #endregion BQ_AlterTableStatement_29
    #region BQ_AlterColumnDefinition_30
	/// <summary>
	/// Id 10. Like BQAddTableElement, it forwards to a same-named Sql handler rather than to a
	/// category handler.
	/// </summary>
	[DelegateRequest(1, 10, VisitorRequest.Visit)]
    protected virtual void VisitAlterColumnDefinition(BQAlterColumnDefinition node, TContext ctx)
    {
        // The cast to SqlAlterColumnDefinition keeps this call from resolving to this same BQ
        // overload and recursing forever.
        VisitAlterColumnDefinition((SqlAlterColumnDefinition)node,ctx);
    }

	[DelegateRequest(1, 10, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterColumnDefinition(BQAlterColumnDefinition node, TContext ctx)
	{
        BeforeChildrenAlterColumnDefinition((SqlAlterColumnDefinition)node,ctx);
    }

	[DelegateRequest(1, 10, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterColumnDefinition(BQAlterColumnDefinition node, TContext ctx)
	{
        AfterChildrenAlterColumnDefinition((SqlAlterColumnDefinition)node,ctx);
    }

	[DelegateRequest(1, 10, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterColumnDefinition(BQAlterColumnDefinition node, TContext ctx)
	{
        EnterNodeAlterColumnDefinition((SqlAlterColumnDefinition)node,ctx);
    }

	[DelegateRequest(1, 10, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterColumnDefinition(BQAlterColumnDefinition node, TContext ctx)
	{
        ExitNodeAlterColumnDefinition((SqlAlterColumnDefinition)node,ctx);
    }

    #endregion BQ_AlterColumnDefinition_30
    #region BQ_AlterColumnSetOptions_31
	/// <summary>
	/// Column option changes go to the AlterColumnAction handlers, not to the
	/// alter-column-definition handlers used at id 10.
	/// </summary>
	[DelegateRequest(1, 11, VisitorRequest.Visit)]
    protected virtual void VisitAlterColumnSetOptions(BQAlterColumnSetOptions node, TContext ctx)
    {
        VisitAlterColumnAction(node,ctx);
    }

	[DelegateRequest(1, 11, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterColumnSetOptions(BQAlterColumnSetOptions node, TContext ctx)
	{
        BeforeChildrenAlterColumnAction(node,ctx);
    }

	[DelegateRequest(1, 11, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterColumnSetOptions(BQAlterColumnSetOptions node, TContext ctx)
	{
        AfterChildrenAlterColumnAction(node,ctx);
    }

	[DelegateRequest(1, 11, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterColumnSetOptions(BQAlterColumnSetOptions node, TContext ctx)
	{
        EnterNodeAlterColumnAction(node,ctx);
    }

	[DelegateRequest(1, 11, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterColumnSetOptions(BQAlterColumnSetOptions node, TContext ctx)
	{
        ExitNodeAlterColumnAction(node,ctx);
    }

    #endregion BQ_AlterColumnSetOptions_31
    #region BQ_AlterRename_32
	/// <summary>
	/// Id 12. Rename reuses the general Sql rename handling in all five phases.
	/// </summary>
	[DelegateRequest(1, 12, VisitorRequest.Visit)]
    protected virtual void VisitAlterRename(BQAlterRename node, TContext ctx)
    {
        // The cast to SqlAlterRename is required for the same reason as the other same-named
        // forwards: without it the call resolves back to this method.
        VisitAlterRename((SqlAlterRename)node,ctx);
    }

	[DelegateRequest(1, 12, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterRename(BQAlterRename node, TContext ctx)
	{
        BeforeChildrenAlterRename((SqlAlterRename)node,ctx);
    }

	[DelegateRequest(1, 12, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterRename(BQAlterRename node, TContext ctx)
	{
        AfterChildrenAlterRename((SqlAlterRename)node,ctx);
    }

	[DelegateRequest(1, 12, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterRename(BQAlterRename node, TContext ctx)
	{
        EnterNodeAlterRename((SqlAlterRename)node,ctx);
    }

	[DelegateRequest(1, 12, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterRename(BQAlterRename node, TContext ctx)
	{
        ExitNodeAlterRename((SqlAlterRename)node,ctx);
    }

    #endregion BQ_AlterRename_32
    #region BQ_SetOptions_33
	/// <summary>
	/// BQSetOptions, id 13, is treated as a generic compound like BQAddOrDropReplica and
	/// BQSetAlterSchema. This route is separate from BQAlterTableSetOptions at id 8 and
	/// BQAlterColumnSetOptions at id 11.
	/// </summary>
	[DelegateRequest(1, 13, VisitorRequest.Visit)]
    protected virtual void VisitSetOptions(BQSetOptions node, TContext ctx)
    {
        VisitCompound(node,ctx);
    }

	[DelegateRequest(1, 13, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSetOptions(BQSetOptions node, TContext ctx)
	{
        BeforeChildrenCompound(node,ctx);
    }

	[DelegateRequest(1, 13, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSetOptions(BQSetOptions node, TContext ctx)
	{
        AfterChildrenCompound(node,ctx);
    }

	[DelegateRequest(1, 13, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSetOptions(BQSetOptions node, TContext ctx)
	{
        EnterNodeCompound(node,ctx);
    }

	[DelegateRequest(1, 13, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSetOptions(BQSetOptions node, TContext ctx)
	{
        ExitNodeCompound(node,ctx);
    }

    #endregion BQ_SetOptions_33
    #endregion BQ_Compound_statement_19
    #region BQ_Keyword_85
    #region BQ_AddOrDropKeyword_95
	/// <summary>
	/// The keyword block's ids start at 85. The add-or-drop keyword maps to the generic keyword
	/// handlers in all five phases, so its output follows the base keyword handling.
	/// </summary>
	[DelegateRequest(1, 85, VisitorRequest.Visit)]
    protected virtual void VisitAddOrDropKeyword(BQAddOrDropKeyword node, TContext ctx)
    {
        VisitKeyword(node,ctx);
    }

	[DelegateRequest(1, 85, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAddOrDropKeyword(BQAddOrDropKeyword node, TContext ctx)
	{
        BeforeChildrenKeyword(node,ctx);
    }

	[DelegateRequest(1, 85, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAddOrDropKeyword(BQAddOrDropKeyword node, TContext ctx)
	{
        AfterChildrenKeyword(node,ctx);
    }

	[DelegateRequest(1, 85, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAddOrDropKeyword(BQAddOrDropKeyword node, TContext ctx)
	{
        EnterNodeKeyword(node,ctx);
    }

	[DelegateRequest(1, 85, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAddOrDropKeyword(BQAddOrDropKeyword node, TContext ctx)
	{
        ExitNodeKeyword(node,ctx);
    }

    #endregion BQ_AddOrDropKeyword_95
    #region BQ_BitStringLiteral_96
	/// <summary>
	/// Only a Visit handler is declared for the bit-string literal, under id 86, and it treats the
	/// node as an atom; the other four phases get no BQ-specific method in this class.
	/// </summary>
	[DelegateRequest(1, 86, VisitorRequest.Visit)]
    protected virtual void VisitBitStringLiteral(BQBitStringLiteral node, TContext ctx)
    {
        VisitAtom(node,ctx);
    }
    #endregion BQ_BitStringLiteral_96
    #endregion BQ_Keyword_85
}
