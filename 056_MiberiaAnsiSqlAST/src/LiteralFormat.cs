/*
 * Unquoted and Raw take implicit values 0 and 1, not Keyword ordinals.
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum LiteralFormat {
	Unquoted, Raw
}
} // namespace Miberia.AnsiSql.AST
