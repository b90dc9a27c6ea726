using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Bindings;

/// <summary>
/// Strict deserialisation target for the user-supplied dbt-output-bindings.json file.
/// All string properties are nullable so "field absent" is distinguishable from
/// "field present but empty" in the parser.
/// </summary>
public sealed class DbtOutputBindings
{
    /// <summary>
    /// This is null when the key is absent from the file.
    /// </summary>
    public DbtOutputBindingsDefaultTarget? DefaultTarget { get; set; }

    public DbtOutputBindingsOrchestration? Orchestration { get; set; }

    /// <summary>
    /// Mapping names are looked up case-insensitively. The parser replaces this dictionary with its
    /// own, which uses the same comparer.
    /// </summary>
    public Dictionary<string, DbtOutputBindingsMapping> Mappings { get; set; } =
        new(StringComparer.OrdinalIgnoreCase);
}

public sealed class DbtOutputBindingsDefaultTarget
{
    public string? Database { get; set; }

    public string? Schema { get; set; }

    public string? User { get; set; }

    public string? Role { get; set; }

    public string? Warehouse { get; set; }

    public string? Account { get; set; }
}

public sealed class DbtOutputBindingsOrchestration
{
    public string? Schema { get; set; }

    public string? Warehouse { get; set; }
}

public sealed class DbtOutputBindingsMapping
{
    public string? Database { get; set; }

    public string? Schema { get; set; }
}
