using Miberia.Snow.Assessment.Readme;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Provides additional functionalities for Markdown Table Calculators 
/// whose tables represents: TopCodeUnit Breakdown 
/// </summary>
public interface IReadmeTableCalculator : IMarkdownTableCalculator
{
    /// <summary>
    /// Position of this table within the readme.
    /// </summary>
    int TableIndex { get; }

    int TotalRows { get; }

    /// <summary>
    /// Tells whether GetTotalValues should contribute a totals row to this table.
    /// </summary>
    bool HasTotalRows { get; }

    /// <summary>
    /// Builds total values from the number of rows the table actually holds.
    /// </summary>
    IEnumerable<TotalValueInformation> GetTotalValues(int tableRowsCount);
}
