/*
 * Holds every binary, character and Unicode kind at the same values, plus String.
 */
namespace Miberia.Transact.SymbolTable;

public enum TSqlStringType
{
    String = 536,
    Binary = 41,
    Varbinary = 615,
    Char = 67,
    Varchar = 617,
    NChar = 353,
    NVarchar = 381,
    NText = 824,
    Text = 556,
    Image = 769
}
