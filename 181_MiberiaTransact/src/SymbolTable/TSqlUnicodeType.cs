/*
 * Unicode kinds, each valued like the same-named member of TSqlStringType.
 */
namespace Miberia.Transact.SymbolTable;

public enum TSqlUnicodeType
{
    NChar = 353,
    NVarchar = 381,
    NText = 824
}
