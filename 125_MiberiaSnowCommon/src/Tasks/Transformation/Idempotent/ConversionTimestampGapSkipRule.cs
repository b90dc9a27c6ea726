using System.ComponentModel.Composition;
using Miberia.Snow.Assessment.Idempotent;

namespace Miberia.Snow.Common.Tasks.Transformation.Idempotent;

/// <summary>
/// Skip rule: if the registry shows that a resync ran strictly after the
/// last conversion write, the post-customer edit produced by resync is the
/// source of truth and the converted output must not be overwritten by a
/// re-conversion.
/// </summary>
/// <remarks>
/// <para>
/// <c>Resync.UpdatedAt &gt; Conversion.UpdatedAt</c> is taken as the
/// "customer edited this file post-conversion" signal. When either
/// timestamp is missing the rule allows the write.
/// </para>
/// </remarks>
[Export(typeof(IFileSkipRule))]
public sealed class ConversionTimestampGapSkipRule : IFileSkipRule
{
    /// <inheritdoc />
    public SkipDecision Evaluate(ConversionSnapshotEntry entry, string absoluteConvertedPath)
    {
        // Both timestamps are needed to compare; a file converted but never resynced, or resynced
        // without a recorded conversion, is always rewritten.
        if (entry.ConversionUpdatedAt is null || entry.ResyncUpdatedAt is null)
        {
            return SkipDecision.Allow;
        }

        // The comparison is strict: equal timestamps allow the write. For example, a resync one
        // second after the conversion skips the file.
        return entry.ResyncUpdatedAt > entry.ConversionUpdatedAt
            ? SkipDecision.SkipBecause(SkipReason.ResyncTouch)
            : SkipDecision.Allow;
    }
}
