/*
 * A single file-format keyword; Textfile keeps Keyword.Textfile's number, 695.
 */
using Zenletia.Common.AST;

namespace Miberia.Hv.Sql.Ast;

public enum HvFIleFormatKeywords
{
	Textfile = 695,
}
