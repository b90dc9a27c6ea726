/*
 * Data holder for a script code unit, with Kind fixed to Script. Strings default to empty and
 * lists to empty collections, so fresh instances carry no nulls, while FileExtension and
 * TargetFormat stay null until set.
 */
using Miberia.Snow.Assessment.Providers;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Miberia.Snow.Assessment;

public class ScriptItem : IScriptCodeUnitItem
{
    public string ObjectId { get; set; } = string.Empty;
    public string FilePath { get; set; } = string.Empty;
    public string ObjectType { get; set; } = string.Empty;
    public string Presence { get; set; } = string.Empty;
    public string LinesOfCode { get; set; } = string.Empty;
    public string LineNumber { get; set; } = string.Empty;
    public string SourceName { get; set; } = string.Empty;
    public string FullPath { get; set; } = string.Empty;
    public IReadOnlyList<ScriptBindings> Bindings { get; set; } = [];
    public IReadOnlyList<ScriptIoEntry> Io { get; set; } = [];
    public CodeUnitKind Kind => CodeUnitKind.Script;
    public FileExtensions? FileExtension { get; set; }
    public TargetFormat? TargetFormat { get; set; }
}
