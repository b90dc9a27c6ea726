namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

/// <summary>
/// Deploy execution materializes parameterized file copies next to their source objects
/// (<c>.execimmediate.sql</c> per object and <c>.batch.execimmediate.sql</c> /
/// <c>.deployone.sql</c> platform wrappers).
/// </summary>
/// <remarks>
/// Creators must use <see cref="NewPath"/>, which embeds a recognizable marker.
/// </remarks>
public static class EtlDeploySidecarFiles
{
    public const string ExecImmediateSuffix = ".execimmediate.sql";
    public const string BatchExecImmediateSuffix = ".batch.execimmediate.sql";
    public const string DeployOneSuffix = ".deployone.sql";

    const string FileNamePrefix = "scai-deploy-";

    /// <summary>
    /// The random GUID keeps concurrent copies of the same source from colliding. The source name
    /// is kept after it so the copy stays traceable.
    /// </summary>
    public static string NewPath(string directory, string sourceFilePath,
        string suffix)
        => Path.Combine(directory,
            $"{FileNamePrefix}{Guid.NewGuid():N}-{Path.GetFileName(sourceFilePath)}{suffix}");

    /// <summary>
    /// True for any path ending in a materialized-file suffix, with or without the marker.
    /// </summary>
    public static bool IsSidecar(string path)
        => path.EndsWith(ExecImmediateSuffix, StringComparison.OrdinalIgnoreCase)
        || path.EndsWith(DeployOneSuffix, StringComparison.OrdinalIgnoreCase);
}
