/*
 * Five sites, valued 0 to 4 in declaration order.
 */
namespace Miberia.Snow.TSqlToSnow.Utilities;

public enum DynamicSqlExecuteSite
{
    RoutineTopLevel,
    DeliverableNested,
    RowsConsumedInPlace,
    UndeliverableNested,
    BatchLevel
}
