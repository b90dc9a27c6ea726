using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Assessment.Models.ObjectExclusion;

namespace Snowflake.SnowConvert.Assessment.Core.Models;

/// <summary>
/// Database object with exclusion classification metadata.
/// Extends DatabaseObject to add fields needed for object exclusion analysis.
/// </summary>
public sealed record ExcludableDatabaseObject : DatabaseObject
{
    /// <summary>
    /// Creates an <see cref="ExcludableDatabaseObject"/> from an existing <see cref="DatabaseObject"/>.
    /// Exclusion-specific fields (<see cref="Category"/>, <see cref="MatchedPatterns"/>,
    /// <see cref="DuplicateInfo"/>) are left at their defaults and populated later by the
    /// exclusion analysis pipeline.
    /// </summary>
    public static ExcludableDatabaseObject FromDatabaseObject(DatabaseObject obj)
        => new()
        {
            Id = obj.Id,
            Name = obj.Name,
            FullName = obj.FullName,
            Schema = obj.Schema,
            Database = obj.Database,
            Type = obj.Type,
            SourceFile = obj.SourceFile,
            Dependencies = obj.Dependencies,
        };

    /// <summary>
    /// Exclusion category assigned by the ML model.
    /// </summary>
    public ExclusionCategory Category { get; init; } = ExclusionCategory.None;

    /// <summary>
    /// Which classification patterns matched this object.
    /// </summary>
    public IReadOnlyList<string> MatchedPatterns { get; init; } = [];

    /// <summary>
    /// Duplicate file detection info, populated independently of category.
    /// Indicates whether this object has multiple source definitions.
    /// </summary>
    public DuplicateInfo? DuplicateInfo { get; init; }
}
