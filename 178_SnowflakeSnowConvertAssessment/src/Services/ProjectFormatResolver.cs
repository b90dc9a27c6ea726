/*
 * Decides where assessment input comes from: an initialized code unit registry under a project
 * directory, a CSV reports directory found under that project directory, or a CSV directory the
 * caller gives directly. A project directory takes precedence over a CSV directory, and inside a
 * project the registry is checked before any CSV search. Each success sets either ProjectDirectory
 * or CsvDirectory, never both. Problems with the input come back as failed Results with ASM codes,
 * not as exceptions.
 */
using System;
using Snowflake.SnowConvert.Assessment.Core.Utils;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.Assessment.Services;

/// <summary>
/// Resolves whether a project path uses Registry format (scai.json/Registry 00-codeunits),
/// CSV reports format (converted/Reports/CSV/Consolidated), or a legacy converted/ directory.
/// </summary>
public sealed class ProjectFormatResolver : IProjectFormatResolver
{
    /// <summary>
    /// The injected services are used only by ResolveFromProjectDirectory, for the directory check,
    /// the root lookup and the registry check.
    /// </summary>
    private readonly IFileSystemService _fileSystem;
    private readonly IProjectService _projectService;
    private readonly ICodeUnitRegistryProvider _registryProvider;
    private readonly ILogger<ProjectFormatResolver> _logger;

    /// <summary>
    /// Initializes a new instance of <see cref="ProjectFormatResolver"/>.
    /// </summary>
    public ProjectFormatResolver(
        IFileSystemService fileSystem,
        IProjectService projectService,
        ICodeUnitRegistryProvider registryProvider,
        ILogger<ProjectFormatResolver> logger)
    {
        // Null dependencies fail at construction instead of at the first call to Resolve.
        ArgumentNullException.ThrowIfNull(fileSystem);
        ArgumentNullException.ThrowIfNull(projectService);
        ArgumentNullException.ThrowIfNull(registryProvider);
        ArgumentNullException.ThrowIfNull(logger);

        _fileSystem = fileSystem;
        _projectService = projectService;
        _registryProvider = registryProvider;
        _logger = logger;
    }

    /// <inheritdoc />
    public Result<DetectedProjectFormat> Resolve(string? projectDirectory, string? csvDirectory)
    {
        // A path that contains only whitespace counts as missing.
        if (string.IsNullOrWhiteSpace(projectDirectory) && string.IsNullOrWhiteSpace(csvDirectory))
        {
            return Result<DetectedProjectFormat>.Failure(
                "ASM0001",
                ("message", "Provide --project-dir or --csv-dir"));
        }

        // When both paths are given, csvDirectory is ignored.
        if (!string.IsNullOrWhiteSpace(projectDirectory))
        {
            return ResolveFromProjectDirectory(projectDirectory);
        }

        // A CSV directory given directly is passed through without a check that it exists.
        return Result<DetectedProjectFormat>.Success(new DetectedProjectFormat
        {
            CsvDirectory = csvDirectory,
        });
    }

    private Result<DetectedProjectFormat> ResolveFromProjectDirectory(string projectDirectory)
    {
        // A missing directory returns ASM0002, the same code used when no format is detected.
        if (!_fileSystem.DirectoryExists(projectDirectory))
        {
            return Result<DetectedProjectFormat>.Failure(
                "ASM0002",
                ("message", $"Project directory not found: {projectDirectory}"));
        }

        // The registry is checked at the root that FindProjectRoot returns, and that root, not the
        // given path, is what the Result carries.
        var projectRoot = _projectService.FindProjectRoot(projectDirectory);
        if (projectRoot != null && _registryProvider.IsRegistryInitialized(projectRoot))
        {
            _logger.LogInformation("Detected Registry format at {ProjectRoot}", projectRoot);
            return Result<DetectedProjectFormat>.Success(new DetectedProjectFormat
            {
                ProjectDirectory = projectRoot,
            });
        }

        // The CSV search starts from the original projectDirectory, not from the project root.
        var csvDirectory = ProjectFormatDetector.FindCsvReportsDirectory(_fileSystem, projectDirectory, _logger);
        if (csvDirectory != null)
        {
            _logger.LogInformation("Detected CSV format at {CsvDirectory}", csvDirectory);
            return Result<DetectedProjectFormat>.Success(new DetectedProjectFormat
            {
                CsvDirectory = csvDirectory,
            });
        }

        // This is reached only when the directory exists but has neither an initialized registry
        // nor a CSV reports directory.
        return Result<DetectedProjectFormat>.Failure(
            "ASM0002",
            ("message", $"Could not detect SnowConvert output format in '{projectDirectory}'. Expected either .scai/registry/ or converted/Reports/ structure."));
    }
}
