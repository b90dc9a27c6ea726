namespace Miberia.Snow.Assessment.Testbed.Models;

/// <summary>
/// One column of a table-valued parameter's structured type.
/// </summary>
public sealed record TestbedParameterColumn(string Column, string Type, int? Precision = null, int? Scale = null);
