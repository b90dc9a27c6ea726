/*
 * Five constraint kinds for an indexed column; PrimaryKey is zero and so the default.
 */
namespace Miberia.Snow.Common.Utils;

public enum HybridIndexedColumnConstraintKind
{
    PrimaryKey,
    Unique,
    ForeignKey,
    SecondaryIndexKey,
    SecondaryIndexInclude,
}
