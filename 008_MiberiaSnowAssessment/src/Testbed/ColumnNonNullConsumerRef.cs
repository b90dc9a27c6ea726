/*
 * Holds a table and column name with a consumer name.
 */
namespace Miberia.Snow.Assessment.Testbed;

public sealed record ColumnNonNullConsumerRef(string Table, string Column, string Consumer);
