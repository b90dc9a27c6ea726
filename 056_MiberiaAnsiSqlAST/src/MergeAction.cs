/*
 * Merge actions numbered 0 to 4 in order, not by Keyword.
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum MergeAction {
	INSERT, UPDATE, DELETE, SIGNAL, DO_NOTHING
}
} // namespace Miberia.AnsiSql.AST
