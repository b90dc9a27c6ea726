using System.Collections.Generic;

using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// One SQL statement step of a step-based platform-validator config:
/// executed on both platforms, the outcome normalized and compared per the
/// step's <c>validate</c> value (<c>true</c>/<c>false</c>) or per-entry
/// <c>validate:</c> list. The <c>*_declare</c> keys are the per-platform
/// <c>DECLARE</c> prologue each platform wraps around its
/// <c>*_query</c>/<c>*_table</c> for that step; the <c>*_params</c> keys
/// declare the scripted parameters resolved on both platforms;
/// <c>source_table</c>/<c>target_table</c> name the procedure's affected
/// delta table.
/// </summary>
internal class StepDefinition : IStepEntry
{
    /// <summary>
    /// The per-platform pairs below are independent; either side may be null, and nothing here
    /// requires a query and a table to be set together.
    /// </summary>
    [YamlMember(Alias = "source_query")]
    public string? SourceQuery { get; set; }

    [YamlMember(Alias = "target_query")]
    public string? TargetQuery { get; set; }

    /// <summary>
    /// Read-only list, so a deserialized step's arguments are not meant to be edited in place.
    /// </summary>
    [YamlMember(Alias = "arguments")]
    public IReadOnlyList<CallArgumentEntry>? Arguments { get; set; }

    [YamlMember(Alias = "source_declare")]
    public string? SourceDeclare { get; set; }

    [YamlMember(Alias = "target_declare")]
    public string? TargetDeclare { get; set; }

    /// <summary>
    /// Declared as IEnumerable, so a consumer that reads these parameters more than once should
    /// materialize them first.
    /// </summary>
    [YamlMember(Alias = "source_params")]
    public IEnumerable<string>? SourceParams { get; set; }

    [YamlMember(Alias = "target_params")]
    public IEnumerable<string>? TargetParams { get; set; }

    [YamlMember(Alias = "source_table")]
    public string? SourceTable { get; set; }

    [YamlMember(Alias = "target_table")]
    public string? TargetTable { get; set; }

    /// <summary>Per-platform cursor name, for steps that drain one rather
    /// than naming it in the query text.</summary>
    [YamlMember(Alias = "source_cursor")]
    public string? SourceCursor { get; set; }

    /// <summary>
    /// Pairs with source_cursor; each platform names its own cursor because the converted procedure
    /// may rename it.
    /// </summary>
    [YamlMember(Alias = "target_cursor")]
    public string? TargetCursor { get; set; }

    /// <summary>
    /// Null means validate was unset, which compares with the default keys, the same as validate:
    /// true.
    /// </summary>
    [YamlMember(Alias = "validate")]
    public ValidateSpec? Validate { get; set; }
}
