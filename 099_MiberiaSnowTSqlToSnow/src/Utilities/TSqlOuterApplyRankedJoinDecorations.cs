using Zenletia.Common.AST;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Decoration set by the OUTER APPLY lowering on the inner <c>INNER JOIN</c> it synthesizes, carrying
/// the number of leading keys already imposed by the nested apply's own correlated WHERE. Without the
/// marker (programmatic callers) no key count is available.
/// </summary>
public static class TSqlOuterApplyRankedJoinDecorations
{
    /// <summary>
    /// Any real count is at least 0, so the reader can use -1 to mean "not set".
    /// </summary>
    private const long RankedJoinKeyCountKey = 639710000000000101L;

    /// <summary>
    /// Marks a synthesized ranked join with the count of leading condition keys the nested apply's own
    /// correlated WHERE already imposes.
    /// </summary>
    public static void SetRankedJoinKeyCount(this ICompound join, IDecorable instance, int keyCount)
    {
        join.SetDecoration(instance, RankedJoinKeyCountKey, keyCount);
    }

    /// <summary>
    /// Tries to read back the leading-key count recorded on a synthesized ranked join; returns
    /// <c>false</c> when no marker is present (e.g. programmatic callers).
    /// </summary>
    public static bool TryGetRankedJoinKeyCount(this ICompound join, IDecorable instance, out int keyCount)
    {
        // The default of -1 stands for no marker, since 0 is a valid count meaning no leading
        // keys.
        keyCount = join.GetDecoration(instance, RankedJoinKeyCountKey, -1);
        // A recorded count of 0 still returns true, so callers can tell "no keys imposed" apart
        // from "no marker".
        return keyCount >= 0;
    }
}
