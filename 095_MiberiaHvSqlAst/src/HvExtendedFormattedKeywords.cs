/*
 * EXTENDED and FORMATTED keywords, carrying the same numbers as their Keyword counterparts, 661
 * and 663.
 */
using Zenletia.Common.AST;

namespace Miberia.Hv.Sql.Ast;

public enum HvExtendedFormattedKeywords
{
	Extended = 661,
	Formatted = 663,
}
