/*
 * Four outcomes valued 0 to 3; an unset value reads NotClassified.
 */
namespace Miberia.Snow.TSqlToSnow.Utilities;

public enum TSqlDynamicSqlResultSetShapeOutcome
{
    NotClassified,
    Refused,
    SingleResultSet,
    NoResultSet
}
