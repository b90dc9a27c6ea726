/*
 * A variable reference whose value is to be rendered with a search text replaced; overriding
 * Accept routes it to the visitor's replace-aware method, and the comparer treats it as distinct
 * from a plain reference.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.DynamicSql.Analysis;

public class ReplacedVariableRefSegment(string variableName, IExpressionEvalResult state, int originAssignmentId, string searchText, string replacementText)
    : VariableRefSegment(variableName, state, originAssignmentId)
{
    public string SearchText { get; } = searchText;
    public string ReplacementText { get; } = replacementText;

    public override void Accept(IDynamicSqlSegmentVisitor visitor)
    {
        visitor.VisitReplacedVariableRef(VariableName, State, SearchText, ReplacementText);
    }
}
