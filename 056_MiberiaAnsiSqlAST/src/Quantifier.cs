/*
 * All, Any and Some carry Keyword ordinals 9, 15 and 517.
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum Quantifier {
	All = 9, Any = 15, Some = 517
}
} // namespace Miberia.AnsiSql.AST
