/*
 * Type aliases, a subset of HvType members with identical numbers.
 */
using Zenletia.Common.AST;

namespace Miberia.Hv.Sql.Ast;

public enum HvTypeAlias
{
	String = 536,
	Number = 379,
	Varchar2 = 698,

	/// <summary>
	/// LAST follows Varchar2 = 698, so it becomes 699, equal to HvType.LAST.
	/// </summary>
	LAST,
}
