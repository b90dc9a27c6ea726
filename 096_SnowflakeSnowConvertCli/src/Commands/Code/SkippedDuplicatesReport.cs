namespace Snowflake.SnowConvert.Cli.Commands.Code;

/// <summary>
/// One duplicate left out of an add with --dedup keep-first.
/// </summary>
public record SkippedDuplicate(
    string Path,
    string KeptPath,
    string ObjectType,
    string Id,
    IReadOnlyList<string>? InputPaths = null,
    string? KeptInputPath = null,
    string Policy = "keep-first");

/// <summary>
/// The number of files of each object type added to the project.
/// </summary>
public record AddedByType(string Type, int Added);
