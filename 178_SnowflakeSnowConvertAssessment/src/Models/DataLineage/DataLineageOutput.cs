/*
 * Immutable pairing of a required output path and a required lineage result.
 */
namespace Snowflake.SnowConvert.Assessment.Models.DataLineage;

using System.Diagnostics.CodeAnalysis;

public sealed record DataLineageOutput
{
    public required string OutputPath { get; init; }

    public required DataLineageResult Result { get; init; }
}
