/*
 * Kinds of legacy catalog join predicate, with None as zero.
 */
namespace Miberia.Snow.Common;

public enum LegacyCatalogJoinPredicateKind
{
    None = 0,
    IdJoin = 1,
    ObjectKind = 2,
    NameFold = 3,
    ProjectedName = 4,
}
