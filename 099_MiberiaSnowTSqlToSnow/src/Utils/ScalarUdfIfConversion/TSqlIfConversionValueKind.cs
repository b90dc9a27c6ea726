/*
 * Eleven value kinds valued 0 to 10; an unset value reads QueryCount.
 */
namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfIfConversion;

public enum TSqlIfConversionValueKind
{
    QueryCount,
    Lookup,
    Integer,
    Null,
    Source,
    Case,
    QueryValue,
    Not,
    NotTrue,
    And,
    Or
}
