/*
 * Rowtype and Type keywords, equal in value to the same-named Keyword members.
 */
using Zenletia.Common.AST;

namespace Miberia.Hv.Sql.Ast;

public enum HvRowTypeTypeKeywords
{
	Rowtype = 683,
	Type = 589,
}
