/*
 * Join kinds in upper case; LEFT is zero and the default.
 */
namespace Miberia.Snow.Common;

public enum JoinType
{
    LEFT = 0,
    RIGHT = 1,
    INNER = 2,
    FULL = 3,
    CROSS = 4,
    NONE = 5,
}
