/*
 * Highest to Lowest take implicit values 0 to 4, Highest first.
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum OptionPriority {
	Highest, High, Medium, Low, Lowest
}
} // namespace Miberia.AnsiSql.AST
