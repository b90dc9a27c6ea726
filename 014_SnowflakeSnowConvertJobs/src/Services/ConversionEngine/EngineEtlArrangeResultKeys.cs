namespace Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

/// <summary>Structured keys the Engine-ETL arrange command can attach to its result.</summary>
public static class EngineEtlArrangeResultKeys
{
    /// <summary>Count of Informatica Power Center jobs the arrange pass skipped.</summary>
    public const string InfPcSkippedCount = "EngineEtlArrangeInfPcSkippedCount";

    /// <summary>The arrange pass's Informatica Power Center skip breakdown.</summary>
    public const string InfPcSkipped = "EngineEtlArrangeInfPcSkipped";
}
