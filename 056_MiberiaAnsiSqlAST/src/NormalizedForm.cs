/*
 * The four normal forms take consecutive Keyword ordinals 361 to 364.
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum NormalizedForm {
	NFC = 361, NFD = 362, NFKC = 363, NFKD = 364
}
} // namespace Miberia.AnsiSql.AST
