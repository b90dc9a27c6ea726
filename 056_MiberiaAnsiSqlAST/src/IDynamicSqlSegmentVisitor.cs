/*
 * Receives the pieces of a dynamic SQL string in order: literal text, and variable references with
 * their evaluated state, optionally after a textual replace.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
	public interface IDynamicSqlSegmentVisitor
	{
		void VisitLiteral(string text);
		void VisitVariableRef(string variableName, IExpressionEvalResult state);
		/// Default forwards to VisitVariableRef.
		void VisitReplacedVariableRef(string variableName, IExpressionEvalResult state, string searchText, string replacementText) => VisitVariableRef(variableName, state);
	}
}
