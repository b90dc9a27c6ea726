/*
 * Five step kinds valued 0 to 4; an unset value reads Value.
 */
namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfFlatLookup;

public enum TSqlScalarUdfFlatLookupStepKind
{
    Value,
    Lookup,
    Set,
    LocalVariableDeclaration,
    SemiJoin
}
