/*
 * Contract for SQL compounds pairing an alias name with its expression.
 */
using Zenletia.Common.AST;
namespace Miberia.AnsiSql.AST
{ 
	public interface IColumnAlias : ISqlCompound
	{
		string GetAliasName();
		SqlExpr GetExpression();
	}
}
