namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

/// <summary>
/// One database object seen at several paths.
/// </summary>
public sealed record DuplicateObjectGroup(
    string ObjectType,
    string Id,
    IReadOnlyList<string> Paths);

/// <summary>
/// A copy of an object left out in favour of the kept one.
/// </summary>
public sealed record CodeAddSkippedDuplicate(
    string ObjectType,
    string Id,
    string Path,
    string KeptPath,
    IReadOnlyList<string> InputPaths,
    string KeptInputPath,
    string Policy = "keep-first");

/// <summary>Outcome of resolving duplicate objects.</summary>
/// <remarks>
/// <c>UnusedKeeps</c> lists --keep names that collided with nothing.
/// </remarks>
public sealed record DuplicateResolution(
    IReadOnlyList<CodeAddSkippedDuplicate> Skips,
    IReadOnlyList<DuplicateObjectGroup> Unresolved,
    IReadOnlyList<string>? UnusedKeeps = null);
