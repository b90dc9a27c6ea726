namespace Snowflake.SnowConvert.EtlToDbt.Models;

/// <summary>
/// Classification of each column coming out of a Fuzzy Lookup component.
/// </summary>
public enum FuzzyColumnType
{
    /// <summary>Pass-through copy of a reference column.</summary>
    PassThrough,

    /// <summary>Aggregate similarity score for the whole row.</summary>
    Similarity,

    /// <summary>Aggregate confidence for the whole row.</summary>
    Confidence,

    /// <summary>Per-column similarity score.</summary>
    SimilarityPerColumn,

    // A column whose role is not yet set: FuzzyOutputColumn's default.
    Unknown
}
