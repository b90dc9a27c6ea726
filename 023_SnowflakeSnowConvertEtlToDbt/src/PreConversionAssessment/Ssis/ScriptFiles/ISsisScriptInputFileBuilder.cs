namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.ScriptFiles;

/// <summary>
/// Turns a task's written script files into declared inputs.
/// </summary>
public interface ISsisScriptInputFileBuilder
{
    /// <summary>
    /// Each declared input comes from a file the task's script writes.
    /// </summary>
    IReadOnlyList<Miberia.Snow.Assessment.Testbed.Models.TestbedScriptInputFile> Build(
        Snowflake.SnowConvert.Dtsx.AST.DtsxControlFlowExecutable task,
        Http.SsisScriptSource script,
        Http.SsisScriptTrees trees,
        Context.SsisPreConversionAssessmentContext ctx);
}
