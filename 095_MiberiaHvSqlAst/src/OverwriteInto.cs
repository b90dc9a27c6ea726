/*
 * Overwrite and Into keywords; Into shares 274 with Keyword.Into.
 */
using Zenletia.Common.AST;

namespace Miberia.Hv.Sql.Ast;

public enum OverwriteInto
{
	Overwrite = 408,
	Into = 274,
}
