using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Captures computed-column results and materializes the stored virtual column view for DDL statement entries.
/// </summary>
public interface IComputedColumnValueBuilder
{
    /// <summary>
    /// Captures the results of computed (stored) or static/prospective persisted computed columns into the loaded testbed instance -- the evaluation phase, run just before virtual records are added.
    /// </summary>
    void CaptureValues(TestbedTable table, ITableSymbol tableSymbol, PreConversionAssessmentContext ctx);

        /// <summary>
        /// Copies a testbed with the stored computed column's VIRTUAL view materialized -- evaluof its defining expression over the row's stored columns. Used only for record-local mining of DDL statement entries; the shared curated testbed (later SELECT statements) keeps the base columns. Returns the input unchanged when no stored computed column is present.
        /// </summary>
        TestbedTable WithComputedValues(TestbedTable table, PreConversionAssessmentContext ctx);
}
