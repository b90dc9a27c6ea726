/*
 * Declares a three-member enum whose default value, zero, is Value.
 */
namespace Miberia.Snow.TSqlToSnow.Utils;

public enum TSqlFunctionVariableWriteKind
{
    Value,
    Query,
    Branch
}
