/*
 * Immutable row with a label and the line and cell counts for one language, fixed at construction.
 */
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.SparkCommon.Reports;

[ExcludeFromCodeCoverage]
public class NotebookStatsByLanguageTableRow(string rowName, int locQuantity, int cellsQuantity)
{
    public string RowName { get; } = rowName;
    public int CellsQuantity { get; } = cellsQuantity;
    public int LocQuantity { get; } = locQuantity;
}
