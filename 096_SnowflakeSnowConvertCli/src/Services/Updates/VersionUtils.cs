using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Cli.Services.Updates;

/// <summary>
/// Provides utilities for semantic version parsing, comparison, and normalization.
/// Supports versions in the format: major.minor.patch[-prerelease][+build]
/// </summary>
public static class VersionUtils
{
    /// <summary>
    /// Determines if the remote version is newer than the current version.
    /// Notice that Git truncates "-ci" in versions (Ex: V2.24.0-ci => V2.24.0).
    /// This method includes a fix for it.
    /// </summary>
    /// <param name="currentVersion">The current version string (e.g., "2.24.0" or "2.24.0-ci").</param>
    /// <param name="remoteVersion">The remote version string to compare against.</param>
    /// <returns><c>true</c> if the remote version is newer; otherwise, <c>false</c>.</returns>
    public static bool IsNewerVersion(string currentVersion, string remoteVersion)
    {
        // Both strings go through ParseSemanticVersion, so a malformed version throws here;
        // TryParseSemanticVersion is the non-throwing route.
        return IsNewerVersion(ParseSemanticVersion(currentVersion), ParseSemanticVersion(remoteVersion));
    }

    /// <summary>
    /// Determines if the remote version is newer than the current version using semantic version comparison.
    /// A version with prerelease identifiers is considered older than the same version without prerelease.
    /// </summary>
    /// <param name="current">The current semantic version of the application.</param>
    /// <param name="remote">The remote semantic version to compare against.</param>
    /// <returns><c>true</c> if the remote version is newer; otherwise, <c>false</c>.</returns>
    public static bool IsNewerVersion(SemanticVersion current, SemanticVersion remote)
    {
        // CompareSemanticVersions is oriented from the remote side, so a positive result already
        // means the remote is newer.
        return CompareSemanticVersions(current, remote) > 0;
    }

    /// <summary>
    /// Parses a version string into its semantic version components.
    /// Example: "2.23.24" => SemanticVersion { major: 2, minor: 23, patch: 24 }
    /// Example with prerelease: "2.24.0-ci" => SemanticVersion { major: 2, minor: 24, patch: 0, PrereleaseIdentifiers: ["ci"] }
    /// </summary>
    /// <param name="versionString">The version string to parse (with or without 'v' prefix).</param>
    /// <returns>A SemanticVersion object containing the parsed components.</returns>
    public static SemanticVersion ParseSemanticVersion(string versionString)
    {
        // TrimStart removes every leading 'v' or 'V', so "vv2.1.0" parses the same as "2.1.0".
        versionString = versionString.TrimStart('v', 'V');

        string baseVersion;
        string[]? prereleaseIdentifiers = null;

        // Only the first dash splits base from prerelease, so "2.24.0-ci-001" yields the single
        // identifier "ci-001", not two identifiers.
        int dashIndex = versionString.IndexOf('-');
        // A dash at position 0 is not treated as a separator; the whole string then goes to
        // Version.Parse and throws.
        if (dashIndex > 0)
        {
            baseVersion = versionString.Substring(0, dashIndex);
            var remainder = versionString.Substring(dashIndex + 1);

            // Strip build metadata (+...) from prerelease if present
            int plusInPrerelease = remainder.IndexOf('+');
            if (plusInPrerelease >= 0)
            {
                remainder = remainder.Substring(0, plusInPrerelease);
            }

            // Split on '.' keeps empty parts, so "2.0.0-" yields one empty identifier and still
            // counts as a prerelease.
            prereleaseIdentifiers = remainder.Split('.');
        }
        else
        {
            // Without a dash, build metadata after '+' is dropped, so "2.1.0+abc" and "2.1.0"
            // compare equal.
            int plusIndex = versionString.IndexOf('+');
            baseVersion = plusIndex >= 0
                ? versionString.Substring(0, plusIndex)
                : versionString;
        }

        // Version.Parse needs two to four numeric parts; "2" or "2.1.0.0.0" throws, and "2.1" and
        // "2.1.0" are not equal because a missing build part is lower than zero.
        return new SemanticVersion(System.Version.Parse(baseVersion), prereleaseIdentifiers);
    }

    /// <summary>
    /// Tries to parse a version string into semantic version components.
    /// </summary>
    /// <param name="versionString">The version string to parse (with or without 'v' prefix).</param>
    /// <param name="result">The parsed semantic version if parsing succeeds; otherwise, <c>null</c>.</param>
    /// <returns><c>true</c> if parsing succeeds; otherwise, <c>false</c>.</returns>
    public static bool TryParseSemanticVersion(
        string versionString,
        [NotNullWhen(true)] out SemanticVersion? result)
    {
        // Assigned first so that every false return leaves result null, as the NotNullWhen
        // contract promises.
        result = null;

        // We should remember to at lease not fail on nulls, empty etc.
        if (string.IsNullOrWhiteSpace(versionString))
        {
            return false;
        }

        try
        {
            // Any exception from parsing, including a FormatException or OverflowException from
            // Version.Parse, is turned into false below.
            result = ParseSemanticVersion(versionString);
            return true;
        }
        catch
        {
            // There is legacy code that tries to parse the version and fails.
            // We wanna avoid parsing errors in the flow.
            return false;
        }
    }

    /// <summary>
    /// Compares two semantic version objects.
    /// </summary>
    /// <param name="left">The left semantic version.</param>
    /// <param name="right">The right semantic version.</param>
    /// <returns>A negative value if the left semantic version is older than the right one, a positive value if it is newer, 0 if they are equal.</returns>
    public static int Compare(SemanticVersion left, SemanticVersion right)
    {
        // The arguments are swapped on purpose: CompareSemanticVersions returns positive when its
        // second argument is newer, so passing (right, left) gives positive when left is newer.
        return CompareSemanticVersions(right, left);
    }

    /// <summary>
    /// Compares two SCAI version strings semantically.
    /// Takes care of the different formats of the versions.
    /// Ex: 2.24.0-ci should be considered older than 2.24.0-ci-001 and 2.24.0-ci-002.
    /// </summary>
    /// <param name="a">The fist version string (may be null).</param>
    /// <param name="b">The second version string (may be null).</param>
    /// <returns>A negative value if the first version is older than the second version, a positive value if it is newer, 0 if they are equal.</returns>
    public static int Compare(string? a, string? b)
    {
        // Also covers both arguments being null, which therefore compare equal.
        if (ReferenceEquals(a, b))
        {
            return 0;
        }

        // A null version always sorts before any non-null one.
        if (a is null)
        {
            return -1;
        }

        if (b is null)
        {
            return 1;
        }

        // Lowercasing makes "2.0.0-CI" and "2.0.0-ci" equal, since prerelease identifiers are
        // otherwise compared ordinally.
        string versionA = a.ToLowerInvariant();
        string versionB = b.ToLowerInvariant();

        // Both strings must parse; if only one does, both fall back to the ordinal string
        // comparison below.
        if (TryParseSemanticVersion(versionA, out var semVerA) &&
            TryParseSemanticVersion(versionB, out var semVerB))
        {
            // Example: "2.24.0-ci" against "2.24.0-ci-001" gives a negative result, because "ci"
            // is an ordinal prefix of "ci-001" and so sorts first.
            return Compare(semVerA, semVerB);
        }

        // Fallback to string comparison.
        // This should be extremely rare, since the versions should be in the SemVer-2.0.0 format.
        return string.Compare(versionA.Trim(), versionB.Trim(), StringComparison.Ordinal);
    }

    /// <summary>
    /// Determines if two versions are the same.
    /// </summary>
    /// <param name="a">The first version string.</param>
    /// <param name="b">The second version string.</param>
    /// <returns>True if the versions are the same, False otherwise.</returns>
    public static bool AreSameVersion(string a, string b)
    {
        // Equality follows Compare, so case differences and build metadata are ignored for
        // parseable versions.
        return Compare(a, b) == 0;
    }

    /// <summary>
    /// Performs the actual semantic version comparison logic.
    /// </summary>
    /// <param name="current">The current semantic version.</param>
    /// <param name="remote">The remote semantic version.</param>
    /// <returns>A positive value if the remote semantic version is newer than the current one, a negative value if it is older, 0 if they are equal.</returns>
    private static int CompareSemanticVersions(SemanticVersion current, SemanticVersion remote)
    {
        // Step 1: Compare base versions (major.minor.patch)
        int baseComparison = remote.BaseVersion.CompareTo(current.BaseVersion);
        // Any difference in major, minor, build or revision decides the result before prerelease
        // identifiers are looked at.
        if (baseComparison != 0)
        {
            return baseComparison;
        }

        // Step 2: Base versions equal - handle prerelease comparison (SemVer-2.0.0 compliant)
        // A version with prerelease is considered older than the same version without prerelease
        bool currentHasPrerelease =
            current.PrereleaseIdentifiers is not null &&
            current.PrereleaseIdentifiers.Length > 0;

        // A null array and an empty array are treated alike, as having no prerelease.
        bool remoteHasPrerelease =
            remote.PrereleaseIdentifiers is not null &&
            remote.PrereleaseIdentifiers.Length > 0;

        // If both have no prerelease, they are equal
        if (!currentHasPrerelease && !remoteHasPrerelease)
        {
            return 0;
        }

        // Version WITHOUT prerelease is NEWER than version WITH prerelease
        if (!currentHasPrerelease && remoteHasPrerelease)
        {
            // Example: current "2.24.0", remote "2.24.0-ci" gives -1, so the remote is not newer.
            return -1;
        }

        if (currentHasPrerelease && !remoteHasPrerelease)
        {
            // Example: current "2.24.0-ci", remote "2.24.0" gives 1, so the release counts as
            // newer than its prerelease.
            return 1;
        }

        // Both have prerelease identifiers - compare them segment by segment
        return ComparePrereleaseIdentifiers(current.PrereleaseIdentifiers!, remote.PrereleaseIdentifiers!);
    }

    /// <summary>
    /// Compares prerelease identifiers according to SemVer rules.
    /// Identifiers are compared from left to right.
    /// Numeric identifiers have lower precedence than non-numeric identifiers.
    /// </summary>
    /// <param name="current">The current prerelease identifiers.</param>
    /// <param name="remote">The remote prerelease identifiers.</param>
    /// <returns>A positive value if the remote prerelease identifiers are newer than the current ones, a negative value if they are older, 0 if they are equal.</returns>
    private static int ComparePrereleaseIdentifiers(string[] current, string[] remote)
    {
        // Despite its name, this is the length of the shorter array; only the common prefix of
        // identifiers is compared.
        int maxLength = Math.Min(current.Length, remote.Length);

        for (int i = 0; i < maxLength; i++)
        {
            int comparison = CompareSingleIdentifier(current[i], remote[i]);
            if (comparison != 0)
            {
                // The first identifier pair that differs decides the result; later identifiers are
                // not examined.
                return comparison;
            }
        }

        // If all compared identifiers are equal, the version with more identifiers is newer
        return remote.Length.CompareTo(current.Length);
    }

    /// <summary>
    /// Compares two prerelease identifiers according to SemVer rules.
    /// Numeric identifiers are compared numerically whereas
    /// non-numeric identifiers are compared lexically in ASCII sort order.
    /// </summary>
    /// <param name="current">The current prerelease identifier.</param>
    /// <param name="remote">The remote prerelease identifier.</param>
    /// <returns>A positive value if the remote prerelease identifier is newer than the current one, a negative value if it is older, 0 if they are equal.</returns>
    private static int CompareSingleIdentifier(string current, string remote)
    {
        // int.TryParse accepts a sign and surrounding whitespace, so "-1" or " 7" counts as
        // numeric; values beyond int range count as non-numeric.
        bool currentIsNumeric = int.TryParse(current, out int currentNum);
        bool remoteIsNumeric = int.TryParse(remote, out int remoteNum);

        // Both numeric - compare numerically
        if (currentIsNumeric && remoteIsNumeric)
        {
            // Example: "9" against "10" compares as 9 < 10, whereas an ordinal string compare
            // would put "10" first.
            return remoteNum.CompareTo(currentNum);
        }

        // Numeric identifiers have LOWER precedence than non-numeric
        // So "ci-9" < "ci-ci" because "9" (numeric) < "ci" (non-numeric)
        if (currentIsNumeric)
        {
            // A numeric current identifier loses to a non-numeric remote one, so the remote is
            // newer.
            return 1;
        }

        if (remoteIsNumeric)
        {
            return -1;
        }

        // Both non-numeric - compare lexically in ASCII sort order
        return string.Compare(remote, current, StringComparison.Ordinal);
    }
}

/// <summary>
/// A parsed semantic version: the base version (major.minor.patch) and optional prerelease identifiers.
/// </summary>
public record SemanticVersion(System.Version BaseVersion, string[]? PrereleaseIdentifiers);
