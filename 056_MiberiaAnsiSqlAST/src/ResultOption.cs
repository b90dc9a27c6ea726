/*
 * Final, New and Old carry Keyword ordinals 209, 359 and 388.
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum ResultOption {
	Final = 209, New = 359, Old = 388
}
} // namespace Miberia.AnsiSql.AST
