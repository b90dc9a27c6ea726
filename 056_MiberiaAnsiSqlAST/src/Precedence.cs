/*
 * Byte-sized levels, Atomic 11 down to Assignment 1; Min shares Assignment's value 1, the smallest
 * here.
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum Precedence : byte {
	Atomic = 11, Primary = 10, Unary = 9, Multiplicative = 8, Additive = 7, 
	AndBetween = 6, RelationalAndTypeTesting = 5, ConditionalNot = 4, ConditionalAnd = 3, 
	ConditionalOr = 2, Assignment = 1, Min = 1
}
} // namespace Miberia.AnsiSql.AST
