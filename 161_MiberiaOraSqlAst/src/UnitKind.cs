/*
 * Function, Procedure and Type match ProcedureOrFunction and RowTypeType, so casts agree.
 */
using System;

namespace Miberia.Ora.Sql.Ast
{

	public enum UnitKind
	{
		Function = 225,
		Procedure = 437,
		Package = 1008,
		Trigger = 584,
		Type = 589
	}
}
