/*
 * Assignment rewrite cases; None is value zero, so it is the default.
 */
namespace Miberia.Snow.OraToSnow;

public enum OraAssignmentRewriteKind
{
    None,
    IndexByScalar,
    IndexByRecordField,
    NestedRecordMap,
    DenseElement,
    DenseRecordField,
    DenseObjectAttribute,
    DenseObjectNestedAttribute
}
