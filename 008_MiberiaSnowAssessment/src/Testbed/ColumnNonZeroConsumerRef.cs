/*
 * Holds a table and column name with a consumer name.
 */
namespace Miberia.Snow.Assessment.Testbed;

public sealed record ColumnNonZeroConsumerRef(string Table, string Column, string Consumer);
