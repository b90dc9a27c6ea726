/*
 * Builds an AUTHENTICATED BY clause node for a database link. The node holds a user-name
 * expression and a password clause, and the internal method passes the four parts to the
 * constructor.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraEmit : Emit
	{
        /// <summary>
        /// AUTHENTICATED comes from this class's keyword set and BY from SqlEmit's, both with the
        /// same comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDbLinkAuthenticationClause DbLinkAuthenticationClause(SqlExpr userName, OraIdentifiedByPasswordClause identifiedByPassword, Comments comments = default)
            => CreateDbLinkAuthenticationClause(Instance.Keyword(Ast.Keyword.Authenticated, comments), SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.By, comments), userName, identifiedByPassword);
        [ExcludeFromCodeCoverage]
        internal OraDbLinkAuthenticationClause CreateDbLinkAuthenticationClause(OraKeyword authenticated, SqlKeyword by, SqlExpr userName, OraIdentifiedByPasswordClause identifiedByPassword)
            => new OraDbLinkAuthenticationClause(authenticated, by, userName, identifiedByPassword);
    }
}
