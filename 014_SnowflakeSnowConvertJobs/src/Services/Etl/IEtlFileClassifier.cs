using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Etl;

/// <summary>
/// Classifies files within an ETL run input — a thin extraction tree — as
/// platform-specific ETL programs, applies the per-platform validation gates,
/// and filters the staging traversal to exclude platform-specific files that
/// are not ETL (e.g. SSIS project-level manifests/configs, or C#/NuGet
/// artifacts inside an SSIS part's deployable build output).
/// </summary>
public interface IEtlFileClassifier
{
    /// <summary>
    /// Informatica PowerCenter uses plain .xml, so files with this extension also pass through
    /// IsNonPowerCenterXml to skip XML that is not PowerCenter.
    /// </summary>
    public const string InfPcExtension = ".xml";

    public const string DsxExtension = ".dsx";

    public const string DtsxExtension = ".dtsx";

    public const string ParamsExtension = ".params";

    public const string ConmgrExtension = ".conmgr";

    /// <summary>
    /// The set of extensions that IsEtlExtension tests a path against.
    /// </summary>
    IReadOnlySet<string> EtlExtensions { get; }

    bool IsEtlExtension(string path);

    /// <summary>
    /// True when <paramref name="relativePath"/> runs through a restore-output
    /// folder (<c>packages</c> — restored NuGet packages — or <c>obj</c> —
    /// compiler intermediates) before reaching <c>bin</c>: the restore-output
    /// chain matters, since <c>obj</c> legitimately holds <c>.dtsx.cs</c>
    /// designer source that IS deployable SSIS content. Used to exclude SSIS
    /// source projects' restored NuGet package payloads — e.g. a
    /// <c>packages/*/versions/*/lib/**/net45/*.dtsx</c> that would otherwise be
    /// bucketed and migrated as customer ETL — while still admitting an SSIS
    /// part's deployable <c>bin</c> output (which may be a direct-child
    /// <c>bin/...</c> or <c>bin/&lt;Configuration&gt;/...</c> whose path carries
    /// only benign segments).
    /// </summary>
    bool IsBuildOutputPath(string relativePath);

    /// <summary>
    /// Returns the ETL program files found under stagedRoot. Build-output and non-ETL platform
    /// files are excluded as described for the type.
    /// </summary>
    IReadOnlyList<string> FindEtlFiles(string stagedRoot);

    /// <summary>Validate that a .dtsx file has a non-default, non-empty DTS Namespace.</summary>
    Result ValidateDtsxNamespace(string filePath);

    /// <summary>Validate that a .params file has a non-default, non-empty Project.Namespace.</summary>
    Result ValidateParamsNamespace(string filePath);

    /// <summary>
    /// Checks whether an XML file is definitively not Informatica PowerCenter (e.g. SSIS, NuGet, Maven).
    /// Returns true if the file should be skipped.
    /// </summary>
    bool IsNonPowerCenterXml(string filePath);
}
