namespace Miberia.Snow.ProcessExtensibilityTasks.Dbt;

/// <summary>
/// Centralizes the on-disk layout of the dbt staging contract.
/// <para>
/// The dbt staging step writes one
/// <c>&lt;source-relative-path&gt;.jinja-map.json</c> sidecar per processed
/// dbt model. The conversion phase reads those sidecars to reconcile the
/// tokenized Jinja.
/// </para>
/// </summary>
public static class DbtStagingPaths
{
    /// <summary>Staging root directory name under the dbt output directory.</summary>
    public const string StagingDirName = ".dbt-staging";

    /// <summary>Staged model sources sub-directory name.</summary>
    public const string SourcesDirName = "sources";

    /// <summary>Sidecar map sub-directory name under the staging root.</summary>
    public const string SidecarsDirName = "sidecars";

    /// <summary>Converted dbt output directory (published artifacts).</summary>
    public const string OutputDbtDirName = "dbt";

    /// <summary>Sidecar file extension appended to the source relative path.</summary>
    public const string JinjaMapExtension = ".jinja-map.json";

    /// <summary>The target directory name that holds converted dbt artifacts.</summary>
    public const string TargetDirName = "target";

    /// <summary>
    /// Returns the staging root under a given dbt output root.
    /// </summary>
    public static string GetStagingRoot(string dbtRoot)
        => Path.Combine(dbtRoot, StagingDirName);

    /// <summary>
    /// Returns the staged sources root (<c>&lt;root&gt;/.dbt-staging/sources</c>).
    /// </summary>
    public static string GetSourcesRoot(string dbtRoot)
        => Path.Combine(GetStagingRoot(dbtRoot), SourcesDirName);

    /// <summary>
    /// Returns the sidecars root (<c>&lt;root&gt;/.dbt-staging/sidecars</c>).
    /// </summary>
    public static string GetSidecarsRoot(string dbtRoot)
        => Path.Combine(GetStagingRoot(dbtRoot), SidecarsDirName);

    /// <summary>
    /// Builds the full sidecar path for a source relative to the model root.
    /// </summary>
    public static string GetSidecarPath(string sidecarsRoot, string sourceRelativePath)
        => Path.Combine(sidecarsRoot, sourceRelativePath + JinjaMapExtension);
}
