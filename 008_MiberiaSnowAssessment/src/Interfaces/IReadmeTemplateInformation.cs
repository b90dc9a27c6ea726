namespace Miberia.Snow.Assessment.Interfaces;

/// <summary>
/// Describes a readme report template and the indexes of its tables.
/// </summary>
public interface IReadmeTemplateInformation
{
    string TemplateName { get; }

    /// <summary>
    /// Each index gives the position of a table inside the named template; they must match the
    /// template layout.
    /// </summary>
    int SourceObjectsInventoryTableIndex { get; }

    int CriticalStatementsForReviewingTableIndex { get; }

    int ConversionRatesSummaryTableIndex { get; }

    int AutomaticConversionEstimateTableIndex { get; }

    int ManualConversionTableIndex { get; }
}
