using Miberia.Snow.Assessment.Idempotent;

namespace Miberia.Snow.Common.Tasks.Transformation.Idempotent;

/// <summary>
/// Immutable verdict produced by <see cref="IFileOverwriteDecider"/> and
/// (transitively) by the rules the composite decider runs.
/// </summary>
/// <param name="Skip">True when the converted file must be left untouched.</param>
/// <param name="Reason">
/// Why we decided to skip; <c>null</c> when <paramref name="Skip"/> is false.
/// </param>
public readonly record struct SkipDecision(bool Skip, SkipReason? Reason)
{
    /// <summary>Convenience identity for the "always write" verdict.</summary>
    public static readonly SkipDecision Allow = new(false, null);

    /// <summary>Builds a skip verdict with the given reason.</summary>
    public static SkipDecision SkipBecause(SkipReason reason) => new(true, reason);
}
