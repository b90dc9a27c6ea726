using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Services.Reports;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.CodeSync;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Code;

/// <summary>
/// Command to accept and apply object changes from the artifacts directory to the snowflake directory.
/// </summary>
public class CodeAcceptCommand(
    CommandDependencies dependencies,
    ICodeAcceptService codeAcceptService,
    ITopLevelCodeUnitsReportReader reportReader,
    ICodeSyncService codeSyncService,
    ICodeUnitRegistryProvider registryProvider)
    : SimpleCommandBase<CodeAcceptSettings>(dependencies)
{
    protected override string CommandName => "CodeAccept";
    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.MetadataPreferred;
    protected override bool SupportsOfflineMode => true;
    protected override bool TracksCodeUnits => true;

    /// <summary>
    /// Steps run in order: check the filter against the project type, read the report, choose
    /// files, accept, print the results, then resync. A failure at any step returns before any
    /// later step runs.
    /// </summary>
    protected override Task<Result> ExecuteCommandAsync(CommandContext context, CodeAcceptSettings settings, CancellationToken cancellationToken)
    {
        // --where and the Registry-based `code where` command require a Registry; refuse for assessment-only projects.
        if (!string.IsNullOrWhiteSpace(settings.Where) && ProjectMetadata.EffectiveProjectType == ProjectType.CodeConversionOnly)
        {
            // An assessment-only project has no registry to evaluate --where against, so the
            // command fails before touching any files.
            return Task.FromResult(Result.Failure("PRJ0020"));
        }

        var paths = ProjectService.GetPaths(ProjectRoot);

        // Get the top level code units report
        var reportResult = reportReader.ReadReport(ProjectRoot);
        // Without the top-level report there is no list of file names to accept, so the command
        // stops here.
        if (!reportResult.Ok)
        {
            return Task.FromResult(Result.Failure(reportResult.Error));
        }

        // When filtering, resolve matching IDs from the Registry and filter the report by CodeUnitId
        HashSet<string> fileNamesToAccept;
        if (!string.IsNullOrWhiteSpace(settings.Where))
        {
            // Querying a registry that does not exist cannot give a usable filter, so the error
            // reports the expected registry path instead.
            if (!registryProvider.IsRegistryInitialized(ProjectRoot))
            {
                var paths2 = ProjectService.GetPaths(ProjectRoot);
                return Task.FromResult(Result.Failure("CRG1001", ("registryPath", paths2.Registry)));
            }

            var filteredResult = registryProvider.FindAll(ProjectRoot, new FindOptions { Filter = settings.Where });
            if (!filteredResult.Ok)
            {
                return Task.FromResult(Result.Failure(filteredResult.Error));
            }

            // The registry's ids are its own (GUIDs), not the report's CodeUnitId: a matching unit names its
            // source file (relative to the project), and the report names the same file relative to the converted
            // folder, so a report row is kept when a matching unit's source path ends with its file name. Blank
            // paths are dropped so that an empty FileName can never match an unnamed registry entry.
            var matchingPaths = filteredResult.Data.Select(cu => cu.Files?.Source?.Path?.Replace('\\', '/'))
                .Where(path => !string.IsNullOrWhiteSpace(path)).ToList();
            // Backslashes become forward slashes so that report names written with Windows
            // separators compare equal to the names the accept service uses; the set also ignores
            // case.
            fileNamesToAccept = reportResult.Data.CodeUnits
                .Where(row => matchingPaths.Any(path => IsSameFile(path!, row.FileName.Replace('\\', '/'))))
                .Select(cu => cu.FileName.Replace('\\', '/'))
                .Where(name => !string.IsNullOrWhiteSpace(name))
                .ToHashSet(StringComparer.OrdinalIgnoreCase);
        }
        else
        {
            // With no filter, every named file in the report is accepted; rows with a blank
            // FileName are always left out.
            fileNamesToAccept = reportResult.Data.CodeUnits
                .Select(cu => cu.FileName.Replace('\\', '/'))
                .Where(name => !string.IsNullOrWhiteSpace(name))
                .ToHashSet(StringComparer.OrdinalIgnoreCase);
        }

        // Accept changes from the artifacts to snowflake
        var acceptResult = codeAcceptService.AcceptLatestArtifacts(paths.Artifacts, paths.Snowflake, fileNamesToAccept);

        if (!acceptResult.Ok)
        {
            return Task.FromResult(Result.Failure(acceptResult.Error));
        }

        var result = acceptResult.Data;

        // The accepted table is printed even when some objects failed, so partial successes are
        // visible before the failure is returned.
        if (result.AcceptedEntries.Count > 0)
        {
            var table = ConsoleFormatters.CreateTable()
                .AddColumn("Object Identity")
                .AddColumn("Destination Path");

            foreach (var entry in result.AcceptedEntries)
            {
                ConsoleFormatters.AddSafeRow(table, entry.ObjectIdentity, entry.DestinationPath);
            }

            Console.Write(table);
            // Chooses the singular word for exactly one object: 1 gives "1 object", 3 gives "3
            // objects".
            var objectWord = result.Accepted == 1 ? "object" : "objects";
            Console.MarkupLine(ConsoleFormatters.SuccessColor($"Accepted changes from {result.Accepted} {objectWord} in the snowflake folder."));
        }

        // If there were errors, fail after showing the successes
        if (result.HasErrors)
        {
            foreach (var error in result.Errors)
            {
                Console.Error($"{error.ObjectIdentity}: {error.ErrorMessage}");
            }

            // Counts are taken from the accept result; for example, 2 failures out of 10 gives "2
            // of 10 objects failed to copy".
            var errorMessage = $"{result.Failed} of {result.Total} objects failed to copy";
            // Returns before resync, so metadata is only refreshed after an accept with no errors.
            return Task.FromResult(Result.Failure("CAC0003", ("Error", errorMessage)));
        }

        // Resync the code units to keep metadata fresh
        var resyncResult = codeSyncService.ResyncCodeUnits(ProjectRoot);
        if (!resyncResult.Ok)
        {
            return Task.FromResult(Result.Failure(resyncResult.Error));
        }

        var resyncData = resyncResult.Data;
        // The resync table is printed only when something was resynced; a resync that changes
        // nothing still ends in success.
        if (resyncData.ResyncedCodeUnits.Count > 0)
        {
            var resyncTable = ConsoleFormatters.CreateTable()
                .AddColumn("Code Unit ID")
                .AddColumn("Path")
                .AddColumn("Category");

            foreach (var cu in resyncData.ResyncedCodeUnits)
            {
                ConsoleFormatters.AddSafeRow(resyncTable, cu.CodeUnitId, cu.Path, cu.FileType.ToString());
            }

            Console.Write(resyncTable);
            Console.MarkupLine(ConsoleFormatters.SuccessColor($"Successfully resynced {resyncData.ResyncedCodeUnits.Count} code unit(s)."));
        }

        return Task.FromResult(Result.Success());
    }

    private static bool IsSameFile(string registryPath, string reportFileName) =>
        !string.IsNullOrWhiteSpace(reportFileName)
        && (registryPath.Equals(reportFileName, StringComparison.OrdinalIgnoreCase)
            || registryPath.EndsWith("/" + reportFileName, StringComparison.OrdinalIgnoreCase));
}
