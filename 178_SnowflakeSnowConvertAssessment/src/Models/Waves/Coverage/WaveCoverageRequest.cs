/*
 * Immutable input record with a required project root and timestamp, plus an optional use-cases
 * path.
 */
using System;

namespace Snowflake.SnowConvert.Assessment.Models.Waves.Coverage;

public sealed record WaveCoverageRequest
{
    public required string ProjectRoot { get; init; }

    public string? UseCasesPath { get; init; }

    public required DateTime GeneratedAtUtc { get; init; }
}
