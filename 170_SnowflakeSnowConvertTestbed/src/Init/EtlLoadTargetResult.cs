/*
 * Holds the result of an ETL load: tables, procedures, and each unit's written and read names,
 * keyed by string.
 */
namespace Snowflake.SnowConvert.Testbed.Init;

using State;
using System.Collections.Generic;

internal readonly record struct EtlUnitReferences(
    IReadOnlyList<string> Written,
    IReadOnlyList<string> Read);

internal sealed record EtlLoadTargetResult(
    IReadOnlyList<TestbedTableState> Tables,
    IReadOnlyList<TestbedConstraintSourceState> Procedures,
    IReadOnlyDictionary<string, EtlUnitReferences> UnitReferences);
