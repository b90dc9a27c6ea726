/*
 * Row and Statement carry Keyword ordinals 485 and 530.
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum RowStatementKeyword {
	Row = 485, Statement = 530
}
} // namespace Miberia.AnsiSql.AST
