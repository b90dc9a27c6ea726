using System.Text.Json;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;
using Spectre.Console;

// Declared in the namespace of EngineResultKeys, which `code convert` and `init` import.
namespace Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

/// <summary>
/// A duplicate the engine's registry pass left out: the registry id of the unit and the
/// source-relative path (forward slashes) of the copy that was skipped.
/// </summary>
public sealed record RegistryDuplicateSkipped(string Id, string Path);

/// <summary>
/// Reads <see cref="EngineResultKeys.RegistryDuplicatesSkipped"/> from the engine's result
/// details. Detail values are JSON text; this one is an array of
/// <c>{"id": "...", "path": "..."}</c> objects.
/// </summary>
public static class RegistryDuplicatesSkippedParser
{
    private static readonly JsonSerializerOptions JsonOptions = new(JsonSerializerDefaults.Web);

    /// <summary>
    /// No details or no entry means no skipped duplicates; text that is not such an array is a
    /// failure.
    /// </summary>
    public static Result<IReadOnlyList<RegistryDuplicateSkipped>> Parse(IReadOnlyDictionary<string, string>? details)
    {
        if (details is null
            || !details.TryGetValue(EngineResultKeys.RegistryDuplicatesSkipped, out var json)
            || string.IsNullOrWhiteSpace(json))
        {
            return Result<IReadOnlyList<RegistryDuplicateSkipped>>.Success([]);
        }

        try
        {
            var entries = JsonSerializer.Deserialize<List<RegistryDuplicateSkipped>>(json, JsonOptions) ?? [];
            return Result<IReadOnlyList<RegistryDuplicateSkipped>>.Success(
                entries.Where(entry => !string.IsNullOrEmpty(entry?.Id)).ToList());
        }
        catch (JsonException exception)
        {
            return Result<IReadOnlyList<RegistryDuplicateSkipped>>.Failure(
                ScErrors.Reports.ReportReadFailed,
                $"{EngineResultKeys.RegistryDuplicatesSkipped}: {exception.Message}");
        }
    }
}

/// <summary>
/// Applies the engine's skipped registry duplicates to the project's source folder.
/// </summary>
public static class CodeAddRegistryDuplicates
{
    /// <summary>
    /// Deletes each skipped copy from <paramref name="sourceRoot"/> and tells the user which ones
    /// were left out. Unreadable details or a file that cannot be deleted are logged and shown as
    /// a warning; the caller's outcome does not change.
    /// </summary>
    public static void RemoveSkippedFromSource(
        IReadOnlyDictionary<string, string>? details,
        string sourceRoot,
        IFileSystemService fileSystemService,
        IAnsiConsole console,
        ILogger logger)
    {
        var parsed = RegistryDuplicatesSkippedParser.Parse(details);
        if (!parsed.Ok)
        {
            logger.LogWarning("Could not read the skipped registry duplicates: {Error}", parsed.Error?.Details ?? parsed.Error?.Message);
            return;
        }

        var paths = parsed.Data
            .Select(entry => entry.Path)
            .Where(path => !string.IsNullOrEmpty(path))
            .Distinct(StringComparer.Ordinal)
            .ToList();
        if (paths.Count == 0)
        {
            return;
        }

        var removed = new List<string>();
        foreach (var path in paths)
        {
            var absolute = Path.Combine(sourceRoot, path.Replace('/', Path.DirectorySeparatorChar));
            try
            {
                if (fileSystemService.FileExists(absolute))
                {
                    fileSystemService.DeleteFile(absolute);
                    removed.Add(path);
                    logger.LogInformation("Left the duplicate copy {Path} out of source/", path);
                }
            }
            catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
            {
                logger.LogError(exception, "Could not delete the duplicate copy {Path}", path);
                console.MarkupLine($"[yellow]Could not remove the duplicate copy {Markup.Escape(path)}: {Markup.Escape(exception.Message)}[/]");
            }
        }

        if (removed.Count == 0)
        {
            return;
        }

        console.MarkupLine($"[yellow]Left out {removed.Count} duplicate cop{(removed.Count == 1 ? "y" : "ies")}:[/]");
        foreach (var path in removed)
        {
            console.MarkupLine($"  - {Markup.Escape(path)}");
        }
    }
}
