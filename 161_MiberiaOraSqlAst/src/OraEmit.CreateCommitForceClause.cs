/*
 * Builds a FORCE commit clause node from a string literal and an optional integer precision. The
 * public method creates the FORCE keyword with the caller's comments and wraps the integer, which
 * may be null, in an Option.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraEmit : Emit
	{
        [ExcludeFromCodeCoverage]
        public OraCommitForceClause CommitForceClause(SqlLiteral @string, SqlIntervalFractionalPrecision integer = null, Comments comments = default)
            => CreateCommitForceClause(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Force, comments), @string, Option.New(integer));
        [ExcludeFromCodeCoverage]
        internal OraCommitForceClause CreateCommitForceClause(SqlKeyword force, SqlLiteral @string, Option<SqlIntervalFractionalPrecision> integer)
            => new OraCommitForceClause(force, @string, integer);
    }
}
