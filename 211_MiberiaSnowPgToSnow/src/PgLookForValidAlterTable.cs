/*
 * A three-state enum whose implicit values are 0, 1 and 2, in declaration order.
 */
namespace Miberia.Snow.PgToSnow;

public enum PgLookForValidAlterTable
{
    LookingValidAlterTable,
    FirstValidAlterTable,
    FoundValidAlterTable
}
