/*
 * Distinct reasons a single input file can fail during arranging.
 */
namespace Snowflake.SnowConvert.Arrange;

public enum TSqlFileErrorKind
{
    ParseErrors,
    NoSqlIdentified,
    EncodingSuspected,
    ArrangeFailed,
}
