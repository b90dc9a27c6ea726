using System.ComponentModel.Composition;
using Miberia.Snow.Assessment.Idempotent;

namespace Miberia.Snow.Common.Tasks.Transformation.Idempotent;

/// <summary>
/// Default (production) implementation of <see cref="IConvertedFileWriteGuard"/>.
/// </summary>
/// <remarks>
/// <para>
/// Composes <see cref="IFileOverwriteDecider"/> (the predicate that owns the
/// skip-safety contract) with <see cref="ISkippedFileTracker"/> (the observer
/// that records skipped files). Both are MEF imports so the task
/// itself stays agnostic about how the policy is computed.
/// </para>
/// </remarks>
[Export(typeof(IConvertedFileWriteGuard))]
public sealed class ConvertedFileWriteGuard : IConvertedFileWriteGuard
{
    private readonly IFileOverwriteDecider decider;
    private readonly ISkippedFileTracker tracker;

    [ImportingConstructor]
    public ConvertedFileWriteGuard(IFileOverwriteDecider decider, ISkippedFileTracker tracker)
    {
        this.decider = decider;
        this.tracker = tracker;
    }

    /// <inheritdoc />
    public bool ShouldOverwrite(string absoluteConvertedPath)
    {
        // This check runs before the decider, so an empty path is never recorded as skipped.
        if (string.IsNullOrEmpty(absoluteConvertedPath))
        {
            // Defensive: a tracker entry under "" would be unusable.
            // Allow the write and skip the record.
            return true;
        }

        var decision = decider.Evaluate(absoluteConvertedPath);
        if (!decision.Skip)
        {
            return true;
        }

        // The decider sets Reason whenever Skip is true; the default value
        // is used if a rule ever leaves it empty.
        var reason = decision.Reason.GetValueOrDefault();
        // Only skipped files are recorded; allowed writes leave the tracker untouched.
        tracker.Record(absoluteConvertedPath, reason);
        return false;
    }
}
