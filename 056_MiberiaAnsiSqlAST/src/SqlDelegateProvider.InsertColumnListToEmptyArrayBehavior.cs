/*
 * Each SQL syntax-node type gets overridable traversal hooks, one per phase (Visit,
 * BeforeChildren, AfterChildren, EnterNode, ExitNode), and every hook here simply passes the same
 * node and context to the hook for the same phase on a broader category: Compound,
 * InsertIntoValues, JsonTableColumnDefinition, WrapperBehavior, JsonTableBehaviorStart and others.
 * Each hook carries a DelegateRequest attribute holding a numeric identifier, shared by all hooks
 * of one node type, and the phase it serves. A subclass can therefore handle a whole family of
 * nodes by overriding one category hook, or override a single specific hook to change one node
 * type's handling. The context argument is passed through untouched, so any state a subclass keeps
 * in it flows unchanged into the category hook.
 */
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// The number 382 ties these hooks to one node type, and the second argument picks the
		/// phase; a copied block that keeps an old number or phase would label a hook for the wrong
		/// node or the wrong moment of traversal.
		/// </summary>
		[DelegateRequest(382, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenInsertColumnList(SqlInsertColumnList node, TContext ctx)
		{
			// An insert column list gets no handling of its own; it goes to the generic Compound
			// hook, so a subclass that overrides BeforeChildrenCompound also affects column lists
			// unless it overrides this method too.
			BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(382, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenInsertColumnList(SqlInsertColumnList node, TContext ctx)
		{
			// The phase is kept across the hand-off: AfterChildren goes to AfterChildrenCompound,
			// not to another phase of Compound, and every other forward in this file follows the
			// same pattern.
			AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(382, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeInsertColumnList(SqlInsertColumnList node, TContext ctx)
		{
			// Overriding this without calling base means EnterNodeCompound no longer runs for
			// insert column lists, which drops any shared Compound logic for them.
			EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequest(382, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeInsertColumnList(SqlInsertColumnList node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Identifier 383 groups the five hooks for the body of an INSERT INTO statement, and each
		/// routes to the matching InsertStatementBody hook.
		/// </summary>
		[DelegateRequest(383, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitInsertIntoBody(SqlInsertIntoBody node, TContext ctx)
		{
			// Sending the node upward lets a single VisitInsertStatementBody override see INSERT
			// INTO bodies as well as any other node types routed there.
			VisitInsertStatementBody(node, ctx);
		}
		
		[DelegateRequest(383, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenInsertIntoBody(SqlInsertIntoBody node, TContext ctx)
		{
			BeforeChildrenInsertStatementBody(node, ctx);
		}
		
		[DelegateRequest(383, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenInsertIntoBody(SqlInsertIntoBody node, TContext ctx)
		{
			AfterChildrenInsertStatementBody(node, ctx);
		}
		
		[DelegateRequest(383, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeInsertIntoBody(SqlInsertIntoBody node, TContext ctx)
		{
			// For example, a subclass overriding only EnterNodeInsertStatementBody still gets
			// called for INSERT INTO bodies through this forward, with the same node and ctx
			// objects.
			EnterNodeInsertStatementBody(node, ctx);
		}
		
		[DelegateRequest(383, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeInsertIntoBody(SqlInsertIntoBody node, TContext ctx)
		{
			ExitNodeInsertStatementBody(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Identifier 384 marks the hooks for a named insertion target, which are treated as a case
		/// of the general InsertionTarget category.
		/// </summary>
		[DelegateRequest(384, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitInsertionTargetName(SqlInsertionTargetName node, TContext ctx)
		{
			// Category handling for insertion targets lives in VisitInsertionTarget; put
			// name-specific work in an override of this method and call base to keep that shared
			// handling.
			VisitInsertionTarget(node, ctx);
		}
		
		[DelegateRequest(384, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenInsertionTargetName(SqlInsertionTargetName node, TContext ctx)
		{
			BeforeChildrenInsertionTarget(node, ctx);
		}
		
		[DelegateRequest(384, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenInsertionTargetName(SqlInsertionTargetName node, TContext ctx)
		{
			AfterChildrenInsertionTarget(node, ctx);
		}
		
		[DelegateRequest(384, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeInsertionTargetName(SqlInsertionTargetName node, TContext ctx)
		{
			EnterNodeInsertionTarget(node, ctx);
		}
		
		[DelegateRequest(384, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeInsertionTargetName(SqlInsertionTargetName node, TContext ctx)
		{
			ExitNodeInsertionTarget(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Identifier 385 covers the keyword that starts an INSERT; its hooks hand off to the
		/// InsertStatementStart category, so the keyword is handled like any other start of an
		/// insert statement.
		/// </summary>
		[DelegateRequest(385, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitInsertStartKeyword(SqlInsertStartKeyword node, TContext ctx)
		{
			VisitInsertStatementStart(node, ctx);
		}
		
		[DelegateRequest(385, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenInsertStartKeyword(SqlInsertStartKeyword node, TContext ctx)
		{
			BeforeChildrenInsertStatementStart(node, ctx);
		}
		
		[DelegateRequest(385, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenInsertStartKeyword(SqlInsertStartKeyword node, TContext ctx)
		{
			AfterChildrenInsertStatementStart(node, ctx);
		}
		
		[DelegateRequest(385, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeInsertStartKeyword(SqlInsertStartKeyword node, TContext ctx)
		{
			// The pass-through keeps the node in hand, so the InsertStatementStart hook can still
			// inspect it, or cast it back to SqlInsertStartKeyword, if it needs keyword-specific
			// detail.
			EnterNodeInsertStatementStart(node, ctx);
		}
		
		[DelegateRequest(385, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeInsertStartKeyword(SqlInsertStartKeyword node, TContext ctx)
		{
			ExitNodeInsertStatementStart(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Identifier 386 is for the whole insert statement, whose hooks go to the
		/// DataManipulationLanguage hooks; overriding those reaches insert statements through these
		/// forwards.
		/// </summary>
		[DelegateRequest(386, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitInsertStatement(SqlInsertStatement node, TContext ctx)
		{
			// A subclass that handles DML statements in general can override
			// VisitDataManipulationLanguage once instead of repeating the logic here for inserts.
			VisitDataManipulationLanguage(node, ctx);
		}
		
		[DelegateRequest(386, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenInsertStatement(SqlInsertStatement node, TContext ctx)
		{
			BeforeChildrenDataManipulationLanguage(node, ctx);
		}
		
		[DelegateRequest(386, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenInsertStatement(SqlInsertStatement node, TContext ctx)
		{
			AfterChildrenDataManipulationLanguage(node, ctx);
		}
		
		[DelegateRequest(386, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeInsertStatement(SqlInsertStatement node, TContext ctx)
		{
			EnterNodeDataManipulationLanguage(node, ctx);
		}
		
		[DelegateRequest(386, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeInsertStatement(SqlInsertStatement node, TContext ctx)
		{
			// Dropping the base call when overriding this would skip
			// ExitNodeDataManipulationLanguage for insert statements only, leaving the subclass's
			// enter and exit handling out of step for that statement kind.
			ExitNodeDataManipulationLanguage(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Identifier 387 is the first of three value sources for an insert, numbered 387 to 389,
		/// and all three route to the same InsertIntoValues hooks for each phase.
		/// </summary>
		[DelegateRequest(387, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitInsertValuesConstructor(SqlInsertValuesConstructor node, TContext ctx)
		{
			// Because constructor, DEFAULT VALUES and subquery value sources each land in
			// VisitInsertIntoValues, one override of that method handles all three; override this
			// method only to treat the constructor form differently.
			VisitInsertIntoValues(node, ctx);
		}
		
		[DelegateRequest(387, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenInsertValuesConstructor(SqlInsertValuesConstructor node, TContext ctx)
		{
			BeforeChildrenInsertIntoValues(node, ctx);
		}
		
		[DelegateRequest(387, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenInsertValuesConstructor(SqlInsertValuesConstructor node, TContext ctx)
		{
			AfterChildrenInsertIntoValues(node, ctx);
		}
		
		[DelegateRequest(387, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeInsertValuesConstructor(SqlInsertValuesConstructor node, TContext ctx)
		{
			EnterNodeInsertIntoValues(node, ctx);
		}
		
		[DelegateRequest(387, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeInsertValuesConstructor(SqlInsertValuesConstructor node, TContext ctx)
		{
			ExitNodeInsertIntoValues(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Identifier 388 is for the DEFAULT VALUES form; it goes through the same InsertIntoValues
		/// path as 387 and 389, so it shares their category handling.
		/// </summary>
		[DelegateRequest(388, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitInsertValuesDefaultValues(SqlInsertValuesDefaultValues node, TContext ctx)
		{
			// Even when a value source brings no rows of its own, its node is still handed to
			// VisitInsertIntoValues, so category code must accept this form too.
			VisitInsertIntoValues(node, ctx);
		}
		
		[DelegateRequest(388, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenInsertValuesDefaultValues(SqlInsertValuesDefaultValues node, TContext ctx)
		{
			BeforeChildrenInsertIntoValues(node, ctx);
		}
		
		[DelegateRequest(388, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenInsertValuesDefaultValues(SqlInsertValuesDefaultValues node, TContext ctx)
		{
			AfterChildrenInsertIntoValues(node, ctx);
		}
		
		[DelegateRequest(388, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeInsertValuesDefaultValues(SqlInsertValuesDefaultValues node, TContext ctx)
		{
			EnterNodeInsertIntoValues(node, ctx);
		}
		
		[DelegateRequest(388, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeInsertValuesDefaultValues(SqlInsertValuesDefaultValues node, TContext ctx)
		{
			ExitNodeInsertIntoValues(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Identifier 389 is for an insert whose values come from a subquery, the last of the three
		/// forms routed to InsertIntoValues.
		/// </summary>
		[DelegateRequest(389, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitInsertValuesSubQuery(SqlInsertValuesSubQuery node, TContext ctx)
		{
			VisitInsertIntoValues(node, ctx);
		}
		
		[DelegateRequest(389, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenInsertValuesSubQuery(SqlInsertValuesSubQuery node, TContext ctx)
		{
			BeforeChildrenInsertIntoValues(node, ctx);
		}
		
		[DelegateRequest(389, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenInsertValuesSubQuery(SqlInsertValuesSubQuery node, TContext ctx)
		{
			AfterChildrenInsertIntoValues(node, ctx);
		}
		
		[DelegateRequest(389, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeInsertValuesSubQuery(SqlInsertValuesSubQuery node, TContext ctx)
		{
			EnterNodeInsertIntoValues(node, ctx);
		}
		
		[DelegateRequest(389, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeInsertValuesSubQuery(SqlInsertValuesSubQuery node, TContext ctx)
		{
			// The subquery node goes to ExitNodeInsertIntoValues like the other value forms; code
			// there that needs to tell them apart has to test the node's runtime type.
			ExitNodeInsertIntoValues(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Identifier 390 handles a wrapper-behavior clause for a JSON column; it is sent to
		/// Compound rather than to the WrapperBehavior category used by 396 and 397.
		/// </summary>
		[DelegateRequest(390, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitJsonColumnWrapperBehavior(SqlJsonColumnWrapperBehavior node, TContext ctx)
		{
			// A subclass overriding VisitWrapperBehavior will not see this node through the
			// forward; it reaches only VisitCompound.
			VisitCompound(node, ctx);
		}
		
		[DelegateRequest(390, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenJsonColumnWrapperBehavior(SqlJsonColumnWrapperBehavior node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(390, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenJsonColumnWrapperBehavior(SqlJsonColumnWrapperBehavior node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(390, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeJsonColumnWrapperBehavior(SqlJsonColumnWrapperBehavior node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequest(390, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeJsonColumnWrapperBehavior(SqlJsonColumnWrapperBehavior node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Identifier 391 handles the quotes-behavior clause for JSON, again routed straight to the
		/// generic Compound hooks for each phase.
		/// </summary>
		[DelegateRequest(391, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitJsonQuotesBehavior(SqlJsonQuotesBehavior node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		
		[DelegateRequest(391, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenJsonQuotesBehavior(SqlJsonQuotesBehavior node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(391, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenJsonQuotesBehavior(SqlJsonQuotesBehavior node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(391, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeJsonQuotesBehavior(SqlJsonQuotesBehavior node, TContext ctx)
		{
			// Shared Compound handling applies here unchanged; column lists, JSON wrapper behavior
			// and JSON quotes behavior all land in EnterNodeCompound.
			EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequest(391, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeJsonQuotesBehavior(SqlJsonQuotesBehavior node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Identifiers 392 to 395 are the four JSON_TABLE column definition kinds: formatted,
		/// nested, ordinality and regular, each routed to the matching JsonTableColumnDefinition
		/// hook.
		/// </summary>
		[DelegateRequest(392, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitJsonTableFormattedColumnDefinition(SqlJsonTableFormattedColumnDefinition node, TContext ctx)
		{
			// A single override of VisitJsonTableColumnDefinition therefore covers all four column
			// kinds; override this method to give formatted columns their own handling first.
			VisitJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(392, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenJsonTableFormattedColumnDefinition(SqlJsonTableFormattedColumnDefinition node, TContext ctx)
		{
			BeforeChildrenJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(392, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenJsonTableFormattedColumnDefinition(SqlJsonTableFormattedColumnDefinition node, TContext ctx)
		{
			AfterChildrenJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(392, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeJsonTableFormattedColumnDefinition(SqlJsonTableFormattedColumnDefinition node, TContext ctx)
		{
			EnterNodeJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(392, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeJsonTableFormattedColumnDefinition(SqlJsonTableFormattedColumnDefinition node, TContext ctx)
		{
			ExitNodeJsonTableColumnDefinition(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Nested column groups are routed the same way as single column definitions, so category
		/// code must accept a node that holds further column definitions beneath it.
		/// </summary>
		[DelegateRequest(393, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitJsonTableNestedColumns(SqlJsonTableNestedColumns node, TContext ctx)
		{
			// Visiting the nested node does not visit its inner columns in this method; it only
			// forwards this one node to the category hook.
			VisitJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(393, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenJsonTableNestedColumns(SqlJsonTableNestedColumns node, TContext ctx)
		{
			BeforeChildrenJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(393, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenJsonTableNestedColumns(SqlJsonTableNestedColumns node, TContext ctx)
		{
			AfterChildrenJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(393, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeJsonTableNestedColumns(SqlJsonTableNestedColumns node, TContext ctx)
		{
			EnterNodeJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(393, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeJsonTableNestedColumns(SqlJsonTableNestedColumns node, TContext ctx)
		{
			ExitNodeJsonTableColumnDefinition(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Identifier 394 is the ordinality column, a JSON_TABLE column that numbers rows; it has
		/// no handling of its own and goes to the column-definition hooks.
		/// </summary>
		[DelegateRequest(394, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitJsonTableOrdinalityColumnDefinition(SqlJsonTableOrdinalityColumnDefinition node, TContext ctx)
		{
			VisitJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(394, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenJsonTableOrdinalityColumnDefinition(SqlJsonTableOrdinalityColumnDefinition node, TContext ctx)
		{
			BeforeChildrenJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(394, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenJsonTableOrdinalityColumnDefinition(SqlJsonTableOrdinalityColumnDefinition node, TContext ctx)
		{
			AfterChildrenJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(394, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeJsonTableOrdinalityColumnDefinition(SqlJsonTableOrdinalityColumnDefinition node, TContext ctx)
		{
			EnterNodeJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(394, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeJsonTableOrdinalityColumnDefinition(SqlJsonTableOrdinalityColumnDefinition node, TContext ctx)
		{
			ExitNodeJsonTableColumnDefinition(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Identifier 395 is the regular JSON_TABLE column, routed like its three sibling kinds so
		/// that column code handles all four uniformly unless a specific hook is overridden.
		/// </summary>
		[DelegateRequest(395, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitJsonTableRegularColumnDefinition(SqlJsonTableRegularColumnDefinition node, TContext ctx)
		{
			VisitJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(395, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenJsonTableRegularColumnDefinition(SqlJsonTableRegularColumnDefinition node, TContext ctx)
		{
			BeforeChildrenJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(395, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenJsonTableRegularColumnDefinition(SqlJsonTableRegularColumnDefinition node, TContext ctx)
		{
			AfterChildrenJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(395, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeJsonTableRegularColumnDefinition(SqlJsonTableRegularColumnDefinition node, TContext ctx)
		{
			EnterNodeJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(395, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeJsonTableRegularColumnDefinition(SqlJsonTableRegularColumnDefinition node, TContext ctx)
		{
			// This is the last of the four ExitNode forwards into
			// ExitNodeJsonTableColumnDefinition, which is reached for all four column kinds.
			ExitNodeJsonTableColumnDefinition(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Identifiers 396 and 397 are the two array-wrapper forms, with and without a wrapper, and
		/// both go to the WrapperBehavior hooks for every phase.
		/// </summary>
		[DelegateRequest(396, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitWithConditionalUnconditionalArray(SqlWithConditionalUnconditionalArray node, TContext ctx)
		{
			// Overriding VisitWrapperBehavior handles both array-wrapper forms at once; this
			// method exists so the conditional or unconditional form can be treated separately.
			VisitWrapperBehavior(node, ctx);
		}
		
		[DelegateRequest(396, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWithConditionalUnconditionalArray(SqlWithConditionalUnconditionalArray node, TContext ctx)
		{
			BeforeChildrenWrapperBehavior(node, ctx);
		}
		
		[DelegateRequest(396, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWithConditionalUnconditionalArray(SqlWithConditionalUnconditionalArray node, TContext ctx)
		{
			AfterChildrenWrapperBehavior(node, ctx);
		}
		
		[DelegateRequest(396, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWithConditionalUnconditionalArray(SqlWithConditionalUnconditionalArray node, TContext ctx)
		{
			EnterNodeWrapperBehavior(node, ctx);
		}
		
		[DelegateRequest(396, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWithConditionalUnconditionalArray(SqlWithConditionalUnconditionalArray node, TContext ctx)
		{
			ExitNodeWrapperBehavior(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Identifier 397 is the without-array form; routing it to the same category as 396 means
		/// category code must tell the two apart by node type if the output differs.
		/// </summary>
		[DelegateRequest(397, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitWithoutArray(SqlWithoutArray node, TContext ctx)
		{
			VisitWrapperBehavior(node, ctx);
		}
		
		[DelegateRequest(397, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWithoutArray(SqlWithoutArray node, TContext ctx)
		{
			BeforeChildrenWrapperBehavior(node, ctx);
		}
		
		[DelegateRequest(397, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWithoutArray(SqlWithoutArray node, TContext ctx)
		{
			AfterChildrenWrapperBehavior(node, ctx);
		}
		
		[DelegateRequest(397, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWithoutArray(SqlWithoutArray node, TContext ctx)
		{
			EnterNodeWrapperBehavior(node, ctx);
		}
		
		[DelegateRequest(397, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWithoutArray(SqlWithoutArray node, TContext ctx)
		{
			ExitNodeWrapperBehavior(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Identifier 398 is a behavior given by a default expression and 399 is the empty-array
		/// behavior; both go to JsonTableBehaviorStart, so shared behavior-clause handling lives
		/// there.
		/// </summary>
		[DelegateRequest(398, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitDefaultExprBehavior(SqlDefaultExprBehavior node, TContext ctx)
		{
			// A subclass needing the default expression itself can override this method and read
			// it from the node before or instead of calling base.
			VisitJsonTableBehaviorStart(node, ctx);
		}
		
		[DelegateRequest(398, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDefaultExprBehavior(SqlDefaultExprBehavior node, TContext ctx)
		{
			BeforeChildrenJsonTableBehaviorStart(node, ctx);
		}
		
		[DelegateRequest(398, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDefaultExprBehavior(SqlDefaultExprBehavior node, TContext ctx)
		{
			AfterChildrenJsonTableBehaviorStart(node, ctx);
		}
		
		[DelegateRequest(398, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDefaultExprBehavior(SqlDefaultExprBehavior node, TContext ctx)
		{
			EnterNodeJsonTableBehaviorStart(node, ctx);
		}
		
		[DelegateRequest(398, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDefaultExprBehavior(SqlDefaultExprBehavior node, TContext ctx)
		{
			ExitNodeJsonTableBehaviorStart(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// The empty-array behavior uses the same JsonTableBehaviorStart category as the
		/// default-expression behavior, so one override there affects both.
		/// </summary>
		[DelegateRequest(399, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitEmptyArrayBehavior(SqlEmptyArrayBehavior node, TContext ctx)
		{
			VisitJsonTableBehaviorStart(node, ctx);
		}
		
		[DelegateRequest(399, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenEmptyArrayBehavior(SqlEmptyArrayBehavior node, TContext ctx)
		{
			BeforeChildrenJsonTableBehaviorStart(node, ctx);
		}
		
		[DelegateRequest(399, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenEmptyArrayBehavior(SqlEmptyArrayBehavior node, TContext ctx)
		{
			// After the node's children are processed, control passes to
			// AfterChildrenJsonTableBehaviorStart with the unchanged node and context.
			AfterChildrenJsonTableBehaviorStart(node, ctx);
		}
	}
}
