/*
 * Undefined is member 0, so a default-initialized value reads Undefined, not Tera.
 */
namespace Miberia.Snow.Constants;

public enum TdSessionMode
{
    Undefined,
    Tera,
    Ansi,
}
