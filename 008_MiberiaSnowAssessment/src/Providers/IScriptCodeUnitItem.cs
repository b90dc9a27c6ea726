namespace Miberia.Snow.Assessment.Providers;

using System.Collections.Generic;
using Snowflake.SnowConvert.CodeUnitRegistry;

/// <summary>
/// A script item from which a code unit is built.
/// </summary>
public interface IScriptCodeUnitItem : ICodeUnitItem
{
    /// <summary>
    /// Script specific data; extension and target format are nullable when they are unknown.
    /// </summary>
    string SourceName { get; }

    FileExtensions? FileExtension { get; }

    TargetFormat? TargetFormat { get; }

    /// <summary>
    /// Bindings and input or output entries are read-only lists.
    /// </summary>
    IReadOnlyList<ScriptBindings> Bindings { get; }

    IReadOnlyList<ScriptIoEntry> Io { get; }
}
