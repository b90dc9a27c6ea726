/*
 * Top-level object kinds, with NONE as zero, the default value.
 */
namespace Miberia.Snow.Common;

public enum TopLevelEnum
{
    NONE = 0,
    Table = 1,
    View = 2,
    Procedure = 3,
    Synonym = 4,
    Package = 5,
    PackageBody = 6,
    Sequence = 7,
}
