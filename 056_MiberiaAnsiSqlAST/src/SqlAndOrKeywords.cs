/*
 * And and Or carry Keyword ordinals 14 and 394.
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum SqlAndOrKeywords {
	And = 14, Or = 394
}
} // namespace Miberia.AnsiSql.AST
