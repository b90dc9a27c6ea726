/*
 * First and Last carry Keyword ordinals 211 and 289.
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum NullDirection {
	First = 211, Last = 289
}
} // namespace Miberia.AnsiSql.AST
