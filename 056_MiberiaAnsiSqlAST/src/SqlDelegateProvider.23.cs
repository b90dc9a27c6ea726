using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// All hooks for SqlInsertColumnList share request id 382. The filter picks which hook is
		/// dispatched: before-children, after-children, enter or exit. Changing the id on one hook
		/// but not on the others splits this node kind across two dispatch entries.
		/// </summary>
		[DelegateRequest(idx = 382, filter = Zenletia.Common.Visitor.VisitorRequest.VisitBeforeChildrenSection)]
		protected virtual void BeforeChildrenInsertColumnList(SqlInsertColumnList node, TContext ctx)
		{
			// Forwarding to the Compound hook means an override of BeforeChildrenCompound also
			// runs for insert column lists. Overriding this method stops that, unless the override
			// calls base.
			BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(idx = 382, filter = Zenletia.Common.Visitor.VisitorRequest.VisitAfterChildrenSection)]
		protected virtual void AfterChildrenInsertColumnList(SqlInsertColumnList node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(idx = 382, filter = Zenletia.Common.Visitor.VisitorRequest.EnterSection)]
		protected virtual void EnterNodeInsertColumnList(SqlInsertColumnList node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequest(idx = 382, filter = Zenletia.Common.Visitor.VisitorRequest.ExitSection)]
		protected virtual void ExitNodeInsertColumnList(SqlInsertColumnList node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Request id 383 is unique to SqlInsertIntoBody. Reusing an id already taken by another
		/// node kind would make both kinds resolve to the same slot.
		/// </summary>
		[DelegateRequest(idx = 383, filter = Zenletia.Common.Visitor.VisitorRequest.VisitSection)]
		protected virtual void VisitInsertIntoBody(SqlInsertIntoBody node, TContext ctx)
		{
			// SqlInsertIntoBody is handled as an insert statement body by default. Logic written
			// for VisitInsertStatementBody therefore also reaches this node.
			VisitInsertStatementBody(node, ctx);
		}
		
		[DelegateRequest(idx = 383, filter = Zenletia.Common.Visitor.VisitorRequest.VisitBeforeChildrenSection)]
		protected virtual void BeforeChildrenInsertIntoBody(SqlInsertIntoBody node, TContext ctx)
		{
			BeforeChildrenInsertStatementBody(node, ctx);
		}
		
		[DelegateRequest(idx = 383, filter = Zenletia.Common.Visitor.VisitorRequest.VisitAfterChildrenSection)]
		protected virtual void AfterChildrenInsertIntoBody(SqlInsertIntoBody node, TContext ctx)
		{
			AfterChildrenInsertStatementBody(node, ctx);
		}
		
		[DelegateRequest(idx = 383, filter = Zenletia.Common.Visitor.VisitorRequest.EnterSection)]
		protected virtual void EnterNodeInsertIntoBody(SqlInsertIntoBody node, TContext ctx)
		{
			EnterNodeInsertStatementBody(node, ctx);
		}
		
		[DelegateRequest(idx = 383, filter = Zenletia.Common.Visitor.VisitorRequest.ExitSection)]
		protected virtual void ExitNodeInsertIntoBody(SqlInsertIntoBody node, TContext ctx)
		{
			ExitNodeInsertStatementBody(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Request id 384 covers the five SqlInsertionTargetName hooks. Each hook forwards to the
		/// matching SqlInsertionTarget hook, so parent-level handling applies unless a hook is
		/// overridden here.
		/// </summary>
		[DelegateRequest(idx = 384, filter = Zenletia.Common.Visitor.VisitorRequest.VisitSection)]
		protected virtual void VisitInsertionTargetName(SqlInsertionTargetName node, TContext ctx)
		{
			VisitInsertionTarget(node, ctx);
		}
		
		[DelegateRequest(idx = 384, filter = Zenletia.Common.Visitor.VisitorRequest.VisitBeforeChildrenSection)]
		protected virtual void BeforeChildrenInsertionTargetName(SqlInsertionTargetName node, TContext ctx)
		{
			BeforeChildrenInsertionTarget(node, ctx);
		}
		
		[DelegateRequest(idx = 384, filter = Zenletia.Common.Visitor.VisitorRequest.VisitAfterChildrenSection)]
		protected virtual void AfterChildrenInsertionTargetName(SqlInsertionTargetName node, TContext ctx)
		{
			AfterChildrenInsertionTarget(node, ctx);
		}
		
		[DelegateRequest(idx = 384, filter = Zenletia.Common.Visitor.VisitorRequest.EnterSection)]
		protected virtual void EnterNodeInsertionTargetName(SqlInsertionTargetName node, TContext ctx)
		{
			EnterNodeInsertionTarget(node, ctx);
		}
		
		[DelegateRequest(idx = 384, filter = Zenletia.Common.Visitor.VisitorRequest.ExitSection)]
		protected virtual void ExitNodeInsertionTargetName(SqlInsertionTargetName node, TContext ctx)
		{
			ExitNodeInsertionTarget(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Request id 385. The insert start keyword forwards to the insert statement start hooks,
		/// so a keyword-only rewrite belongs in an override at this level.
		/// </summary>
		[DelegateRequest(idx = 385, filter = Zenletia.Common.Visitor.VisitorRequest.VisitSection)]
		protected virtual void VisitInsertStartKeyword(SqlInsertStartKeyword node, TContext ctx)
		{
			VisitInsertStatementStart(node, ctx);
		}
		
		[DelegateRequest(idx = 385, filter = Zenletia.Common.Visitor.VisitorRequest.VisitBeforeChildrenSection)]
		protected virtual void BeforeChildrenInsertStartKeyword(SqlInsertStartKeyword node, TContext ctx)
		{
			BeforeChildrenInsertStatementStart(node, ctx);
		}
		
		[DelegateRequest(idx = 385, filter = Zenletia.Common.Visitor.VisitorRequest.VisitAfterChildrenSection)]
		protected virtual void AfterChildrenInsertStartKeyword(SqlInsertStartKeyword node, TContext ctx)
		{
			AfterChildrenInsertStatementStart(node, ctx);
		}
		
		[DelegateRequest(idx = 385, filter = Zenletia.Common.Visitor.VisitorRequest.EnterSection)]
		protected virtual void EnterNodeInsertStartKeyword(SqlInsertStartKeyword node, TContext ctx)
		{
			EnterNodeInsertStatementStart(node, ctx);
		}
		
		[DelegateRequest(idx = 385, filter = Zenletia.Common.Visitor.VisitorRequest.ExitSection)]
		protected virtual void ExitNodeInsertStartKeyword(SqlInsertStartKeyword node, TContext ctx)
		{
			ExitNodeInsertStatementStart(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Request id 386. The insert statement forwards to the data manipulation language hooks.
		/// An override there sees every insert statement whose hook here is not overridden.
		/// </summary>
		[DelegateRequest(idx = 386, filter = Zenletia.Common.Visitor.VisitorRequest.VisitSection)]
		protected virtual void VisitInsertStatement(SqlInsertStatement node, TContext ctx)
		{
			// Overriding this without calling base hides the statement from any shared DML visit
			// logic.
			VisitDataManipulationLanguage(node, ctx);
		}
		
		[DelegateRequest(idx = 386, filter = Zenletia.Common.Visitor.VisitorRequest.VisitBeforeChildrenSection)]
		protected virtual void BeforeChildrenInsertStatement(SqlInsertStatement node, TContext ctx)
		{
			BeforeChildrenDataManipulationLanguage(node, ctx);
		}
		
		[DelegateRequest(idx = 386, filter = Zenletia.Common.Visitor.VisitorRequest.VisitAfterChildrenSection)]
		protected virtual void AfterChildrenInsertStatement(SqlInsertStatement node, TContext ctx)
		{
			AfterChildrenDataManipulationLanguage(node, ctx);
		}
		
		[DelegateRequest(idx = 386, filter = Zenletia.Common.Visitor.VisitorRequest.EnterSection)]
		protected virtual void EnterNodeInsertStatement(SqlInsertStatement node, TContext ctx)
		{
			EnterNodeDataManipulationLanguage(node, ctx);
		}
		
		[DelegateRequest(idx = 386, filter = Zenletia.Common.Visitor.VisitorRequest.ExitSection)]
		protected virtual void ExitNodeInsertStatement(SqlInsertStatement node, TContext ctx)
		{
			ExitNodeDataManipulationLanguage(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Ids 387, 388 and 389 are the three value sources of an insert: a constructor, DEFAULT
		/// VALUES and a subquery. By default all three reach the same InsertIntoValues hooks. Code
		/// that must treat them differently has to override the kind-specific methods.
		/// </summary>
		[DelegateRequest(idx = 387, filter = Zenletia.Common.Visitor.VisitorRequest.VisitSection)]
		protected virtual void VisitInsertValuesConstructor(SqlInsertValuesConstructor node, TContext ctx)
		{
			VisitInsertIntoValues(node, ctx);
		}
		
		[DelegateRequest(idx = 387, filter = Zenletia.Common.Visitor.VisitorRequest.VisitBeforeChildrenSection)]
		protected virtual void BeforeChildrenInsertValuesConstructor(SqlInsertValuesConstructor node, TContext ctx)
		{
			BeforeChildrenInsertIntoValues(node, ctx);
		}
		
		[DelegateRequest(idx = 387, filter = Zenletia.Common.Visitor.VisitorRequest.VisitAfterChildrenSection)]
		protected virtual void AfterChildrenInsertValuesConstructor(SqlInsertValuesConstructor node, TContext ctx)
		{
			AfterChildrenInsertIntoValues(node, ctx);
		}
		
		[DelegateRequest(idx = 387, filter = Zenletia.Common.Visitor.VisitorRequest.EnterSection)]
		protected virtual void EnterNodeInsertValuesConstructor(SqlInsertValuesConstructor node, TContext ctx)
		{
			EnterNodeInsertIntoValues(node, ctx);
		}
		
		[DelegateRequest(idx = 387, filter = Zenletia.Common.Visitor.VisitorRequest.ExitSection)]
		protected virtual void ExitNodeInsertValuesConstructor(SqlInsertValuesConstructor node, TContext ctx)
		{
			ExitNodeInsertIntoValues(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Request id 388. Default values forward to InsertIntoValues, the same target as the
		/// constructor and subquery forms.
		/// </summary>
		[DelegateRequest(idx = 388, filter = Zenletia.Common.Visitor.VisitorRequest.VisitSection)]
		protected virtual void VisitInsertValuesDefaultValues(SqlInsertValuesDefaultValues node, TContext ctx)
		{
			VisitInsertIntoValues(node, ctx);
		}
		
		[DelegateRequest(idx = 388, filter = Zenletia.Common.Visitor.VisitorRequest.VisitBeforeChildrenSection)]
		protected virtual void BeforeChildrenInsertValuesDefaultValues(SqlInsertValuesDefaultValues node, TContext ctx)
		{
			BeforeChildrenInsertIntoValues(node, ctx);
		}
		
		[DelegateRequest(idx = 388, filter = Zenletia.Common.Visitor.VisitorRequest.VisitAfterChildrenSection)]
		protected virtual void AfterChildrenInsertValuesDefaultValues(SqlInsertValuesDefaultValues node, TContext ctx)
		{
			AfterChildrenInsertIntoValues(node, ctx);
		}
		
		[DelegateRequest(idx = 388, filter = Zenletia.Common.Visitor.VisitorRequest.EnterSection)]
		protected virtual void EnterNodeInsertValuesDefaultValues(SqlInsertValuesDefaultValues node, TContext ctx)
		{
			EnterNodeInsertIntoValues(node, ctx);
		}
		
		[DelegateRequest(idx = 388, filter = Zenletia.Common.Visitor.VisitorRequest.ExitSection)]
		protected virtual void ExitNodeInsertValuesDefaultValues(SqlInsertValuesDefaultValues node, TContext ctx)
		{
			ExitNodeInsertIntoValues(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Request id 389. A subquery value source forwards to InsertIntoValues like the other
		/// value forms. Its children are still visited through the regular traversal, not from this
		/// hook.
		/// </summary>
		[DelegateRequest(idx = 389, filter = Zenletia.Common.Visitor.VisitorRequest.VisitSection)]
		protected virtual void VisitInsertValuesSubQuery(SqlInsertValuesSubQuery node, TContext ctx)
		{
			VisitInsertIntoValues(node, ctx);
		}
		
		[DelegateRequest(idx = 389, filter = Zenletia.Common.Visitor.VisitorRequest.VisitBeforeChildrenSection)]
		protected virtual void BeforeChildrenInsertValuesSubQuery(SqlInsertValuesSubQuery node, TContext ctx)
		{
			BeforeChildrenInsertIntoValues(node, ctx);
		}
		
		[DelegateRequest(idx = 389, filter = Zenletia.Common.Visitor.VisitorRequest.VisitAfterChildrenSection)]
		protected virtual void AfterChildrenInsertValuesSubQuery(SqlInsertValuesSubQuery node, TContext ctx)
		{
			AfterChildrenInsertIntoValues(node, ctx);
		}
		
		[DelegateRequest(idx = 389, filter = Zenletia.Common.Visitor.VisitorRequest.EnterSection)]
		protected virtual void EnterNodeInsertValuesSubQuery(SqlInsertValuesSubQuery node, TContext ctx)
		{
			EnterNodeInsertIntoValues(node, ctx);
		}
		
		[DelegateRequest(idx = 389, filter = Zenletia.Common.Visitor.VisitorRequest.ExitSection)]
		protected virtual void ExitNodeInsertValuesSubQuery(SqlInsertValuesSubQuery node, TContext ctx)
		{
			ExitNodeInsertIntoValues(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Ids 390 and 391 forward straight to Compound rather than to a JSON-specific parent.
		/// Overriding a JSON table parent hook does not reach these two kinds.
		/// </summary>
		[DelegateRequest(idx = 390, filter = Zenletia.Common.Visitor.VisitorRequest.VisitSection)]
		protected virtual void VisitJsonColumnWrapperBehavior(SqlJsonColumnWrapperBehavior node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		
		[DelegateRequest(idx = 390, filter = Zenletia.Common.Visitor.VisitorRequest.VisitBeforeChildrenSection)]
		protected virtual void BeforeChildrenJsonColumnWrapperBehavior(SqlJsonColumnWrapperBehavior node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(idx = 390, filter = Zenletia.Common.Visitor.VisitorRequest.VisitAfterChildrenSection)]
		protected virtual void AfterChildrenJsonColumnWrapperBehavior(SqlJsonColumnWrapperBehavior node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(idx = 390, filter = Zenletia.Common.Visitor.VisitorRequest.EnterSection)]
		protected virtual void EnterNodeJsonColumnWrapperBehavior(SqlJsonColumnWrapperBehavior node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequest(idx = 390, filter = Zenletia.Common.Visitor.VisitorRequest.ExitSection)]
		protected virtual void ExitNodeJsonColumnWrapperBehavior(SqlJsonColumnWrapperBehavior node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Request id 391. The quotes behavior node, like the wrapper behavior at 390, falls back
		/// to the generic Compound hooks.
		/// </summary>
		[DelegateRequest(idx = 391, filter = Zenletia.Common.Visitor.VisitorRequest.VisitSection)]
		protected virtual void VisitJsonQuotesBehavior(SqlJsonQuotesBehavior node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		
		[DelegateRequest(idx = 391, filter = Zenletia.Common.Visitor.VisitorRequest.VisitBeforeChildrenSection)]
		protected virtual void BeforeChildrenJsonQuotesBehavior(SqlJsonQuotesBehavior node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(idx = 391, filter = Zenletia.Common.Visitor.VisitorRequest.VisitAfterChildrenSection)]
		protected virtual void AfterChildrenJsonQuotesBehavior(SqlJsonQuotesBehavior node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(idx = 391, filter = Zenletia.Common.Visitor.VisitorRequest.EnterSection)]
		protected virtual void EnterNodeJsonQuotesBehavior(SqlJsonQuotesBehavior node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequest(idx = 391, filter = Zenletia.Common.Visitor.VisitorRequest.ExitSection)]
		protected virtual void ExitNodeJsonQuotesBehavior(SqlJsonQuotesBehavior node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Ids 392 to 395 are JSON table column forms: formatted, nested, ordinality and regular.
		/// All of them forward to the JsonTableColumnDefinition hooks, so one override there covers
		/// every column form.
		/// </summary>
		[DelegateRequest(idx = 392, filter = Zenletia.Common.Visitor.VisitorRequest.VisitSection)]
		protected virtual void VisitJsonTableFormattedColumnDefinition(SqlJsonTableFormattedColumnDefinition node, TContext ctx)
		{
			VisitJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(idx = 392, filter = Zenletia.Common.Visitor.VisitorRequest.VisitBeforeChildrenSection)]
		protected virtual void BeforeChildrenJsonTableFormattedColumnDefinition(SqlJsonTableFormattedColumnDefinition node, TContext ctx)
		{
			BeforeChildrenJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(idx = 392, filter = Zenletia.Common.Visitor.VisitorRequest.VisitAfterChildrenSection)]
		protected virtual void AfterChildrenJsonTableFormattedColumnDefinition(SqlJsonTableFormattedColumnDefinition node, TContext ctx)
		{
			AfterChildrenJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(idx = 392, filter = Zenletia.Common.Visitor.VisitorRequest.EnterSection)]
		protected virtual void EnterNodeJsonTableFormattedColumnDefinition(SqlJsonTableFormattedColumnDefinition node, TContext ctx)
		{
			EnterNodeJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(idx = 392, filter = Zenletia.Common.Visitor.VisitorRequest.ExitSection)]
		protected virtual void ExitNodeJsonTableFormattedColumnDefinition(SqlJsonTableFormattedColumnDefinition node, TContext ctx)
		{
			ExitNodeJsonTableColumnDefinition(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Request id 393. Nested columns are dispatched as a column definition too. Logic in
		/// JsonTableColumnDefinition therefore also runs for the nested node, and its inner columns
		/// are visited as children.
		/// </summary>
		[DelegateRequest(idx = 393, filter = Zenletia.Common.Visitor.VisitorRequest.VisitSection)]
		protected virtual void VisitJsonTableNestedColumns(SqlJsonTableNestedColumns node, TContext ctx)
		{
			VisitJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(idx = 393, filter = Zenletia.Common.Visitor.VisitorRequest.VisitBeforeChildrenSection)]
		protected virtual void BeforeChildrenJsonTableNestedColumns(SqlJsonTableNestedColumns node, TContext ctx)
		{
			BeforeChildrenJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(idx = 393, filter = Zenletia.Common.Visitor.VisitorRequest.VisitAfterChildrenSection)]
		protected virtual void AfterChildrenJsonTableNestedColumns(SqlJsonTableNestedColumns node, TContext ctx)
		{
			AfterChildrenJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(idx = 393, filter = Zenletia.Common.Visitor.VisitorRequest.EnterSection)]
		protected virtual void EnterNodeJsonTableNestedColumns(SqlJsonTableNestedColumns node, TContext ctx)
		{
			EnterNodeJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(idx = 393, filter = Zenletia.Common.Visitor.VisitorRequest.ExitSection)]
		protected virtual void ExitNodeJsonTableNestedColumns(SqlJsonTableNestedColumns node, TContext ctx)
		{
			ExitNodeJsonTableColumnDefinition(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Request id 394. The ordinality column forwards to the shared column definition hooks.
		/// </summary>
		[DelegateRequest(idx = 394, filter = Zenletia.Common.Visitor.VisitorRequest.VisitSection)]
		protected virtual void VisitJsonTableOrdinalityColumnDefinition(SqlJsonTableOrdinalityColumnDefinition node, TContext ctx)
		{
			VisitJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(idx = 394, filter = Zenletia.Common.Visitor.VisitorRequest.VisitBeforeChildrenSection)]
		protected virtual void BeforeChildrenJsonTableOrdinalityColumnDefinition(SqlJsonTableOrdinalityColumnDefinition node, TContext ctx)
		{
			BeforeChildrenJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(idx = 394, filter = Zenletia.Common.Visitor.VisitorRequest.VisitAfterChildrenSection)]
		protected virtual void AfterChildrenJsonTableOrdinalityColumnDefinition(SqlJsonTableOrdinalityColumnDefinition node, TContext ctx)
		{
			AfterChildrenJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(idx = 394, filter = Zenletia.Common.Visitor.VisitorRequest.EnterSection)]
		protected virtual void EnterNodeJsonTableOrdinalityColumnDefinition(SqlJsonTableOrdinalityColumnDefinition node, TContext ctx)
		{
			EnterNodeJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(idx = 394, filter = Zenletia.Common.Visitor.VisitorRequest.ExitSection)]
		protected virtual void ExitNodeJsonTableOrdinalityColumnDefinition(SqlJsonTableOrdinalityColumnDefinition node, TContext ctx)
		{
			ExitNodeJsonTableColumnDefinition(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Request id 395. The regular column forwards to the shared column definition hooks.
		/// </summary>
		[DelegateRequest(idx = 395, filter = Zenletia.Common.Visitor.VisitorRequest.VisitSection)]
		protected virtual void VisitJsonTableRegularColumnDefinition(SqlJsonTableRegularColumnDefinition node, TContext ctx)
		{
			VisitJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(idx = 395, filter = Zenletia.Common.Visitor.VisitorRequest.VisitBeforeChildrenSection)]
		protected virtual void BeforeChildrenJsonTableRegularColumnDefinition(SqlJsonTableRegularColumnDefinition node, TContext ctx)
		{
			BeforeChildrenJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(idx = 395, filter = Zenletia.Common.Visitor.VisitorRequest.VisitAfterChildrenSection)]
		protected virtual void AfterChildrenJsonTableRegularColumnDefinition(SqlJsonTableRegularColumnDefinition node, TContext ctx)
		{
			AfterChildrenJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(idx = 395, filter = Zenletia.Common.Visitor.VisitorRequest.EnterSection)]
		protected virtual void EnterNodeJsonTableRegularColumnDefinition(SqlJsonTableRegularColumnDefinition node, TContext ctx)
		{
			EnterNodeJsonTableColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(idx = 395, filter = Zenletia.Common.Visitor.VisitorRequest.ExitSection)]
		protected virtual void ExitNodeJsonTableRegularColumnDefinition(SqlJsonTableRegularColumnDefinition node, TContext ctx)
		{
			ExitNodeJsonTableColumnDefinition(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Ids 396 and 397 both forward to the WrapperBehavior hooks. Those hooks, not Compound,
		/// are where shared handling of the array wrapper choices goes.
		/// </summary>
		[DelegateRequest(idx = 396, filter = Zenletia.Common.Visitor.VisitorRequest.VisitSection)]
		protected virtual void VisitWithConditionalUnconditionalArray(SqlWithConditionalUnconditionalArray node, TContext ctx)
		{
			VisitWrapperBehavior(node, ctx);
		}
		
		[DelegateRequest(idx = 396, filter = Zenletia.Common.Visitor.VisitorRequest.VisitBeforeChildrenSection)]
		protected virtual void BeforeChildrenWithConditionalUnconditionalArray(SqlWithConditionalUnconditionalArray node, TContext ctx)
		{
			BeforeChildrenWrapperBehavior(node, ctx);
		}
		
		[DelegateRequest(idx = 396, filter = Zenletia.Common.Visitor.VisitorRequest.VisitAfterChildrenSection)]
		protected virtual void AfterChildrenWithConditionalUnconditionalArray(SqlWithConditionalUnconditionalArray node, TContext ctx)
		{
			AfterChildrenWrapperBehavior(node, ctx);
		}
		
		[DelegateRequest(idx = 396, filter = Zenletia.Common.Visitor.VisitorRequest.EnterSection)]
		protected virtual void EnterNodeWithConditionalUnconditionalArray(SqlWithConditionalUnconditionalArray node, TContext ctx)
		{
			EnterNodeWrapperBehavior(node, ctx);
		}
		
		[DelegateRequest(idx = 396, filter = Zenletia.Common.Visitor.VisitorRequest.ExitSection)]
		protected virtual void ExitNodeWithConditionalUnconditionalArray(SqlWithConditionalUnconditionalArray node, TContext ctx)
		{
			ExitNodeWrapperBehavior(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Request id 397. SqlWithoutArray shares the WrapperBehavior fallback with id 396.
		/// </summary>
		[DelegateRequest(idx = 397, filter = Zenletia.Common.Visitor.VisitorRequest.VisitSection)]
		protected virtual void VisitWithoutArray(SqlWithoutArray node, TContext ctx)
		{
			VisitWrapperBehavior(node, ctx);
		}
		
		[DelegateRequest(idx = 397, filter = Zenletia.Common.Visitor.VisitorRequest.VisitBeforeChildrenSection)]
		protected virtual void BeforeChildrenWithoutArray(SqlWithoutArray node, TContext ctx)
		{
			BeforeChildrenWrapperBehavior(node, ctx);
		}
		
		[DelegateRequest(idx = 397, filter = Zenletia.Common.Visitor.VisitorRequest.VisitAfterChildrenSection)]
		protected virtual void AfterChildrenWithoutArray(SqlWithoutArray node, TContext ctx)
		{
			AfterChildrenWrapperBehavior(node, ctx);
		}
		
		[DelegateRequest(idx = 397, filter = Zenletia.Common.Visitor.VisitorRequest.EnterSection)]
		protected virtual void EnterNodeWithoutArray(SqlWithoutArray node, TContext ctx)
		{
			EnterNodeWrapperBehavior(node, ctx);
		}
		
		[DelegateRequest(idx = 397, filter = Zenletia.Common.Visitor.VisitorRequest.ExitSection)]
		protected virtual void ExitNodeWithoutArray(SqlWithoutArray node, TContext ctx)
		{
			ExitNodeWrapperBehavior(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Ids 398 and 399 forward to the JsonTableBehaviorStart hooks, which group the JSON table
		/// behavior clauses.
		/// </summary>
		[DelegateRequest(idx = 398, filter = Zenletia.Common.Visitor.VisitorRequest.VisitSection)]
		protected virtual void VisitDefaultExprBehavior(SqlDefaultExprBehavior node, TContext ctx)
		{
			VisitJsonTableBehaviorStart(node, ctx);
		}
		
		[DelegateRequest(idx = 398, filter = Zenletia.Common.Visitor.VisitorRequest.VisitBeforeChildrenSection)]
		protected virtual void BeforeChildrenDefaultExprBehavior(SqlDefaultExprBehavior node, TContext ctx)
		{
			BeforeChildrenJsonTableBehaviorStart(node, ctx);
		}
		
		[DelegateRequest(idx = 398, filter = Zenletia.Common.Visitor.VisitorRequest.VisitAfterChildrenSection)]
		protected virtual void AfterChildrenDefaultExprBehavior(SqlDefaultExprBehavior node, TContext ctx)
		{
			AfterChildrenJsonTableBehaviorStart(node, ctx);
		}
		
		[DelegateRequest(idx = 398, filter = Zenletia.Common.Visitor.VisitorRequest.EnterSection)]
		protected virtual void EnterNodeDefaultExprBehavior(SqlDefaultExprBehavior node, TContext ctx)
		{
			EnterNodeJsonTableBehaviorStart(node, ctx);
		}
		
		[DelegateRequest(idx = 398, filter = Zenletia.Common.Visitor.VisitorRequest.ExitSection)]
		protected virtual void ExitNodeDefaultExprBehavior(SqlDefaultExprBehavior node, TContext ctx)
		{
			ExitNodeJsonTableBehaviorStart(node, ctx);
		}
	}
	
	
	public abstract partial class SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Request id 399. This kind declares visit, before-children and after-children hooks here.
		/// Each of them forwards to JsonTableBehaviorStart.
		/// </summary>
		[DelegateRequest(idx = 399, filter = Zenletia.Common.Visitor.VisitorRequest.VisitSection)]
		protected virtual void VisitEmptyArrayBehavior(SqlEmptyArrayBehavior node, TContext ctx)
		{
			VisitJsonTableBehaviorStart(node, ctx);
		}
		
		[DelegateRequest(idx = 399, filter = Zenletia.Common.Visitor.VisitorRequest.VisitBeforeChildrenSection)]
		protected virtual void BeforeChildrenEmptyArrayBehavior(SqlEmptyArrayBehavior node, TContext ctx)
		{
			BeforeChildrenJsonTableBehaviorStart(node, ctx);
		}
		
		[DelegateRequest(idx = 399, filter = Zenletia.Common.Visitor.VisitorRequest.VisitAfterChildrenSection)]
		protected virtual void AfterChildrenEmptyArrayBehavior(SqlEmptyArrayBehavior node, TContext ctx)
		{
			AfterChildrenJsonTableBehaviorStart(node, ctx);
		}
	}
}
