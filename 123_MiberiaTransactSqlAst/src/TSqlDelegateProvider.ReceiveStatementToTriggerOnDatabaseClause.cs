/*
 * Supplies default visitor hooks for a set of T-SQL node types by routing each one to the hook of
 * a broader node category. Each node type gets up to five protected virtual hooks, one per
 * VisitorRequest kind (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode). Each hook
 * carries a DelegateRequestAttribute whose first two arguments are the same for every hook of that
 * type and whose third names the request. A hook only passes its node and context, unchanged, to
 * the same-kind hook of the category. A subclass can therefore customise a whole category in one
 * place, or a single node type by overriding that type's own hook. No state is held here; whatever
 * the hooks share travels in the TContext value.
 */
using Miberia.AnsiSql.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.Transact.Sql.Ast;


public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
	/// <summary>
	/// TSqlReceiveStatement is routed to the generic statement hooks, so a subclass that overrides
	/// only the Stat hooks already handles RECEIVE nodes. Overriding one of these five without
	/// calling base stops that request from reaching the Stat hook, but only for this node type.
	/// </summary>
	[DelegateRequestAttribute(1, 389, VisitorRequest.Visit)]
	protected virtual void VisitReceiveStatement(TSqlReceiveStatement node, TContext ctx)
	{
		// The same node and context objects are handed on, so whatever the Stat hook records in
		// ctx is what every other hook given this ctx observes.
		VisitStat(node, ctx);
	}

	[DelegateRequestAttribute(1, 389, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenReceiveStatement(TSqlReceiveStatement node, TContext ctx)
	{
		BeforeChildrenStat(node, ctx);
	}

	[DelegateRequestAttribute(1, 389, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenReceiveStatement(TSqlReceiveStatement node, TContext ctx)
	{
		AfterChildrenStat(node, ctx);
	}

	[DelegateRequestAttribute(1, 389, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeReceiveStatement(TSqlReceiveStatement node, TContext ctx)
	{
		EnterNodeStat(node, ctx);
	}

	[DelegateRequestAttribute(1, 389, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeReceiveStatement(TSqlReceiveStatement node, TContext ctx)
	{
		ExitNodeStat(node, ctx);
	}

	/// <summary>
	/// TSqlTimeOrDelay goes to the Keyword hooks, not to the WaitForItem hooks used by
	/// TSqlWaitForTimeOrDelay further down. The two similarly named types belong to different
	/// categories, so changing one set of hooks leaves the other type's handling as it was.
	/// </summary>
	[DelegateRequestAttribute(1, 605, VisitorRequest.Visit)]
	protected virtual void VisitTimeOrDelay(TSqlTimeOrDelay node, TContext ctx)
	{
		// Keyword handling receives this node exactly as it receives any other keyword node;
		// nothing here marks it as a time or delay value.
		VisitKeyword(node, ctx);
	}

	[DelegateRequestAttribute(1, 605, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTimeOrDelay(TSqlTimeOrDelay node, TContext ctx)
	{
		BeforeChildrenKeyword(node, ctx);
	}

	[DelegateRequestAttribute(1, 605, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTimeOrDelay(TSqlTimeOrDelay node, TContext ctx)
	{
		AfterChildrenKeyword(node, ctx);
	}

	[DelegateRequestAttribute(1, 605, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTimeOrDelay(TSqlTimeOrDelay node, TContext ctx)
	{
		EnterNodeKeyword(node, ctx);
	}

	[DelegateRequestAttribute(1, 605, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTimeOrDelay(TSqlTimeOrDelay node, TContext ctx)
	{
		ExitNodeKeyword(node, ctx);
	}

	/// <summary>
	/// TSqlWaitFor itself is treated as a plain statement. Its two variants below forward to the
	/// WaitForStatement hooks instead of these, so overriding VisitWaitFor does not change how the
	/// GetConversationGroup or Receive variants are visited.
	/// </summary>
	[DelegateRequestAttribute(1, 390, VisitorRequest.Visit)]
	protected virtual void VisitWaitFor(TSqlWaitFor node, TContext ctx)
	{
		// Shares the Stat category with TSqlReceiveStatement above, so a Stat override affects
		// both node types in the same way.
		VisitStat(node, ctx);
	}

	[DelegateRequestAttribute(1, 390, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenWaitFor(TSqlWaitFor node, TContext ctx)
	{
		BeforeChildrenStat(node, ctx);
	}

	[DelegateRequestAttribute(1, 390, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenWaitFor(TSqlWaitFor node, TContext ctx)
	{
		AfterChildrenStat(node, ctx);
	}

	[DelegateRequestAttribute(1, 390, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeWaitFor(TSqlWaitFor node, TContext ctx)
	{
		EnterNodeStat(node, ctx);
	}

	[DelegateRequestAttribute(1, 390, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeWaitFor(TSqlWaitFor node, TContext ctx)
	{
		ExitNodeStat(node, ctx);
	}

	/// <summary>
	/// The conversation-group variant shares the WaitForStatement hooks with the Receive variant
	/// that follows. Overriding the WaitForStatement hooks changes both variants at once, while
	/// overriding the hooks here changes this variant alone.
	/// </summary>
	[DelegateRequestAttribute(1, 391, VisitorRequest.Visit)]
	protected virtual void VisitWaitForStatementGetConversationGroup(TSqlWaitForStatementGetConversationGroup node, TContext ctx)
	{
		// Forwards to VisitWaitForStatement rather than VisitWaitFor, which keeps this variant
		// separate from the TSqlWaitFor routing above.
		VisitWaitForStatement(node, ctx);
	}

	[DelegateRequestAttribute(1, 391, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenWaitForStatementGetConversationGroup(TSqlWaitForStatementGetConversationGroup node, TContext ctx)
	{
		BeforeChildrenWaitForStatement(node, ctx);
	}

	[DelegateRequestAttribute(1, 391, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenWaitForStatementGetConversationGroup(TSqlWaitForStatementGetConversationGroup node, TContext ctx)
	{
		AfterChildrenWaitForStatement(node, ctx);
	}

	[DelegateRequestAttribute(1, 391, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeWaitForStatementGetConversationGroup(TSqlWaitForStatementGetConversationGroup node, TContext ctx)
	{
		EnterNodeWaitForStatement(node, ctx);
	}

	[DelegateRequestAttribute(1, 391, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeWaitForStatementGetConversationGroup(TSqlWaitForStatementGetConversationGroup node, TContext ctx)
	{
		ExitNodeWaitForStatement(node, ctx);
	}

	/// <summary>
	/// Same routing as the conversation-group variant: all five requests land on the matching
	/// WaitForStatement hook.
	/// </summary>
	[DelegateRequestAttribute(1, 392, VisitorRequest.Visit)]
	protected virtual void VisitWaitForStatementReceive(TSqlWaitForStatementReceive node, TContext ctx)
	{
		VisitWaitForStatement(node, ctx);
	}

	[DelegateRequestAttribute(1, 392, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenWaitForStatementReceive(TSqlWaitForStatementReceive node, TContext ctx)
	{
		BeforeChildrenWaitForStatement(node, ctx);
	}

	[DelegateRequestAttribute(1, 392, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenWaitForStatementReceive(TSqlWaitForStatementReceive node, TContext ctx)
	{
		AfterChildrenWaitForStatement(node, ctx);
	}

	[DelegateRequestAttribute(1, 392, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeWaitForStatementReceive(TSqlWaitForStatementReceive node, TContext ctx)
	{
		EnterNodeWaitForStatement(node, ctx);
	}

	[DelegateRequestAttribute(1, 392, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeWaitForStatementReceive(TSqlWaitForStatementReceive node, TContext ctx)
	{
		ExitNodeWaitForStatement(node, ctx);
	}

	/// <summary>
	/// Routed to the WaitForItem category. The bare TSqlTimeOrDelay keyword node above is handled
	/// by the Keyword hooks instead.
	/// </summary>
	[DelegateRequestAttribute(1, 393, VisitorRequest.Visit)]
	protected virtual void VisitWaitForTimeOrDelay(TSqlWaitForTimeOrDelay node, TContext ctx)
	{
		// A subclass that handles wait-for items generically receives this node through
		// VisitWaitForItem without needing a type-specific override.
		VisitWaitForItem(node, ctx);
	}

	[DelegateRequestAttribute(1, 393, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenWaitForTimeOrDelay(TSqlWaitForTimeOrDelay node, TContext ctx)
	{
		BeforeChildrenWaitForItem(node, ctx);
	}

	[DelegateRequestAttribute(1, 393, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenWaitForTimeOrDelay(TSqlWaitForTimeOrDelay node, TContext ctx)
	{
		AfterChildrenWaitForItem(node, ctx);
	}

	[DelegateRequestAttribute(1, 393, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeWaitForTimeOrDelay(TSqlWaitForTimeOrDelay node, TContext ctx)
	{
		EnterNodeWaitForItem(node, ctx);
	}

	[DelegateRequestAttribute(1, 393, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeWaitForTimeOrDelay(TSqlWaitForTimeOrDelay node, TContext ctx)
	{
		ExitNodeWaitForItem(node, ctx);
	}

	/// <summary>
	/// TSqlWithCleanupStatement uses the Compound hooks, as do TSqlConnectionClause,
	/// TSqlLogonTriggerClause and TSqlMultipleTriggerEvent in this file. A Compound override sees
	/// all four node types unless one of their own hooks is overridden without calling base.
	/// </summary>
	[DelegateRequestAttribute(1, 394, VisitorRequest.Visit)]
	protected virtual void VisitWithCleanupStatement(TSqlWithCleanupStatement node, TContext ctx)
	{
		// Leaving this default in place means compound handling is the only behaviour this node
		// type gets on a Visit request.
		VisitCompound(node, ctx);
	}

	[DelegateRequestAttribute(1, 394, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenWithCleanupStatement(TSqlWithCleanupStatement node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequestAttribute(1, 394, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenWithCleanupStatement(TSqlWithCleanupStatement node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequestAttribute(1, 394, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeWithCleanupStatement(TSqlWithCleanupStatement node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequestAttribute(1, 394, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeWithCleanupStatement(TSqlWithCleanupStatement node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// TSqlConnectionClause has no handling of its own and takes the same Compound path as the
	/// with-cleanup statement above.
	/// </summary>
	[DelegateRequestAttribute(1, 395, VisitorRequest.Visit)]
	protected virtual void VisitConnectionClause(TSqlConnectionClause node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequestAttribute(1, 395, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenConnectionClause(TSqlConnectionClause node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequestAttribute(1, 395, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenConnectionClause(TSqlConnectionClause node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequestAttribute(1, 395, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeConnectionClause(TSqlConnectionClause node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequestAttribute(1, 395, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeConnectionClause(TSqlConnectionClause node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// Connection constraints are treated as table constraints. Code that processes table
	/// constraints through the TableConstraint hooks therefore receives this node type with no
	/// extra override.
	/// </summary>
	[DelegateRequestAttribute(1, 396, VisitorRequest.Visit)]
	protected virtual void VisitConnectionConstraint(TSqlConnectionConstraint node, TContext ctx)
	{
		// The node is passed to VisitTableConstraint exactly as given, so the table-constraint
		// handler must accept this node type as a general table constraint.
		VisitTableConstraint(node, ctx);
	}

	[DelegateRequestAttribute(1, 396, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenConnectionConstraint(TSqlConnectionConstraint node, TContext ctx)
	{
		BeforeChildrenTableConstraint(node, ctx);
	}

	[DelegateRequestAttribute(1, 396, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenConnectionConstraint(TSqlConnectionConstraint node, TContext ctx)
	{
		AfterChildrenTableConstraint(node, ctx);
	}

	[DelegateRequestAttribute(1, 396, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeConnectionConstraint(TSqlConnectionConstraint node, TContext ctx)
	{
		EnterNodeTableConstraint(node, ctx);
	}

	[DelegateRequestAttribute(1, 396, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeConnectionConstraint(TSqlConnectionConstraint node, TContext ctx)
	{
		ExitNodeTableConstraint(node, ctx);
	}

	/// <summary>
	/// TSqlDefaultConstraintDefinition follows the same TableConstraint routing as the connection
	/// constraint. A TableConstraint override affects both, so a separate override here is needed
	/// only if default definitions must be treated differently.
	/// </summary>
	[DelegateRequestAttribute(1, 397, VisitorRequest.Visit)]
	protected virtual void VisitDefaultConstraintDefinition(TSqlDefaultConstraintDefinition node, TContext ctx)
	{
		VisitTableConstraint(node, ctx);
	}

	[DelegateRequestAttribute(1, 397, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDefaultConstraintDefinition(TSqlDefaultConstraintDefinition node, TContext ctx)
	{
		BeforeChildrenTableConstraint(node, ctx);
	}

	[DelegateRequestAttribute(1, 397, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDefaultConstraintDefinition(TSqlDefaultConstraintDefinition node, TContext ctx)
	{
		AfterChildrenTableConstraint(node, ctx);
	}

	[DelegateRequestAttribute(1, 397, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDefaultConstraintDefinition(TSqlDefaultConstraintDefinition node, TContext ctx)
	{
		EnterNodeTableConstraint(node, ctx);
	}

	[DelegateRequestAttribute(1, 397, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDefaultConstraintDefinition(TSqlDefaultConstraintDefinition node, TContext ctx)
	{
		ExitNodeTableConstraint(node, ctx);
	}

	/// <summary>
	/// CREATE OR ALTER trigger starts reuse the create-trigger-start hooks. A subclass that
	/// customises the CreateTriggerStart hooks therefore also handles this form, and must override
	/// these five hooks if the two forms need to differ.
	/// </summary>
	[DelegateRequestAttribute(1, 398, VisitorRequest.Visit)]
	protected virtual void VisitCreateOrAlterTriggerStart(TSqlCreateOrAlterTriggerStart node, TContext ctx)
	{
		// Routing to the narrower create-trigger-start hook, rather than straight to a statement
		// hook, keeps both trigger-start forms on one handling path.
		VisitCreateTriggerStart(node, ctx);
	}

	[DelegateRequestAttribute(1, 398, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCreateOrAlterTriggerStart(TSqlCreateOrAlterTriggerStart node, TContext ctx)
	{
		BeforeChildrenCreateTriggerStart(node, ctx);
	}

	[DelegateRequestAttribute(1, 398, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCreateOrAlterTriggerStart(TSqlCreateOrAlterTriggerStart node, TContext ctx)
	{
		AfterChildrenCreateTriggerStart(node, ctx);
	}

	[DelegateRequestAttribute(1, 398, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCreateOrAlterTriggerStart(TSqlCreateOrAlterTriggerStart node, TContext ctx)
	{
		EnterNodeCreateTriggerStart(node, ctx);
	}

	[DelegateRequestAttribute(1, 398, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCreateOrAlterTriggerStart(TSqlCreateOrAlterTriggerStart node, TContext ctx)
	{
		ExitNodeCreateTriggerStart(node, ctx);
	}

	/// <summary>
	/// TSqlEnableDisableTriggerStatement delegates to the EnableDisableTrigger hooks, so any
	/// handling written for that category also applies to this statement node.
	/// </summary>
	[DelegateRequestAttribute(1, 399, VisitorRequest.Visit)]
	protected virtual void VisitEnableDisableTriggerStatement(TSqlEnableDisableTriggerStatement node, TContext ctx)
	{
		VisitEnableDisableTrigger(node, ctx);
	}

	[DelegateRequestAttribute(1, 399, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenEnableDisableTriggerStatement(TSqlEnableDisableTriggerStatement node, TContext ctx)
	{
		BeforeChildrenEnableDisableTrigger(node, ctx);
	}

	[DelegateRequestAttribute(1, 399, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenEnableDisableTriggerStatement(TSqlEnableDisableTriggerStatement node, TContext ctx)
	{
		AfterChildrenEnableDisableTrigger(node, ctx);
	}

	[DelegateRequestAttribute(1, 399, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeEnableDisableTriggerStatement(TSqlEnableDisableTriggerStatement node, TContext ctx)
	{
		EnterNodeEnableDisableTrigger(node, ctx);
	}

	[DelegateRequestAttribute(1, 399, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeEnableDisableTriggerStatement(TSqlEnableDisableTriggerStatement node, TContext ctx)
	{
		ExitNodeEnableDisableTrigger(node, ctx);
	}

	/// <summary>
	/// TSqlForActionTime delegates to the ActionTime hooks. Action-time handling written once in
	/// those hooks therefore also covers this form.
	/// </summary>
	[DelegateRequestAttribute(1, 400, VisitorRequest.Visit)]
	protected virtual void VisitForActionTime(TSqlForActionTime node, TContext ctx)
	{
		// The context is passed through as received, so the ActionTime hooks see the same ctx
		// instance the caller supplied.
		VisitActionTime(node, ctx);
	}

	[DelegateRequestAttribute(1, 400, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenForActionTime(TSqlForActionTime node, TContext ctx)
	{
		BeforeChildrenActionTime(node, ctx);
	}

	[DelegateRequestAttribute(1, 400, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenForActionTime(TSqlForActionTime node, TContext ctx)
	{
		AfterChildrenActionTime(node, ctx);
	}

	[DelegateRequestAttribute(1, 400, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeForActionTime(TSqlForActionTime node, TContext ctx)
	{
		EnterNodeActionTime(node, ctx);
	}

	[DelegateRequestAttribute(1, 400, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeForActionTime(TSqlForActionTime node, TContext ctx)
	{
		ExitNodeActionTime(node, ctx);
	}

	/// <summary>
	/// TSqlLogonTriggerClause joins the Compound group described at the with-cleanup statement.
	/// </summary>
	[DelegateRequestAttribute(1, 401, VisitorRequest.Visit)]
	protected virtual void VisitLogonTriggerClause(TSqlLogonTriggerClause node, TContext ctx)
	{
		// With no override, a logon trigger clause and a multiple-trigger-event node are
		// indistinguishable to the Compound hooks except by their runtime type.
		VisitCompound(node, ctx);
	}

	[DelegateRequestAttribute(1, 401, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLogonTriggerClause(TSqlLogonTriggerClause node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequestAttribute(1, 401, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLogonTriggerClause(TSqlLogonTriggerClause node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequestAttribute(1, 401, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLogonTriggerClause(TSqlLogonTriggerClause node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequestAttribute(1, 401, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLogonTriggerClause(TSqlLogonTriggerClause node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// TSqlMultipleTriggerEvent is also routed to the Compound hooks. Overriding these five hooks
	/// is the way to give this node type handling different from the other Compound nodes in this
	/// file.
	/// </summary>
	[DelegateRequestAttribute(1, 402, VisitorRequest.Visit)]
	protected virtual void VisitMultipleTriggerEvent(TSqlMultipleTriggerEvent node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequestAttribute(1, 402, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenMultipleTriggerEvent(TSqlMultipleTriggerEvent node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequestAttribute(1, 402, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenMultipleTriggerEvent(TSqlMultipleTriggerEvent node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequestAttribute(1, 402, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeMultipleTriggerEvent(TSqlMultipleTriggerEvent node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequestAttribute(1, 402, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeMultipleTriggerEvent(TSqlMultipleTriggerEvent node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// TSqlTriggerOnAllServerClause uses the BaseTriggerOnClause hooks, the same category that
	/// TSqlTriggerOnDatabaseClause uses below. One override of the base clause hooks covers both
	/// kinds of ON clause.
	/// </summary>
	[DelegateRequestAttribute(1, 403, VisitorRequest.Visit)]
	protected virtual void VisitTriggerOnAllServerClause(TSqlTriggerOnAllServerClause node, TContext ctx)
	{
		// Forwarding to the shared base-clause hook means per-clause differences must be handled
		// there by inspecting the node, or by overriding this method.
		VisitBaseTriggerOnClause(node, ctx);
	}

	[DelegateRequestAttribute(1, 403, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTriggerOnAllServerClause(TSqlTriggerOnAllServerClause node, TContext ctx)
	{
		BeforeChildrenBaseTriggerOnClause(node, ctx);
	}

	[DelegateRequestAttribute(1, 403, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTriggerOnAllServerClause(TSqlTriggerOnAllServerClause node, TContext ctx)
	{
		AfterChildrenBaseTriggerOnClause(node, ctx);
	}

	[DelegateRequestAttribute(1, 403, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTriggerOnAllServerClause(TSqlTriggerOnAllServerClause node, TContext ctx)
	{
		EnterNodeBaseTriggerOnClause(node, ctx);
	}

	[DelegateRequestAttribute(1, 403, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTriggerOnAllServerClause(TSqlTriggerOnAllServerClause node, TContext ctx)
	{
		ExitNodeBaseTriggerOnClause(node, ctx);
	}

	/// <summary>
	/// TSqlTriggerOnDatabaseClause routes its Visit request to VisitBaseTriggerOnClause, matching
	/// the AllServer clause, so both ON clause types reach the same Visit handling by default.
	/// </summary>
	[DelegateRequestAttribute(1, 404, VisitorRequest.Visit)]
	protected virtual void VisitTriggerOnDatabaseClause(TSqlTriggerOnDatabaseClause node, TContext ctx)
	{
		// As with every hook in this class, node and ctx are passed on unchanged and nothing is
		// returned, so any result must be recorded in ctx by the base-clause hook.
		VisitBaseTriggerOnClause(node, ctx);
	}
}
