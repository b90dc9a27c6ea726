/*
 * Routes each phase of a visitor callback for dialect-specific SQL nodes to the handler for the
 * same phase of a broader node category, so code written once for a category also runs for every
 * node type mapped to it here. Each method carries a DelegateRequest attribute naming one of five
 * phases: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. Each method then passes the
 * same node and context on to that category handler unchanged. No state is kept here, and nothing
 * here calls these methods or fixes the order in which phases run. Because every member is
 * protected virtual, a subclass can replace one node type's phase without affecting the node types
 * that share its category.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
	/// <summary>
	/// View-query nodes are handled as general view-query expressions, so any override of the
	/// ViewQueryExpression handlers also shapes how TdViewQuery is visited unless these per-node
	/// methods are overridden.
	/// </summary>
	[DelegateRequest(1, 91, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenViewQuery(TdViewQuery node, TContext ctx) => BeforeChildrenViewQueryExpression(node, ctx);

	/// <summary>
	/// Overriding only one of the BeforeChildren and AfterChildren pair leaves the other still
	/// forwarding to the expression handler, so state a subclass opens in ctx in one override is
	/// not closed by the other.
	/// </summary>
	[DelegateRequest(1, 91, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenViewQuery(TdViewQuery node, TContext ctx) => AfterChildrenViewQueryExpression(node, ctx);

	/// <summary>
	/// EnterNode and ExitNode are forwarded to the EnterNode and ExitNode expression handlers;
	/// across this file each phase is always forwarded to the same phase of its target and never to
	/// a different one.
	/// </summary>
	[DelegateRequest(1, 91, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeViewQuery(TdViewQuery node, TContext ctx) => EnterNodeViewQueryExpression(node, ctx);

	/// <summary>
	/// Closes the view-query group; all five phases share the same second attribute argument, and
	/// every node type here keeps that pattern, so a new node type should use one value across its
	/// phases.
	/// </summary>
	[DelegateRequest(1, 91, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeViewQuery(TdViewQuery node, TContext ctx) => ExitNodeViewQueryExpression(node, ctx);

	/// <summary>
	/// Both journal-value variants, Enums and NotLocal, collapse onto the AfterJournalValues
	/// handlers, so one override of VisitAfterJournalValues changes the Visit phase for both unless
	/// either variant's own method is overridden.
	/// </summary>
	[DelegateRequest(1, 92, VisitorRequest.Visit)]
	protected virtual void VisitAfterJournalValuesEnums(TdAfterJournalValuesEnums node, TContext ctx) => VisitAfterJournalValues(node, ctx);

	/// <summary>
	/// Example: a subclass overriding only BeforeChildrenAfterJournalValuesEnums runs its own code
	/// for Enums nodes, while NotLocal nodes still reach BeforeChildrenAfterJournalValues through
	/// their own forwarding method.
	/// </summary>
	[DelegateRequest(1, 92, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAfterJournalValuesEnums(TdAfterJournalValuesEnums node, TContext ctx) => BeforeChildrenAfterJournalValues(node, ctx);

	[DelegateRequest(1, 92, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAfterJournalValuesEnums(TdAfterJournalValuesEnums node, TContext ctx) => AfterChildrenAfterJournalValues(node, ctx);

	[DelegateRequest(1, 92, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAfterJournalValuesEnums(TdAfterJournalValuesEnums node, TContext ctx) => EnterNodeAfterJournalValues(node, ctx);

	[DelegateRequest(1, 92, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAfterJournalValuesEnums(TdAfterJournalValuesEnums node, TContext ctx) => ExitNodeAfterJournalValues(node, ctx);

	/// <summary>
	/// The NotLocal variant has a different second attribute argument from the Enums variant even
	/// though both forward to the same targets, so the two node types keep separate entries.
	/// </summary>
	[DelegateRequest(1, 93, VisitorRequest.Visit)]
	protected virtual void VisitAfterJournalValuesNotLocal(TdAfterJournalValuesNotLocal node, TContext ctx) => VisitAfterJournalValues(node, ctx);

	[DelegateRequest(1, 93, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAfterJournalValuesNotLocal(TdAfterJournalValuesNotLocal node, TContext ctx) => BeforeChildrenAfterJournalValues(node, ctx);

	[DelegateRequest(1, 93, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAfterJournalValuesNotLocal(TdAfterJournalValuesNotLocal node, TContext ctx) => AfterChildrenAfterJournalValues(node, ctx);

	[DelegateRequest(1, 93, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAfterJournalValuesNotLocal(TdAfterJournalValuesNotLocal node, TContext ctx) => EnterNodeAfterJournalValues(node, ctx);

	/// <summary>
	/// The AfterJournalValues handlers receive nodes of either variant, so code placed there cannot
	/// assume which concrete journal type it was given.
	/// </summary>
	[DelegateRequest(1, 93, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAfterJournalValuesNotLocal(TdAfterJournalValuesNotLocal node, TContext ctx) => ExitNodeAfterJournalValues(node, ctx);

	/// <summary>
	/// TdCDKeyword and TdCreateDatabaseKeyword both end at the CreateDatabaseKeywordAbstract
	/// handlers, so a handler written for the abstract keyword sees either node type and should
	/// test the concrete type if the two must be treated differently.
	/// </summary>
	[DelegateRequest(1, 94, VisitorRequest.Visit)]
	protected virtual void VisitCDKeyword(TdCDKeyword node, TContext ctx) => VisitCreateDatabaseKeywordAbstract(node, ctx);

	[DelegateRequest(1, 94, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCDKeyword(TdCDKeyword node, TContext ctx) => BeforeChildrenCreateDatabaseKeywordAbstract(node, ctx);

	[DelegateRequest(1, 94, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCDKeyword(TdCDKeyword node, TContext ctx) => AfterChildrenCreateDatabaseKeywordAbstract(node, ctx);

	[DelegateRequest(1, 94, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCDKeyword(TdCDKeyword node, TContext ctx) => EnterNodeCreateDatabaseKeywordAbstract(node, ctx);

	[DelegateRequest(1, 94, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCDKeyword(TdCDKeyword node, TContext ctx) => ExitNodeCreateDatabaseKeywordAbstract(node, ctx);

	/// <summary>
	/// Creating a database routes to the DataDefinitionLanguage handlers, a wider category than the
	/// database-name base used by drop and help, so a generic DDL override sees create and modify
	/// nodes but, through this routing, not drop or help nodes.
	/// </summary>
	[DelegateRequest(1, 95, VisitorRequest.Visit)]
	protected virtual void VisitCreateDatabase(TdCreateDatabase node, TContext ctx) => VisitDataDefinitionLanguage(node, ctx);

	[DelegateRequest(1, 95, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCreateDatabase(TdCreateDatabase node, TContext ctx) => BeforeChildrenDataDefinitionLanguage(node, ctx);

	[DelegateRequest(1, 95, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCreateDatabase(TdCreateDatabase node, TContext ctx) => AfterChildrenDataDefinitionLanguage(node, ctx);

	[DelegateRequest(1, 95, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCreateDatabase(TdCreateDatabase node, TContext ctx) => EnterNodeDataDefinitionLanguage(node, ctx);

	[DelegateRequest(1, 95, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCreateDatabase(TdCreateDatabase node, TContext ctx) => ExitNodeDataDefinitionLanguage(node, ctx);

	/// <summary>
	/// Mirrors the TdCDKeyword routing phase for phase; the two keyword types differ only in their
	/// attribute value and parameter type.
	/// </summary>
	[DelegateRequest(1, 96, VisitorRequest.Visit)]
	protected virtual void VisitCreateDatabaseKeyword(TdCreateDatabaseKeyword node, TContext ctx) => VisitCreateDatabaseKeywordAbstract(node, ctx);

	[DelegateRequest(1, 96, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCreateDatabaseKeyword(TdCreateDatabaseKeyword node, TContext ctx) => BeforeChildrenCreateDatabaseKeywordAbstract(node, ctx);

	[DelegateRequest(1, 96, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCreateDatabaseKeyword(TdCreateDatabaseKeyword node, TContext ctx) => AfterChildrenCreateDatabaseKeywordAbstract(node, ctx);

	[DelegateRequest(1, 96, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCreateDatabaseKeyword(TdCreateDatabaseKeyword node, TContext ctx) => EnterNodeCreateDatabaseKeywordAbstract(node, ctx);

	[DelegateRequest(1, 96, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCreateDatabaseKeyword(TdCreateDatabaseKeyword node, TContext ctx) => ExitNodeCreateDatabaseKeywordAbstract(node, ctx);

	/// <summary>
	/// TdDataBaseName, TdDropDatabase and TdHelpDatabase all forward to the DataBaseNameBase
	/// handlers: overriding VisitDataBaseNameBase changes the Visit phase for all three, while
	/// overriding VisitDataBaseName changes it for plain name nodes only.
	/// </summary>
	[DelegateRequest(1, 97, VisitorRequest.Visit)]
	protected virtual void VisitDataBaseName(TdDataBaseName node, TContext ctx) => VisitDataBaseNameBase(node, ctx);

	[DelegateRequest(1, 97, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDataBaseName(TdDataBaseName node, TContext ctx) => BeforeChildrenDataBaseNameBase(node, ctx);

	[DelegateRequest(1, 97, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDataBaseName(TdDataBaseName node, TContext ctx) => AfterChildrenDataBaseNameBase(node, ctx);

	[DelegateRequest(1, 97, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDataBaseName(TdDataBaseName node, TContext ctx) => EnterNodeDataBaseNameBase(node, ctx);

	[DelegateRequest(1, 97, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDataBaseName(TdDataBaseName node, TContext ctx) => ExitNodeDataBaseNameBase(node, ctx);

	/// <summary>
	/// Drop nodes are routed by name rather than as DDL: VisitDropDatabase reaches
	/// VisitDataBaseNameBase, not VisitDataDefinitionLanguage, so DDL-wide logic does not run for
	/// them here.
	/// </summary>
	[DelegateRequest(1, 98, VisitorRequest.Visit)]
	protected virtual void VisitDropDatabase(TdDropDatabase node, TContext ctx) => VisitDataBaseNameBase(node, ctx);

	[DelegateRequest(1, 98, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDropDatabase(TdDropDatabase node, TContext ctx) => BeforeChildrenDataBaseNameBase(node, ctx);

	[DelegateRequest(1, 98, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDropDatabase(TdDropDatabase node, TContext ctx) => AfterChildrenDataBaseNameBase(node, ctx);

	[DelegateRequest(1, 98, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDropDatabase(TdDropDatabase node, TContext ctx) => EnterNodeDataBaseNameBase(node, ctx);

	/// <summary>
	/// Drop's ExitNode phase ends at the same name-base handler as plain names and help nodes, so
	/// cleanup placed there runs for all three node types.
	/// </summary>
	[DelegateRequest(1, 98, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDropDatabase(TdDropDatabase node, TContext ctx) => ExitNodeDataBaseNameBase(node, ctx);

	/// <summary>
	/// Help nodes follow the drop routing exactly, phase for phase, so any change to the
	/// DataBaseNameBase handlers reaches them as well.
	/// </summary>
	[DelegateRequest(1, 99, VisitorRequest.Visit)]
	protected virtual void VisitHelpDatabase(TdHelpDatabase node, TContext ctx) => VisitDataBaseNameBase(node, ctx);

	[DelegateRequest(1, 99, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenHelpDatabase(TdHelpDatabase node, TContext ctx) => BeforeChildrenDataBaseNameBase(node, ctx);

	[DelegateRequest(1, 99, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenHelpDatabase(TdHelpDatabase node, TContext ctx) => AfterChildrenDataBaseNameBase(node, ctx);

	[DelegateRequest(1, 99, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeHelpDatabase(TdHelpDatabase node, TContext ctx) => EnterNodeDataBaseNameBase(node, ctx);

	[DelegateRequest(1, 99, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeHelpDatabase(TdHelpDatabase node, TContext ctx) => ExitNodeDataBaseNameBase(node, ctx);

	/// <summary>
	/// Modify matches the create routing, so a subclass wanting one behaviour for both can override
	/// the five DataDefinitionLanguage methods instead of ten per-node methods.
	/// </summary>
	[DelegateRequest(1, 100, VisitorRequest.Visit)]
	protected virtual void VisitModifyDatabase(TdModifyDatabase node, TContext ctx) => VisitDataDefinitionLanguage(node, ctx);

	[DelegateRequest(1, 100, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenModifyDatabase(TdModifyDatabase node, TContext ctx) => BeforeChildrenDataDefinitionLanguage(node, ctx);

	[DelegateRequest(1, 100, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenModifyDatabase(TdModifyDatabase node, TContext ctx) => AfterChildrenDataDefinitionLanguage(node, ctx);

	[DelegateRequest(1, 100, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeModifyDatabase(TdModifyDatabase node, TContext ctx) => EnterNodeDataDefinitionLanguage(node, ctx);

	[DelegateRequest(1, 100, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeModifyDatabase(TdModifyDatabase node, TContext ctx) => ExitNodeDataDefinitionLanguage(node, ctx);

	/// <summary>
	/// Error-override, skew and storage-option nodes all reduce to the Compound handlers, so
	/// whatever a Compound handler does with the node and ctx applies to each of them unless a
	/// subclass overrides the specific method.
	/// </summary>
	[DelegateRequest(1, 101, VisitorRequest.Visit)]
	protected virtual void VisitOverrideOnError(TdOverrideOnError node, TContext ctx) => VisitCompound(node, ctx);

	[DelegateRequest(1, 101, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenOverrideOnError(TdOverrideOnError node, TContext ctx) => BeforeChildrenCompound(node, ctx);

	[DelegateRequest(1, 101, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenOverrideOnError(TdOverrideOnError node, TContext ctx) => AfterChildrenCompound(node, ctx);

	[DelegateRequest(1, 101, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeOverrideOnError(TdOverrideOnError node, TContext ctx) => EnterNodeCompound(node, ctx);

	[DelegateRequest(1, 101, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeOverrideOnError(TdOverrideOnError node, TContext ctx) => ExitNodeCompound(node, ctx);

	/// <summary>
	/// Skew nodes take the same Compound path as the error-override nodes above, with their own
	/// attribute value so the two can still be overridden apart.
	/// </summary>
	[DelegateRequest(1, 102, VisitorRequest.Visit)]
	protected virtual void VisitSkew(TdSkew node, TContext ctx) => VisitCompound(node, ctx);

	[DelegateRequest(1, 102, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSkew(TdSkew node, TContext ctx) => BeforeChildrenCompound(node, ctx);

	[DelegateRequest(1, 102, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSkew(TdSkew node, TContext ctx) => AfterChildrenCompound(node, ctx);

	[DelegateRequest(1, 102, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSkew(TdSkew node, TContext ctx) => EnterNodeCompound(node, ctx);

	[DelegateRequest(1, 102, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSkew(TdSkew node, TContext ctx) => ExitNodeCompound(node, ctx);

	/// <summary>
	/// Storage options are the third node type here sent to the Compound handlers; an override of
	/// VisitCompound therefore alters the Visit phase for all three at once.
	/// </summary>
	[DelegateRequest(1, 103, VisitorRequest.Visit)]
	protected virtual void VisitStorageOption(TdStorageOption node, TContext ctx) => VisitCompound(node, ctx);

	[DelegateRequest(1, 103, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenStorageOption(TdStorageOption node, TContext ctx) => BeforeChildrenCompound(node, ctx);

	[DelegateRequest(1, 103, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenStorageOption(TdStorageOption node, TContext ctx) => AfterChildrenCompound(node, ctx);

	[DelegateRequest(1, 103, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeStorageOption(TdStorageOption node, TContext ctx) => EnterNodeCompound(node, ctx);

	/// <summary>
	/// ExitNodeCompound is the last handler reached for each of these three node types in this
	/// file, so per-node teardown belongs in their own ExitNode overrides instead.
	/// </summary>
	[DelegateRequest(1, 103, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeStorageOption(TdStorageOption node, TContext ctx) => ExitNodeCompound(node, ctx);

	/// <summary>
	/// Five column-attribute node types, auto column, case specific, character set, constraint and
	/// default clause, forward to the DataTypeAttribute handlers, so overriding
	/// VisitDataTypeAttribute affects all five Visit calls while overriding
	/// VisitAutoColumnAttribute affects one.
	/// </summary>
	[DelegateRequest(1, 104, VisitorRequest.Visit)]
	protected virtual void VisitAutoColumnAttribute(TdAutoColumnAttribute node, TContext ctx) => VisitDataTypeAttribute(node, ctx);

	[DelegateRequest(1, 104, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAutoColumnAttribute(TdAutoColumnAttribute node, TContext ctx) => BeforeChildrenDataTypeAttribute(node, ctx);

	[DelegateRequest(1, 104, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAutoColumnAttribute(TdAutoColumnAttribute node, TContext ctx) => AfterChildrenDataTypeAttribute(node, ctx);

	[DelegateRequest(1, 104, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAutoColumnAttribute(TdAutoColumnAttribute node, TContext ctx) => EnterNodeDataTypeAttribute(node, ctx);

	[DelegateRequest(1, 104, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAutoColumnAttribute(TdAutoColumnAttribute node, TContext ctx) => ExitNodeDataTypeAttribute(node, ctx);

	/// <summary>
	/// Case-specific attributes follow the same data-type-attribute path; a handler there receives
	/// them alongside the other four attribute kinds and must check the concrete type to tell them
	/// apart.
	/// </summary>
	[DelegateRequest(1, 105, VisitorRequest.Visit)]
	protected virtual void VisitCaseSpecificAttribute(TdCaseSpecificAttribute node, TContext ctx) => VisitDataTypeAttribute(node, ctx);

	[DelegateRequest(1, 105, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCaseSpecificAttribute(TdCaseSpecificAttribute node, TContext ctx) => BeforeChildrenDataTypeAttribute(node, ctx);

	[DelegateRequest(1, 105, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCaseSpecificAttribute(TdCaseSpecificAttribute node, TContext ctx) => AfterChildrenDataTypeAttribute(node, ctx);

	[DelegateRequest(1, 105, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCaseSpecificAttribute(TdCaseSpecificAttribute node, TContext ctx) => EnterNodeDataTypeAttribute(node, ctx);

	[DelegateRequest(1, 105, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCaseSpecificAttribute(TdCaseSpecificAttribute node, TContext ctx) => ExitNodeDataTypeAttribute(node, ctx);

	/// <summary>
	/// Character-set attributes are treated like any other data-type attribute here; nothing
	/// special-cases them before the shared handler runs.
	/// </summary>
	[DelegateRequest(1, 106, VisitorRequest.Visit)]
	protected virtual void VisitCharacterSetDataTypeAttribute(TdCharacterSetDataTypeAttribute node, TContext ctx) => VisitDataTypeAttribute(node, ctx);

	[DelegateRequest(1, 106, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCharacterSetDataTypeAttribute(TdCharacterSetDataTypeAttribute node, TContext ctx) => BeforeChildrenDataTypeAttribute(node, ctx);

	[DelegateRequest(1, 106, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCharacterSetDataTypeAttribute(TdCharacterSetDataTypeAttribute node, TContext ctx) => AfterChildrenDataTypeAttribute(node, ctx);

	[DelegateRequest(1, 106, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCharacterSetDataTypeAttribute(TdCharacterSetDataTypeAttribute node, TContext ctx) => EnterNodeDataTypeAttribute(node, ctx);

	[DelegateRequest(1, 106, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCharacterSetDataTypeAttribute(TdCharacterSetDataTypeAttribute node, TContext ctx) => ExitNodeDataTypeAttribute(node, ctx);

	/// <summary>
	/// Constraint attributes also reduce to the data-type-attribute handlers, so a
	/// constraint-specific action needs an override of these methods, not of the shared ones.
	/// </summary>
	[DelegateRequest(1, 107, VisitorRequest.Visit)]
	protected virtual void VisitConstraintAttribute(TdConstraintAttribute node, TContext ctx) => VisitDataTypeAttribute(node, ctx);

	[DelegateRequest(1, 107, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenConstraintAttribute(TdConstraintAttribute node, TContext ctx) => BeforeChildrenDataTypeAttribute(node, ctx);

	[DelegateRequest(1, 107, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenConstraintAttribute(TdConstraintAttribute node, TContext ctx) => AfterChildrenDataTypeAttribute(node, ctx);

	[DelegateRequest(1, 107, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeConstraintAttribute(TdConstraintAttribute node, TContext ctx) => EnterNodeDataTypeAttribute(node, ctx);

	[DelegateRequest(1, 107, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeConstraintAttribute(TdConstraintAttribute node, TContext ctx) => ExitNodeDataTypeAttribute(node, ctx);

	/// <summary>
	/// Default-clause attributes join the same data-type-attribute group, passing the node and ctx
	/// through unchanged.
	/// </summary>
	[DelegateRequest(1, 108, VisitorRequest.Visit)]
	protected virtual void VisitDefaultClauseAttribute(TdDefaultClauseAttribute node, TContext ctx) => VisitDataTypeAttribute(node, ctx);

	/// <summary>
	/// As with every forwarding method here, calling base from an override keeps the shared
	/// DataTypeAttribute behaviour, and omitting that call drops it for default-clause nodes only.
	/// </summary>
	[DelegateRequest(1, 108, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDefaultClauseAttribute(TdDefaultClauseAttribute node, TContext ctx) => BeforeChildrenDataTypeAttribute(node, ctx);

	/// <summary>
	/// Like the other AfterChildren methods, this one only hands the node and ctx on, so a subclass
	/// wanting extra work after a default clause's children must override it and decide whether to
	/// call base.
	/// </summary>
	[DelegateRequest(1, 108, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDefaultClauseAttribute(TdDefaultClauseAttribute node, TContext ctx) => AfterChildrenDataTypeAttribute(node, ctx);
}
}
