/*
 * Contract for SQL compounds exposing a MergeAction that describes their type.
 */
using Zenletia.Common.AST;
namespace Miberia.AnsiSql.AST
{ 
	public interface IMergeQuery : ISqlCompound
	{
		MergeAction Type { get; }
	}
}
