using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

/// <summary>
/// The syntax trees of a Script task's files.
/// </summary>
public interface ISsisScriptTreeSource
{
    /// <summary>
    /// Parsed trees for all of the task's script files.
    /// </summary>
    SsisScriptTrees Of(DtsxControlFlowExecutable task);
}
