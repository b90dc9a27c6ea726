/*
 * Unsupported has the value zero, so it is the default for an unset field.
 */
namespace Miberia.Transact.SymbolTable;

public enum TSqlPartitionFunctionParameterKind
{
    Unsupported,
    Integer,
    Date
}
