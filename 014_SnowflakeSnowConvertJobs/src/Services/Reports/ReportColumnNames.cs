/*
 * Shared upper-case snake-case column header names for the CSV reports, so writers that reference
 * them use one spelling per field. Because these are const, their values are copied into each
 * assembly that references them, so changing one needs those callers to be rebuilt.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Reports;

public static class ReportColumnNames
{
    public const string ObjectName = "OBJECT_NAME";
    public const string ObjectType = "OBJECT_TYPE";
    public const string Status = "STATUS";
    public const string ErrorMessage = "ERROR_MESSAGE";
    public const string Database = "DATABASE";
    public const string Schema = "SCHEMA";
    public const string Fqn = "FQN";
    public const string SnowsightUrl = "SNOWSIGHT_URL";
    public const string FilePath = "FILE_PATH";
    public const string SourceTable = "SOURCE_TABLE";
    public const string TargetTable = "TARGET_TABLE";
    public const string SourceRows = "SOURCE_ROWS";
    public const string MigratedRows = "MIGRATED_ROWS";
    public const string DataSizeBytes = "DATA_SIZE_BYTES";
    public const string FileName = "FILE_NAME";
    public const string FileSizeBytes = "FILE_SIZE_BYTES";
    public const string Stage = "STAGE";
    /// <summary>
    /// Test-validation tallies: TOTAL_CASES sits beside the per-outcome counts PASSED, FAILED,
    /// ERRORS and NO_BASELINE.
    /// </summary>
    public const string TotalCases = "TOTAL_CASES";
    public const string Passed = "PASSED";
    public const string Failed = "FAILED";
    public const string Errors = "ERRORS";
    public const string NoBaseline = "NO_BASELINE";
}
