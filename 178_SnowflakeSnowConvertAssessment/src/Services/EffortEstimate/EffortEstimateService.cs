/*
 * Turns a project's code unit registry into a JSON effort estimate file and returns the file's
 * path. Generate checks its input in a fixed order: project root, dialect support, registry
 * initialization, registry load, and at least one in-scope top-level unit. It returns a failure
 * Result at the first problem. It then has EffortEstimator price the units, wraps the computation
 * with run metadata, and writes it under the project's effort estimates directory with a file name
 * stamped from the input time. Any exception thrown inside that sequence is logged and returned as
 * an ASM0030 failure instead of propagating.
 */
using System.Globalization;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Assessment.Models.EffortEstimate;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.EffortEstimate;

/// <summary>
/// Builds <c>effort-estimates-&lt;stamp&gt;.json</c>: the registry's top-level code units and
/// their issues, priced with the dialect's base estimates by the effort model. Input problems are
/// ASM0029, an unsupported dialect ASM0031, and anything thrown ASM0030.
/// </summary>
public sealed class EffortEstimateService : IEffortEstimateService
{
    /// <summary>
    /// Written unchanged into every result as its schema version.
    /// </summary>
    private const string SchemaVersion = "1";

    private readonly ICodeUnitRegistryProvider _registryProvider;
    private readonly IFileSystemService _fileSystem;
    private readonly ILogger<EffortEstimateService> _logger;

    public EffortEstimateService(
        ICodeUnitRegistryProvider registryProvider,
        IFileSystemService fileSystem,
        ILogger<EffortEstimateService> logger)
    {
        // Missing dependencies fail here at construction, not later inside the catch-all in
        // Generate.
        ArgumentNullException.ThrowIfNull(registryProvider);
        ArgumentNullException.ThrowIfNull(fileSystem);
        ArgumentNullException.ThrowIfNull(logger);
        _registryProvider = registryProvider;
        _fileSystem = fileSystem;
        _logger = logger;
    }

    public Result<string> Generate(EffortEstimateInput input)
    {
        // This check sits outside the try, so a null input throws ArgumentNullException instead of
        // becoming an ASM0030 result.
        ArgumentNullException.ThrowIfNull(input);

        try
        {
            // A blank root is rejected before the file system is asked about it.
            if (string.IsNullOrWhiteSpace(input.ProjectRoot) || !_fileSystem.DirectoryExists(input.ProjectRoot))
            {
                return Result<string>.Failure("ASM0029", $"Project root '{input.ProjectRoot}' does not exist.");
            }

            // The dialect is checked before the registry, so an unsupported dialect reports
            // ASM0031 even when the registry is also missing.
            if (!EffortEstimator.Supports(input.SourceDialect))
            {
                return Result<string>.Failure(
                    "ASM0031",
                    $"Effort estimation is not available for '{input.SourceDialect}'.");
            }

            if (!_registryProvider.IsRegistryInitialized(input.ProjectRoot))
            {
                return Result<string>.Failure("ASM0029", $"Registry is not initialized under '{input.ProjectRoot}'.");
            }

            var units = _registryProvider.FindAll(input.ProjectRoot);
            if (!units.Ok)
            {
                return Result<string>.Failure(
                    "ASM0029",
                    "Failed to load code unit registry: " + (units.Error?.Message ?? "unknown error"));
            }

            // Missing data counts as an empty list, which then fails the top-level check below
            // with ASM0029.
            IReadOnlyList<CodeUnit> codeUnits = units.Data ?? Array.Empty<CodeUnit>();
            // This projection is used only for the count; EffortEstimator.Estimate projects the
            // units again when it prices them.
            if (RegistryEffortInventory.Project(codeUnits).TopLevelCodeUnits.Count == 0)
            {
                return Result<string>.Failure(
                    "ASM0029",
                    "The code unit registry holds no in-scope top-level code units to estimate. Run 'scai code convert' first.");
            }

            var computation = EffortEstimator.Estimate(codeUnits, input.SourceDialect, _logger);
            // GeneratedAt uses invariant culture, six fractional digits and a literal Z, so the
            // machine's locale has no effect. The dialect name goes through snake-case lower
            // naming, so SqlServer becomes sql_server.
            var result = new EffortEstimateAnalysisResult
            {
                SchemaVersion = SchemaVersion,
                GeneratedAt = input.GeneratedAtUtc.ToString("yyyy-MM-ddTHH:mm:ss.ffffffZ", CultureInfo.InvariantCulture),
                ProjectName = ProjectName(input.ProjectRoot),
                SourceDialect = JsonNamingPolicy.SnakeCaseLower.ConvertName(input.SourceDialect.ToString()),
                EffortModel = EffortEstimator.Model.Name,
                Repetition = computation.Repetition,
                Summary = computation.Summary,
                TopIssues = computation.TopIssues,
                CalculatorRows = computation.CalculatorRows,
                TotalEstimatedHours = computation.TotalEstimatedHours,
            };

            // The directory is created only when it is missing.
            var directory = ProjectPaths.GetEffortEstimatesAssessmentDirectory(input.ProjectRoot);
            if (!_fileSystem.DirectoryExists(directory))
            {
                _fileSystem.CreateDirectory(directory);
            }

            // The stamp in the file name has second precision, coarser than the microsecond
            // GeneratedAt value inside the file.
            var outputPath = Path.Combine(
                directory,
                ProjectPaths.EffortEstimatesFilePrefix
                + input.GeneratedAtUtc.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture) + ".json");
            _fileSystem.WriteAllText(outputPath, JsonSerializer.Serialize(result, EffortEstimateJsonOptions.Instance));
            _logger.LogInformation(
                "Effort estimate written to {Path} ({Hours} estimated hours).",
                outputPath,
                result.TotalEstimatedHours);
            return Result<string>.Success(outputPath);
        }
        catch (Exception ex)
        {
            // The full exception goes to the log; the caller receives only its message.
            _logger.LogError(ex, "Effort estimate generation failed.");
            return Result<string>.Failure("ASM0030", "Effort estimate generation failed: " + ex.Message);
        }
    }

    /// <summary>The project folder's name.</summary>
    private static string ProjectName(string projectRoot)
    {
        // Trailing separators are trimmed first, because GetFileName of a path that ends in a
        // separator is empty. For example, /work/proj/ becomes /work/proj and yields proj.
        var trimmed = projectRoot.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        var name = Path.GetFileName(trimmed);
        // When no name is left even after trimming, the trimmed path itself serves as the name.
        return string.IsNullOrEmpty(name) ? trimmed : name;
    }
}
