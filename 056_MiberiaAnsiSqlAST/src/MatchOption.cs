/*
 * Simple, Partial and Full hold Keyword ordinals 513, 417 and 224.
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum MatchOption {
	Simple = 513, Partial = 417, Full = 224
}
} // namespace Miberia.AnsiSql.AST
