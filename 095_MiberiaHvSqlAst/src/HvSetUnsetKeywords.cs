/*
 * Set and Unset keywords, numbered as Keyword.Set (509) and Keyword.Unset (697).
 */
using Zenletia.Common.AST;

namespace Miberia.Hv.Sql.Ast;

public enum HvSetUnsetKeywords
{
	Set = 509,
	Unset = 697,
}
