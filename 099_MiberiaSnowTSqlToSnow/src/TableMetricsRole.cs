/*
 * Role a source plays in table metrics, from tables down to schemas.
 */
namespace Miberia.Snow.TSqlToSnow;

public enum TableMetricsRole
{
    Tables,
    Indexes,
    Partitions,
    AllocationUnits,
    Schemas
}
