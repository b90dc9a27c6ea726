/*
 * Global and Local carry Keyword ordinals 232 and 302.
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum ScopeOption {
	Global = 232, Local = 302
}
} // namespace Miberia.AnsiSql.AST
