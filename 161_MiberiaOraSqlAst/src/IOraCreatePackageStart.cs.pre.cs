/*
 * Declares an IOraCompound that yields its package name as an ISqlName.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast.AMG;

namespace Miberia.Ora.Sql.Ast
{
	public interface IOraCreatePackageStart:IOraCompound
	{
		ISqlName GetPackageName();
	}
}
