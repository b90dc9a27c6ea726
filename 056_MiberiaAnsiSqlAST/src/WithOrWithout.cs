/*
 * With and Without carry Keyword ordinals 631 and 633.
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum WithOrWithout {
	With = 631, Without = 633
}
} // namespace Miberia.AnsiSql.AST
