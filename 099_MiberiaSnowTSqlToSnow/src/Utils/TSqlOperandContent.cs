/*
 * Declares a four-member enum whose default value, zero, is None.
 */
namespace Miberia.Snow.TSqlToSnow.Utils;

public enum TSqlOperandContent
{
    None,
    Recorded,
    Call,
    National
}
