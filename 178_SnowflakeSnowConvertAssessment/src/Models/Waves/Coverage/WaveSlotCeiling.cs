/*
 * Immutable record of five required values: three maximum counts, a slot count and a feasibility
 * flag.
 */
namespace Snowflake.SnowConvert.Assessment.Models.Waves.Coverage;

public sealed record WaveSlotCeiling
{
    public required int MaxUseCases { get; init; }

    public required int MaxSeeds { get; init; }

    public required int MaxMembers { get; init; }

    public required int Slots { get; init; }

    public required bool Feasible { get; init; }
}
