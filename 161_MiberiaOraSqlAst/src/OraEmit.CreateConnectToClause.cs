/*
 * Builds a CONNECT TO clause node around a user that is a keyword, an identified-by clause or an
 * expression. The public method creates the CONNECT and TO keywords, each given the same comments
 * value, then calls the internal constructor wrapper.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraEmit : Emit
	{
        [ExcludeFromCodeCoverage]
        public OraConnectToClause ConnectToClause(Choice<SqlKeyword, OraIdentifiedByClause, SqlExpr> user, Comments comments = default)
            => CreateConnectToClause(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Connect, comments), SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.To, comments), user);
        [ExcludeFromCodeCoverage]
        internal OraConnectToClause CreateConnectToClause(SqlKeyword connect, SqlKeyword to, Choice<SqlKeyword, OraIdentifiedByClause, SqlExpr> user)
            => new OraConnectToClause(connect, to, user);
    }
}
