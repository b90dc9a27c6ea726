using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Project;

public interface IProjectService
{
    /// <summary>
    /// Searches from startDirectory, or from the current directory when it is null, and returns
    /// null when no project root is found.
    /// </summary>
    string? FindProjectRoot(string? startDirectory = null);

    /// <summary>
    /// Tells a new-format project layout from a legacy one.
    /// </summary>
    bool IsNewFormatProject(string pathHint);

    /// <summary>
    /// Fails when absolutePath cannot be expressed relative to projectRoot.
    /// </summary>
    Result<string> ToRelativePosixPath(string projectRoot, string absolutePath);

    Result ProjectExists(string projectDirectory);
    Result CreateProject(string projectDirectory, ProjectMetadata metadata);
    /// <summary>
    /// May fall back to legacy metadata, unlike LoadSharedProjectMetadata.
    /// </summary>
    Result<ProjectMetadata> LoadProjectMetadata(string projectDirectory);

    /// <summary>Loads <c>.sc/shared/project.yaml</c> only (no legacy fallback).</summary>
    Result<ProjectMetadata> LoadSharedProjectMetadata(string projectDirectory);

    /// <summary>
    /// Loads file-backed defaults from the YAML file at <paramref name="metadataRelativePath"/>.
    /// </summary>
    Result<TDefaults> LoadDefaultsByPath<TDefaults>(string projectDirectory, string metadataRelativePath)
        where TDefaults : class, new();

    /// <summary>
    /// Loads shared and local project defaults as one compatibility view.
    /// When both scopes define the same property, local defaults override shared defaults.
    /// </summary>
    Result<(ProjectMetadata SharedMetadata, ProjectLocalMetadata LocalMetadata)> LoadProjectDefaults(string projectRoot);

    /// <summary>
    /// scope picks whether mutateDefaults changes the shared or the local defaults file.
    /// </summary>
    Result ApplyDefaults(
        string projectDirectory,
        DefaultsScope scope,
        Action<IProjectDefaultsTarget> mutateDefaults);
    Result UpdateProjectMetadata(string projectDirectory, ProjectMetadata metadata);

    /// <summary>Read-modify-write one shared project-level defaults (only persisted fields change).</summary>
    Result UpdateSharedProjectMetadata(string projectDirectory, Action<ProjectMetadata> mutate);

    /// <summary>
    /// Loads the code-conversion config, with failures returned in the Result.
    /// </summary>
    Result<CodeConversionConfig> LoadCodeConversionConfig(string projectDirectory);
    Result SaveCodeConversionConfig(string projectDirectory, CodeConversionConfig config);
    CurrentProjectPaths GetPaths(string projectRoot);
    void ImportFiles(string sourcePath, string projectDirectory);
    void ScanProject(string projectDirectory);

    /// <summary>
    /// Persist a new environment binding to <c>project.local.yaml</c> (local-only), or —
    /// when <paramref name="isLocal"/> is false, the deployable shape — split the
    /// non-secret metadata half to the shared <c>.sc/shared/environment.yaml</c> and the
    /// operational secrets half (<c>password</c>, <c>source_password</c>, …) to the
    /// gitignored local secrets file (<c>.sc/local/environment.local.yaml</c>).
    ///
    /// <para>
    /// The split is the central D7 chokepoint for prefab-delivered environments: a
    /// version-controlled file is the wrong home for live credentials (public repo = leak
    /// vector; prefab flow forbids the GIT equivalent). The legacy local path keeps the
    /// one-file behavior, which already satisfies "no secret lands in the committed share".
    /// </para>
    /// </summary>
    void AddEnvironment(string projectDirectory, string environmentName, bool isLocal);
}
