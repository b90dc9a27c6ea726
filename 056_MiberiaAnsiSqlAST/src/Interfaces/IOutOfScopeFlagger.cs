/*
 * Contract for SQL compounds that report through a flag whether they are out of scope.
 */
using Zenletia.Common.AST;
namespace Miberia.AnsiSql.AST.Interfaces
{ 
	public interface IOutOfScopeFlagger : ISqlCompound
	{
		bool IsOutOfScope { get; }
	}
}
