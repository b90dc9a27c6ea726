/*
 * Dictionary keys for Engine-ETL results: whether output exists, the files processed, and issue
 * totals by category, each with a per-platform counterpart. Every key starts with EngineEtl.
 */
namespace Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

/// <summary>Result keys for the Engine-ETL output.</summary>
public static class EngineEtlResultKeys
{
    public const string OutputPresent = "EngineEtlOutputPresent";
    public const string ProcessedFiles = "EngineEtlProcessedFiles";
    public const string TotalIssues = "EngineEtlTotalIssues";
    public const string TotalEwis = "EngineEtlTotalEwis";
    public const string TotalFdms = "EngineEtlTotalFdms";
    public const string TotalPrfs = "EngineEtlTotalPrfs";
    /// <summary>
    /// Per-platform breakdowns: a package count followed by each issue category.
    /// </summary>
    public const string PackagesByPlatform = "EngineEtlPackagesByPlatform";
    public const string IssuesByPlatform = "EngineEtlIssuesByPlatform";
    public const string EwisByPlatform = "EngineEtlEwisByPlatform";
    public const string FdmsByPlatform = "EngineEtlFdmsByPlatform";
    public const string PrfsByPlatform = "EngineEtlPrfsByPlatform";
}
