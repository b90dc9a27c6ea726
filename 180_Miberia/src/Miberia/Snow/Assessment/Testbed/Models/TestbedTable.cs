using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Assessment.Testbed.Models;

/// <summary>
/// Output of the per-object agent. Field groups (identity, columns, sizing,
/// keys, assessment-owned constraints, physical layout) mirror
/// `objects/TABLE.md`'s `## Output` section.
/// </summary>
public sealed record TestbedTable(
    // Identity
    string Object,
    string ObjectType,

    // Columns. Nested entity.
    IEnumerable<TestbedColumn> Columns,

    // Sizing envelope
    string? PartitionColumn,
    string? PartitionRange,
    TestbedDateRange? DateRange,
    TestbedNumericRange? NumericRange,

    // Assessment-owned constraints. Nested entity.
    IEnumerable<PredicateDecomposition> TableChecks,

    // Keys and referential structure
    IEnumerable<string> PrimaryKey,
    IEnumerable<TestbedForeignKey> ForeignKeys,

    // Indexes. Named indexes and PRIMARY KEY/UNIQUE constraint indexes. Nested entity.
    IEnumerable<TestbedIndex>? Indexes = null,

    // Per-byte attribution of the assessment key index cost. Nested entity.
    TestbedIndexKeyBudget? IndexKeyByteBudget = null,

    // Physical layout
    TestbedFlatFileLayout? FlatFile = null,
    TestbedExcelFileLayout? ExcelFile = null
) : ITestbedObjectModel
{
    /// <summary>
    /// Defaults to the shared schema version so every model is stamped alike; an init override lets
    /// a reader test a payload written under a different version.
    /// </summary>
    public int SchemaVersion { get; init; } = TestbedSchema.Version;
}
