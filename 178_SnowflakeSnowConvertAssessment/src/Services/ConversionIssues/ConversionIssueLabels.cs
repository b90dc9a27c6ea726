namespace Snowflake.SnowConvert.Assessment.Services.ConversionIssues;

/// <summary>
/// Internal labels used in user-facing conversion issue messages.
/// These values are intentionally centralized to keep backwards-compatible copy stable.
/// </summary>
internal static class ConversionIssueLabels
{
    public const string Ssis = "SSIS";
    public const string Informatica = "Informatica";
    public const string Etl = "ETL";
    public const string Script = "Script";
    /// <summary>
    /// BTEQ, BTQ and the lower-case btq format spelling are separate labels and cannot be merged
    /// without changing user-facing text.
    /// </summary>
    public const string Bteq = "BTEQ";
    public const string Btq = "BTQ";
    public const string BtqFormat = "btq";
    public const string Dbt = "dbt";
    public const string SnowflakeScripting = "Snowflake Scripting";
}
