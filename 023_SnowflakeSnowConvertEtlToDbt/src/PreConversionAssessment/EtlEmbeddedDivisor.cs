namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment;

/// <summary>
/// A divisor column of an embedded component, with the tables it may come from, whether NULL becomes zero, and the item it divides.
/// </summary>
public sealed record EtlEmbeddedDivisor(IReadOnlyList<string> Tables, string Column, bool NullBecomesZero, string Item);
