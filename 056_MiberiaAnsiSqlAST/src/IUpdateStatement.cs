/*
 * Contract for DML update statements that report whether they include a FROM clause.
 */
using Zenletia.Common.AST;
namespace Miberia.AnsiSql.AST
{ 
	public interface IUpdateStatement : IDml
	{
		bool HasFromClause();
	}
}
