/*
 * Claims every staged file as SQL and promotes the files into the project source folder.
 * PrepareAsync runs SC-tag validation and an unsupported-file scan, each gated by dialect and
 * request flags; only the SC-tag validation can fail the add, while the scan only prints warnings.
 * PromoteOutputsAsync takes one of two paths. If a "<staging root>_Processed" directory exists,
 * its content is moved into the source folder, and the database placeholder names from its marker
 * file are merged with any marker already in the destination. Otherwise the claimed raw files are
 * copied directly. Both paths check for conflicts before copying.
 */
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.FileManagement.Models;
using Snowflake.SnowConvert.Results;
using Spectre.Console;

using System.Text.Json;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd.Handlers;

/// <summary>
/// Handles staged SQL-engine files and any database placeholders produced by scmigration.
/// </summary>
/// <param name="codeWorkflowService">The scmigration workflow service.</param>
/// <param name="etlClassifier">The ETL file classifier.</param>
/// <param name="fileSystemService">The file-system service used for promotion operations.</param>
/// <param name="console">The console used for user-visible feedback.</param>
public sealed class SqlCodeAddSourceHandler(
    ICodeWorkflowService codeWorkflowService,
    IEtlFileClassifier etlClassifier,
    IFileSystemService fileSystemService,
    IAnsiConsole console) : ICodeAddSourceHandler
{
    /// <summary>
    /// Gets the name of the placeholder marker file produced by scmigration processing.
    /// </summary>
    public const string DatabasePlaceholdersFileName = "database-placeholders.json";

    /// <summary>
    /// Cap passed to the conflict checks, which limits how many conflicting paths appear in their
    /// failure.
    /// </summary>
    private const int MaxConflictsToDisplay = 10;

    private readonly ICodeWorkflowService _codeWorkflowService = codeWorkflowService;
    private readonly IEtlFileClassifier _etlClassifier = etlClassifier;
    private readonly IFileSystemService _fileSystemService = fileSystemService;
    private readonly IAnsiConsole _console = console;

    /// <inheritdoc />
    public CodeSourceKind Kind => CodeSourceKind.Sql;

    /// <inheritdoc />
    public CodeAddSourcePlan ClassifyFiles(IReadOnlyList<StagedFile> available)
    {
        // No filtering is done; the plan claims the whole available list as given.
        return new CodeAddSourcePlan(CodeSourceKind.Sql, available, []);
    }

    /// <inheritdoc />
    public Task<Result> PrepareAsync(CodeAddContext context, CodeAddSourcePlan plan, CancellationToken cancellationToken)
    {
        var sourceDialect = context.Request.ProjectMetadata.SourceDialect;
        // A full code project is the inverse of the code-conversion-only flag. Together with
        // CodeAlreadySplit, the dialect uses it to decide whether SC tags must be checked.
        var isFullCodeProject = !context.Request.ProjectMetadata.IsCodeConversionOnly;

        if (plan.ClaimedFiles.Count > 0 &&
            sourceDialect.RequiresScTagValidation(isFullCodeProject, context.Request.CodeAlreadySplit))
        {
            // Validation scans StagingRoot, not RawStagingRoot, and receives the ETL extensions.
            // Both warnings are printed before the result is checked, so the user sees them even
            // when validation fails.
            var result = _codeWorkflowService.ValidateScTagsPresent(
                context.StagingRoot,
                sourceDialect,
                out var allFilesFallbackUsed,
                out var filesWithoutScTags,
                _etlClassifier.EtlExtensions);

            if (allFilesFallbackUsed)
            {
                _console.MarkupLine("[yellow]⚠ Could not determine supported file extensions for the source language. SC-tag validation scanned all files.[/]");
            }

            if (filesWithoutScTags is { Count: > 0 })
            {
                _console.MarkupLine($"[yellow]⚠ {CodeAddBlankFiles.FormatWarning(filesWithoutScTags).EscapeMarkup()}[/]");
            }

            if (!result.Ok)
            {
                return Task.FromResult(Result.Failure(result.Error));
            }
        }

        // Runs only for code that is not already split and a dialect that supports the new project
        // structure. A scan that fails or returns no files produces no output and never blocks the
        // add.
        if (plan.ClaimedFiles.Count > 0 &&
            !context.Request.CodeAlreadySplit &&
            sourceDialect.SupportsNewProjectStructure())
        {
            var unsupportedSqlFiles = _codeWorkflowService.FindUnsupportedSourceFiles(
                context.StagingRoot,
                sourceDialect,
                _etlClassifier.EtlExtensions);
            if (unsupportedSqlFiles is { Ok: true })
            {
                var files = unsupportedSqlFiles.Data;
                if (files is { Count: > 0 })
                {
                    _console.MarkupLine($"[yellow]⚠ {CodeAddUnsupportedFiles.FormatWarning(files, sourceDialect).EscapeMarkup()}[/]");
                }
            }
        }

        // Also reached when neither check applies or no files were claimed.
        return Task.FromResult(Result.Success());
    }

    /// <inheritdoc />
    public async Task<Result<CodeAddOutputSummary>> PromoteOutputsAsync(
        CodeAddContext context,
        CodeAddSourcePlan plan,
        CancellationToken cancellationToken)
    {
        var destinationPath = context.ProjectPaths.Source;

        // The processed output is located by suffix: a staging root of "/tmp/stage" gives
        // "/tmp/stage_Processed".
        var processedPath = context.StagingRoot + "_Processed";
        if (_fileSystemService.DirectoryExists(processedPath))
        {
            // Taken before the conflict check, so the processed marker is removed from the
            // processed tree. It is therefore neither reported as a conflict nor copied over the
            // destination's marker.
            var placeholders = TakeDatabasePlaceholders(processedPath, destinationPath);
            if (!placeholders.Ok)
            {
                return Result<CodeAddOutputSummary>.Failure(placeholders.Error);
            }

            // Compares the processed tree, not the claimed raw files, with the destination.
            var conflictCheck = CodeAddPromotionUtilities.CheckForConflicts(
                _fileSystemService,
                processedPath,
                destinationPath,
                context.Request.Overwrite,
                MaxConflictsToDisplay);
            if (!conflictCheck.Ok)
            {
                return Result<CodeAddOutputSummary>.Failure(conflictCheck.Error);
            }

            // Moves the tree, because the source is deleted after the copy. The destination may
            // already hold content, and copy.Data becomes the file count in the summary.
            var copy = await _fileSystemService.CopyDirectoryAsync(new CopyOperationParams
            {
                Source = processedPath,
                Destination = destinationPath,
                AllowNonEmptyDestination = true,
                DeleteSourceAfterCopy = true
            });
            if (!copy.Ok)
            {
                return Result<CodeAddOutputSummary>.Failure(copy.Error);
            }

            // Null when the processed output had no marker, and then the destination marker is
            // left as it is. Otherwise the destination marker is rewritten with the merged, sorted
            // names.
            if (placeholders.Data is { } placeholderNames)
            {
                var markerPath = Path.Combine(destinationPath, DatabasePlaceholdersFileName);
                try
                {
                    _fileSystemService.WriteAllText(
                        markerPath,
                        JsonSerializer.Serialize(new DatabasePlaceholdersFile(placeholderNames)));
                }
                catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
                {
                    // This failure happens after the processed files have already been moved into
                    // the destination.
                    return Result<CodeAddOutputSummary>.Failure(
                        "ADD0024",
                        markerPath,
                        ("Path", markerPath),
                        ("Error", ex.Message));
                }
            }

            return Result<CodeAddOutputSummary>.Success(
                new CodeAddOutputSummary(CodeSourceKind.Sql, copy.Data, destinationPath));
        }

        // Reached only when no processed directory exists.
        if (plan.ClaimedFiles.Count == 0)
        {
            return Result<CodeAddOutputSummary>.Success(
                new CodeAddOutputSummary(CodeSourceKind.Sql, 0, destinationPath));
        }

        // Checks the claimed files' relative paths against the destination.
        var directCheck = CodeAddPromotionUtilities.CheckForConflicts(
            _fileSystemService,
            plan.ClaimedFiles.Select(f => f.RelativePath),
            destinationPath,
            context.Request.Overwrite,
            MaxConflictsToDisplay);
        if (!directCheck.Ok)
        {
            return Result<CodeAddOutputSummary>.Failure(directCheck.Error);
        }

        // Copies from RawStagingRoot and passes the request's Overwrite flag through.
        var result = await _fileSystemService.CopyFilesPreservingStructureAsync(
            context.RawStagingRoot,
            plan.ClaimedFiles.Select(f => f.AbsolutePath),
            destinationPath,
            context.Request.Overwrite);

        return result.Ok
            ? Result<CodeAddOutputSummary>.Success(
                new CodeAddOutputSummary(CodeSourceKind.Sql, result.Data, destinationPath))
            : Result<CodeAddOutputSummary>.Failure(result.Error);
    }

    /// <summary>
    /// Returns null when the processed output has no marker. Otherwise it reads the processed
    /// marker and any existing destination marker and unions their names case-insensitively in
    /// sorted order: ["B","a"] plus ["A","c"] gives ["a","B","c"], because "A" matches "a". It then
    /// deletes the processed marker.
    /// </summary>
    private Result<IReadOnlyList<string>?> TakeDatabasePlaceholders(string processedPath, string destinationPath)
    {
        var source = Path.Combine(processedPath, DatabasePlaceholdersFileName);
        if (!_fileSystemService.FileExists(source))
        {
            return Result<IReadOnlyList<string>?>.Success(null);
        }

        var placeholders = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
        string[] paths = [source, Path.Combine(destinationPath, DatabasePlaceholdersFileName)];
        foreach (var path in paths)
        {
            if (!_fileSystemService.FileExists(path))
            {
                continue;
            }

            try
            {
                // The lines are rejoined with '\n'. A JSON null payload or a missing placeholders
                // list adds no names.
                var payload = JsonSerializer.Deserialize<DatabasePlaceholdersFile>(
                    string.Join('\n', _fileSystemService.ReadAllLines(path)));
                placeholders.UnionWith(payload?.Placeholders ?? []);
            }
            catch (Exception ex) when (ex is JsonException or IOException or UnauthorizedAccessException)
            {
                // ADD0023 is returned for an unreadable or malformed marker and names which of the
                // two files failed.
                return Result<IReadOnlyList<string>?>.Failure(
                    "ADD0023",
                    path,
                    ("Path", path),
                    ("Error", ex.Message));
            }
        }

        try
        {
            _fileSystemService.DeleteFile(source);
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            return Result<IReadOnlyList<string>?>.Failure(
                "ADD0024",
                source,
                ("Path", source),
                ("Error", ex.Message));
        }
        return Result<IReadOnlyList<string>?>.Success([.. placeholders]);
    }

    /// <summary>
    /// The marker is a JSON object holding a "placeholders" string array.
    /// </summary>
    private sealed record DatabasePlaceholdersFile([property: JsonPropertyName("placeholders")] IReadOnlyList<string> Placeholders);
}
