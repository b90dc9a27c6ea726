/*
 * Declares a four-member enum whose default value, zero, is Concatenation.
 */
namespace Miberia.Snow.TSqlToSnow.Utils;

public enum TSqlSelectAccumulationKind
{
    Concatenation,
    IntegerSum,
    ResetConcatenation,
    StringConcatenation
}
