/*
 * Eight values numbered 0 to 7. None, the zero value, is the default.
 */
namespace Miberia.Snow.T12ToSnow;

public enum TdUnpivotTypeAction
{
    None = 0,
    EmitEwi = 1,
    EmitUnresolvedNorvevex = 2,
    CastNumber = 3,
    ToDouble = 4,
    CastDecfloat = 5,
    CastTimestampNtz = 6,
    CastTimestampTz = 7,
}
