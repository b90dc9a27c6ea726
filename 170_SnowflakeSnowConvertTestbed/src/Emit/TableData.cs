using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>
/// Captured rows for a table. Rows are column-ordered string values. <see cref="ColumnContracts"/>
/// hold column descriptions for the table when available.
/// </summary>
internal sealed record TableData(
    string Name,
    IReadOnlyList<string> Columns,
    IReadOnlyList<IReadOnlyList<string>> Rows,
    IReadOnlyList<RowBranchProvenance>? BranchRows = null,
    string? ArtifactsPath = null,
    IReadOnlyList<string>? Warnings = null,
    IReadOnlyList<ManifestColumn>? ColumnContracts = null)
{
    public int Order { get; init; }
    public int LoadLevel { get; init; }
    /// <summary>
    /// Defaults to the table Name unless set explicitly at initialisation.
    /// </summary>
    public string? Object { get; init; } = Name;
    public string? SourceDatabase { get; init; }
    public string? SourceSchema { get; init; }
    public string? SourceName { get; init; }
    public string? TargetDatabase { get; init; }
    public string? TargetSchema { get; init; }
    public string? TargetName { get; init; }
    public bool WrittenByEtl { get; init; }
    public bool IsEtlLoadTarget { get; init; }

    /// <summary>
    /// Branch identifiers that could not be placed on any row.
    /// </summary>
    public IReadOnlyList<string>? UnplacedBranchIds { get; init; }

    /// <summary>
    /// Per-column flag for the corresponding <see cref="Columns"/> entry.
    /// </summary>
    public IReadOnlyList<bool>? UtcOffsetColumns { get; init; }
}
