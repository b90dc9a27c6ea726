/*
 * Rollup and Cube carry Keyword ordinals 480 and 122.
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum SqlRollupCube {
	Rollup = 480, Cube = 122
}
} // namespace Miberia.AnsiSql.AST
