/*
 * User and System carry Keyword ordinals 608 and 546.
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum UserSystemKeyword {
	User = 608, System = 546
}
} // namespace Miberia.AnsiSql.AST
