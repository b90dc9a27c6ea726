/*
 * Keys the Power BI pass uses for its repointing results and entry counts, including totals,
 * SQL-bearing entries and pending work. Every key starts with EnginePowerBi.
 */
namespace Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

/// <summary>Structured keys the Engine-Power BI pass attaches to its result.</summary>
public static class EnginePowerBiResultKeys
{
    public const string RepointingOutputPresent = "EnginePowerBiRepointingOutputPresent";
    public const string RepointingProcessedFiles = "EnginePowerBiRepointingProcessedFiles";
    public const string SuccessfullyRepointedFiles = "EnginePowerBiSuccessfullyRepointedFiles";
    public const string TotalEntries = "EnginePowerBiTotalEntries";
    public const string ContainsSqlCount = "EnginePowerBiContainsSqlCount";
    public const string PendingWorkCount = "EnginePowerBiPendingWorkCount";
    /// <summary>
    /// Breakdowns of the entries by status, type and subtype.
    /// </summary>
    public const string EntriesByStatus = "EnginePowerBiEntriesByStatus";
    public const string EntriesByType = "EnginePowerBiEntriesByType";
    public const string EntriesBySubtype = "EnginePowerBiEntriesBySubtype";
}
