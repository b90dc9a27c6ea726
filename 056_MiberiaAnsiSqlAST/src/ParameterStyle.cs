/*
 * SQL and General carry Keyword ordinals 523 and 227.
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum ParameterStyle {
	SQL = 523, General = 227
}
} // namespace Miberia.AnsiSql.AST
