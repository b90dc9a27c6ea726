/*
 * Manages a conversion project's folder layout and YAML settings. It finds a project root for a
 * start directory, initializes a new project folder, and reads, merges and writes three files: the
 * shared project file, the per-developer local defaults and the code conversion config. Reads go
 * through the YAML reader and writes through the YAML writer. Loading shared metadata can itself
 * write the file when it fills in missing defaults. Found roots are cached per start directory in
 * instance state, and the last resolved root is returned when no working directory is available.
 * Failures come back as Result codes, and the create and update paths catch exceptions.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Jobs.Services.Writers;
using Snowflake.SnowConvert.Jobs.Services.YamlReader;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Results;
using System.IO;
using System.Text.Json;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using System.Collections.Concurrent;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;

namespace Snowflake.SnowConvert.Jobs.Services.Project;

/// <summary>
/// Implementation of project lifecycle service following MSBuild-style pattern.
/// </summary>
public class ProjectService : IProjectService
{
    /// <summary>
    /// Names that init accepts in a non-empty target folder; only IsTolerableExistingEntry uses
    /// this set.
    /// </summary>
    private static readonly HashSet<string> IgnoredNames = ProjectPaths.IgnoredNames;
    private readonly ILogger<ProjectService> _logger;
    private readonly YamlWriterService _writerService;
    private readonly YamlReaderService _readerService;
    private readonly StartupOptions _options;
    private readonly IFileSystemService _fileSystemService;
    /// <summary>
    /// Maps a start directory, exactly as passed, to the root found for it. Keys are not
    /// normalized, so the same folder spelled differently is searched again. Only successful
    /// lookups are stored.
    /// </summary>
    private readonly Dictionary<string, string> _projectRoots = [];
    /// <summary>
    /// Root from the most recent cache hit or successful search. It stays null until the first
    /// success and is returned when no start directory can be determined.
    /// </summary>
    private string? _lastResolvedProjectRoot;

    public ProjectService(
        ILogger<ProjectService> logger,
        YamlWriterService writerService,
        YamlReaderService readerService,
        StartupOptions options,
        IFileSystemService fileSystemService)
    {
        _logger = logger;
        _options = options;
        _writerService = writerService;
        _readerService = readerService;
        _fileSystemService = fileSystemService;
    }

    /// <inheritdoc/>
    public string? FindProjectRoot(string? startDirectory = null)
    {
        // An explicit start directory wins; otherwise the process working directory is used, and
        // its Data may be null.
        var directory = startDirectory ?? ProcessWorkingDirectory.TryGet().Data;

        // ProcessWorkingDirectory.TryGet can return null when CurrentDirectory is deleted
        // (e.g. some test patterns). There's no usable starting point — return the last
        // resolved root instead of propagating null into Path.GetFullPath.
        if (directory is null) return _lastResolvedProjectRoot;

        // A cache hit also refreshes the fallback root, so the fallback always reflects the latest
        // successful lookup.
        if (_projectRoots.TryGetValue(directory, out var existingRoot))
        {
            _lastResolvedProjectRoot = existingRoot;
            return existingRoot;
        }

        // A null result is neither cached nor stored as the fallback. This call returns null,
        // while a later call with no directory still returns the older root.
        var root = ProjectPathUtils.FindProjectRoot(directory);
        if (root is not null)
        {
            _projectRoots[directory] = root;
            _lastResolvedProjectRoot = root;
            return root;
        }
        return null;
    }

    /// <inheritdoc/>
    public Result<string> ToRelativePosixPath(string projectRoot, string absolutePath)
        => ProjectPathUtils.ToRelativePosixPath(projectRoot, absolutePath);

    /// <summary>
    /// Succeeds whenever FindProjectRoot returns a non-empty root for projectDirectory and fails
    /// with PRJ0013 otherwise; the lookup is cached as a side effect.
    /// </summary>
    public Result ProjectExists(string projectDirectory)
    {
        var projectRoot = FindProjectRoot(projectDirectory);
        if (string.IsNullOrEmpty(projectRoot))
            return Result.Failure("PRJ0013");

        return Result.Success();
    }

    /// <summary>
    /// True whenever a root is found for pathHint; like ProjectExists, it fills the root cache
    /// along the way.
    /// </summary>
    public bool IsNewFormatProject(string pathHint)
        => FindProjectRoot(pathHint) is not null;

    /// <inheritdoc/>
    public Result CreateProject(string projectDirectory, ProjectMetadata metadata)
    {
        try
        {
            _logger.LogInformation("Creating project {Name} at {Dir}", metadata.Name, projectDirectory);

            // A missing target folder is created first, so the emptiness scan below then sees no
            // entries.
            if (!_fileSystemService.DirectoryExists(projectDirectory))
            {
                _logger.LogInformation("Folder project {Name} at {Dir} does not exist. The folder will be created", metadata.Name, projectDirectory);
                _fileSystemService.CreateDirectory(projectDirectory);
            }

            // Re-running `init` in an existing project is a deliberate no-op: we
            // never rewrite project.yml or merge connection settings, so a fresh
            // `init` of a converted project can't clobber the stored source
            // connection.
            var projectYamlPath = Path.Combine(projectDirectory, ProjectPaths.ProjectYaml);
            // Checked before the emptiness scan, so a folder that already has the project file
            // succeeds whatever else it holds, instead of failing with PRJ0001.
            if (_fileSystemService.FileExists(projectYamlPath))
            {
                _logger.LogInformation("Project already initialized at {Dir}; init is a no-op", projectDirectory);
                return Result.Success();
            }

            // Files and subdirectories are checked together; entries are paths, so only the final
            // name goes to the name checks.
            var existingFiles = _fileSystemService.GetFiles(projectDirectory, "*").Concat(_fileSystemService.GetDirectories(projectDirectory));
            // One intolerable entry fails the whole init with PRJ0001 before anything is created,
            // leaving the folder as it was apart from a folder made just above.
            if (existingFiles.Any(entry => !IsTolerableExistingEntry(Path.GetFileName(entry), entry)))
            {
                return Result.Failure("PRJ0001", ("Path", projectDirectory));
            }

            // Directories come before config files. CreateConfigFiles throws on a failed YAML
            // write, and the catch below reports that as PRJ0002, leaving the created directories
            // in place.
            CreateDirectories(projectDirectory);
            CreateConfigFiles(projectDirectory, metadata);

            _logger.LogInformation("Project created successfully");

            return Result.Success();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to create project");
            return Result
                .Failure("PRJ0002", ("Path", projectDirectory), ("Exception", ex.Message));
        }
    }

    /// <inheritdoc/>
    public Result<ProjectMetadata> LoadProjectMetadata(string projectDirectory)
    {
        // Any failure from loading the shared or local file is passed on unchanged. A failed
        // Result that carries no error is treated as a programming error and thrown.
        if (!LoadProjectDefaults(projectDirectory).TryRead(out var defaultsPair, out var defaultsLoadError))
        {
            return Result<ProjectMetadata>.Failure(defaultsLoadError
                ?? throw new InvalidOperationException("LoadProjectDefaults returned a failed Result with no error details."));
        }

        var (sharedMetadata, localMetadata) = defaultsPair;
        // The ! operators rely on LoadProjectDefaults, whose own checks make it succeed only with
        // both parts non-null.
        return Result<ProjectMetadata>.Success(BuildEffectiveProjectMetadata(sharedMetadata!, localMetadata!));
    }

    /// <inheritdoc/>
    public Result<(ProjectMetadata SharedMetadata, ProjectLocalMetadata LocalMetadata)> LoadProjectDefaults(string projectRoot)
    {
        // Shared metadata loads first and may persist migrated defaults before the local file is
        // even read.
        var sharedMetadata = LoadSharedProjectMetadata(projectRoot);
        if (!sharedMetadata.Ok)
            return Result<(ProjectMetadata, ProjectLocalMetadata)>.Failure(sharedMetadata.Error
                ?? throw new InvalidOperationException("LoadSharedProjectMetadata returned a failed Result with no error details."));

        // A missing, empty or comment-only local file yields a fresh ProjectLocalMetadata, so only
        // a real read failure stops here.
        var localDefaults = this.LoadDefaultsByPath<ProjectLocalMetadata>(projectRoot, ProjectPaths.ProjectLocalYaml);
        if (!localDefaults.Ok)
            return Result<(ProjectMetadata, ProjectLocalMetadata)>.Failure(localDefaults.Error
                ?? throw new InvalidOperationException("LoadDefaultsByPath returned a failed Result with no error details."));

        var shared = sharedMetadata.Data ?? throw new InvalidOperationException("Expected non-null Data after Ok check");
        var local = localDefaults.Data ?? throw new InvalidOperationException("Expected non-null Data after Ok check");
        return Result<(ProjectMetadata, ProjectLocalMetadata)>.Success((shared, local));
    }

    /// <inheritdoc/>
    public Result<ProjectMetadata> LoadSharedProjectMetadata(string projectDirectory)
    {
        // The full path is kept only for error details; LoadMetadataByPath resolves the same path
        // again.
        var metadataPath = ResolveMetadataPath(projectDirectory, ProjectPaths.ProjectYaml);
        var result = LoadMetadataByPath<ProjectMetadata>(projectDirectory, ProjectPaths.ProjectYaml);
        _logger.LogInformation("ProjectMetadata load result.Data.SourceDialect: {Result}", result.Data?.SourceDialect);

        // Check if project metadata exists and has source_language
        if (result.Ok && result.Data?.SourceDialect == Databases.Abstractions.SourceDialect.Unknown)
        {
            // Runs before the Ok check but fires only on a successful read whose dialect is
            // Unknown. That case fails with PRJ0008 and is never migrated or written.
            _logger.LogError("Project metadata is missing source_language field");
            return Result<ProjectMetadata>.Failure("PRJ0008", ("Path", metadataPath));
        }

        // Read failures, and successful reads with no data, are returned as they came from the
        // reader.
        if (!result.Ok || result.Data == null)
            return result;

        // Lazy migration: persist safe defaults.
        var metadata = result.Data;

        // A project type value the enum does not define is rejected with PRJ0019 before any
        // migration can write it back.
        if (metadata.ProjectType is { } pType && !Enum.IsDefined(pType))
        {
            _logger.LogError("Project metadata has invalid project_type value: {Value}", pType);
            return Result<ProjectMetadata>.Failure("PRJ0019", ("Path", metadataPath));
        }

        bool needsMigration = false;

        // Migration: add project_type when missing
        if (metadata.ProjectType == null)
        {
            // Stores the effective type explicitly, so later loads find it set and skip this step.
            metadata.ProjectType = metadata.EffectiveProjectType;
            needsMigration = true;
        }

        // Migration: add schema_version if missing
        if (string.IsNullOrEmpty(metadata.SchemaVersion))
        {
            metadata.SchemaVersion = "1.0";
            needsMigration = true;
        }

        // Persist migrated defaults
        if (needsMigration)
        {
            // A failed write only logs a warning; the migrated values are still returned. The file
            // keeps lacking them, so migration is tried again on the next load.
            var updateResult = UpdateProjectMetadata(projectDirectory, metadata);
            if (!updateResult.Ok)
            {
                _logger.LogWarning("Failed to migrate project.yml: {Error}", updateResult.Error?.Message);
            }
        }

        return Result<ProjectMetadata>.Success(metadata);
    }

    /// <inheritdoc/>
    public Result ApplyDefaults(
        string projectDirectory,
        DefaultsScope scope,
        Action<IProjectDefaultsTarget> mutateDefaults)
    {
        // Local scope edits the per-developer file; any other scope value edits the shared project
        // file.
        if (scope == DefaultsScope.Local)
        {
            var localDefaults = this.LoadDefaultsByPath<ProjectLocalMetadata>(projectDirectory, ProjectPaths.ProjectLocalYaml);
            if (!localDefaults.Ok)
                return Result.Failure(localDefaults.Error);

            // LoadDefaultsByPath succeeds only with non-null data, since it substitutes new
            // defaults for null.
            var metadata = localDefaults.Data!;
            // The snapshot is taken before the mutator runs, because the mutator changes this same
            // object in place.
            var serializedBeforeMutation = _writerService.Serialize(metadata);
            mutateDefaults(metadata);

            // Skip the write when the mutation was a true no-op. Callers with no-op
            // mutators (eg ensuring a non-empty source_connection) otherwise produced
            // rewrites that discarded YAML comments and blank-line formatting.
            var serializedAfterMutation = _writerService.Serialize(metadata);
            // For example, a mutator that sets a connection to the value already stored leaves
            // both strings equal, so the file is not touched.
            if (serializedAfterMutation == serializedBeforeMutation)
                return Result.Success();

            return UpdateLocalMetadataFile(projectDirectory, metadata);
        }

        // Shared scope has no comparison here; UpdateProjectMetadata itself skips writing when
        // nothing changed.
        var sharedMetadataResult = LoadSharedProjectMetadata(projectDirectory);
        if (!sharedMetadataResult.Ok)
            return Result.Failure(sharedMetadataResult.Error);

        var sharedMetadata = sharedMetadataResult.Data!;
        mutateDefaults(sharedMetadata);
        return UpdateProjectMetadata(projectDirectory, sharedMetadata);
    }

    /// <inheritdoc/>
    public Result<TDefaults> LoadDefaultsByPath<TDefaults>(string projectDirectory, string metadataRelativePath) where TDefaults : class, new()
    {
        var metadataPath = ResolveMetadataPath(projectDirectory, metadataRelativePath);
        // A missing file is not an error: the caller gets a new default-constructed instance.
        if (!File.Exists(metadataPath))
            return Result<TDefaults>.Success(new TDefaults());

        // The FileInfo check also covers the file disappearing after the first check. A
        // zero-length file yields defaults without calling the reader.
        var fileInfo = new FileInfo(metadataPath);
        if (!fileInfo.Exists || fileInfo.Length == 0)
            return Result<TDefaults>.Success(new TDefaults());

        var result = LoadMetadataByPath<TDefaults>(projectDirectory, metadataRelativePath);
        // A file holding only whitespace or comments reads as success with null data.
        if (result.Ok && result.Data == null)
            return Result<TDefaults>.Success(new TDefaults());

        return result;
    }

    private Result<TMetadata> LoadMetadataByPath<TMetadata>(string projectDirectory, string metadataRelativePath)
        where TMetadata : class
    {
        var metadataPath = ResolveMetadataPath(projectDirectory, metadataRelativePath);
        return _readerService.Read<TMetadata>(metadataPath);
    }

    private static string ResolveMetadataPath(string projectDirectory, string metadataRelativePath)
    {
        // GetFullPath with a base resolves a relative path against projectDirectory; a rooted path
        // is only normalized.
        return Path.GetFullPath(metadataRelativePath, projectDirectory);
    }

    private Result UpdateLocalMetadataFile(string projectDirectory, ProjectLocalMetadata metadata)
    {
        try
        {
            // Creates the config folder if needed before reading or writing; CreateDirectory does
            // nothing when it already exists.
            Directory.CreateDirectory(Path.GetFullPath(ProjectPaths.Config, projectDirectory));
            var metadataPath = ResolveMetadataPath(projectDirectory, ProjectPaths.ProjectLocalYaml);
            // The current file text, or empty text when there is no file, goes to
            // ProjectLocalMetadataYaml.Merge together with the new serialized values.
            var template = File.Exists(metadataPath) ? File.ReadAllText(metadataPath) : string.Empty;
            // Metadata that reports IsEmpty contributes empty text instead of being serialized.
            var serializedMetadata = metadata.IsEmpty ? string.Empty : _writerService.Serialize(metadata);
            var merged = ProjectLocalMetadataYaml.Merge(template, serializedMetadata);

            // When the merge leaves no children, the file is truncated to empty text rather than
            // written as YAML. LoadDefaultsByPath reads such a file back as defaults.
            if (merged.Children.Count == 0)
            {
                File.WriteAllText(metadataPath, string.Empty);
                _logger.LogInformation("Wrote minimal local project defaults at {Path}", metadataPath);
                return Result.Success();
            }

            var result = _writerService.Write(merged, metadataPath);
            if (result.Ok)
            {
                _logger.LogInformation("Updated local project defaults at {Path}", metadataPath);
            }
            else
            {
                _logger.LogError("Failed to update local project defaults at {Path}: {Error}", metadataPath, result.Error.Message);
            }
            return result;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to update local project defaults");
            // Exceptions from directory creation, reading, merging or writing all end here as
            // PRJ0012.
            return Result.Failure("PRJ0012", ("Path", projectDirectory), ("Exception", ex.Message));
        }
    }

    private static ProjectMetadata BuildEffectiveProjectMetadata(
        ProjectMetadata shared,
        ProjectLocalMetadata local)
    {
        // Every field is copied from the shared metadata. Only the source connection and the seven
        // connection, warehouse, database, schema, role, affinity and ingest-warehouse fields take
        // a non-blank local value first.
        return new ProjectMetadata
        {
            SchemaVersion = shared.SchemaVersion,
            ProjectId = shared.ProjectId,
            Name = shared.Name,
            SourceDialect = shared.SourceDialect,
            SourceConnection = CoalesceLocalString(local.SourceConnection, shared.SourceConnection),
            CreatedBy = shared.CreatedBy,
            CreatedAt = shared.CreatedAt,
            Description = shared.Description,
            CloudProjectId = shared.CloudProjectId,
            Environments = shared.Environments,
            SnowflakeConnection = CoalesceLocalString(local.SnowflakeConnection, shared.SnowflakeConnection),
            SnowflakeWarehouse = CoalesceLocalString(local.SnowflakeWarehouse, shared.SnowflakeWarehouse),
            SnowflakeDatabase = CoalesceLocalString(local.SnowflakeDatabase, shared.SnowflakeDatabase),
            SnowflakeSchema = CoalesceLocalString(local.SnowflakeSchema, shared.SnowflakeSchema),
            SnowflakeRole = CoalesceLocalString(local.SnowflakeRole, shared.SnowflakeRole),
            DefaultAffinity = CoalesceLocalString(local.DefaultAffinity, shared.DefaultAffinity),
            SnowflakeIngestWarehouse = CoalesceLocalString(local.SnowflakeIngestWarehouse, shared.SnowflakeIngestWarehouse),
            EtlSourcePath = shared.EtlSourcePath,
            EtlTarget = shared.EtlTarget,
            EtlScriptingPlatforms = shared.EtlScriptingPlatforms,
            ProjectType = shared.ProjectType,
            EnableCloudStatus = shared.EnableCloudStatus,
        };
    }

    // Local settings are cross-developer deltas, so the local value wins whenever non-blank.
    private static string? CoalesceLocalString(string? localValue, string? sharedValue)
    {
        // Example: local "  " with shared "WH1" gives "WH1"; local "WH2" gives "WH2"; when both
        // are blank the shared value is returned, even if null.
        return string.IsNullOrWhiteSpace(localValue) ? sharedValue : localValue;
    }

    /// <inheritdoc/>
    public Result UpdateSharedProjectMetadata(string projectDirectory, Action<ProjectMetadata> mutate)
    {
        // Goes through LoadSharedProjectMetadata, so migrated defaults may already be persisted
        // before the mutator runs, and load failures such as PRJ0008 stop the update.
        var metadata = LoadSharedProjectMetadata(projectDirectory);
        if (!metadata.Ok)
            return Result.Failure(metadata.Error);

        var project = metadata.Data!;
        mutate(project);
        return UpdateProjectMetadata(projectDirectory, project);
    }

    /// <inheritdoc/>
    public Result UpdateProjectMetadata(string projectDirectory, ProjectMetadata metadata)
    {
        try
        {
            var metadataPath = Path.GetFullPath(ProjectPaths.ProjectYaml, projectDirectory);
            // Only updates an existing file; CreateProject writes the first one. A missing file
            // fails with PRJ0003.
            if (!File.Exists(metadataPath))
                return Result.Failure("PRJ0003");

            // The stored and new metadata are compared by their JSON text with ordinal equality.
            // If they match, the write is skipped and the file keeps its formatting. A failed read
            // falls through to a write.
            var currentRead = _readerService.Read<ProjectMetadata>(metadataPath);
            if (currentRead.Ok && currentRead.Data is not null)
            {
                var currentSerialized = JsonSerializer.Serialize(currentRead.Data);
                var nextSerialized = JsonSerializer.Serialize(metadata);
                if (string.Equals(currentSerialized, nextSerialized, StringComparison.Ordinal))
                {
                    _logger.LogDebug("Skipping project metadata update because there are no changes at {Path}", metadataPath);
                    return Result.Success();
                }
            }

            // Fills in project type and schema version on the caller's object, the same way the
            // load-time migration does, before writing.
            if (metadata.ProjectType == null)
            {
                metadata.ProjectType = metadata.EffectiveProjectType;
            }
            if (string.IsNullOrEmpty(metadata.SchemaVersion))
            {
                metadata.SchemaVersion = "1.0";
            }

            // Write failures come back as the writer's Result; only thrown exceptions become
            // PRJ0012.
            var result = _writerService.Write(metadata, metadataPath);
            if (result.Ok)
            {
                _logger.LogInformation("Updated project metadata at {Path}", metadataPath);
            }
            else
            {
                _logger.LogError("Failed to update project metadata at {Path}: {Error}", metadataPath, result.Error.Message);
            }

            return result;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to update project metadata");
            return Result.Failure("PRJ0012", ("Path", projectDirectory), ("Exception", ex.Message));
        }
    }

    public CurrentProjectPaths GetPaths(string projectRoot)
    {
        return ProjectPaths.GetCurrentProjectPaths(projectRoot);
    }

    /// <inheritdoc/>
    public Result<CodeConversionConfig> LoadCodeConversionConfig(string projectDirectory)
    {
        var configPath = ResolveMetadataPath(projectDirectory, ProjectPaths.CodeConversionConfigYaml);

        // Uses the file system service for the existence check. A missing file, or one that reads
        // as no data, gives an empty config instead of an error.
        if (!_fileSystemService.FileExists(configPath))
            return Result<CodeConversionConfig>.Success(new CodeConversionConfig());

        var result = _readerService.Read<CodeConversionConfig>(configPath);

        if (result.Ok && result.Data == null)
            return Result<CodeConversionConfig>.Success(new CodeConversionConfig());

        return result;
    }

    /// <inheritdoc/>
    public Result SaveCodeConversionConfig(string projectDirectory, CodeConversionConfig config)
    {
        try
        {
            // The config folder is created first, since the config path below lies inside it.
            _fileSystemService.CreateDirectory(
                Path.GetFullPath(ProjectPaths.Config, projectDirectory));

            // Defaults the schema version on the caller's object, so the caller sees the value
            // that was saved.
            if (string.IsNullOrEmpty(config.SchemaVersion))
                config.SchemaVersion = "1.0";

            var configPath = ResolveMetadataPath(projectDirectory, ProjectPaths.CodeConversionConfigYaml);
            var result = _writerService.Write(config, configPath);

            if (result.Ok)
                _logger.LogInformation("Saved {Count} conversion setting(s) at {Path}",
                    config.Settings.Count, configPath);

            // On failure nothing is logged here; the writer's Result is returned as is.
            return result;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to save code conversion config");
            return Result.Failure("PRJ0012", ("Path", projectDirectory), ("Exception", ex.Message));
        }
    }

    /// <summary>
    /// Whether <paramref name="name"/> at <paramref name="fullPath"/> is something
    /// <c>init</c> may find pre-existing: a tooling/OS/temp ignored name (entries
    /// under a managed directory are never scanned, per <see cref="ProjectPaths.IsTolerableAtInit"/>),
    /// or a subdirectory that has not itself been initialized. A stray *file* at
    /// the project root is intentionally NOT tolerated: a source-code project
    /// directory has no business holding one, and treating it as such would be
    /// the exact content-sniffing heuristic scai must not use to classify a folder.
    /// </summary>
    private bool IsTolerableExistingEntry(string name, string fullPath)
    {
        // Both conditions must hold: the name must first pass ProjectPaths.IsTolerableAtInit, and
        // then be an ignored name or an existing directory. So a plain file fails unless its name
        // is in the ignored set.
        if (!ProjectPaths.IsTolerableAtInit(name)) return false;
        return IgnoredNames.Contains(name) || _fileSystemService.DirectoryExists(fullPath);
    }

    private void CreateDirectories(string projectDir)
    {
        // Each entry of ProjectPaths.InitialDirectories is created under the project folder.
        foreach (var dir in ProjectPaths.InitialDirectories)
            _fileSystemService.CreateDirectory(Path.Combine(projectDir, dir));
    }

    private void CreateConfigFiles(string projectDir, ProjectMetadata metadata)
    {
        // The ignore file is written first, so it exists even if the project YAML write below
        // fails.
        _fileSystemService.WriteAllText(Path.Combine(projectDir, ".gitignore"), ProjectTemplates.GitIgnore);
        var projectYamlPath = Path.Combine(projectDir, ProjectPaths.ProjectYaml);
        var result = _writerService.Write(metadata, projectYamlPath);
        // Turns a failed write into an exception so that CreateProject's catch reports it as
        // PRJ0002.
        if (!result.Ok)
            throw new Exception(result.Error.Message);
    }

    public void ImportFiles(string sourcePath, string projectDirectory)
    {
        throw new NotImplementedException("Coming in future release");
    }

    public void ScanProject(string projectDirectory)
    {
        throw new NotImplementedException("Coming in future release");
    }

    public void AddEnvironment(string projectDirectory, string environmentName, bool isLocal)
    {
        throw new NotImplementedException("Coming in future release");
    }
}
