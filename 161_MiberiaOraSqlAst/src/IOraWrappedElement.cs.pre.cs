/*
 * Declares an IOraCompound whose kind is the AnsiSql Keyword, not this namespace's Keyword.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast.AMG;

namespace Miberia.Ora.Sql.Ast
{
	public interface IOraWrappedElement:IOraCompound
	{
		Miberia.AnsiSql.AST.Keyword GetKind();
	}
}
