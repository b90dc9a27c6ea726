/*
 * Immutable MessagePack record holding the settings for one script input file: where files are
 * found, how JSON or workbook content is read, the HTTP sink and table it feeds, an optional
 * command, and collected issues.
 */
using System.Collections.Generic;
using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// Integer keys make MessagePack match fields by position, not by name, so renumbering or reusing a
/// key would read earlier serialized state into the wrong property.
/// </summary>
[MessagePackObject(keyAsPropertyName: false, AllowPrivate = true)]
internal sealed record ScriptInputFileState
{
    [Key(0)] public string? PackagePath { get; init; }
    [Key(1)] public string? TaskRefId { get; init; }
    [Key(2)] public string? Format { get; init; }
    [Key(3)] public string? Folder { get; init; }
    [Key(4)] public string? FolderVariable { get; init; }
    [Key(5)] public string? FilePattern { get; init; }
    [Key(6)] public HttpSinkState? Sink { get; init; }
    /// <summary>
    /// Starts as an empty list, so a newly built record without issues has no null Issues.
    /// </summary>
    [Key(7)] public IReadOnlyList<string> Issues { get; init; } = System.Array.Empty<string>();
    [Key(8)] public string? SinkTable { get; init; }
    [Key(9)] public string? FileNameSuffix { get; init; }
    [Key(10)] public string? FileNameRegex { get; init; }
    [Key(11)] public IReadOnlyList<string>? ExcludedFileNameSuffixes { get; init; }
    [Key(12)] public string? JsonRootKind { get; init; }
    [Key(13)] public string? JsonRootKey { get; init; }
    [Key(14)] public IReadOnlyList<ScriptJsonMemberState>? JsonMembers { get; init; }
    [Key(15)] public IReadOnlyList<string>? SubfoldersExcluded { get; init; }
    [Key(16)] public ScriptWorkbookState? Workbook { get; init; }
    [Key(17)] public ScriptCommandState? Command { get; init; }
}
