/*
 * Holds one staged file as a pair of absolute and relative paths.
 */
#nullable enable
namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

/// <summary>
/// The classifier matches files by AbsolutePath with ordinal comparison, so paths differing only in
/// case count as different files.
/// </summary>
public sealed record StagedFile(string AbsolutePath, string RelativePath);
