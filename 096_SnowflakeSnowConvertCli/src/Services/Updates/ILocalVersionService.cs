using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Updates;

/// <summary>
/// Enumerates and deletes locally-installed CLI versions under the install root.
///
/// <para>
/// An artifact is "installed" under <c>base/&lt;artifactName&gt;/</c> when a
/// direct child directory <c>base/&lt;artifactName&gt;/snowconvert-cli/</c>
/// exists. The <c>snowconvert-cli</c> folder is the marker extracted by
/// <c>tar</c> on every host platform; its presence confirms that a previous
/// run successfully extracted the archive into the artifact directory.
/// </para>
///
/// <para>
/// This service is intentionally filesystem-only and platform-agnostic: it
/// makes no network calls. It relies on whatever the caller passes as
/// <c>baseDir</c> to identify the install root.
/// </para>
/// </summary>
public interface ILocalVersionService
{
    /// <summary>
    /// Lists versions currently installed under <paramref name="baseDir"/>.
    /// </summary>
    /// <param name="baseDir">
    /// The install base directory to scan (for example
    /// <c>&lt;home&gt;/.snowflake/SnowConvert/cli/</c>). When this directory
    /// does not exist, the method returns an empty list without throwing.
    /// </param>
    /// <returns>
    /// The installed versions in an unspecified order. Each value is the raw
    /// directory name encountered on disk (no semver normalisation), so bleeding
    /// installs such as <c>3.0.0.abc1234</c> round-trip verbatim.
    /// </returns>
    IReadOnlyList<LocalVersion> GetInstalledVersions(string baseDir);

    /// <summary>
    /// Returns whether <paramref name="version"/> has a directory under
    /// <paramref name="baseDir"/> — the quote-stripped raw string equality.
    /// </summary>
    bool IsVersionInstalled(string baseDir, string version);

    /// <summary>
    /// Resolves the directory that <paramref name="version"/> installs into
    /// under <paramref name="baseDir"/> and measures its size. The directory is the version name itself
    /// (<c>base/&lt;version&gt;/</c>); the size includes the extracted
    /// <c>snowconvert-cli/</c> subtree.
    /// Callers may use the returned path as a confirmation prompt and pass
    /// it back to <see cref="DeleteVersion"/>.
    ///
    /// <para>
    /// Each candidate directory is walked and file lengths are summed without following
    /// symlinks. Symlinks must not be traversed because they could escape the
    /// artifact directory and inflate (or deflate) the reclaimed-bytes estimate.
    /// </para>
    /// </summary>
    /// <remarks>
    /// The <c>version</c> parameter is matched against the artifact directory
    /// name (raw string equality) as reported by
    /// <see cref="GetInstalledVersions"/> so round-tripping a syntactically
    /// odd version works as long as it appears in the installed list.
    /// </remarks>
    Result<(string DirectoryPath, long ReclaimedBytes)> PrepareRemoval(string baseDir, string version);

    /// <summary>
    /// Recursively deletes <paramref name="directoryPath"/>. The path must come
    /// from <see cref="PrepareRemoval"/> so the path-traversal guard inside that
    /// method is the only entry point for deletion.
    /// </summary>
    Result DeleteVersion(string directoryPath);
}
