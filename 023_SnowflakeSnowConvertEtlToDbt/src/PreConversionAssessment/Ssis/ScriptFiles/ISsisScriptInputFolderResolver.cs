/*
 * Resolves where a Script task's input files come from. It evaluates folder terms, checks whether
 * another task writes a folder, pairs listings with locations, and reports issues for a listing's
 * location.
 */
namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.ScriptFiles;

/// <summary>
/// Resolves the folders a script's input files are listed from.
/// </summary>
public interface ISsisScriptInputFolderResolver
{
    /// <summary>
    /// Reduces a list of script terms to one folder string in the given context.
    /// </summary>
    string Evaluate(IReadOnlyList<Http.SsisScriptTerm> terms, Context.SsisPreConversionAssessmentContext ctx);

    bool IsWrittenByAnotherTask(
        string folder,
        Snowflake.SnowConvert.Dtsx.AST.DtsxControlFlowExecutable task,
        Context.SsisPreConversionAssessmentContext ctx);

    (string LocationExpression, string Value) Overridable(
        IReadOnlyList<Http.SsisScriptTerm> terms,
        Context.SsisPreConversionAssessmentContext ctx);

    /// <summary>
    /// Pairs each candidate listing with a location string for the given task.
    /// </summary>
    IReadOnlyList<(Http.SsisScriptListing Listing, string Location)> Candidates(
        IEnumerable<Http.SsisScriptListing> listings,
        Snowflake.SnowConvert.Dtsx.AST.DtsxControlFlowExecutable task,
        Context.SsisPreConversionAssessmentContext ctx);

    (List<Miberia.Snow.Assessment.Testbed.Models.TestbedScriptInputFileIssue> Issues, string Folder, string Location)
        LocationIssues(
            Http.SsisScriptListing listing,
            string folder,
            Miberia.Snow.Assessment.Testbed.Models.TestbedHttpSink sink,
            SsisScriptCommandReadResult command,
            Context.SsisPreConversionAssessmentContext ctx);
}
