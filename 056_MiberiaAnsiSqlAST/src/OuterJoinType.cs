/*
 * Left, Right and Full carry Keyword ordinals 296, 477 and 224.
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum OuterJoinType {
	Left = 296, Right = 477, Full = 224
}
} // namespace Miberia.AnsiSql.AST
