/*
 * Binary kinds, each valued like the same-named member of TSqlStringType.
 */
namespace Miberia.Transact.SymbolTable;

public enum TSqlBinaryType
{
    Binary = 41,
    Varbinary = 615,
    Image = 769
}
