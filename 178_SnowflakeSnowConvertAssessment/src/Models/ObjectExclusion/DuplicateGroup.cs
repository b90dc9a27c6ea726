using System.Collections.Generic;
using Snowflake.SnowConvert.Assessment.Core.Models;

namespace Snowflake.SnowConvert.Assessment.Models.ObjectExclusion;

/// <summary>
/// Group of duplicate objects
/// </summary>
public sealed record DuplicateGroup
{
    /// <summary>
    /// Object full name
    /// </summary>
    public required string FullName { get; init; }

    /// <summary>
    /// Primary object to keep
    /// </summary>
    public required ExcludableDatabaseObject Primary { get; init; }

    /// <summary>
    /// Duplicate objects to exclude
    /// </summary>
    public IReadOnlyList<ExcludableDatabaseObject> Duplicates { get; init; } = [];

    /// <summary>
    /// Total files involved
    /// </summary>
    public int TotalFiles => 1 + Duplicates.Count;
}
