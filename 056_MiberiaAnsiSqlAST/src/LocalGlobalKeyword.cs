/*
 * Local and Global sit at their Keyword ordinals, 302 and 232.
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum LocalGlobalKeyword {
	Local = 302, Global = 232
}
} // namespace Miberia.AnsiSql.AST
