using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

/// <summary>
/// The file paths of a Script task.
/// </summary>
public interface ISsisScriptTaskSource
{
    /// <summary>
    /// Paths of the script files attached to the task.
    /// </summary>
    IReadOnlyList<string> FilesOf(DtsxControlFlowExecutable task);
}
