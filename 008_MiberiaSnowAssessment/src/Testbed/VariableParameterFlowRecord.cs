using System.Collections.Generic;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Source-order flow value assigned to one Teradata variable:
/// <c>Transform(parameter) -> Variable</c>.  DataSet parameters, unrelated
/// variables, and volatile tables are represented as explicit graph nodes so
/// governed workload shapes can reuse the same provenance contract later.
/// </summary>
public sealed record VariableParameterFlowRecord(string Variable, string ValueKind,
    Snowflake.SnowConvert.Testbed.Contracts.ValueNode Transform, IReadOnlyList<string> DependsOn,
    string RenderedValue, int Sequence) { }
