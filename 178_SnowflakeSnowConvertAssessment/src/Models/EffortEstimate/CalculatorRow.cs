using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.EffortEstimate;

/// <summary>
///     Spreadsheet-row-level audit record for the Excel Calculator
///     (EffortEstimate.xlsx). One row per DDL <c>ObjectType</c> present
///     in the file. Exactly one of the branch fields (banded / flat /
///     compound / manual-rewrite / capped) is populated, selected by
///     the <c>Pricing</c> cell. <c>EstimatedHours</c> is already
///     multiplied by the component repetition multiplier.
/// </summary>
/// <param name="Key">Canonical lowercase DDL key that matched the workbook row.</param>
/// <param name="Bucket">
///     Measured <see cref="DdlTypeCategory"/> reported on the audit row ("Table", "View",
///     "Synonym", "Vars", "Codeblocks", "Other", "Compound"). The table branch reports
///     "Table" regardless of whether the workbook's Component is "Tables" or a materialized
///     view — classification against the workbook Component happens at aggregate time.
/// </param>
/// <param name="DdlType">Raw <c>ObjectType</c> spreadsheet cell value (e.g. "Materialized views (MMVs)").</param>
/// <param name="Component">Workbook <c>Component</c> cell (e.g. "Tables", "Codeblocks", "Compound").</param>
/// <param name="ObjectType">Workbook <c>ObjectType</c> cell.</param>
/// <param name="Quantity">Workbook <c>Qty</c> cell as authored (integer or dictionary).</param>
/// <param name="BandCounts">Per-band counts drawn from the decorator's measured bucket.</param>
/// <param name="BandRates">Per-band hour rates captured from the workbook at effort-estimate time.</param>
/// <param name="FlatHours">Populated only for flat and flat-with-arithmetic rows; null otherwise.</param>
/// <param name="EstimatedHours">
///     Final row total in hours (including the repetition multiplier). Null only on the dynamic-SQL
///     branch where <see cref="UnitHours"/>, <see cref="DynamicSqlCount"/>, and
///     <see cref="DynamicSqlUnitHours"/> carry the call-count × hours arithmetic the workbook
///     uses in place of a band count.
/// </param>
/// <param name="ManualRewriteHours">Populated only on manual-rewrite rows; null otherwise.</param>
/// <param name="AutomationPct">Automation percentage captured from the workbook; null where the file left it blank.</param>
/// <param name="Comments">Workbook comment (Child, Codeblocks split, cap warning). Empty when the file left it blank, or when no comment derivation applies.</param>
/// <param name="Pricing">
///     Workbook <c>Pricing</c> cell value — one of <c>banded</c> / <c>banded-with-arithmetic</c>
///     / <c>flat</c> / <c>flat-with-arithmetic</c> / <c>compound</c> / <c>manual-rewrite</c>.
///     Defaults to <c>"banded"</c> when the workbook left the cell blank.
/// </param>
/// <param name="UnitHours">
///     Populated only on <c>banded-with-arithmetic</c> rows: the hours assigned to each individual
///     object in the <c>ObjectCount</c> bucket before the per-call-count multiplication
///     (e.g. 0.91 on the Conditional Tasks row). Null on every other pricing branch.
/// </param>
/// <param name="DynamicSqlCount">
///     Populated only on <c>banded-with-arithmetic</c> rows: the SUM over the Dynamic SQL constructs
///     DSA001 (SQL Server <c>EXEC</c>) and DSA004 (DDL execution via <c>EXEC</c> / <c>sp_executeSQL</c>)
///     occurrences emitted by the decorator. Null on every other pricing branch,
///     including <c>banded-with-arithmetic</c> rows whose object-count expression does not
///     reference <c>DynamicSqlEwi</c>.
/// </param>
/// <param name="DynamicSqlUnitHours">
///     Populated only on <c>banded-with-arithmetic</c> rows: the hours assigned to each individual
///     Dynamic SQL call site emitted by the decorator before multiplying by
///     <see cref="DynamicSqlCount"/> (e.g. 3.64 on the Execute Immediate string literal bodies row,
///     4.55 on the <c>sp_executeSQL</c> bodies row). Null on every other pricing branch,
///     using the same null gate as <see cref="DynamicSqlCount"/>.
/// </param>
/// <param name="Repetition">
///     Repetition floor calculation applied to this row's subtotal. Every Codeblocks
///     or Vars CalculatorRow emits a non-null <see cref="RepetitionRow"/>; non-Codeblocks/Vars
///     audit rows leave it null.
/// </param>
/// <param name="EwiGroups">
///     The per-EWI raw count and floored-uplift breakdown summed to compute the
///     banded-arithmetic branch of the cell formula. Empty list on every non-banded-arithmetic
///     row and on empty-Codeblocks / empty-Vars rows.
/// </param>
public sealed record CalculatorRow
{
    public required string Key { get; init; }
    public required string Bucket { get; init; }

    /// <summary>
    /// JsonIgnoreCondition.Never keeps this property in the JSON output even when it is null or
    /// default, so readers always see the key.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public string DdlType { get; init; }
    public required string Component { get; init; }
    public required string ObjectType { get; init; }

    /// <summary>
    /// Int for plain tables and materialized views; dict for composites like stored procedures
    /// and codeblocks, where Qty is a simple Σ <c>BandHours[*]</c> call count.
    /// </summary>
    public required object Quantity { get; init; }
    /// <summary>
    /// Never-ignore overrides any serializer-wide ignore setting, so the band breakdown is written
    /// even on rows priced another way.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public BandCounts BandCounts { get; init; }
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public BandRates BandRates { get; init; }
    /// <summary>
    /// Written as an explicit null on non-flat rows, so a missing key never has to stand for "not
    /// flat".
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public double? FlatHours { get; init; }
    /// <summary>
    /// Null only where the dynamic-SQL uplift formula applies
    /// (<c>(UnitHours × DynamicSqlCount) + (DynamicSqlUnitHours × DynamicSqlCount)</c>). The pair
    /// <c>DynamicSqlCount</c> / <c>DynamicSqlUnitHours</c> reconstructs that arithmetic from the
    /// reported inputs.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public double? EstimatedHours { get; init; }
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public double? ManualRewriteHours { get; init; }
    /// <summary>
    /// Null is written out rather than dropped, which keeps "left blank in the workbook" distinct
    /// from zero percent.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public double? AutomationPct { get; init; }
    /// <summary>
    /// Defaults to empty rather than null, so consumers never need a null check when the workbook
    /// cell was blank.
    /// </summary>
    public string Comments { get; init; } = string.Empty;
    /// <summary>
    /// Defaults to "banded" when the workbook left the Pricing cell blank; any other branch must be
    /// set explicitly.
    /// </summary>
    public string Pricing { get; init; } = "banded";
    /// <summary>
    /// Kept in the output even when null, unlike the two dynamic-SQL fields below, which follow the
    /// serializer's default null handling.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public double? UnitHours { get; init; }
    /// <summary>
    /// Null both off the banded-with-arithmetic branch and on such rows whose object-count
    /// expression has no DynamicSqlEwi term.
    /// </summary>
    public int? DynamicSqlCount { get; init; }
    public double? DynamicSqlUnitHours { get; init; }
    /// <summary>
    /// Non-null on every Codeblocks or Vars row and null on all other rows.
    /// </summary>
    public RepetitionRow? Repetition { get; init; }
    /// <summary>
    /// Not marked required and has no initializer, so it is null unless the object initializer sets
    /// it; writers are expected to pass an empty list on rows with no groups.
    /// </summary>
    public IReadOnlyList<RepetitionGroup> EwiGroups { get; init; }
}
