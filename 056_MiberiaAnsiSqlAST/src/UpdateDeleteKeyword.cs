/*
 * Update and Delete carry Keyword ordinals 603 and 155.
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum UpdateDeleteKeyword {
	Update = 603, Delete = 155
}
} // namespace Miberia.AnsiSql.AST
