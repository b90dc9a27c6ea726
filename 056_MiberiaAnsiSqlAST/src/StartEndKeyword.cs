/*
 * Startt, End and Begin carry Keyword ordinals 529, 187 and 37.
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum StartEndKeyword {
	Startt = 529, End = 187, Begin = 37
}
} // namespace Miberia.AnsiSql.AST
