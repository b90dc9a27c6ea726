namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// One value handed off for delivery: the column to write it into, the index of the tuple that
/// carries it, and whether the column is a foreign key column.
/// </summary>
/// <param name="Column">The column this value is delivered into.</param>
/// <param name="TupleSlot">The index of the tuple (value-array slot) that carries the value.</param>
/// <param name="IsForeignKey">true when the column is a foreign key column.</param>
internal readonly record struct ColumnPin(string Column, int TupleSlot, bool IsForeignKey = false);
