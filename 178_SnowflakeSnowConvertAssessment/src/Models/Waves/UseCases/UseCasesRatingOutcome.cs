/*
 * Result of a rating run, pairing the produced artifact with its output path.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Waves.UseCases;

public sealed record UseCasesRatingOutcome
{
    public required string OutputPath { get; init; }

    public required UseCasesArtifact Artifact { get; init; }
}
