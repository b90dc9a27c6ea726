/*
 * Extends the pre-conversion assessment context for T-SQL with a stack of nested statement
 * categories and with JSON file scope tracking. A category is pushed on entering a statement and
 * the same category is popped on leaving it. IsInsideDml and IsInsideDdl look only at the top of
 * the stack. The visitor's start and end events go to a tracker, so each node is entered and
 * exited in walk order. BeginJsonFileScope and EndJsonFileScope bracket a select body as a view's
 * JSON body.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using static Miberia.Snow.Common.PreConversionAssessment.NestedStatementCategories;

namespace Miberia.Snow.TSqlToSnow;

public class TSqlPreConversionAssessmentContext : Common.PreConversionAssessmentContext
{
	private readonly TSqlJsonFileScopeTracker jsonFileScopeTracker = new();
		private Stack<NestedStatementCategories> NestedStatementCategoriesStack { get; set; } = new();

		public TSqlPreConversionAssessmentContext(AstSourceBuilder sourceBuilder, IAnsiSymbolResolver symbolResolver, ExceptionHandler exceptionHandler = null) : base(sourceBuilder, symbolResolver, exceptionHandler) { }

		/// <summary>
		/// An empty stack yields false instead of letting Peek throw.
		/// </summary>
		public bool IsInsideDml => NestedStatementCategoriesStack.Count > 0 ? NestedStatementCategoriesStack.Peek().Equals(NestedStatementCategories.DML) : false;

		public bool IsInsideDdl => NestedStatementCategoriesStack.Count > 0 ? NestedStatementCategoriesStack.Peek().Equals(NestedStatementCategories.DDL) : false;

		public int NestedTransactionsCount { get; set; }

		public bool HasNestedTransactions { get; set; } = false;

		public TSqlBeginTransaction ParentTransaction { get; set; }

		public void Push(NestedStatementCategories category) => NestedStatementCategoriesStack.Push(category);

		public void Pop(NestedStatementCategories category)
		{
			// Peek on an empty stack throws InvalidOperationException, so a Pop with no earlier
			// Push fails before any category check. A mismatched category throws a message naming
			// both categories.
			if (!NestedStatementCategoriesStack.Peek().Equals(category))
			{ 
				throw new System.InvalidOperationException($"Nested Statement Categories out of sync. Expected a {category}, but found {NestedStatementCategoriesStack.Peek()}.");
			}
								
			NestedStatementCategoriesStack.Pop();
		}

		/// <summary>
		/// Record a json_query/json_value select as the body of <paramref name="view"/>.
		/// </summary>
		public void BeginJsonFileScope(SqlSelectBody select, string view) => jsonFileScopeTracker.Begin(select, view);

		/// <summary>Close the scope at its body select and return the captured scope.</summary>
		public TSqlJsonFileScope EndJsonFileScope(SqlSelectBody select) => jsonFileScopeTracker.End(select);

		protected override void SetupVisitor(IDelegatorVisitor<IAst> visitor)
		{
			var events = (IDelegatorVisitorWithEvents<IAst, ScopeAwareContext>)visitor;
			events.StartVisitEvent += EnterJsonFileScopeNodeEvent;
			events.EndVisitEvent += ExitJsonFileScopeNodeEvent;
			// Handlers are attached before base setup. UnsetVisitor detaches the same two
			// handlers, so a reused visitor does not forward each event twice.
			base.SetupVisitor(visitor);
		}

		protected override void UnsetVisitor(IDelegatorVisitor<IAst> visitor)
		{
			var events = (IDelegatorVisitorWithEvents<IAst, ScopeAwareContext>)visitor;
			events.StartVisitEvent -= EnterJsonFileScopeNodeEvent;
			events.EndVisitEvent -= ExitJsonFileScopeNodeEvent;
			base.UnsetVisitor(visitor);
		}

		private void EnterJsonFileScopeNodeEvent(IAst node, ScopeAwareContext context) => jsonFileScopeTracker.Enter(node);

		private void ExitJsonFileScopeNodeEvent(IAst node, ScopeAwareContext context) => jsonFileScopeTracker.Exit(node);
}
