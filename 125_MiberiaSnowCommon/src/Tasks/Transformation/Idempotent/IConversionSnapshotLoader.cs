namespace Miberia.Snow.Common.Tasks.Transformation.Idempotent;

/// <summary>
/// Enumerates the existing materialization so the decider reads a flat per-run snapshot instead of querying the filesystem per file. The sole component that knows the snapshot's concrete representation.
/// </summary>
public interface IConversionSnapshotLoader
{
    /// <summary>
    /// Captures every existing file beneath the workspace root.
    /// </summary>
    /// <returns>The per-run snapshot; empty when the output directory does not yet exist.</returns>
    IConversionSnapshot Load();
}
