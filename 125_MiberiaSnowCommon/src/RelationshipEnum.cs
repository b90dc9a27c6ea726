/*
 * Relationship kinds between items; Creates is zero and the default.
 */
namespace Miberia.Snow.Common;

public enum RelationshipEnum
{
    Creates = 0,
    Executes = 1,
    Contains = 2,
    Dataflow = 3,
    Reads = 4,
    Writes = 5,
    Interacts = 6,
}
