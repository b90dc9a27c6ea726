/*
 * Supplies overridable visitor callbacks for the Ora syntax tree node types declared here, five
 * per node type: Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode. No callback does
 * work of its own. Each hands the node and ctx unchanged to the callback of the same kind for a
 * more general node category, such as AlterSessionOption, Compound, ColumnClauses or
 * AlterTableProperties. A subclass that overrides only a general callback therefore still receives
 * these specific nodes through it. Each DelegateRequest attribute pairs the leading 1 from
 * DelegateProviderRoot with a per-node-type index and the callback kind. The ctx value is never
 * read here, so any state shared across a walk lives in it and in the callees.
 */
namespace Miberia.Ora.Sql.Ast
{
	using static Zenletia.Common.Tools.DelegateProviderBase;
	using Zenletia.Common.Visitor;
	using Miberia.AnsiSql.AST;
	using System.Diagnostics.CodeAnalysis;

	[DelegateProviderRoot(1, 1328)]
	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Binds the provider to OraLanguageServices.Instance, so every subclass built this way
		/// shares that single language-services object unless it uses the other constructor.
		/// </summary>
		protected OraDelegateProvider() : base(OraLanguageServices.Instance) { }
		/// <summary>
		/// Lets a subclass pass its own language services, for example to reuse these Ora callbacks
		/// with a language object other than OraLanguageServices.Instance; the argument goes
		/// straight to the parent constructor with no checks here.
		/// </summary>
		protected OraDelegateProvider(
		   Zenletia.Common.AST.LanguageServices language)
		   : base(language) { }
 
		/// <summary>
		/// OraAlterSessionParallel gets index 0, and all five of its callbacks forward to the
		/// AlterSessionOption callbacks, the same target used by OraAlterSessionSetClause at index
		/// 2. To handle parallel options alone, override these methods; to keep the generic
		/// behaviour as well, the override must still make the forwarding call.
		/// </summary>
		[DelegateRequest(1, 0, VisitorRequest.Visit)]
		protected virtual void VisitAlterSessionParallel(
		   OraAlterSessionParallel node,
		   TContext ctx)
		{
			VisitAlterSessionOption(node, ctx);
		}
		[DelegateRequest(1, 0, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAlterSessionParallel(
		   OraAlterSessionParallel node,
		   TContext ctx)
		{
			BeforeChildrenAlterSessionOption(node, ctx);
		}
		[DelegateRequest(1, 0, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAlterSessionParallel(
		   OraAlterSessionParallel node,
		   TContext ctx)
		{
			AfterChildrenAlterSessionOption(node, ctx);
		}
		[DelegateRequest(1, 0, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAlterSessionParallel(
		   OraAlterSessionParallel node,
		   TContext ctx)
		{
			EnterNodeAlterSessionOption(node, ctx);
		}
		[DelegateRequest(1, 0, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAlterSessionParallel(
		   OraAlterSessionParallel node,
		   TContext ctx)
		{
			ExitNodeAlterSessionOption(node, ctx);
		}
 
		/// <summary>
		/// OraAlterSessionStatement at index 1 is treated as a DataDefinitionLanguage node, so
		/// handlers written for that statement category also run for it. An override that drops the
		/// forwarding call stops that shared handling for this node only.
		/// </summary>
		[DelegateRequest(1, 1, VisitorRequest.Visit)]
		protected virtual void VisitAlterSessionStatement(
		   OraAlterSessionStatement node,
		   TContext ctx)
		{
			VisitDataDefinitionLanguage(node, ctx);
		}
		[DelegateRequest(1, 1, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAlterSessionStatement(
		   OraAlterSessionStatement node,
		   TContext ctx)
		{
			BeforeChildrenDataDefinitionLanguage(node, ctx);
		}
		[DelegateRequest(1, 1, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAlterSessionStatement(
		   OraAlterSessionStatement node,
		   TContext ctx)
		{
			AfterChildrenDataDefinitionLanguage(node, ctx);
		}
		[DelegateRequest(1, 1, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAlterSessionStatement(
		   OraAlterSessionStatement node,
		   TContext ctx)
		{
			EnterNodeDataDefinitionLanguage(node, ctx);
		}
		[DelegateRequest(1, 1, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAlterSessionStatement(
		   OraAlterSessionStatement node,
		   TContext ctx)
		{
			ExitNodeDataDefinitionLanguage(node, ctx);
		}
 
		/// <summary>
		/// OraAlterSessionSetClause at index 2 forwards to AlterSessionOption, the same as
		/// OraAlterSessionParallel. A subclass that overrides VisitAlterSessionOption therefore
		/// sees both node types and must tell them apart by the node's runtime type if it needs to.
		/// </summary>
		[DelegateRequest(1, 2, VisitorRequest.Visit)]
		protected virtual void VisitAlterSessionSetClause(
		   OraAlterSessionSetClause node,
		   TContext ctx)
		{
			VisitAlterSessionOption(node, ctx);
		}
		[DelegateRequest(1, 2, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAlterSessionSetClause(
		   OraAlterSessionSetClause node,
		   TContext ctx)
		{
			BeforeChildrenAlterSessionOption(node, ctx);
		}
		[DelegateRequest(1, 2, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAlterSessionSetClause(
		   OraAlterSessionSetClause node,
		   TContext ctx)
		{
			AfterChildrenAlterSessionOption(node, ctx);
		}
		[DelegateRequest(1, 2, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAlterSessionSetClause(
		   OraAlterSessionSetClause node,
		   TContext ctx)
		{
			EnterNodeAlterSessionOption(node, ctx);
		}
		[DelegateRequest(1, 2, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAlterSessionSetClause(
		   OraAlterSessionSetClause node,
		   TContext ctx)
		{
			ExitNodeAlterSessionOption(node, ctx);
		}
 
		/// <summary>
		/// OraParameterAssignOption at index 3 forwards to the AlterSessionSetClauseOption
		/// callbacks, not to the AlterSessionSetClause ones at index 2. This makes it an option
		/// inside a set clause rather than the clause itself, so overriding the clause callbacks
		/// does not reach it.
		/// </summary>
		[DelegateRequest(1, 3, VisitorRequest.Visit)]
		protected virtual void VisitParameterAssignOption(
		   OraParameterAssignOption node,
		   TContext ctx)
		{
			VisitAlterSessionSetClauseOption(node, ctx);
		}
		[DelegateRequest(1, 3, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenParameterAssignOption(
		   OraParameterAssignOption node,
		   TContext ctx)
		{
			BeforeChildrenAlterSessionSetClauseOption(node, ctx);
		}
		[DelegateRequest(1, 3, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenParameterAssignOption(
		   OraParameterAssignOption node,
		   TContext ctx)
		{
			AfterChildrenAlterSessionSetClauseOption(node, ctx);
		}
		[DelegateRequest(1, 3, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeParameterAssignOption(
		   OraParameterAssignOption node,
		   TContext ctx)
		{
			EnterNodeAlterSessionSetClauseOption(node, ctx);
		}
		[DelegateRequest(1, 3, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeParameterAssignOption(
		   OraParameterAssignOption node,
		   TContext ctx)
		{
			ExitNodeAlterSessionSetClauseOption(node, ctx);
		}
 
		/// <summary>
		/// OraAllTriggers at index 4 falls back on the Compound callbacks, the same generic target
		/// used by OraTableLock at index 9. A Compound override is therefore reached by both node
		/// types.
		/// </summary>
		[DelegateRequest(1, 4, VisitorRequest.Visit)]
		protected virtual void VisitAllTriggers(
		   OraAllTriggers node,
		   TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 4, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAllTriggers(
		   OraAllTriggers node,
		   TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 4, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAllTriggers(
		   OraAllTriggers node,
		   TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 4, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAllTriggers(
		   OraAllTriggers node,
		   TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 4, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAllTriggers(
		   OraAllTriggers node,
		   TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
 
		/// <summary>
		/// OraAlterTableStatement at index 5 is the only node type here whose callbacks forward to
		/// inherited methods with the same names, and each call is written with the base prefix.
		/// </summary>
		[DelegateRequest(1, 5, VisitorRequest.Visit)]
		protected virtual void VisitAlterTableStatement(
		   OraAlterTableStatement node,
		   TContext ctx)
		{
			// The base prefix is needed because C# overload resolution prefers an applicable
			// method declared in the most derived class. A plain VisitAlterTableStatement(node,
			// ctx) with an OraAlterTableStatement argument would bind to this very method and
			// recurse until the stack overflows.
			base.VisitAlterTableStatement(node, ctx);
		}
		[DelegateRequest(1, 5, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAlterTableStatement(
		   OraAlterTableStatement node,
		   TContext ctx)
		{
			// The same rule applies here and in the other three callbacks of this group: dropping
			// base would turn each forwarding call into unbounded self-recursion.
			base.BeforeChildrenAlterTableStatement(node, ctx);
		}
		[DelegateRequest(1, 5, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAlterTableStatement(
		   OraAlterTableStatement node,
		   TContext ctx)
		{
			base.AfterChildrenAlterTableStatement(node, ctx);
		}
		[DelegateRequest(1, 5, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAlterTableStatement(
		   OraAlterTableStatement node,
		   TContext ctx)
		{
			base.EnterNodeAlterTableStatement(node, ctx);
		}
		[DelegateRequest(1, 5, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAlterTableStatement(
		   OraAlterTableStatement node,
		   TContext ctx)
		{
			base.ExitNodeAlterTableStatement(node, ctx);
		}
 
		/// <summary>
		/// OraPostAlterTableAllConstraints at index 6 is one of three post-alter-table node types,
		/// at indexes 6 to 8, that all forward to the PostAlterTableActionItem callbacks. Generic
		/// handling for any post-alter-table action therefore lives in one place.
		/// </summary>
		[DelegateRequest(1, 6, VisitorRequest.Visit)]
		protected virtual void VisitPostAlterTableAllConstraints(
		   OraPostAlterTableAllConstraints node,
		   TContext ctx)
		{
			VisitPostAlterTableActionItem(node, ctx);
		}
		[DelegateRequest(1, 6, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPostAlterTableAllConstraints(
		   OraPostAlterTableAllConstraints node,
		   TContext ctx)
		{
			BeforeChildrenPostAlterTableActionItem(node, ctx);
		}
		[DelegateRequest(1, 6, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPostAlterTableAllConstraints(
		   OraPostAlterTableAllConstraints node,
		   TContext ctx)
		{
			AfterChildrenPostAlterTableActionItem(node, ctx);
		}
		[DelegateRequest(1, 6, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePostAlterTableAllConstraints(
		   OraPostAlterTableAllConstraints node,
		   TContext ctx)
		{
			EnterNodePostAlterTableActionItem(node, ctx);
		}
		[DelegateRequest(1, 6, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePostAlterTableAllConstraints(
		   OraPostAlterTableAllConstraints node,
		   TContext ctx)
		{
			ExitNodePostAlterTableActionItem(node, ctx);
		}
 
		/// <summary>
		/// OraPostAlterTableEnableDisableClause at index 7 shares the PostAlterTableActionItem
		/// target with indexes 6 and 8. Overriding these five methods gives enable or disable
		/// clauses their own handling without changing the other two node types.
		/// </summary>
		[DelegateRequest(1, 7, VisitorRequest.Visit)]
		protected virtual void VisitPostAlterTableEnableDisableClause(
		   OraPostAlterTableEnableDisableClause node,
		   TContext ctx)
		{
			VisitPostAlterTableActionItem(node, ctx);
		}
		[DelegateRequest(1, 7, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPostAlterTableEnableDisableClause(
		   OraPostAlterTableEnableDisableClause node,
		   TContext ctx)
		{
			BeforeChildrenPostAlterTableActionItem(node, ctx);
		}
		[DelegateRequest(1, 7, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPostAlterTableEnableDisableClause(
		   OraPostAlterTableEnableDisableClause node,
		   TContext ctx)
		{
			AfterChildrenPostAlterTableActionItem(node, ctx);
		}
		[DelegateRequest(1, 7, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePostAlterTableEnableDisableClause(
		   OraPostAlterTableEnableDisableClause node,
		   TContext ctx)
		{
			EnterNodePostAlterTableActionItem(node, ctx);
		}
		[DelegateRequest(1, 7, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePostAlterTableEnableDisableClause(
		   OraPostAlterTableEnableDisableClause node,
		   TContext ctx)
		{
			ExitNodePostAlterTableActionItem(node, ctx);
		}
 
		/// <summary>
		/// OraPostAlterTableProperty at index 8 is the last of the three node types routed to
		/// PostAlterTableActionItem. Its forwarding is the same as at indexes 6 and 7, and any of
		/// them can be overridden on its own.
		/// </summary>
		[DelegateRequest(1, 8, VisitorRequest.Visit)]
		protected virtual void VisitPostAlterTableProperty(
		   OraPostAlterTableProperty node,
		   TContext ctx)
		{
			VisitPostAlterTableActionItem(node, ctx);
		}
		[DelegateRequest(1, 8, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPostAlterTableProperty(
		   OraPostAlterTableProperty node,
		   TContext ctx)
		{
			BeforeChildrenPostAlterTableActionItem(node, ctx);
		}
		[DelegateRequest(1, 8, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPostAlterTableProperty(
		   OraPostAlterTableProperty node,
		   TContext ctx)
		{
			AfterChildrenPostAlterTableActionItem(node, ctx);
		}
		[DelegateRequest(1, 8, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePostAlterTableProperty(
		   OraPostAlterTableProperty node,
		   TContext ctx)
		{
			EnterNodePostAlterTableActionItem(node, ctx);
		}
		[DelegateRequest(1, 8, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePostAlterTableProperty(
		   OraPostAlterTableProperty node,
		   TContext ctx)
		{
			ExitNodePostAlterTableActionItem(node, ctx);
		}
 
		/// <summary>
		/// OraTableLock at index 9 forwards to the Compound callbacks, the same as OraAllTriggers
		/// at index 4. The shared Compound handling covers it unless a subclass overrides these
		/// methods and leaves out the forwarding call.
		/// </summary>
		[DelegateRequest(1, 9, VisitorRequest.Visit)]
		protected virtual void VisitTableLock(
		   OraTableLock node,
		   TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 9, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTableLock(
		   OraTableLock node,
		   TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 9, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTableLock(
		   OraTableLock node,
		   TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 9, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTableLock(
		   OraTableLock node,
		   TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 9, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTableLock(
		   OraTableLock node,
		   TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
 
		/// <summary>
		/// OraAddAttributeClusteringClause at index 10 is one of three node types routed to
		/// AlterTableProperties, together with index 13 (properties sequence) and index 16 (default
		/// collation).
		/// </summary>
		[DelegateRequest(1, 10, VisitorRequest.Visit)]
		protected virtual void VisitAddAttributeClusteringClause(
		   OraAddAttributeClusteringClause node,
		   TContext ctx)
		{
			VisitAlterTableProperties(node, ctx);
		}
		[DelegateRequest(1, 10, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAddAttributeClusteringClause(
		   OraAddAttributeClusteringClause node,
		   TContext ctx)
		{
			BeforeChildrenAlterTableProperties(node, ctx);
		}
		[DelegateRequest(1, 10, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAddAttributeClusteringClause(
		   OraAddAttributeClusteringClause node,
		   TContext ctx)
		{
			AfterChildrenAlterTableProperties(node, ctx);
		}
		[DelegateRequest(1, 10, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAddAttributeClusteringClause(
		   OraAddAttributeClusteringClause node,
		   TContext ctx)
		{
			EnterNodeAlterTableProperties(node, ctx);
		}
		[DelegateRequest(1, 10, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAddAttributeClusteringClause(
		   OraAddAttributeClusteringClause node,
		   TContext ctx)
		{
			ExitNodeAlterTableProperties(node, ctx);
		}
 
		/// <summary>
		/// OraAddColumnClause at index 11 forwards to the ColumnClausesActionSequenceItem
		/// callbacks, which is a different target from ColumnClausesActionSequence at index 15.
		/// Adding a column is handled as one item within a sequence, so overriding the sequence
		/// callbacks at index 15 does not reach it.
		/// </summary>
		[DelegateRequest(1, 11, VisitorRequest.Visit)]
		protected virtual void VisitAddColumnClause(
		   OraAddColumnClause node,
		   TContext ctx)
		{
			VisitColumnClausesActionSequenceItem(node, ctx);
		}
		[DelegateRequest(1, 11, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAddColumnClause(
		   OraAddColumnClause node,
		   TContext ctx)
		{
			BeforeChildrenColumnClausesActionSequenceItem(node, ctx);
		}
		[DelegateRequest(1, 11, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAddColumnClause(
		   OraAddColumnClause node,
		   TContext ctx)
		{
			AfterChildrenColumnClausesActionSequenceItem(node, ctx);
		}
		[DelegateRequest(1, 11, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAddColumnClause(
		   OraAddColumnClause node,
		   TContext ctx)
		{
			EnterNodeColumnClausesActionSequenceItem(node, ctx);
		}
		[DelegateRequest(1, 11, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAddColumnClause(
		   OraAddColumnClause node,
		   TContext ctx)
		{
			ExitNodeColumnClausesActionSequenceItem(node, ctx);
		}
 
		/// <summary>
		/// OraAddConstraint at index 12 is the only node type here routed to the ConstraintClauses
		/// callbacks, so a ConstraintClauses override receives it as well as any other
		/// constraint-clause nodes that are dispatched there.
		/// </summary>
		[DelegateRequest(1, 12, VisitorRequest.Visit)]
		protected virtual void VisitAddConstraint(
		   OraAddConstraint node,
		   TContext ctx)
		{
			VisitConstraintClauses(node, ctx);
		}
		[DelegateRequest(1, 12, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAddConstraint(
		   OraAddConstraint node,
		   TContext ctx)
		{
			BeforeChildrenConstraintClauses(node, ctx);
		}
		[DelegateRequest(1, 12, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAddConstraint(
		   OraAddConstraint node,
		   TContext ctx)
		{
			AfterChildrenConstraintClauses(node, ctx);
		}
		[DelegateRequest(1, 12, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAddConstraint(
		   OraAddConstraint node,
		   TContext ctx)
		{
			EnterNodeConstraintClauses(node, ctx);
		}
		[DelegateRequest(1, 12, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAddConstraint(
		   OraAddConstraint node,
		   TContext ctx)
		{
			ExitNodeConstraintClauses(node, ctx);
		}
 
		/// <summary>
		/// OraAlterTablePropertiesSequence at index 13 forwards to AlterTableProperties, as do
		/// indexes 10 and 16. A sequence node reaches the generic property handler itself,
		/// separately from whatever children the walk visits.
		/// </summary>
		[DelegateRequest(1, 13, VisitorRequest.Visit)]
		protected virtual void VisitAlterTablePropertiesSequence(
		   OraAlterTablePropertiesSequence node,
		   TContext ctx)
		{
			VisitAlterTableProperties(node, ctx);
		}
		[DelegateRequest(1, 13, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAlterTablePropertiesSequence(
		   OraAlterTablePropertiesSequence node,
		   TContext ctx)
		{
			BeforeChildrenAlterTableProperties(node, ctx);
		}
		[DelegateRequest(1, 13, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAlterTablePropertiesSequence(
		   OraAlterTablePropertiesSequence node,
		   TContext ctx)
		{
			AfterChildrenAlterTableProperties(node, ctx);
		}
		[DelegateRequest(1, 13, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAlterTablePropertiesSequence(
		   OraAlterTablePropertiesSequence node,
		   TContext ctx)
		{
			EnterNodeAlterTableProperties(node, ctx);
		}
		[DelegateRequest(1, 13, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAlterTablePropertiesSequence(
		   OraAlterTablePropertiesSequence node,
		   TContext ctx)
		{
			ExitNodeAlterTableProperties(node, ctx);
		}
 
		/// <summary>
		/// OraAlterVarrayColProperties at index 14 forwards to the ColumnClauses callbacks, the
		/// same target as OraColumnClausesActionSequence at index 15. An override of ColumnClauses
		/// therefore sees both.
		/// </summary>
		[DelegateRequest(1, 14, VisitorRequest.Visit)]
		protected virtual void VisitAlterVarrayColProperties(
		   OraAlterVarrayColProperties node,
		   TContext ctx)
		{
			VisitColumnClauses(node, ctx);
		}
		[DelegateRequest(1, 14, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAlterVarrayColProperties(
		   OraAlterVarrayColProperties node,
		   TContext ctx)
		{
			BeforeChildrenColumnClauses(node, ctx);
		}
		[DelegateRequest(1, 14, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAlterVarrayColProperties(
		   OraAlterVarrayColProperties node,
		   TContext ctx)
		{
			AfterChildrenColumnClauses(node, ctx);
		}
		[DelegateRequest(1, 14, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAlterVarrayColProperties(
		   OraAlterVarrayColProperties node,
		   TContext ctx)
		{
			EnterNodeColumnClauses(node, ctx);
		}
		[DelegateRequest(1, 14, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAlterVarrayColProperties(
		   OraAlterVarrayColProperties node,
		   TContext ctx)
		{
			ExitNodeColumnClauses(node, ctx);
		}
 
		/// <summary>
		/// OraColumnClausesActionSequence at index 15 forwards to ColumnClauses, while its items,
		/// such as OraAddColumnClause at index 11, go to ColumnClausesActionSequenceItem. The
		/// sequence and its entries can therefore be handled separately.
		/// </summary>
		[DelegateRequest(1, 15, VisitorRequest.Visit)]
		protected virtual void VisitColumnClausesActionSequence(
		   OraColumnClausesActionSequence node,
		   TContext ctx)
		{
			VisitColumnClauses(node, ctx);
		}
		[DelegateRequest(1, 15, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenColumnClausesActionSequence(
		   OraColumnClausesActionSequence node,
		   TContext ctx)
		{
			BeforeChildrenColumnClauses(node, ctx);
		}
		[DelegateRequest(1, 15, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenColumnClausesActionSequence(
		   OraColumnClausesActionSequence node,
		   TContext ctx)
		{
			AfterChildrenColumnClauses(node, ctx);
		}
		[DelegateRequest(1, 15, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeColumnClausesActionSequence(
		   OraColumnClausesActionSequence node,
		   TContext ctx)
		{
			EnterNodeColumnClauses(node, ctx);
		}
		[DelegateRequest(1, 15, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeColumnClausesActionSequence(
		   OraColumnClausesActionSequence node,
		   TContext ctx)
		{
			ExitNodeColumnClauses(node, ctx);
		}
 
		/// <summary>
		/// OraDefaultCollationAlterTable at index 16 is the last of the three node types routed to
		/// AlterTableProperties. The five callbacks keep the index shared by the group, 16 here,
		/// and differ only in the VisitorRequest kind.
		/// </summary>
		[DelegateRequest(1, 16, VisitorRequest.Visit)]
		protected virtual void VisitDefaultCollationAlterTable(
		   OraDefaultCollationAlterTable node,
		   TContext ctx)
		{
			VisitAlterTableProperties(node, ctx);
		}
		[DelegateRequest(1, 16, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDefaultCollationAlterTable(
		   OraDefaultCollationAlterTable node,
		   TContext ctx)
		{
			BeforeChildrenAlterTableProperties(node, ctx);
		}
		[DelegateRequest(1, 16, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDefaultCollationAlterTable(
		   OraDefaultCollationAlterTable node,
		   TContext ctx)
		{
			AfterChildrenAlterTableProperties(node, ctx);
		}
		[DelegateRequest(1, 16, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDefaultCollationAlterTable(
		   OraDefaultCollationAlterTable node,
		   TContext ctx)
		{
			EnterNodeAlterTableProperties(node, ctx);
		}
		[DelegateRequest(1, 16, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDefaultCollationAlterTable(
		   OraDefaultCollationAlterTable node,
		   TContext ctx)
		{
			ExitNodeAlterTableProperties(node, ctx);
		}
	}
}
