/*
 * Set operators numbered 0 upward, with _last at 7 after them.
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum SetOperator {
	Intersect, IntersectAll, Union, UnionAll, All, Except, ExceptAll, _last
}
} // namespace Miberia.AnsiSql.AST
