/*
 * Standalone contract, with no base interface, for types reporting a code unit category string.
 */
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
	public interface ITopLevelCodeUnitPart
	{
		string CodeUnitCategory { get; }
	}
}
