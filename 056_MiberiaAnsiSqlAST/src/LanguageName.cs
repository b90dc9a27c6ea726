/*
 * Language names valued at their Keyword ordinals, e.g. ADA 5, SQL 523.
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum LanguageName {
	ADA = 5, C = 55, COBOL = 82, FORTRAN = 221, M = 312, MUMPS = 345, PASCAL = 420, 
	PLI = 427, SQL = 523
}
} // namespace Miberia.AnsiSql.AST
