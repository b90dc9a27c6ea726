using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using System.ComponentModel.Composition;

namespace Miberia.Snow.AnsiToSnow;

/// <summary>
/// Detects <see cref="SqlSubQuery"/> nodes (scalar sub-query) inside
/// <see cref="SqlColumnDefinition"/> computed columns and flags the column as unsupported.
/// <para>
/// <b>Why scalar sub-queries are non-deterministic in this context</b>
/// </para>
/// <para>
/// In Teradata, when <c>SqlSubQuery</c> are used
/// as the generation expression of a computed column, Teradata evaluates the expression
/// once for the table and treats the result as <b>deterministic</b>.
/// That makes the computed column freezeable per row.
/// </para>
/// <para>
/// In Snowflake this behavior is different. Snowflake might or might not treat sub queries
/// as explicitly state that these expressions are <b>deterministic</b>.
/// Because they can not be established as such, their computed-column generation expressions
/// cannot retain the semantics of per-row frozen expression evaluation in a persisted generation expression.
/// </para>
/// <para>
/// <b>Result:</b> A computed column that uses a scalar sub-query
/// cannot be faithfully reproduced in Snowflake and is therefore flagged as unsupported.
/// </para>
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class SqlComputedColumnSubqueryPreprocess :
    BaseSearchAstDelegate<SqlSubQuery, PreProcessContext>
{
    /// <summary>
    /// A subquery anywhere inside the generation expression flags the column, including one nested
    /// inside a function call.
    /// </summary>
    protected override void Visit(SqlSubQuery node, PreProcessContext ctx)
    {
        var state = ctx.ComputedColumn;
        if (!state.IsInsideComputedColumn)
        {
            return;
        }

        // Keeps the first reason recorded for the column, matching the other detectors.
        if (state.PendingUnsupportedReasons.Count > 0)
        {
            return;
        }


        state.PendingUnsupportedReasons.Add(UnsupportedComputedColumnReason.Subquery);
    }
}
