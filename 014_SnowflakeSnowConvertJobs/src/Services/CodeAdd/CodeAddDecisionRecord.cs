using System.Text.Json;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

/// <summary>
/// Writes the decisions of one Code Add run to a JSON file, so it can be committed.
/// </summary>
public static class CodeAddDecisionRecord
{
    public const int SchemaVersion = 1;
    public static readonly string Folder = Path.Combine(".scai", "code-add");
    private static readonly JsonSerializerOptions SerializerOptions = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull,
        WriteIndented = true,
    };

    /// <summary>
    /// Writes the run's decision record. Nothing to record returns a null path and writes no
    /// file; failures return an ADD0032 result without aborting the run, since the copy is the
    /// job and the record is its documentation.
    /// </summary>
    public static Result<string?> Write(
        IFileSystemService fileSystemService,
        string projectRoot,
        string runTimestamp,
        string inputPath,
        IReadOnlyList<CodeAddDatabaseAssignment> assignments,
        IReadOnlyList<CodeAddSkippedDuplicate> skips
    )
    {
        // An empty run writes no file and returns a null path, with no error.
        if (assignments.Count == 0 && skips.Count == 0)
        {
            return Result<string?>.Success(null);
        }
        // The run timestamp names the file, so a second write with the same timestamp replaces it.
        var relativePath = Path.Combine(Folder, runTimestamp + ".json");
        var fullPath = Path.Combine(projectRoot, relativePath);
        var record = new
        {
            schemaVersion = SchemaVersion,
            input = inputPath,
            sourceRawRoot = ProjectPathUtils.ToPosixPath(Path.Combine("artifacts", "source_raw", runTimestamp)),
            assignments,
            skippedDuplicates = skips
                .GroupBy(s => (s.ObjectType, s.Id, s.KeptPath, s.KeptInputPath, s.Policy))
                .Select(g => new
                {
                    objectType = g.Key.ObjectType,
                    id = g.Key.Id,
                    policy = g.Key.Policy,
                    keptPath = g.Key.KeptPath,
                    keptInputPath = g.Key.KeptInputPath,
                    copies = g.Select(s => new { path = s.Path, inputPaths = s.InputPaths }).ToList(),
                })
                .ToList(),
        };
        try
        {
            // The folder is created on every write so a fresh project needs no setup step.
            fileSystemService.CreateDirectory(Path.Combine(projectRoot, Folder));
            fileSystemService.WriteAllText(fullPath, JsonSerializer.Serialize(record, SerializerOptions));
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            // Only I/O and access errors become ADD0032; any other exception still propagates.
            return Result<string?>.Failure(
                "ADD0032",
                ("Path", fullPath),
                ("Error", ex.Message)
            );
        }
        // The returned path is relative to the project root and in POSIX form.
        return Result<string?>.Success(ProjectPathUtils.ToPosixPath(relativePath));
    }
}
