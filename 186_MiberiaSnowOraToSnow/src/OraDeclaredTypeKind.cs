/*
 * Declared type category; Unknown is zero, so it is the default.
 */
namespace Miberia.Snow.OraToSnow;

public enum OraDeclaredTypeKind
{
    Unknown,
    Object,
    Collection
}
