/*
 * Immutable record that collects one script input's description: its package path, task and
 * format, several ways of naming its folder, file-name filters, a sink, the JSON root and members,
 * subfolders, a workbook, a command and a list of issues.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// Every parameter has a null default, so callers set only the fields that apply; the lists also
/// stay null, not empty, when omitted.
/// </summary>
public sealed record ArtifactScriptInputFile(
    string PackagePath = null,
    string Task = null,
    string Format = null,
    string FolderExpression = null,
    string Folder = null,
    string FolderVariable = null,
    string FolderParameter = null,
    string FilePattern = null,
    ArtifactHttpSink Sink = null,
    IReadOnlyList<string> Issues = null,
    string FileNameSuffix = null,
    string FileNameRegex = null,
    IReadOnlyList<string> ExcludedFileNameSuffixes = null,
    ArtifactJsonRoot JsonRoot = null,
    IReadOnlyList<ArtifactJsonMember> JsonMembers = null,
    ArtifactSubfolders Subfolders = null,
    ArtifactWorkbook Workbook = null,
    ArtifactScriptCommand Command = null
);
