/*
 * Routine, Function, Procedure, Method at Keyword ordinals 481, 225, 437, 326.
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum RoutineKeywordEnum {
	Routine = 481, Function = 225, Procedure = 437, Method = 326
}
} // namespace Miberia.AnsiSql.AST
