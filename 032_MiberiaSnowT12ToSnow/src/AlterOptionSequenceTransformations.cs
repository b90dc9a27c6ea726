/*
 * Two transformation choices; DropColumn, not None, is the zero default.
 */
namespace Miberia.Snow.T12ToSnow;

public enum AlterOptionSequenceTransformations
{
    DropColumn = 0,
    None = 1,
}
