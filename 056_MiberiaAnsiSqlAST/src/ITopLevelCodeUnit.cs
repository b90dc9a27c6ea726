/*
 * Contract for top-level elements that report a code unit category string.
 */
using Zenletia.Common.AST;
namespace Miberia.AnsiSql.AST
{ 
	public interface ITopLevelCodeUnit : ITopLevelElement
	{
		string CodeUnitCategory { get; }
	}
}
