/*
 * Cursor attribute keywords whose numbers equal the same-named Keyword members, so converting
 * through int keeps the keyword.
 */
using Zenletia.Common.AST;

namespace Miberia.Hv.Sql.Ast;

public enum HvCursorAttributeKeywords
{
	Found = 222,
	Isopen = 667,
	Notfound = 674,
}
