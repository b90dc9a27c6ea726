/*
 * Work, Transaction and Tran carry Keyword ordinals 634, 574 and 573.
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum WorkTransaction {
	Work = 634, Transaction = 574, Tran = 573
}
} // namespace Miberia.AnsiSql.AST
