/*
 * Loads the use-case file from the project root, deserializes it and checks it against the code
 * IDs in the graph. A missing file, bad JSON, an empty file or any validation problem each ends in
 * a failure carrying the same code, produced by Invalid; otherwise the drafts are returned.
 */
using Snowflake.SnowConvert.Assessment.Models.Waves.UseCases;
using Snowflake.SnowConvert.Assessment.Services.Waves.Graph;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.UseCases;

/// <summary>
/// Reads business-use-cases.json and validates it against the compiler's Curs catalog.
/// </summary>
internal static class BusinessUseCasesReader
{
    /// <summary>
    /// Caps how many validation problems are written into the failure message.
    /// </summary>
    private const int ReportedProblems = 30;

    public static Result<IReadOnlyList<BusinessUseCaseDraft>> Read(
        IFileSystemService fileSystem,
        string projectRoot,
        CurGraph graph)
    {
        var path = WavesArtifactPaths.BusinessUseCases(projectRoot);

        if (!fileSystem.FileExists(path))
        {
            return Invalid($"{path} does not exist. The business-use-cases skill writes " +
                $"it from 'scai assessment waves candidates'.");
        }

        BusinessUseCasesFile? file;
        try
        {
            // Only JsonException is turned into a failure here; any other exception from reading
            // propagates.
            file = WavesJson.Read<BusinessUseCasesFile>(fileSystem, path);
        }
        catch (JsonException ex)
        {
            return Invalid($"{path} is not valid JSON: {ex.Message}");
        }

        // Ordinal comparison makes code-ID matching case-sensitive.
        var knownCodeIds = new HashSet<string>(graph.Units.Keys, System.StringComparer.Ordinal);
        var problems = BusinessUseCaseContract.Validate(file, knownCodeIds);

        if (file is null || problems.Count > 0)
        {
            if (file is null)
            {
                return Invalid($"{path}: the file is empty");
            }

            var reported = problems.Take(ReportedProblems).ToList();
            // With 45 problems, 30 are listed and the message ends "; and 15 more".
            var more = problems.Count > reported.Count ? $"; and {problems.Count - reported.Count} more" : string.Empty;
            return Invalid($"{path}: {string.Join("; ", reported)}{more}");
        }

        // A file with no UseCases yields an empty list rather than null.
        return Result<IReadOnlyList<BusinessUseCaseDraft>>.Success(file.UseCases ?? []);
    }

    private static Result<IReadOnlyList<BusinessUseCaseDraft>> Invalid(string message) =>
        Result<IReadOnlyList<BusinessUseCaseDraft>>.Failure(
            "ASM0050",
            message);
}
