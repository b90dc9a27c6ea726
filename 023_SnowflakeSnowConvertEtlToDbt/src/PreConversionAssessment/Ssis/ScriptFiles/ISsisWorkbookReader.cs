using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.ScriptFiles;

/// <summary>
/// Reads the sheets of the spreadsheets a script writes.
/// </summary>
public interface ISsisWorkbookReader
{
    /// <summary>
    /// subfolderVariable is null when the loop does not take a subfolder from a variable.
    /// </summary>
    SsisWorkbookReadResult Read(
        ForEachStatementSyntax files,
        string? subfolderVariable,
        Http.SsisScriptSource script,
        Context.SsisPreConversionAssessmentContext ctx);
}
