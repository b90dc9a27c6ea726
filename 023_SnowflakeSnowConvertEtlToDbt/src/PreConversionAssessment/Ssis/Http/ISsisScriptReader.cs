namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

/// <summary>
/// Reads a script's source for what it calls.
/// </summary>
public interface ISsisScriptReader
{
    /// <summary>
    /// Collects the calls a script makes from its syntax trees.
    /// </summary>
    SsisScriptSource Read(SsisScriptTrees trees);
}
