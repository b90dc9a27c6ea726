/*
 * Four values valued 0 to 3; an unset value reads Unknown.
 */
namespace Miberia.Snow.TSqlToSnow.Utils;

public enum TSqlCursorRowsValue
{
    Unknown,
    Unproven,
    CountAtOpen,
    MinusOne
}
