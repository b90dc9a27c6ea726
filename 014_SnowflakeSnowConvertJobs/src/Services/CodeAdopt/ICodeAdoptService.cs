/*
 * Synchronous adoption commands over a project, each returning a CodeAdoptRun result. References,
 * mappings, workflows and names follow a propose-then-apply pattern. Parameters, mappings and
 * names also have Run variants, and several apply and run steps take a dry-run flag.
 */
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdopt;

public interface ICodeAdoptService
{
    /// <summary>
    /// Writes an inventory of the given dbt directories to outputPath, using the supplied
    /// variables.
    /// </summary>
    Result<CodeAdoptRun> WriteInventory(IReadOnlyList<string> dbtDirectories, string outputPath, IReadOnlyDictionary<string, string> variables);

    Result<CodeAdoptRun> CollectParameters(string projectPath, IReadOnlyList<string> parameterFiles, IReadOnlyList<string> sets, bool listNeeded, bool asJson, string outputPath);

    Result<CodeAdoptRun> RunParameters(string projectPath, IReadOnlyList<string> parameterFiles, IReadOnlyList<string> sets, string decisionsPath, bool keepUnits, bool dryRun);

    Result<CodeAdoptRun> ProposeReferences(string projectPath, string workDirectory, string parametersPath);

    Result<CodeAdoptRun> ApplyReferences(string projectPath, string workDirectory, string decisionsPath, bool keepUnits, bool dryRun);

    Result<CodeAdoptRun> ProposeMappings(MappingAdoptRequest request);

    Result<CodeAdoptRun> ApplyMappings(MappingAdoptRequest request);

    Result<CodeAdoptRun> RunMappings(MappingAdoptRequest request);

    Result<CodeAdoptRun> ProposeWorkflows(string projectPath, string workDirectory);

    Result<CodeAdoptRun> ApplyWorkflows(string projectPath, string workDirectory, bool dryRun);

    Result<CodeAdoptRun> ProposeNames(NameAdoptRequest request);

    Result<CodeAdoptRun> ApplyNames(string projectPath, string workDirectory, string decisionsPath, bool dryRun);

    Result<CodeAdoptRun> RunNames(NameAdoptRequest request, string decisionsPath, bool dryRun);

    /// <summary>
    /// Reports adoption status, optionally with details and as JSON or HTML, to outputPath.
    /// </summary>
    Result<CodeAdoptRun> Status(string projectPath, string workDirectory, bool asJson, bool details, bool html, string outputPath);
}
