/*
 * Modes numbered 0 to 5 by hand, not by Keyword ordinal.
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum ParameterModeKind {
	DefaultMode = 0, In = 1, InOut = 2, Out = 3, Variadic = 4, Last = 5
}
} // namespace Miberia.AnsiSql.AST
