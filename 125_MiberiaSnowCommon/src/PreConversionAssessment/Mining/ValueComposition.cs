namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// The column/parameter content of an aggregate's value argument: whether it carries a column
/// and whether it carries a parameter.
/// </summary>
public readonly record struct ValueComposition(bool HasColumn, bool HasParameter);
