/*
 * Normalizes a platform id and maps it to a display name by testing fixed groups of ids in order,
 * returning a default name when none match.
 */
using App.Resources;

namespace AssessmentAdapters;

/// <summary>
/// Maps source platform identifiers to their display names.
/// </summary>
internal static class PlatformResolver
{
    internal static bool IsAlternatePlatform(string platformId)
    {
        var normalized = NormalizePlatformId(platformId);
        return normalized == StringTable.dy() || normalized == StringTable.dZ();
    }

    internal static bool IsSupportedPlatform(string platformId)
    {
        var normalized = NormalizePlatformId(platformId);
        return normalized == StringTable.dz() || normalized == StringTable.EA() || normalized == StringTable.Ea();
    }

    /// <summary>
    /// Null becomes empty; surrounding whitespace is trimmed, then leading dots, and the rest is
    /// lower-cased, so " .ABC " becomes "abc".
    /// </summary>
    internal static string NormalizePlatformId(string platformId)
        => (platformId ?? string.Empty).Trim().TrimStart('.').ToLowerInvariant();

    /// <summary>
    /// The first matching group wins, so an id in the alternate group never reaches the supported
    /// check; empty or unknown ids fall through to the final default name.
    /// </summary>
    internal static string ResolvePlatformName(string platformId)
    {
        if (IsAlternatePlatform(platformId))
        {
            return StringTable.EB();
        }

        if (IsSupportedPlatform(platformId))
        {
            return StringTable.Eb();
        }

        var normalized = NormalizePlatformId(platformId);
        if (normalized == StringTable.EC() || normalized == StringTable.ED() || normalized == StringTable.Ed())
        {
            return StringTable.Eg();
        }

        if (normalized == StringTable.EE() || normalized == StringTable.Ee())
        {
            return StringTable.EH();
        }

        if (normalized == StringTable.Ec() || normalized == StringTable.EF() || normalized == StringTable.Ef())
        {
            return StringTable.Eh();
        }

        if (normalized == StringTable.EG())
        {
            return StringTable.EI();
        }

        return StringTable.Ei();
    }
}
