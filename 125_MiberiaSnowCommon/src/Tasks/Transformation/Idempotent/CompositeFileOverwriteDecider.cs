using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment.Idempotent;

namespace Miberia.Snow.Common.Tasks.Transformation.Idempotent;

/// <summary>
/// Default <see cref="IFileOverwriteDecider"/> that composes every
/// <see cref="IFileSkipRule"/> registered in MEF. The conversion snapshot
/// is loaded lazily on the first evaluation (see <see cref="IConversionSnapshotLoader"/>);
/// the rules themselves work only on the snapshot entry.
/// </summary>
/// <remarks>
/// <para>
/// Rules run in the order MEF supplies them. The first rule that returns
/// a skip verdict short-circuits the chain.
/// </para>
/// <para>
/// Adding a new rule: derive from <see cref="IFileSkipRule"/>, decorate with
/// <see cref="ExportAttribute"/>, and MEF will pick it up automatically.
/// </para>
/// </remarks>
[Export(typeof(IFileOverwriteDecider))]
public sealed class CompositeFileOverwriteDecider : IFileOverwriteDecider
{
    private readonly IEnumerable<IFileSkipRule> rules;
    private readonly Lazy<IConversionSnapshot> snapshot;

    /// <summary>
    /// MEF constructor. <paramref name="snapshotLoader"/> materializes the
    /// per-run snapshot lazily on the first call to <see cref="Evaluate"/>;
    /// <paramref name="rules"/> is the set of skip rules to apply.
    /// </summary>
    [ImportingConstructor]
    public CompositeFileOverwriteDecider(
        IConversionSnapshotLoader snapshotLoader,
        [ImportMany] IEnumerable<IFileSkipRule> rules)
    {
        this.rules = rules;
        this.snapshot = new Lazy<IConversionSnapshot>(snapshotLoader.Load,
            LazyThreadSafetyMode.ExecutionAndPublication);
    }

    /// <inheritdoc />
    public SkipDecision Evaluate(string absoluteConvertedPath)
    {
        // A null or empty path never reaches normalization or the snapshot, so the caller writes.
        if (string.IsNullOrEmpty(absoluteConvertedPath))
        {
            return SkipDecision.Allow;
        }

        var normalized = Miberia.Snow.Assessment.Idempotent.IdempotentPathHelper.NormalizeAbsolutePath(absoluteConvertedPath);
        // The first call here triggers the snapshot load; later calls reuse the same instance, and
        // concurrent first calls block until one load finishes.
        if (!snapshot.Value.TryGet(normalized, out var entry))
        {
            return SkipDecision.Allow;
        }

        // The snapshot is a *decision-time* cache. If the file at the path
        // no longer exists (deleted or moved) the snapshot is stale —
        // skipping the write would leave the consumer with no output at
        // all for that file. Fall through to Allow so the caller writes.
        if (!System.IO.File.Exists(normalized))
        {
            return SkipDecision.Allow;
        }

        // Rules only see entries that exist in the snapshot and whose file is still on disk, so a
        // rule never has to handle a missing entry.
        foreach (var rule in rules)
        {
            var decision = rule.Evaluate(entry, normalized);
            // The first skip verdict wins, so when several rules would skip, the reported reason
            // depends on the order the rules are supplied in.
            if (decision.Skip)
            {
                return decision;
            }
        }

        return SkipDecision.Allow;
    }
}
