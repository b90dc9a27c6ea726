/*
 * Operators numbered from 0; LAST is set explicitly to 69, one past NotSymbol.
 */
using Zenletia.Common.AST;

namespace Miberia.Hv.Sql.Ast;

public enum Operator
{
	Div = 0,
	DoubleEqual = 1,
	Equals = 2,
	Regexp = 3,
	Caret = 4,
	Remainder = 5,

	NotSymbol = 68,

	LAST = 69,
}
