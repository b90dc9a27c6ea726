namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;

/// <summary>
/// Per-file accumulator populated by the InfPc and SSIS AST visitors as they mine objects.
/// Producers call <see cref="Register"/>; orchestrators call <see cref="Snapshot"/>. Distinct from the
/// run-scoped <see cref="ITestbedSchemaStore"/> because the two serve different lifetimes — this
/// one resets per file, the schema store accumulates across every file in the run.
/// </summary>
public interface IEtlMiningObjectRegistry
{
    /// <summary>Appends a synthesized inventory row to the per-file accumulator.</summary>
    void Register(EtlMinedObject minedObject);

    /// <summary>Materializes the accumulator into an immutable list for run-wide consolidation.</summary>
    IReadOnlyCollection<EtlMinedObject> Snapshot();

    /// <summary>Empties the accumulator; called as each orchestrator finishes consuming a snapshot.</summary>
    void Clear();
}
