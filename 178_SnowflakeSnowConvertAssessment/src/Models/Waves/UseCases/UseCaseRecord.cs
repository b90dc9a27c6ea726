/*
 * Immutable records for use-case assessment results: summary counts, a fully rated use case with
 * evidence, ranking and object slices, and an undeployable use case that carries only a reason.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Assessment.Models.Waves.Graph;

namespace Snowflake.SnowConvert.Assessment.Models.Waves.UseCases;

/// <summary>
/// Plain counts; nothing here ties them to the sizes of any rated or undeployable lists.
/// </summary>
public sealed record UseCasesSummary
{
    public required int Identified { get; init; }

    public required int Rated { get; init; }

    public required int Undeployable { get; init; }
}

public sealed record RatedUseCase
{
    public required string Id { get; init; }

    public required string Name { get; init; }

    public required string Purpose { get; init; }

    public required string Status { get; init; }

    public required string Confidence { get; init; }

    public required string Origin { get; init; }

    /// <summary>
    /// Rank and Recommended are independent fields, so consistency between them is up to whoever
    /// builds the record.
    /// </summary>
    public required int Rank { get; init; }

    public required bool Recommended { get; init; }

    public required string WhyFound { get; init; }

    public required string HowFound { get; init; }

    public required string EnablesOnSnowflake { get; init; }

    public required IReadOnlyList<string> Evidence { get; init; }

    public required IReadOnlyList<string> OpenQuestions { get; init; }

    public required IReadOnlyList<string> MissingEvidence { get; init; }

    /// <summary>
    /// Seeds, Metrics and Conversion reuse the wave graph types, so a rated use case is described
    /// with the same shapes as a wave slice.
    /// </summary>
    public required IReadOnlyList<WaveObjectSummary> Seeds { get; init; }

    public required WaveSliceMetrics Metrics { get; init; }

    public required WaveConversionHealth Conversion { get; init; }

    /// <summary>
    /// These four id lists are separate, and no overlap rule among them is enforced here.
    /// </summary>
    public required IReadOnlyList<string> MemberIds { get; init; }

    public required IReadOnlyList<string> LoaderIds { get; init; }

    public required IReadOnlyList<string> AnchorIds { get; init; }

    public required IReadOnlyList<string> MissingIds { get; init; }
}

public sealed record UndeployableUseCase
{
    public required string Id { get; init; }

    public required string Name { get; init; }

    public required string Reason { get; init; }
}
