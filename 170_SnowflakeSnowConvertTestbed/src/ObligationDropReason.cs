/*
 * Reasons an obligation is dropped, from having no structured predicate through being solved by
 * construction to an empty table.
 */
namespace Snowflake.SnowConvert.Testbed;

internal enum ObligationDropReason
{
    NoStructuredPredicate = 0,
    ColumnNotOnTable = 1,
    DomainUnsatisfiable = 2,
    UniqueColumnSuppressed = 3,
    SolvedByConstruction = 4,
    EmptyTable = 5,
}
