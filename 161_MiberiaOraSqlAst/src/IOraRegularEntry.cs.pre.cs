/*
 * Declares an IOraCompound that exposes a key and a value, both as SqlExpr.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast.AMG;

namespace Miberia.Ora.Sql.Ast
{
	public interface IOraRegularEntry:IOraCompound
	{
		SqlExpr GetKey();
		SqlExpr GetValue();
	}
}
