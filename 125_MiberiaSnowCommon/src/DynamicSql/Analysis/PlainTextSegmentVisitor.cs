/*
 * Renders segments into a shared StringBuilder as plain text, appending literals unchanged.
 */
using Miberia.AnsiSql.AST;
using System;
using System.Text;

namespace Miberia.Snow.Common.DynamicSql.Analysis;

internal sealed class PlainTextSegmentVisitor(StringBuilder sb) : IDynamicSqlSegmentVisitor
{
    public void VisitLiteral(string text) => sb.Append(text);

    public void VisitVariableRef(string variableName, IExpressionEvalResult state)
    {
        // References that are not certain, or have no value, add nothing and leave a gap.
        if (!state.IsCertain() || state.ResolvedValue is null) return;
        sb.Append(state.ResolvedValue);
    }

    public void VisitReplacedVariableRef(string variableName, IExpressionEvalResult state, string searchText, string replacementText)
    {
        if (!state.IsCertain() || state.ResolvedValue is null) return;
        // The replacement is ordinal and case-sensitive, applied to the resolved value.
        sb.Append(state.ResolvedValue.Replace(searchText, replacementText, StringComparison.Ordinal));
    }
}
