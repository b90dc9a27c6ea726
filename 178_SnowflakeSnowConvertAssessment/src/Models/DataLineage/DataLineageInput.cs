/*
 * Immutable input for a lineage run, with a required project root and UTC timestamp and scan roots
 * that default to empty.
 */
namespace Snowflake.SnowConvert.Assessment.Models.DataLineage;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

public sealed record DataLineageInput
{
    public required string ProjectRoot { get; init; }

    public required DateTime GeneratedAtUtc { get; init; }

    public IReadOnlyList<string> ScanRoots { get; init; } = [];
}
