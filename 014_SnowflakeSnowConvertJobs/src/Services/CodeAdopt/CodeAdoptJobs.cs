/*
 * Defines the inputs and the output of code-adopt runs: two init-only request classes, one for the
 * mapping subcommand and one for the name subcommand, and an immutable CodeAdoptRun record for the
 * result. Requests are built once with object initializers. Only ProjectPath must be supplied, and
 * every other member falls back to the default shown or to null.
 */
using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdopt;

/// <summary>
/// A Code-Adopt run: the rendered summary, its lines, and the output
/// directory.
/// </summary>
public sealed record CodeAdoptRun(
    string Summary,
    IReadOnlyList<string> Lines,
    string? OutputPath = null
);

/// <summary>
/// Inputs of the code-adopt <c>mapping</c> subcommand.
/// </summary>
public sealed class MappingAdoptRequest
{
    public required string ProjectPath { get; init; }

    /// <summary>Explicit work-artifact directory.</summary>
    public string WorkDirectory { get; init; }

    public string Strategy { get; init; } = "mapping_file";
    public string InventoryPath { get; init; }

    /// <summary>Mapping csv path.</summary>
    public string MappingFile { get; init; }
    public string Columns { get; init; }
    public string Delimiter { get; init; }

    public string DbtPathInProject { get; init; }
    public bool Header { get; init; } = true;

    /// <summary>
    /// The lists and the variable map default to empty collections and are never null unless a
    /// caller assigns null.
    /// </summary>
    public IReadOnlyList<string> DbtDirectories { get; init; } = Array.Empty<string>();

    public string LinkDbt { get; init; }

    /// <summary>
    /// The pattern expects named groups mapping and model. A tag like DBT_SALES.orders splits at
    /// its first dot into mapping SALES and model orders, because [^.]+ stops at that dot.
    /// </summary>
    public string QueryTagRegex { get; init; } = "^DBT_(?P<mapping>[^.]+)\\.(?P<model>.+)$";

    public IReadOnlyDictionary<string, string> Variables { get; init; } = new Dictionary<string, string>();
    public string WorkflowDirRegex { get; init; } = "^wf_(?P<base>.+)$";
    public string MappingNameRegex { get; init; } = "^m_.+$";
    /// <summary>
    /// The {base} placeholder has the same name as the group in WorkflowDirRegex, so if it is
    /// filled from that group, wf_load would give base load and the name m_load.
    /// </summary>
    public string MappingNameTemplate { get; init; } = "m_{base}";
    public IReadOnlyList<string> SkipMappings { get; init; } = Array.Empty<string>();

    public bool Deployed { get; init; }
    public bool DryRun { get; init; }
}

/// <summary>
/// Inputs of the code-adopt <c>name</c> subcommand.
/// </summary>
public sealed class NameAdoptRequest
{
    public required string ProjectPath { get; init; }

    /// <summary>Explicit work-artifact directory.</summary>
    public string WorkDirectory { get; init; }

    public string NamesFile { get; init; }
    public string Columns { get; init; }
    public string Delimiter { get; init; }

    public bool NamesFileFallback { get; init; }

    public string SourceDdl { get; init; }
    public string TargetDdl { get; init; }

    public string Renaming { get; init; }
    public string SourceDialect { get; init; } = "teradata";
    public string TargetDialect { get; init; } = "snowflake";

    public string InventoryPath { get; init; }

    public bool IncludeMissing { get; init; }
    public bool Header { get; init; } = true;
}
