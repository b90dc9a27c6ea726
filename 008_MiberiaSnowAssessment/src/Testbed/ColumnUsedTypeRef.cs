/*
 * Pairs a table and column with its recorded TestbedColumnUsedType.
 */
using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Assessment.Testbed;

public sealed record ColumnUsedTypeRef(
    string Table,
    string Column,
    TestbedColumnUsedType UsedType);
