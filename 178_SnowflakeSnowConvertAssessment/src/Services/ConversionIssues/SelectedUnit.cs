namespace Snowflake.SnowConvert.Assessment.Services.ConversionIssues;

/// <summary>
/// Maps a selected conversion unit to its source and converted files.
/// </summary>
/// <param name="Id">The unit id.</param>
/// <param name="ObjectType">The unit's object type.</param>
/// <param name="SourcePath">Path of the source file, or null if unknown.</param>
/// <param name="ConvertedPath">Path of the converted file, or null if unknown.</param>
/// <param name="SourceText">Inline source text.</param>
/// <param name="ConvertedText">Inline converted text.</param>
/// <param name="ExpectedCountByCode">EWI code to its expected count for this unit, if known.</param>
/// <param name="PackageSource">True when SourceText is a package-scope view.</param>
public sealed record SelectedUnit(
    string Id,
    string ObjectType,
    string? SourcePath,
    string? ConvertedPath,
    string SourceText,
    string? ConvertedText,
    IReadOnlyDictionary<string, int>? ExpectedCountByCode,
    bool PackageSource = false);
