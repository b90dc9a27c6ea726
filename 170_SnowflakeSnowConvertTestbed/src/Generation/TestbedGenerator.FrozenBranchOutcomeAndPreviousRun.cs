using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.Emit;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Mirrors the VS Code extension's TestbedGenerator for test CSVs and manifest.json.
/// </summary>
/// <remarks>
/// Given a testbed state (from `scai testbed init`) and a seed, produces for
/// every table:
///   - a CSV with valid rows w.r.t. PK/UNIQUE/NOT NULL/CHECK/FK/ENUM-like
///     constraints plus the SCAI-JSON definitions, and
///   - a manifest.json entry carrying per-column metadata.
/// </remarks>
public sealed partial class TestbedGenerator
{
    /// <summary>
    /// Groups what the reused earlier run contributes: the frozen tables' data, the objects
    /// appended for them, and per-table row provenance keyed by table name. Its lists stay separate
    /// from freshly generated tables, so callers can merge or report them independently.
    /// </summary>
    private sealed record FrozenBranchOutcome(
        IReadOnlyList<FrozenTableData> FrozenTables,
        IReadOnlyList<string> AppendedObjects,
        IReadOnlyDictionary<string, IReadOnlyList<RowBranchProvenance>> Credits,
        // Per-file warnings for frozen CSVs with no manifest placement
        // (copies bound but never delivered).
        IReadOnlyList<string> UnplacedWarnings);

    /// <summary>
    /// The previous run recovered from disk: the manifest plus the valid
    /// per-table statement log. Statements are kept raw so reuse re-executes
    /// the exact earlier SQL.
    /// </summary>
    private sealed record PreviousRun(
        GenerationManifest Manifest,
        string ManifestJson,
        IReadOnlyList<string> ExecLogStatements,
        int? Seed,
        DateOnly? RunDate);
}
