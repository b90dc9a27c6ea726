/*
 * Anti and Semi keywords, sharing the numbers 649 and 684 with Keyword.
 */
using Zenletia.Common.AST;

namespace Miberia.Hv.Sql.Ast;

public enum HvSemiAnti
{
	Anti = 649,
	Semi = 684,
}
