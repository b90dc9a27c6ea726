namespace Snowflake.SnowConvert.Cli.Services.Updates;

/// <summary>
/// One CLI version installed under the user-local install root.
/// </summary>
/// <param name="VersionString">The directory name as found on disk.</param>
/// <param name="SemVer">The name parsed as a semantic version, for comparisons.</param>
/// <param name="DirectoryPath">Full path of the version directory.</param>
/// <param name="LastActivated">When the version was last made active (UTC).</param>
/// <param name="IsCurrent">Whether this is the running version; set by the caller.</param>
public sealed record LocalVersion(
    string VersionString,
    SemanticVersion SemVer,
    string DirectoryPath,
    DateTime LastActivated,
    bool IsCurrent = false);
