/*
 * DEFINED and TERMINATED keywords, numbered as Keyword.Defined (655) and Keyword.Terminated (694).
 */
using Zenletia.Common.AST;

namespace Miberia.Hv.Sql.Ast;

public enum HvDefinedTerminatedKeywords
{
	Defined = 655,
	Terminated = 694,
}
