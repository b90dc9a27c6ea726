using System;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>Declared type record for a flow-assigned variable.</summary>
public sealed record VariableBindingRecord(string Variable, string Table, string Column, string Type, string Source, TestbedTypeCategory Category = default, int? Precision = null, int? Scale = null) { }
