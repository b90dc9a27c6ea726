/*
 * Character kinds, each valued like the same-named member of TSqlStringType.
 */
namespace Miberia.Transact.SymbolTable;

public enum TSqlCharacterType
{
    Char = 67,
    Varchar = 617,
    Text = 556
}
