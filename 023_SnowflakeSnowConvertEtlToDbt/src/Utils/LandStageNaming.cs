/*
 * Builds names and relative paths for a landing stage. Names are folded to ASCII letters, digits
 * and underscores, with a short SHA-256 suffix when folding changed the text or a stable identity
 * is given, so distinct sources stay distinct. Folders and path expressions become forward-slash
 * relative paths, and URI-scheme locations are rejected as external storage.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Utils;

internal static class LandStageNaming
{
    internal const string LandStageName = "landing_stage";
    internal const string QualifiedLandStageName = "public." + LandStageName;
    internal const string SsisScopeSegment = "ssis";
    internal const string InfPcScopeSegment = "infpc";
    internal const string DsxScopeSegment = "dsx";
    private const string UncScopeSegment = "unc";
    internal const string InfPcParameterMarker = "$";
    internal const string SsisParameterMarker = "@[";

    /// <summary>
    /// Clean names pass through unchanged, but a changed name gets a hash of its trimmed raw text:
    /// "Sales Data" becomes "Sales_Data_" plus twelve hex digits, so it cannot clash with a name
    /// that was already "Sales_Data".
    /// </summary>
    internal static string FoldSegment(string? name)
    {
        var rawName = name?.Trim() ?? string.Empty;
        var readable = FoldReadableSegment(name);
        // Blank or empty-quoted names return UNKNOWN without a hash, so all of them share one
        // segment.
        if (readable == "UNKNOWN")
        {
            return readable;
        }

        return string.Equals(readable, rawName, StringComparison.Ordinal)
            ? readable
            : $"{readable}_{ShortHash(rawName)}";
    }

    /// <summary>
    /// A stable identity always adds its hash, even to clean names, so two objects with the same
    /// display name get different segments; without one this falls back to FoldSegment.
    /// </summary>
    internal static string FoldIdentitySegment(string? displayName, string? stableIdentity)
    {
        var readable = FoldReadableSegment(displayName);
        return string.IsNullOrWhiteSpace(stableIdentity)
            ? FoldSegment(displayName)
            : $"{readable}_{ShortHash(stableIdentity)}";
    }

    internal static string ShortHash(string identity)
    {
        var bytes = System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(identity));
        // Takes the first 6 of the 32 hash bytes, giving 12 lowercase hex characters.
        return Convert.ToHexString(bytes.AsSpan(0, 6)).ToLowerInvariant();
    }

    internal static string FoldReadableSegment(string? name)
    {
        var trimmed = Unquote(name?.Trim() ?? string.Empty);
        if (trimmed.Length == 0)
        {
            return "UNKNOWN";
        }

        // Each character that is not an ASCII letter, digit or underscore becomes one underscore,
        // so length is kept: "a-b c" becomes "a_b_c".
        return new string(trimmed.Select(c => char.IsAsciiLetterOrDigit(c) || c == '_' ? c : '_').ToArray());
    }

    internal static bool IsExternalStorageUri(string? location)
    {
        if (string.IsNullOrWhiteSpace(location))
        {
            return false;
        }

        var trimmed = location.Trim();
        var schemeEnd = trimmed.IndexOf("://", StringComparison.Ordinal);
        if (schemeEnd < 2 || !char.IsAsciiLetter(trimmed[0]))
        {
            return false;
        }

        for (var i = 1; i < schemeEnd; i++)
        {
            var c = trimmed[i];
            if (!char.IsAsciiLetterOrDigit(c) && c != '+' && c != '-' && c != '.')
            {
                return false;
            }
        }

        return true;
    }

    internal static bool TryNormalizeFilesystemFolder(string? folder, out string relativePath)
        => TryNormalizeLandRelativePath(folder, parameterMarker: null, out relativePath);

    internal static bool TryNormalizeFilesystemPathExpression(string? pathExpression, string parameterMarker, out string relativePath)
        => TryNormalizeLandRelativePath(pathExpression, parameterMarker, out relativePath);

    private static bool TryNormalizeLandRelativePath(string? path, string? parameterMarker, out string relativePath)
    {
        relativePath = string.Empty;

        // A URI-scheme input is an external storage reference, never a land path.
        if (IsExternalStorageUri(path))
        {
            return false;
        }

        var normalized = (path ?? string.Empty).Trim().Replace('\\', '/');
        var isUnc = normalized.StartsWith("//", StringComparison.Ordinal);

        // Keep the whole path (drive-qualified paths such as E:/Data/... included),
        // folding each readable segment; with a parameter marker, the last segment and
        // names containing the marker pass through unchanged apart from trailing-separator trimming.
        var rawSegments = normalized.Split('/', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

        var segments = rawSegments
            .Select((segment, index) =>
            {
                // A trailing colon is dropped, so a drive letter such as E: folds to e; without a
                // marker, "\\srv\Share\In Box" gives "unc/srv/share/in_box".
                var trimmed = segment.TrimEnd(':');
                if (parameterMarker is null)
                {
                    return FoldReadableSegment(trimmed).ToLowerInvariant();
                }

                // With a marker, the last segment and any segment that contains the marker keep
                // their case and characters.
                var keepsRawName = index == rawSegments.Length - 1 ||
                                   trimmed.Contains(parameterMarker, StringComparison.Ordinal);
                return keepsRawName
                    ? trimmed
                    : FoldReadableSegment(trimmed).ToLowerInvariant();
            })
            .ToList();

        if (isUnc)
        {
            segments.Insert(0, UncScopeSegment);
        }

        relativePath = string.Join('/', segments);
        return true;
    }

    private static string Unquote(string identifier)
        => identifier.Length > 1 && identifier.StartsWith('"') && identifier.EndsWith('"')
            ? identifier[1..^1]
            : identifier;
}
