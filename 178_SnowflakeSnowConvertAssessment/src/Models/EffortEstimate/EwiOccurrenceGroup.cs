namespace Snowflake.SnowConvert.Assessment.Models.EffortEstimate;

/// <summary>
/// One occurrence group fed to the repetition fold: an EWI code, its
/// complexity band, how many occurrences fall into the group, and whether
/// the group is priced at full price.
/// </summary>
internal readonly record struct EwiOccurrenceGroup(
    string Code,
    ComplexityBand Band,
    int Count,
    bool FullPrice);
