/*
 * Contract for SQL compounds that report whether they have a name and return it.
 */
using Zenletia.Common.AST;
namespace Miberia.AnsiSql.AST.Interfaces
{ 
	public interface INamedCompound : ISqlCompound
	{
		bool HasName { get; }
		IName GetName();
	}
}
