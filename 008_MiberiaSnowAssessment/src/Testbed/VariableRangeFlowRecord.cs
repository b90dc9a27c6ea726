using System.Collections.Generic;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>Candidate values declared in a RANGE/ARRAY typed variable.  A later temporal for-loop can join these candidates instead of sampling a synthetic range.</summary>
public sealed record VariableRangeFlowRecord(string Variable, IReadOnlyList<string> Names, string Unit) { }
