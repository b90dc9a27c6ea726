/*
 * Punctuator holds only LAST, so LAST takes the value 0.
 */
using Zenletia.Common.AST;

namespace Miberia.Hv.Sql.Ast;

public enum Punctuator
{
	LAST,
}
