/*
 * Immutable record for one input file in a package: its path, optional task, format, folder
 * details, file pattern, optional sink and issues.
 */
namespace Miberia.Snow.Assessment.Testbed.Models;

public sealed record TestbedScriptInputFile(
    string PackagePath,
    string? Task,
    TestbedScriptFileFormat Format,
    string? FolderExpression,
    string? Folder,
    string? FolderVariable,
    string? FolderParameter,
    string? FilePattern,
    TestbedHttpSink? Sink,
    IReadOnlyList<TestbedScriptInputFileIssue> Issues)
{
    /// <summary>
    /// These init-only properties sit outside the positional constructor, so they are set only
    /// through object initializers or with-expressions.
    /// </summary>
    public string? FileNameSuffix { get; init; }
    public string? FileNameRegex { get; init; }
    public IReadOnlyList<string>? ExcludedFileNameSuffixes { get; init; }

    public TestbedScriptJsonRoot? JsonRoot { get; init; }
    public IReadOnlyList<TestbedScriptJsonMember>? JsonMembers { get; init; }

    public TestbedScriptSubfolderWalk? Subfolders { get; init; }

    public TestbedScriptWorkbook? Workbook { get; init; }

    public TestbedScriptCommand? Command { get; init; }
}
