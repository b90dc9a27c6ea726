/*
 * Handles CREATE FUNCTION nodes and, for inline table-valued functions, walks the single RETURN
 * subquery down to its select bodies and marks them, so the select-body rule in this document can
 * type their columns. A function counts as inline table-valued either when the symbol resolver
 * says so or when it has the RETURNS TABLE shape with exactly one statement, and each case gets a
 * different mark. Only the resolved case opens ctx.FunctionColumns on entry. The select-body rule
 * fills it, and on exit it is copied onto the node and reset. Routine-scoped names are cleared on
 * both entry and exit.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class TSqlInlineTableValuedFunctionPreprocess : BaseSearchAstDelegate<SqlCreateFunction, TSqlPreProcessContext>
	{
		/// <summary>
		/// Imported with AllowDefault, so it can be null, which is why the call that uses it goes
		/// through ?..
		/// </summary>
		private readonly IFunctionPatternRecognition AssessmentFunctionCollector;

		public override PriorityLevel SCPriority => PriorityLevel.Normal;

		[ImportingConstructor]
		public TSqlInlineTableValuedFunctionPreprocess(
			[Import("FunctionCollectorContract", typeof(IFunctionPatternRecognition), AllowDefault = true)]
				IFunctionPatternRecognition assessmentFunctionCollector)
		{
			AssessmentFunctionCollector = assessmentFunctionCollector;
		}

		protected override void EnterNodeLogic(SqlCreateFunction node, TSqlPreProcessContext ctx)
		{
			if (ctx.SymbolResolver.GetSymbol<IInlineTableValuedFunction>(node) != null)
			{
				// A fresh dictionary for each resolved function keeps column types from an earlier
				// function out of this one; keys are 1-based select-list positions.
				ctx.FunctionColumns = new Dictionary<int, SqlSymbolType>();
				ProcessInlineTableValuedFunction(node, body => body.MarkExpressionAsTableValuedSelect(ctx.ItemInstance));
			}
			else if (IsInlineTableValuedFunctionShape(node))
			{
				// This shape-only path leaves FunctionColumns untouched, so ExitNode marks no
				// columns to cast for it.
				ProcessInlineTableValuedFunction(node, body => body.MarkAsUnresolvedInlineFunctionSelect(ctx.ItemInstance));
			}

			RegisterTableValuedFunction(node, ctx);
			// Cleared before the base call so names from an earlier routine are not seen while
			// this function is processed.
			ctx.ClearRoutineScopedNames();
			base.EnterNodeLogic(node, ctx);
		}

		protected override void ExitNode(SqlCreateFunction node, TSqlPreProcessContext ctx)
		{
			if (ctx.FunctionColumns != null)
			{
				// A copy is passed so that resetting the context field afterwards does not affect
				// what is stored on the node.
				node.MarkFunctionColumnsToCast(new Dictionary<int, SqlSymbolType>(ctx.FunctionColumns), ctx.ItemInstance);
				ctx.FunctionColumns = null;
			}
			ctx.ClearRoutineScopedNames();
			base.ExitNode(node, ctx);
		}

		private static void ProcessInlineTableValuedFunction(
			SqlCreateFunction node,
			System.Action<TSqlSelectBody> mark)
		{
			if (node.Body.Value is not TSqlRoutineBody routineBody)
			{
				return;
			}

			var statements = routineBody.Statements;
			// Only the first statement is examined, and it must be a RETURN; otherwise nothing is
			// marked.
			if (statements.Count == 0 || statements[0] is not TSqlStat singleStat || singleStat.Stat is not SqlReturnStatement returnStatement)
			{
				return;
			}

			// A RETURN whose value is not a subquery leaves every select body unmarked.
			if (returnStatement.ReturnValue.Value is SqlSubQuery subQuery)
			{
				MarkTableValuedSelectBodies(subQuery.QueryExpression, mark);
			}
		}

		/// <summary>
		/// Recurses through CTE, parenthesized and nested wrappers and both sides of set
		/// operations, so SELECT a UNION SELECT b marks both bodies; select bodies that are not
		/// TSqlSelectBody are skipped.
		/// </summary>
		private static void MarkTableValuedSelectBodies(ISqlStatement statement, System.Action<TSqlSelectBody> mark)
		{
			if (statement is SqlWithCte withCte)
			{
				MarkTableValuedSelectBodies(withCte.Statement, mark);
			}
			else if (statement is TSqlParenthesizedSelect parenthesizedSelect)
			{
				MarkTableValuedSelectBodies(parenthesizedSelect.SetQuery, mark);
			}
			else if (statement is SqlNestedQuery nestedQuery)
			{
				MarkTableValuedSelectBodies(nestedQuery.Select, mark);
			}
			else if (statement is SqlSelect select && select.SelectBody is TSqlSelectBody selectBody)
			{
				mark(selectBody);
			}
			else if (statement is SqlSetOperation setOperation)
			{
				MarkTableValuedSelectBodies(setOperation.Left, mark);
				foreach (var part in setOperation.Parts.OfType<SqlSetOperationPart>())
				{
					MarkTableValuedSelectBodies(part.Query, mark);
				}
			}
		}

		private static bool IsInlineTableValuedFunctionShape(SqlCreateFunction node)
		{
			// RETURNS TABLE with no column definitions and a body of exactly one statement.
			return node.ReturnsClause.Value?.ReturnsType is TSqlReturnsTableType returnsTable
				&& !returnsTable.TableElementList.HasValue
				&& node.Body.Value is TSqlRoutineBody routineBody
				&& routineBody.Statements != null
				&& routineBody.Statements.Count == 1;
		}

		private void RegisterTableValuedFunction(SqlCreateFunction node, TSqlPreProcessContext ctx)
		{
			if (ctx.SymbolResolver.GetSymbol<ITableValuedFunction>(node) != null)
			{
				// Reported with an empty string and the key FunctionTableValuedLoc, only when the
				// node resolves as ITableValuedFunction.
				AssessmentFunctionCollector?.AddAssessmentInformation(node, ctx.CurrentFileLocator, "", "FunctionTableValuedLoc");
			}
		}
	}
}
