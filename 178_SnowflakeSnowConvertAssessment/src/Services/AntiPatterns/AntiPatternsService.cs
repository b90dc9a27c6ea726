/*
 * Runs the anti-patterns analysis for one project. It checks the project root and registry, loads
 * all code units from the registry, matches their issues against the source dialect's catalog
 * through AntiPatternsScanner, aggregates the matches, and writes the result as indented
 * snake_case JSON under the project's anti-patterns assessment directory. Generate is the only
 * public entry point. Validation and registry-load problems come back as ASM0022 failures before
 * any file is written. Any exception inside the try block is logged and returned as an ASM0023
 * failure instead of propagating. On success, the result carries the path of the written file.
 */
using System.Globalization;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Assessment.Models.AntiPatterns;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.AntiPatterns;

public sealed class AntiPatternsService : IAntiPatternsService
{
    private readonly ICodeUnitRegistryProvider _registryProvider;
    private readonly IFileSystemService _fileSystem;
    private readonly IAntiPatternCatalogProvider _catalogProvider;
    private readonly ILogger<AntiPatternsService> _logger;

    public AntiPatternsService(
        ICodeUnitRegistryProvider registryProvider,
        IFileSystemService fileSystem,
        IAntiPatternCatalogProvider catalogProvider,
        ILogger<AntiPatternsService> logger)
    {
        ArgumentNullException.ThrowIfNull(registryProvider);
        ArgumentNullException.ThrowIfNull(fileSystem);
        ArgumentNullException.ThrowIfNull(catalogProvider);
        ArgumentNullException.ThrowIfNull(logger);

        _registryProvider = registryProvider;
        _fileSystem = fileSystem;
        _catalogProvider = catalogProvider;
        _logger = logger;
    }

    public Result<string> Generate(AntiPatternsAnalysisInput input)
    {
        // This check sits outside the try block, so a null input throws instead of becoming an
        // ASM0023 failure.
        ArgumentNullException.ThrowIfNull(input);

        try
        {
            var validation = ValidateInputs(input);
            if (!validation.Ok)
            {
                return Result<string>.Failure(validation.Error!);
            }

            // On failure, codeUnits stays an empty array, so it is never null after this call.
            var loadResult = LoadCodeUnits(input, out var codeUnits);
            if (!loadResult.Ok)
            {
                return Result<string>.Failure(loadResult.Error!);
            }

            _logger.LogInformation("Loaded {Count} code units from registry.", codeUnits.Count);

            var catalog = _catalogProvider.GetCatalog(input.SourceDialect);
            var (scannedUnits, totalCodeUnits) = AntiPatternsScanner.Scan(codeUnits, catalog);

            // The timestamp is formatted with six fractional-second digits and a literal Z,
            // without any conversion, so GeneratedAtUtc must already hold UTC.
            var generatedAt = input.GeneratedAtUtc.ToString("yyyy-MM-ddTHH:mm:ss.ffffffZ", CultureInfo.InvariantCulture);
            // The dialect label goes through the same snake_case policy as the serializer, so it
            // matches how enum values appear elsewhere in the output.
            var sourceDialectLabel = JsonNamingPolicy.SnakeCaseLower.ConvertName(input.SourceDialect.ToString());
            var result = AntiPatternsAggregator.Build(catalog, scannedUnits, totalCodeUnits, GetProjectName(input.ProjectRoot), sourceDialectLabel, generatedAt);

            // The same GeneratedAtUtc also names the file, but only to the second, while the JSON
            // timestamp keeps microseconds.
            var outputPath = WriteOutputJson(input.ProjectRoot, input.GeneratedAtUtc, result);
            _logger.LogInformation(
                "Anti-patterns analysis written to {Path} ({Flags} flags across {Units} code units).",
                outputPath, result.Summary.TotalFlagsDetected, result.Summary.CodeUnitsWithFindings);

            return Result<string>.Success(outputPath);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Anti-patterns analysis failed.");
            return Result<string>.Failure(
                "ASM0023",
                "Anti-patterns analysis failed: " + ex.Message);
        }
    }

    private string WriteOutputJson(string projectRoot, DateTime generatedAtUtc, AntiPatternsAnalysisResult result)
    {
        var directory = ProjectPaths.GetAntiPatternsAssessmentDirectory(projectRoot);
        if (!_fileSystem.DirectoryExists(directory))
        {
            _fileSystem.CreateDirectory(directory);
        }

        // For example, a time of 14:05:09 produces a name ending in _140509.json.
        var fileName = $"anti-patterns-{generatedAtUtc.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture)}.json";
        var outputPath = Path.Combine(directory, fileName);

        var json = JsonSerializer.Serialize(result, AntiPatternsJsonOptions.Instance);
        _fileSystem.WriteAllText(outputPath, json);

        return outputPath;
    }

    private Result ValidateInputs(AntiPatternsAnalysisInput input)
    {
        if (string.IsNullOrWhiteSpace(input.ProjectRoot))
        {
            return Result.Failure(
                "ASM0022",
                "ProjectRoot must not be empty.");
        }

        // The blank check runs first, so an empty or whitespace root never reaches the file
        // system.
        if (!_fileSystem.DirectoryExists(input.ProjectRoot))
        {
            return Result.Failure(
                "ASM0022",
                $"Project root '{input.ProjectRoot}' does not exist.");
        }

        if (!_registryProvider.IsRegistryInitialized(input.ProjectRoot))
        {
            return Result.Failure(
                "ASM0022",
                $"Registry is not initialized under '{input.ProjectRoot}'.");
        }

        return Result.Success();
    }

    private Result LoadCodeUnits(AntiPatternsAnalysisInput input, out IReadOnlyList<Snowflake.SnowConvert.CodeUnitRegistry.CodeUnit> codeUnits)
    {
        codeUnits = Array.Empty<Snowflake.SnowConvert.CodeUnitRegistry.CodeUnit>();
        var result = _registryProvider.FindAll(input.ProjectRoot);
        if (!result.Ok)
        {
            return Result.Failure(
                "ASM0022",
                "Failed to load code unit registry: " + (result.Error?.Message ?? "unknown error"));
        }
        // If Data is null on a successful load, the empty array stays, and the report simply shows
        // zero units.
        codeUnits = result.Data ?? codeUnits;
        return Result.Success();
    }

    // Uses the leaf directory of the project root as the project name.
    private static string GetProjectName(string projectRoot)
    {
        // Trailing separators are trimmed first, so "/work/proj/" yields "proj" instead of an
        // empty name.
        var trimmed = projectRoot.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        var name = Path.GetFileName(trimmed);
        // When no leaf name remains, the trimmed root itself is used as the name, such as "C:" on
        // Windows.
        return string.IsNullOrEmpty(name) ? trimmed : name;
    }
}
