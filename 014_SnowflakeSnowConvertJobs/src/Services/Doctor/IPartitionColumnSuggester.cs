using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Jobs.Services.Doctor;

/// <summary>
/// Suggests a partition column for a loop-full COPY anchor, for display in the
/// optimization plan when no pin has been recorded yet. Suggestions only — a
/// hint for the console line, never persisted, never authoritative (the
/// generation-time decision uses the pinned value alone).
/// </summary>
public interface IPartitionColumnSuggester
{
    /// <summary>
    /// The suggested column (<see cref="OptimizationColumnSpec.PartitionDefault"/>)
    /// for a loop-full COPY anchor at <paramref name="unit"/>, or null when no
    /// candidate column could be identified.
    /// </summary>
    string? Suggest(CodeUnit unit, string? pruneColumn = null, string? distributionColumn = null);
}
