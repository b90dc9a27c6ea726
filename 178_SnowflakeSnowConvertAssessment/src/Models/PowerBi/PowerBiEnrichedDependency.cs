/*
 * Immutable record for one dependency on a target code unit, with its missing flag, relation types
 * and evidence.
 */
namespace Snowflake.SnowConvert.Assessment.Models.PowerBi;

public sealed record PowerBiEnrichedDependency
{
    public required string TargetCodeUnitId { get; init; }

    public required bool IsMissing { get; init; }

    /// <summary>
    /// Both lists default to empty, not null, when left unset.
    /// </summary>
    public IReadOnlyList<string> RelationTypes { get; init; } = Array.Empty<string>();

    public IReadOnlyList<PowerBiManifestEvidence> Evidence { get; init; } =
        Array.Empty<PowerBiManifestEvidence>();
}
