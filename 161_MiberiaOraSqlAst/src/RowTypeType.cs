/*
 * Type matches UnitKind.Type's number, so casting between the two keeps it.
 */
using System;

namespace Miberia.Ora.Sql.Ast
{

	public enum RowTypeType
	{
		RowType = 1074,
		Type = 589
	}
}
