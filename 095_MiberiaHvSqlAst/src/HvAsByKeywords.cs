/*
 * Lists the AS and BY keywords, numbered the same as Keyword.Aas (21) and Keyword.By (53).
 */
using Zenletia.Common.AST;

namespace Miberia.Hv.Sql.Ast;

public enum HvAsByKeywords
{
	Aas = 21,
	By = 53,
}
