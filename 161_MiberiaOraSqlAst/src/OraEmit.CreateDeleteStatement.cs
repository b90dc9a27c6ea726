/*
 * Builds a DELETE statement node whose from, where, using, returning and error-logging parts are
 * all optional. The internal method passes the DELETE keyword and the five Options to the
 * constructor in that order.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraEmit : Emit
	{
        /// <summary>
        /// Each clause left null or default becomes an empty Option, so DeleteStatement() with no
        /// arguments yields a node holding only the DELETE keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDeleteStatement DeleteStatement(SqlFromClause fromClause = default, SqlWhereClause @where = default, SqlUsing @using = default, OraReturningClause returningClause = default, OraErrorLoggingClause errorLogging = default, Comments comments = default)
            => CreateDeleteStatement(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Delete, comments), Option.New(fromClause), Option.New(@where), Option.New(@using), Option.New(returningClause), Option.New(errorLogging));
        [ExcludeFromCodeCoverage]
        internal OraDeleteStatement CreateDeleteStatement(SqlKeyword delete, Option<SqlFromClause> fromClause, Option<SqlWhereClause> @where, Option<SqlUsing> @using, Option<OraReturningClause> returningClause, Option<OraErrorLoggingClause> errorLogging)
            => new OraDeleteStatement(delete, fromClause, @where, @using, returningClause, errorLogging);
    }
}
