namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>One projection of a seeded row: which table/column the resolved FK literal was read from.</summary>
internal readonly record struct KeyLiteral(string Table, string Column, object Value);
