/*
 * Binary and Varchar sit at their Keyword ordinals, 41 and 617.
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum LongAlias {
	Binary = 41, Varchar = 617
}
} // namespace Miberia.AnsiSql.AST
