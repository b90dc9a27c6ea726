/*
 * Declares virtual handlers for a batch of AST node types, one per visitor phase, each tagged with
 * a DelegateRequest attribute that pairs a number with a VisitorRequest value. All handlers for
 * one node type share the number, and the phase is the only part of the attribute that changes
 * between them. Every handler body makes a single call: it forwards the same node and context to
 * the handler for the same phase of a broader category, namely Compound, ReferentialAction,
 * ReferencesSpecification, TableConstraint or DataDefinitionLanguage. Together these calls form a
 * fallback chain, so a subclass can override one node type's handler to treat that type alone, or
 * override a category handler to treat every type that forwards to it. The context is handed on
 * unchanged, so any state shared across a traversal lives in TContext and in whatever the category
 * handlers do with it.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST;

public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
   #region NotEmpty
/// <summary>
/// The four SqlDropSynonym handlers below all carry 786 and differ only in their VisitorRequest
/// phase; each later group follows the same rule, with one number per node type and one attribute
/// per phase.
/// </summary>
[DelegateProviderBase.DelegateRequest(0, 786, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenDropSynonym(SqlDropSynonym node, TContext ctx)
{
	// Forwards to the data-definition handler for the same phase, so an override of
	// BeforeChildrenDataDefinitionLanguage also runs for drop-synonym nodes, unless a subclass
	// overrides this method without calling base.
	BeforeChildrenDataDefinitionLanguage(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 786, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenDropSynonym(SqlDropSynonym node, TContext ctx)
{
	// Mirrors the BeforeChildren forwarding above. If a subclass overrides only one of the pair,
	// the other phase still reaches the data-definition handler, so setup and teardown logic that
	// must match should be overridden together.
	AfterChildrenDataDefinitionLanguage(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 786, VisitorRequest.EnterNode)]
protected virtual void EnterNodeDropSynonym(SqlDropSynonym node, TContext ctx)
{
	// Passing node here compiles only because SqlDropSynonym converts to the parameter type of
	// EnterNodeDataDefinitionLanguage, and that conversion is what lets the category handler
	// receive it.
	EnterNodeDataDefinitionLanguage(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 786, VisitorRequest.ExitNode)]
protected virtual void ExitNodeDropSynonym(SqlDropSynonym node, TContext ctx)
{
	// Closes the enter/exit pair for drop-synonym nodes through the same data-definition category
	// as EnterNode, so both phases share one override point.
	ExitNodeDataDefinitionLanguage(node, ctx);
}
/// <summary>
/// SqlSynonymObjectName skips any intermediate category and falls straight back to the Compound
/// handlers, so only Compound-level overrides see it unless these methods are overridden.
/// </summary>
[DelegateProviderBase.DelegateRequest(0, 787, VisitorRequest.Visit)]
protected virtual void VisitSynonymObjectName(SqlSynonymObjectName node, TContext ctx)
{
	// With no override, this visit behaves exactly as VisitCompound does for any other compound
	// node.
	VisitCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 787, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenSynonymObjectName(SqlSynonymObjectName node, TContext ctx)
{
	BeforeChildrenCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 787, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenSynonymObjectName(SqlSynonymObjectName node, TContext ctx)
{
	AfterChildrenCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 787, VisitorRequest.EnterNode)]
protected virtual void EnterNodeSynonymObjectName(SqlSynonymObjectName node, TContext ctx)
{
	EnterNodeCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 787, VisitorRequest.ExitNode)]
protected virtual void ExitNodeSynonymObjectName(SqlSynonymObjectName node, TContext ctx)
{
	// As in every group here, ExitNode forwards to the matching ExitNode category handler and
	// never to another phase, so phases are never mixed along the chain.
	ExitNodeCompound(node, ctx);
}
/// <summary>
/// Numbers 788 to 792 cover five referential action node types, and all five forward every phase to
/// the ReferentialAction handlers.
/// </summary>
[DelegateProviderBase.DelegateRequest(0, 788, VisitorRequest.Visit)]
protected virtual void VisitReferentialActionCascade(SqlReferentialActionCascade node, TContext ctx)
{
	// Worked case: overriding VisitReferentialAction once intercepts Cascade, NoAction, Restrict,
	// SetDefault and SetNull visits, while overriding VisitReferentialActionCascade alone changes
	// only cascade nodes.
	VisitReferentialAction(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 788, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenReferentialActionCascade(SqlReferentialActionCascade node, TContext ctx)
{
	BeforeChildrenReferentialAction(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 788, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenReferentialActionCascade(SqlReferentialActionCascade node, TContext ctx)
{
	AfterChildrenReferentialAction(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 788, VisitorRequest.EnterNode)]
protected virtual void EnterNodeReferentialActionCascade(SqlReferentialActionCascade node, TContext ctx)
{
	EnterNodeReferentialAction(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 788, VisitorRequest.ExitNode)]
protected virtual void ExitNodeReferentialActionCascade(SqlReferentialActionCascade node, TContext ctx)
{
	ExitNodeReferentialAction(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 789, VisitorRequest.Visit)]
protected virtual void VisitReferentialActionNoAction(SqlReferentialActionNoAction node, TContext ctx)
{
	// The same fallback as Cascade, so a no-action node is treated like the other referential
	// actions unless this method is overridden.
	VisitReferentialAction(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 789, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenReferentialActionNoAction(SqlReferentialActionNoAction node, TContext ctx)
{
	BeforeChildrenReferentialAction(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 789, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenReferentialActionNoAction(SqlReferentialActionNoAction node, TContext ctx)
{
	AfterChildrenReferentialAction(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 789, VisitorRequest.EnterNode)]
protected virtual void EnterNodeReferentialActionNoAction(SqlReferentialActionNoAction node, TContext ctx)
{
	EnterNodeReferentialAction(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 789, VisitorRequest.ExitNode)]
protected virtual void ExitNodeReferentialActionNoAction(SqlReferentialActionNoAction node, TContext ctx)
{
	ExitNodeReferentialAction(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 790, VisitorRequest.Visit)]
protected virtual void VisitReferentialActionRestrict(SqlReferentialActionRestrict node, TContext ctx)
{
	// Restrict nodes reach VisitReferentialAction through this call; an override that skips base
	// here also skips any shared referential-action logic.
	VisitReferentialAction(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 790, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenReferentialActionRestrict(SqlReferentialActionRestrict node, TContext ctx)
{
	BeforeChildrenReferentialAction(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 790, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenReferentialActionRestrict(SqlReferentialActionRestrict node, TContext ctx)
{
	AfterChildrenReferentialAction(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 790, VisitorRequest.EnterNode)]
protected virtual void EnterNodeReferentialActionRestrict(SqlReferentialActionRestrict node, TContext ctx)
{
	EnterNodeReferentialAction(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 790, VisitorRequest.ExitNode)]
protected virtual void ExitNodeReferentialActionRestrict(SqlReferentialActionRestrict node, TContext ctx)
{
	ExitNodeReferentialAction(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 791, VisitorRequest.Visit)]
protected virtual void VisitReferentialActionSetDefault(SqlReferentialActionSetDefault node, TContext ctx)
{
	// The set-default action takes the shared referential-action path as well.
	VisitReferentialAction(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 791, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenReferentialActionSetDefault(SqlReferentialActionSetDefault node, TContext ctx)
{
	BeforeChildrenReferentialAction(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 791, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenReferentialActionSetDefault(SqlReferentialActionSetDefault node, TContext ctx)
{
	AfterChildrenReferentialAction(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 791, VisitorRequest.EnterNode)]
protected virtual void EnterNodeReferentialActionSetDefault(SqlReferentialActionSetDefault node, TContext ctx)
{
	EnterNodeReferentialAction(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 791, VisitorRequest.ExitNode)]
protected virtual void ExitNodeReferentialActionSetDefault(SqlReferentialActionSetDefault node, TContext ctx)
{
	ExitNodeReferentialAction(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 792, VisitorRequest.Visit)]
protected virtual void VisitReferentialActionSetNull(SqlReferentialActionSetNull node, TContext ctx)
{
	// The set-null action is the last of the five that share the ReferentialAction category.
	VisitReferentialAction(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 792, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenReferentialActionSetNull(SqlReferentialActionSetNull node, TContext ctx)
{
	BeforeChildrenReferentialAction(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 792, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenReferentialActionSetNull(SqlReferentialActionSetNull node, TContext ctx)
{
	AfterChildrenReferentialAction(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 792, VisitorRequest.EnterNode)]
protected virtual void EnterNodeReferentialActionSetNull(SqlReferentialActionSetNull node, TContext ctx)
{
	EnterNodeReferentialAction(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 792, VisitorRequest.ExitNode)]
protected virtual void ExitNodeReferentialActionSetNull(SqlReferentialActionSetNull node, TContext ctx)
{
	ExitNodeReferentialAction(node, ctx);
}
/// <summary>
/// This type forwards to a category that is itself declared in this file, which gives a two-level
/// chain.
/// </summary>
[DelegateProviderBase.DelegateRequest(0, 793, VisitorRequest.Visit)]
protected virtual void VisitForeignKeyReferencesSpecification(SqlForeignKeyReferencesSpecification node, TContext ctx)
{
	// Trace: with no overrides, a foreign-key references node goes from here to
	// VisitReferencesSpecification and then to VisitCompound, so an override at either level
	// changes how it is handled.
	VisitReferencesSpecification(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 793, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenForeignKeyReferencesSpecification(SqlForeignKeyReferencesSpecification node, TContext ctx)
{
	// The BeforeChildren phase follows the same two-step path through
	// BeforeChildrenReferencesSpecification to BeforeChildrenCompound.
	BeforeChildrenReferencesSpecification(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 793, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenForeignKeyReferencesSpecification(SqlForeignKeyReferencesSpecification node, TContext ctx)
{
	AfterChildrenReferencesSpecification(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 793, VisitorRequest.EnterNode)]
protected virtual void EnterNodeForeignKeyReferencesSpecification(SqlForeignKeyReferencesSpecification node, TContext ctx)
{
	EnterNodeReferencesSpecification(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 793, VisitorRequest.ExitNode)]
protected virtual void ExitNodeForeignKeyReferencesSpecification(SqlForeignKeyReferencesSpecification node, TContext ctx)
{
	ExitNodeReferencesSpecification(node, ctx);
}
/// <summary>
/// SqlMatchMatchType uses the Compound handlers directly, with no match-specific category in
/// between.
/// </summary>
[DelegateProviderBase.DelegateRequest(0, 794, VisitorRequest.Visit)]
protected virtual void VisitMatchMatchType(SqlMatchMatchType node, TContext ctx)
{
	VisitCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 794, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenMatchMatchType(SqlMatchMatchType node, TContext ctx)
{
	BeforeChildrenCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 794, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenMatchMatchType(SqlMatchMatchType node, TContext ctx)
{
	AfterChildrenCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 794, VisitorRequest.EnterNode)]
protected virtual void EnterNodeMatchMatchType(SqlMatchMatchType node, TContext ctx)
{
	EnterNodeCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 794, VisitorRequest.ExitNode)]
protected virtual void ExitNodeMatchMatchType(SqlMatchMatchType node, TContext ctx)
{
	ExitNodeCompound(node, ctx);
}
/// <summary>
/// Referenced table-and-columns nodes also fall back directly to Compound for all five phases.
/// </summary>
[DelegateProviderBase.DelegateRequest(0, 795, VisitorRequest.Visit)]
protected virtual void VisitReferencedTableAndColumns(SqlReferencedTableAndColumns node, TContext ctx)
{
	VisitCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 795, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenReferencedTableAndColumns(SqlReferencedTableAndColumns node, TContext ctx)
{
	BeforeChildrenCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 795, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenReferencedTableAndColumns(SqlReferencedTableAndColumns node, TContext ctx)
{
	AfterChildrenCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 795, VisitorRequest.EnterNode)]
protected virtual void EnterNodeReferencedTableAndColumns(SqlReferencedTableAndColumns node, TContext ctx)
{
	EnterNodeCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 795, VisitorRequest.ExitNode)]
protected virtual void ExitNodeReferencedTableAndColumns(SqlReferencedTableAndColumns node, TContext ctx)
{
	ExitNodeCompound(node, ctx);
}
/// <summary>
/// Reference-period nodes forward to Compound in the same way, so a Compound override reaches them
/// too.
/// </summary>
[DelegateProviderBase.DelegateRequest(0, 796, VisitorRequest.Visit)]
protected virtual void VisitReferencePeriodSpecification(SqlReferencePeriodSpecification node, TContext ctx)
{
	VisitCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 796, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenReferencePeriodSpecification(SqlReferencePeriodSpecification node, TContext ctx)
{
	BeforeChildrenCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 796, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenReferencePeriodSpecification(SqlReferencePeriodSpecification node, TContext ctx)
{
	AfterChildrenCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 796, VisitorRequest.EnterNode)]
protected virtual void EnterNodeReferencePeriodSpecification(SqlReferencePeriodSpecification node, TContext ctx)
{
	EnterNodeCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 796, VisitorRequest.ExitNode)]
protected virtual void ExitNodeReferencePeriodSpecification(SqlReferencePeriodSpecification node, TContext ctx)
{
	ExitNodeCompound(node, ctx);
}
/// <summary>
/// These handlers serve as the category target for the foreign-key group above, so changing one of
/// them changes how both node types are handled by default.
/// </summary>
[DelegateProviderBase.DelegateRequest(0, 797, VisitorRequest.Visit)]
protected virtual void VisitReferencesSpecification(SqlReferencesSpecification node, TContext ctx)
{
	// Because this forwards on to VisitCompound, SqlForeignKeyReferencesSpecification reaches the
	// Compound handler two calls deep when neither level is overridden.
	VisitCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 797, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenReferencesSpecification(SqlReferencesSpecification node, TContext ctx)
{
	BeforeChildrenCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 797, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenReferencesSpecification(SqlReferencesSpecification node, TContext ctx)
{
	AfterChildrenCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 797, VisitorRequest.EnterNode)]
protected virtual void EnterNodeReferencesSpecification(SqlReferencesSpecification node, TContext ctx)
{
	EnterNodeCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 797, VisitorRequest.ExitNode)]
protected virtual void ExitNodeReferencesSpecification(SqlReferencesSpecification node, TContext ctx)
{
	ExitNodeCompound(node, ctx);
}
/// <summary>
/// Referential constraint definitions fall back to the TableConstraint handlers, which they share
/// with the check-constraint group at 801.
/// </summary>
[DelegateProviderBase.DelegateRequest(0, 798, VisitorRequest.Visit)]
protected virtual void VisitReferentialConstraintDefinition(SqlReferentialConstraintDefinition node, TContext ctx)
{
	// Overriding VisitTableConstraint therefore affects both referential and check constraint
	// definitions at once.
	VisitTableConstraint(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 798, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenReferentialConstraintDefinition(SqlReferentialConstraintDefinition node, TContext ctx)
{
	BeforeChildrenTableConstraint(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 798, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenReferentialConstraintDefinition(SqlReferentialConstraintDefinition node, TContext ctx)
{
	AfterChildrenTableConstraint(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 798, VisitorRequest.EnterNode)]
protected virtual void EnterNodeReferentialConstraintDefinition(SqlReferentialConstraintDefinition node, TContext ctx)
{
	EnterNodeTableConstraint(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 798, VisitorRequest.ExitNode)]
protected virtual void ExitNodeReferentialConstraintDefinition(SqlReferentialConstraintDefinition node, TContext ctx)
{
	ExitNodeTableConstraint(node, ctx);
}
/// <summary>
/// Despite the similar name, SqlReferentialTriggeredAction forwards to Compound rather than
/// ReferentialAction, so overrides of the ReferentialAction handlers do not see these nodes.
/// </summary>
[DelegateProviderBase.DelegateRequest(0, 799, VisitorRequest.Visit)]
protected virtual void VisitReferentialTriggeredAction(SqlReferentialTriggeredAction node, TContext ctx)
{
	VisitCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 799, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenReferentialTriggeredAction(SqlReferentialTriggeredAction node, TContext ctx)
{
	BeforeChildrenCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 799, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenReferentialTriggeredAction(SqlReferentialTriggeredAction node, TContext ctx)
{
	AfterChildrenCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 799, VisitorRequest.EnterNode)]
protected virtual void EnterNodeReferentialTriggeredAction(SqlReferentialTriggeredAction node, TContext ctx)
{
	EnterNodeCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 799, VisitorRequest.ExitNode)]
protected virtual void ExitNodeReferentialTriggeredAction(SqlReferentialTriggeredAction node, TContext ctx)
{
	ExitNodeCompound(node, ctx);
}
/// <summary>
/// Update/delete rule nodes also go directly to Compound and bypass the ReferentialAction category.
/// </summary>
[DelegateProviderBase.DelegateRequest(0, 800, VisitorRequest.Visit)]
protected virtual void VisitUpdateDeleteRule(SqlUpdateDeleteRule node, TContext ctx)
{
	VisitCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 800, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenUpdateDeleteRule(SqlUpdateDeleteRule node, TContext ctx)
{
	BeforeChildrenCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 800, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenUpdateDeleteRule(SqlUpdateDeleteRule node, TContext ctx)
{
	AfterChildrenCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 800, VisitorRequest.EnterNode)]
protected virtual void EnterNodeUpdateDeleteRule(SqlUpdateDeleteRule node, TContext ctx)
{
	EnterNodeCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 800, VisitorRequest.ExitNode)]
protected virtual void ExitNodeUpdateDeleteRule(SqlUpdateDeleteRule node, TContext ctx)
{
	ExitNodeCompound(node, ctx);
}
/// <summary>
/// Check constraint definitions share the TableConstraint fallback with referential constraint
/// definitions.
/// </summary>
[DelegateProviderBase.DelegateRequest(0, 801, VisitorRequest.Visit)]
protected virtual void VisitCheckConstraintDefinition(SqlCheckConstraintDefinition node, TContext ctx)
{
	// Only an override of this specific method separates check-constraint handling from the
	// handling shared by all table constraints.
	VisitTableConstraint(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 801, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenCheckConstraintDefinition(SqlCheckConstraintDefinition node, TContext ctx)
{
	BeforeChildrenTableConstraint(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 801, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenCheckConstraintDefinition(SqlCheckConstraintDefinition node, TContext ctx)
{
	AfterChildrenTableConstraint(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 801, VisitorRequest.EnterNode)]
protected virtual void EnterNodeCheckConstraintDefinition(SqlCheckConstraintDefinition node, TContext ctx)
{
	EnterNodeTableConstraint(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 801, VisitorRequest.ExitNode)]
protected virtual void ExitNodeCheckConstraintDefinition(SqlCheckConstraintDefinition node, TContext ctx)
{
	ExitNodeTableConstraint(node, ctx);
}
/// <summary>
/// Column name elements fall back to the Compound handlers for every phase.
/// </summary>
[DelegateProviderBase.DelegateRequest(0, 802, VisitorRequest.Visit)]
protected virtual void VisitColumnNameElement(SqlColumnNameElement node, TContext ctx)
{
	VisitCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 802, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenColumnNameElement(SqlColumnNameElement node, TContext ctx)
{
	BeforeChildrenCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 802, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenColumnNameElement(SqlColumnNameElement node, TContext ctx)
{
	AfterChildrenCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 802, VisitorRequest.EnterNode)]
protected virtual void EnterNodeColumnNameElement(SqlColumnNameElement node, TContext ctx)
{
	EnterNodeCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 802, VisitorRequest.ExitNode)]
protected virtual void ExitNodeColumnNameElement(SqlColumnNameElement node, TContext ctx)
{
	ExitNodeCompound(node, ctx);
}
/// <summary>
/// Enforced-keyword nodes take the same direct Compound fallback.
/// </summary>
[DelegateProviderBase.DelegateRequest(0, 803, VisitorRequest.Visit)]
protected virtual void VisitEnforcedKeyword(SqlEnforcedKeyword node, TContext ctx)
{
	VisitCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 803, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenEnforcedKeyword(SqlEnforcedKeyword node, TContext ctx)
{
	BeforeChildrenCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 803, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenEnforcedKeyword(SqlEnforcedKeyword node, TContext ctx)
{
	AfterChildrenCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 803, VisitorRequest.EnterNode)]
protected virtual void EnterNodeEnforcedKeyword(SqlEnforcedKeyword node, TContext ctx)
{
	EnterNodeCompound(node, ctx);
}
[DelegateProviderBase.DelegateRequest(0, 803, VisitorRequest.ExitNode)]
protected virtual void ExitNodeEnforcedKeyword(SqlEnforcedKeyword node, TContext ctx)
{
	ExitNodeCompound(node, ctx);
}
/// <summary>
/// The only handler for SqlInitiallyDeferredImmediate in this region forwards its visit to
/// VisitCompound like the other compound-backed types.
/// </summary>
[DelegateProviderBase.DelegateRequest(0, 804, VisitorRequest.Visit)]
protected virtual void VisitInitiallyDeferredImmediate(SqlInitiallyDeferredImmediate node, TContext ctx)
{
	// The same node and context are handed on unchanged, so any per-traversal state has to be
	// carried by TContext.
	VisitCompound(node, ctx);
}
   #endregion
}
