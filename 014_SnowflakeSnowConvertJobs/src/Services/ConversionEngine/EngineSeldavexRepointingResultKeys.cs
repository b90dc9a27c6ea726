namespace Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

/// <summary>Structured keys the Engine-Seldavex repointing pass attaches to its result.</summary>
public static class EngineSeldavexRepointingResultKeys
{
    /// <summary>
    /// Prefixed "EngineSeldavex" to stay apart from the Power BI repointing keys.
    /// </summary>
    public const string RepointingOutputPresent = "EngineSeldavexRepointingOutputPresent";
    public const string RepointingProcessedFiles = "EngineSeldavexRepointingProcessedFiles";
    public const string SuccessfullyRepointedFiles = "EngineSeldavexSuccessfullyRepointedFiles";
    public const string TotalEntries = "EngineSeldavexTotalEntries";
}
