/*
 * Builds a CONNECT_BY_ROOT node. The public method creates the keyword node with the caller's
 * comments through Instance.Keyword and pairs it with the operand expression in the internal
 * factory.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraEmit : Emit
	{
        [ExcludeFromCodeCoverage]
        public OraConnectByRoot ConnectByRoot(SqlExpr expression, Comments comments = default)
            => CreateConnectByRoot(Instance.Keyword(Ast.Keyword.Connect_By_Root, comments), expression);
        [ExcludeFromCodeCoverage]
        internal OraConnectByRoot CreateConnectByRoot(OraKeyword connect_By_Root, SqlExpr expression)
            => new OraConnectByRoot(connect_By_Root, expression);
    }
}
