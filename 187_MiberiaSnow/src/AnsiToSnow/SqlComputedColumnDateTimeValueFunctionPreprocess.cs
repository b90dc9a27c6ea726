using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using System.ComponentModel.Composition;

namespace Miberia.Snow.AnsiToSnow;

/// <summary>
/// Detects <see cref="SqlDateTimeValueFunction"/> (CURRENT_TIMESTAMP, LOCALTIMESTAMP, CURRENT_DATE, CURRENT_TIME)
/// nodes inside <see cref="SqlColumnDefinition"/> computed columns and flags the column as unsupported.
/// <para>
/// <b>Why datetime-value functions are non-deterministic in this context</b>
/// </para>
/// <para>
/// In Teradata, when <c>CURRENT_TIMESTAMP</c> (or similar datetime-value functions) are used
/// as the generation expression of a computed column, Teradata evaluates the expression
/// once for the table and treats the result as <b>deterministic</b>.
/// That makes the computed column freezeable per row.
/// </para>
/// <para>
/// In Snowflake this behavior is different. Snowflake docs for
/// <a href="https://docs.snowflake.com/en/sql-reference/functions/current_timestamp">CURRENT_TIMESTAMP</a>
/// explicitly state that these datetime-value functions are <b>not deterministic</b>.
/// Because they are non-deterministic in behavior, their computed-column generation expressions
/// cannot retain the semantics of per-row frozen datetime-value evaluation in a persisted generation expression.
/// </para>
/// <para>
/// <b>Result:</b> A computed column that uses <c>CURRENT_TIMESTAMP</c> (or any of its synonyms)
/// cannot be faithfully reproduced in Snowflake and is therefore flagged as unsupported.
/// </para>
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class SqlComputedColumnDateTimeValueFunctionPreprocess :
    BaseSearchAstDelegate<SqlDateTimeValueFunction, PreProcessContext>
{
    /// <summary>
    /// Runs for every datetime-value function in the tree, but only records a reason while
    /// SqlComputedColumnPreprocess has marked a computed column as open.
    /// </summary>
    protected override void Visit(SqlDateTimeValueFunction node, PreProcessContext ctx)
    {
        var state = ctx.ComputedColumn;
        if (!state.IsInsideComputedColumn)
        {
            return;
        }

        // Only the first reason found for a column is kept; later detectors return early once any
        // reason is pending, so the order of traversal decides which reason is reported.
        if (state.PendingUnsupportedReasons.Count > 0)
        {
            return;
        }

        // CURRENT_TIMESTAMP, LOCALTIMESTAMP, CURRENT_TIME, CURRENT_DATE are
        // non-deterministic in Snowflake and cannot be retained in
        // a persisted generation expression.
        state.PendingUnsupportedReasons.Add(UnsupportedComputedColumnReason.NonDeterministicFunction);
    }
}
