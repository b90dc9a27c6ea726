namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.ScriptFiles;

/// <summary>
/// Turns the spreadsheets a task's script writes into declared inputs.
/// </summary>
public interface ISsisScriptWorkbookInputFileBuilder
{
    /// <summary>
    /// Spreadsheet counterpart of ISsisScriptInputFileBuilder.
    /// </summary>
    IReadOnlyList<Miberia.Snow.Assessment.Testbed.Models.TestbedScriptInputFile> Build(
        Snowflake.SnowConvert.Dtsx.AST.DtsxControlFlowExecutable task,
        Http.SsisScriptSource script,
        Http.SsisScriptTrees trees,
        Context.SsisPreConversionAssessmentContext ctx);
}
