/*
 * True and False carry Keyword ordinals 586 and 205.
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum TrueFalse {
	True = 586, False = 205
}
} // namespace Miberia.AnsiSql.AST
