/*
 * Numeric kinds with fixed explicit values, so reordering the members never changes any value.
 */
namespace Miberia.Transact.SymbolTable;

public enum TSqlNumericType
{
    Bigint = 40,
    Bit = 44,
    Decimal = 145,
    Int = 270,
    Money = 799,
    Numeric = 192,
    Smallint = 516,
    Smallmoney = 909,
    Tinyint = 568,
    Float = 213,
    Real = 451
}
