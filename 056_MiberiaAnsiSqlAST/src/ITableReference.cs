/*
 * Contract for referenced table compounds that can return a table alias name.
 */
using Zenletia.Common.AST;
namespace Miberia.AnsiSql.AST
{ 
	public interface ITableReference : ISqlCompound, IReferencedElement
	{
		IName GetTableAlias();
	}
}
