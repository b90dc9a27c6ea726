/*
 * Type-name keywords; every member except Struct reuses a Keyword member's number.
 */
using Zenletia.Common.AST;

namespace Miberia.Hv.Sql.Ast;

public enum HvType
{
	Array = 20,
	Map = 314,
	Number = 379,
	String = 536,
	Struct = 537,
	UnionType = 696,
	Varchar2 = 698,

	/// <summary>
	/// LAST follows Varchar2 = 698, so it is 699 and does not count the members.
	/// </summary>
	LAST,
}
