/*
 * Enumerates four symbol categories, numbered implicitly from 0 as Integer through Filename.
 */
namespace Miberia.AnsiSql.AST
{
	public enum SymbolKind 
	{ 
		Integer, 
		SymbolName, 
		Text, 
		Filename
	}
}
