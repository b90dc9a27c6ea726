/*
 * Procedure and Proc keywords, numbered 437 and 678 exactly as in Keyword.
 */
using Zenletia.Common.AST;

namespace Miberia.Hv.Sql.Ast;

public enum HvProcedureProcKeywords
{
	Procedure = 437,
	Proc = 678,
}
