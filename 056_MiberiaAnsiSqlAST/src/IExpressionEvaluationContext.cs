/*
 * Supplies the operations an expression evaluator combines results with. Names and literals become
 * leaf results; concatenation, CASE branches, casts and unary plus build new results; Unresolvable
 * stands for any value that cannot be worked out.
 */
using System.Collections.Generic;

namespace Miberia.AnsiSql.AST
{
	public interface IExpressionEvaluationContext
	{
		IExpressionEvalResult ResolveName(ISqlName name);
		IExpressionEvalResult FromLiteral(string value);
		IExpressionEvalResult Concat(IExpressionEvalResult left, IExpressionEvalResult right);
		IExpressionEvalResult CaseResult(IList<IExpressionEvalResult> branchResults);
		IExpressionEvalResult Cast(IExpressionEvalResult inner, SqlType targetType);
		IExpressionEvalResult Positive(SqlPositive node, IExpressionEvalResult operand);
		IExpressionEvalResult Unresolvable();
		/// <summary>True when additive concatenation of string literals should collapse to one literal.</summary>
		bool PlusWithStringLiteralBuildsString { get; }
		/// Default returns Unresolvable.
		IExpressionEvalResult Replace(ISqlName subject, string searchLiteral, string replacementLiteral) => Unresolvable();
	}
}
