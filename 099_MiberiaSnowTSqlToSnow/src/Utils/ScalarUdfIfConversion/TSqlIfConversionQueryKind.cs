/*
 * Five query kinds valued 0 to 4; an unset value reads Scalar.
 */
namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfIfConversion;

public enum TSqlIfConversionQueryKind
{
    Scalar,
    Aggregate,
    Lookup,
    Exists,
    Grouped
}
