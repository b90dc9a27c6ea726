/*
 * Reads a YAML bindings file and returns either its "source" or its "snow" mapping, picked by the
 * deploy target, as a string dictionary wrapped in a Result. Read and ReadOptionalSection both go
 * through ReadSection and differ only in whether an absent or empty section fails. ResolveSpec
 * turns a user spec into a file path: it takes the spec as a path when it exists or looks like
 * one. Otherwise it looks the name up in the database_bindings registry of the project-local YAML,
 * loaded through the optional project service. File errors use code DEP0018 and unresolved names
 * use DEP0023.
 */
using System.IO.Abstractions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Jobs.Services.YamlReader;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.CodeDeployment;

/// <summary>
/// Reads <c>database_bindings</c> from the project's
/// <see cref="ProjectPaths.ProjectLocalYaml"/>
/// (<c>.scai/config/project.local.yml</c>) and optionally resolves a binding
/// <em>name</em> to a bindings file path. Any spec containing a path separator
/// or a YAML extension is treated as a filesystem path and read in place
/// without registry lookup.
/// </summary>
public class DatabaseBindingsFileReader : IDatabaseBindingsFileReader
{
    /// <summary>
    /// Extra detail key added only to the missing-section failure, so callers can tell that case
    /// apart from the file-not-found and parse failures that share code DEP0018.
    /// </summary>
    public const string MissingSectionKey = "MissingSection";

    private readonly IFileSystem fileSystem;
    private readonly YamlReaderService yamlReader;
    private readonly ILogger<DatabaseBindingsFileReader> logger;
    /// <summary>
    /// When null, ResolveSpec can still accept paths, but every bare binding name fails with
    /// DEP0023.
    /// </summary>
    private readonly IProjectService? projectService;

    public DatabaseBindingsFileReader(
        IFileSystem fileSystem,
        YamlReaderService yamlReader,
        ILogger<DatabaseBindingsFileReader> logger,
        IProjectService? projectService = null)
    {
        this.fileSystem = fileSystem;
        this.yamlReader = yamlReader;
        this.logger = logger;
        this.projectService = projectService;
    }

    /// <summary>
    /// Reads the optional <c>source</c> section for <see cref="DeployTarget.Source"/> or
    /// <c>snow</c> for <see cref="DeployTarget.Snowflake"/>. A file with no matching
    /// section succeeds with an empty dictionary instead of failing the deployment.
    /// </summary>
    public Result<IReadOnlyDictionary<string, string>> ReadOptionalSection(
        string path,
        DeployTarget target)
    {
        return ReadSection(path, target, requireSection: false);
    }

    /// <summary>
    /// Reads the required section for <paramref name="target"/>. A missing or
    /// empty section is a failure.
    /// </summary>
    public Result<IReadOnlyDictionary<string, string>> Read(
        string path,
        DeployTarget target)
    {
        return ReadSection(path, target, requireSection: true);
    }

    private Result<IReadOnlyDictionary<string, string>> ReadSection(
        string path,
        DeployTarget target,
        bool requireSection)
    {
        // Existence is checked before parsing so a missing file gets its own "File not found."
        // message instead of a reader error.
        if (!fileSystem.File.Exists(path))
        {
            logger.LogWarning("Database bindings file not found: {Path}", path);
            return Result<IReadOnlyDictionary<string, string>>.Failure(
                "DEP0018",
                ("Path", path),
                ("Error", "File not found."));
        }

        var result = yamlReader.Read<DatabaseBindingsFile>(path);

        if (!result.Ok)
        {
            logger.LogError("Failed to read database bindings file: {Path}", path);
            return Result<IReadOnlyDictionary<string, string>>.Failure(
                "DEP0018",
                ("Path", path),
                ("Error", result.Error.Message));
        }

        // Every target other than Source maps to "snow", so any further DeployTarget value would
        // read the snow section.
        var section = target == DeployTarget.Source ? "source" : "snow";
        var bindings = target == DeployTarget.Source
            ? result.Data?.Source
            : result.Data?.Snow;

        // An empty section is treated like an absent one: "source: {}" yields an empty success in
        // optional mode and a failure in required mode.
        if (bindings is null || bindings.Count == 0)
        {
            if (!requireSection)
            {
                return Result<IReadOnlyDictionary<string, string>>.Success(
                    new Dictionary<string, string>());
            }

            logger.LogError(
                "Database bindings file '{Path}' has no '{Section}' section",
                path,
                section);
            return Result<IReadOnlyDictionary<string, string>>.Failure(
                "DEP0018",
                ("Path", path),
                ("Error", $"No '{section}:' section for deploy target '{target}'."),
                (MissingSectionKey, section));
        }

        return Result<IReadOnlyDictionary<string, string>>.Success(bindings);
    }

    /// <summary>
    /// Returns the path to use for deploy. An existing filesystem path is used
    /// as-is; otherwise the binding name is looked up in project.local.yml.
    /// </summary>
    public Result<string> ResolveSpec(string spec, string? projectRoot)
    {
        // A whitespace-only spec is rejected before trimming, so "  " fails here as an empty spec
        // rather than as an unresolved name.
        if (string.IsNullOrWhiteSpace(spec))
        {
            return Result<string>.Failure(
                "DEP0018",
                ("Path", spec),
                ("Error", "Bindings spec is empty."));
        }

        var trimmed = spec.Trim();
        // An existing file wins even if it looks like a bare name, such as "prod". A spec like
        // "prod.yml" is returned as a path even when absent, skipping the registry, so the failure
        // appears only when it is read.
        if (fileSystem.File.Exists(trimmed) || LooksLikeFilesystemPath(trimmed))
        {
            return Result<string>.Success(trimmed);
        }

        if (string.IsNullOrWhiteSpace(projectRoot))
        {
            return NameUnresolved(trimmed,
                "a project root is required to read .scai/config/project.local.yml.");
        }

        if (projectService is null)
        {
            return NameUnresolved(trimmed, "project metadata could not be loaded.");
        }

        // Any load error message from project.local.yml is passed through unchanged inside the
        // DEP0023 failure.
        var metadata = projectService.LoadDefaultsByPath<ProjectLocalMetadata>(
            projectRoot,
            ProjectPaths.ProjectLocalYaml);
        if (!metadata.Ok)
        {
            return NameUnresolved(trimmed, metadata.Error.Message);
        }

        var registry = metadata.Data?.DatabaseBindings;
        // A registry entry whose path is blank is treated the same as a name that is not listed.
        if (registry is not null
            && registry.Count > 0
            && registry.TryGetValue(trimmed, out var registeredPath)
            && !string.IsNullOrWhiteSpace(registeredPath))
        {
            // Relative registry paths resolve against projectRoot, not the working directory:
            // "bindings/prod.yml" with root "/work/proj" gives "/work/proj/bindings/prod.yml".
            var resolved = fileSystem.Path.IsPathRooted(registeredPath)
                ? registeredPath
                : fileSystem.Path.GetFullPath(registeredPath, projectRoot);
            return Result<string>.Success(resolved);
        }

        return NameUnresolved(
            trimmed,
            "it is not listed under database_bindings in " + ProjectPaths.ProjectLocalYaml + ".");
    }

    private static Result<string> NameUnresolved(string name, string error)
    {
        return Result<string>.Failure(
            "DEP0023",
            ("Name", name),
            ("Error", error));
    }

    /// <summary>
    /// Both the platform separators and the literal '/' and '\\' are checked, so "cfg\\prod" counts
    /// as a path on any OS. Extension matching ignores case, so "PROD.YML" counts too.
    /// </summary>
    private bool LooksLikeFilesystemPath(string spec)
    {
        return fileSystem.Path.IsPathRooted(spec)
               || spec.Contains(fileSystem.Path.DirectorySeparatorChar)
               || spec.Contains(fileSystem.Path.AltDirectorySeparatorChar)
               || spec.Contains('/')
               || spec.Contains('\\')
               || spec.EndsWith(".yml", StringComparison.OrdinalIgnoreCase)
               || spec.EndsWith(".yaml", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Deserialization target for the bindings file; each section property stays null when its key
    /// is absent.
    /// </summary>
    private sealed class DatabaseBindingsFile
    {
        public Dictionary<string, string>? Source { get; set; }

        public Dictionary<string, string>? Snow { get; set; }
    }
}
