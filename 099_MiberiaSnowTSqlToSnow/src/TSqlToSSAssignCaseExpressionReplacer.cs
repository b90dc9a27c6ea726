using System;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using Miberia.Snow.Common;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.Snow.Common.Delegates.DynamicSqlAnalysis;

namespace Miberia.Snow.TSqlToSnow
{
	/// <summary>
	/// Turns an assignment whose value is a CASE expression into a CASE statement with one
	/// assignment per branch.
	/// </summary>
	public class TSqlToSSAssignCaseExpressionReplacer
	{
		static readonly TSqlToSSAssignCaseExpressionReplacer InstanceValue = new TSqlToSSAssignCaseExpressionReplacer();
		static readonly SqlEmit Sql = SqlEmit.Instance;
		static readonly SfEmit Sf = SfEmit.Instance;

		public static TSqlToSSAssignCaseExpressionReplacer Instance => InstanceValue;

		/// <summary>
		/// This method build the case statement that will substitute the variable assignation 
		/// containing a case expression.
		/// </summary>
		/// <param name="node">The variable assign statement node containing the case expression.</param>
		public SqlCaseStatement ConvertFromCaseExpressionToCaseStatement(SqlCaseExpr node, SqlName variableToAssign, TSqlToSnowContext context)
		{
			// Set while the branches are built so nested conversions can see they are inside a
			// CASE statement; it is reset to false afterwards, not restored to its earlier value.
			context.IsInsideCaseStatement = true;

			var whenStatements = BuildWhenStatementsWithSetEquivalent(node.CaseOption, variableToAssign, context);
			var elseStatement = BuildElseStatementWithSetEquivalent(node.CaseOption, variableToAssign, context);
			// A simple CASE keeps its operand in parentheses; a searched CASE has none and passes
			// null.
			SqlExpr expression = node.Expr.HasValue? Sql.ParenthesizedExpr(new List<SqlExpr> { node.Expr.Value }) : null;

			context.IsInsideCaseStatement = false;
			return Sql.CaseStatement(expression, whenStatements, elseStatement);

		}

		/// <summary>
		/// This function build the sequence of when statement with the Set statement equivalent performed in the scrip.
		/// </summary>
		/// <param name="optionCases">The option part of the case expression.</param>
		/// <param name="variableToAssign">The variables that will be assigned at the set step.</param>
		/// <returns>Return the sequence of sfCaseWhenStatement from the options parts of the case expression and the Set equivalents.</returns>
		private Sequence<SqlCaseWhenStatement> BuildWhenStatementsWithSetEquivalent(Sequence<SqlCaseOption> optionCases, SqlName variableToAssign, TSqlToSnowContext context)
		{
			// Conditions and assignments are collected by two separate passes over the same WHEN
			// options, so index i in both lists refers to the same branch.
			var conditions = ExtractWhenCasesConditionalExpressions(optionCases);
			var valuesToAssign = BuildWhenCasesResultExpressions(optionCases, variableToAssign, context);
			var statements = new List<SqlCaseWhenStatement>();
			// On a count mismatch no WHEN branches are emitted at all rather than pairing them
			// wrongly.
			if (conditions.Count != valuesToAssign.Count)
			{
				return statements;
			}
			for (var index = 0; index < conditions.Count; index++)
			{
				// Each WHEN gets a one-element condition list, e.g. WHEN a > 1 becomes a sequence
				// holding only a > 1.
				var seqBuilder = new SequenceBuilder<SqlExpr, SqlComma>();
				seqBuilder.Add(conditions[index]);
				statements.Add(
					Sql.CaseWhenStatement(
						seqBuilder.Build(), 
						Sequence.Create<ISqlStatement>(Sf.Stat(valuesToAssign[index], true))
						)
					);
			}
			return statements;
		}

		/// <summary>
		/// ELSE options are skipped here; they are handled by BuildElseStatementWithSetEquivalent.
		/// </summary>
		private List<SqlExpr> ExtractWhenCasesConditionalExpressions(Sequence<SqlCaseOption> optionCases)
		{
			var optionConditions = new List<SqlExpr>();
			foreach (var optionCase in optionCases)
			{
				if (optionCase is SqlCaseWhen when)
				{
					optionConditions.Add(when.Condition);
				}
			}
			return optionConditions;
		}

		/// <summary>
		/// This function build the expression part of the when statements.
		/// </summary>
		/// <param name="optionCases">The option part of the case expression.</param>
		/// <param name="variableToAssign">The variables that will be assigned at the set step.</param>
		/// <returns>Return the sequence of ISqlStatements from the options parts.</returns>
		private List<SfAssignStat> BuildWhenCasesResultExpressions(Sequence<SqlCaseOption> optionCases, SqlName variableToAssign, TSqlToSnowContext context)
		{
			var optionStatements = new List<SfAssignStat>();
			foreach (var optionCase in optionCases)
			{
				if (optionCase is SqlCaseWhen when)
				{
					var transformedExpression = TransformEmbeddedExpression(variableToAssign, when.Expr, context);
					optionStatements.Add(Sf.AssignStat(variableToAssign, transformedExpression));
				}
			}
			return optionStatements;
		}

		/// <summary>
		/// This function check if there is an additional expression within the else statement, and if it exists,
		/// it builds the Set statemtn equivalent of the script.
		/// </summary>
		/// <param name="caseOption">The option part of the case expression.</param>
		/// <param name="variableToAssign">The variables that will be assigned at the set step.</param>
		/// <returns>Returns the case else statement equivalent of the script.</returns>
		private SqlCaseElseStatement BuildElseStatementWithSetEquivalent(Sequence<SqlCaseOption> caseOption, SqlName variableToAssign, TSqlToSnowContext context)
		{
			// Only the last option is checked, so an ELSE is recognised only in final position;
			// without one, null means the statement has no ELSE branch.
			if (caseOption.Last is SqlCaseElse optionCase)
			{
				var elseSfExpression = TransformEmbeddedExpression(variableToAssign, optionCase.Expr, context);
				var statements = Sql.CaseElseStatement(new List<ISqlStatement> { Sf.Stat(Sf.AssignStat(variableToAssign, elseSfExpression), true) });
				return statements;
			}
			return null;
		}

		/// <summary>
		/// This function transform the expression string into a sfExpression, if the expression indeed
		/// correspond to a string expression, and register that this variable will be used in the dynamic sql
		/// sfexpression build.
		/// </summary>
		/// <param name="variableName">The name of the variable being used, especially if it is used in the dynamic sql.</param>
		/// <param name="expression">The expression being tested.</param>
		private SqlExpr TransformEmbeddedExpression(SqlName variableName, SqlExpr expression, TSqlToSnowContext context)
		{
			// The variable is recorded after either path, so later dynamic SQL handling knows
			// whether its value was converted.
			var variableStr = variableName.GetName();

			// When the newer analyzer covers this expression, it is returned unchanged but still
			// registered as transformed.
			if (DynamicSqlAnalyzerCoverage.ShouldSkipLegacyEmbeddedTransform(expression, context))
			{
				DynamicSqlTransformationHelper<CollectDynamicTSqlInfoContext>.RegisterExecuteVariableInContext(variableStr, context, true);
				return expression;
			}

			var embeddedStatementTransformer = new TSqlEmbeddedTransformer<TSqlToSnowContext>(context);
			// Rewrites a string that holds executable SQL; embeddedExpression is what gets
			// assigned whatever the returned flag says.
			var wasTransformed =
				DynamicTSqlTransformationHelper.TransformExecutedStringExpression(expression, context, embeddedStatementTransformer, out SqlExpr embeddedExpression);

			DynamicSqlTransformationHelper<CollectDynamicTSqlInfoContext>.RegisterExecuteVariableInContext(variableStr, context, wasTransformed);
			return embeddedExpression;
		}
	}
}
