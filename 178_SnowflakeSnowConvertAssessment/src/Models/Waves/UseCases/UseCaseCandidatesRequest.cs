/*
 * Immutable input for listing use-case candidates: a required project root and timestamp, plus a
 * downstream count and result limit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Waves.UseCases;

public sealed record UseCaseCandidatesRequest
{
    public const int DefaultLimit = 30;
    public const int MaxLimit = 500;

    public required string ProjectRoot { get; init; }

    public int MaxDownstream { get; init; }

    /// <summary>
    /// Falls back to DefaultLimit (30) when an initializer leaves it out.
    /// </summary>
    public int Limit { get; init; } = DefaultLimit;

    public required DateTime GeneratedAtUtc { get; init; }
}
