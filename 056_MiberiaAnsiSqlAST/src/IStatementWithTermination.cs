/*
 * Contract for statements that wrap another statement, which GetStatement returns.
 */
using Zenletia.Common.AST;
namespace Miberia.AnsiSql.AST
{ 
	public interface IStatementWithTermination : ISqlStatement
	{
		ISqlStatement GetStatement();
	}
}
