/*
 * New and Old carry Keyword ordinals 359 and 388.
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum NewOldKeyword {
	New = 359, Old = 388
}
} // namespace Miberia.AnsiSql.AST
