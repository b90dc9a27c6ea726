/*
 * Wraps any SQL expression in a conditional-expression node. The public method forwards to the
 * internal one, which calls the constructor, with no checks or wrapping on the way.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraEmit : Emit
	{
        [ExcludeFromCodeCoverage]
        public OraConditionalExpression ConditionalExpression(SqlExpr conditionalExpression)
            => CreateConditionalExpression(conditionalExpression);
        [ExcludeFromCodeCoverage]
        internal OraConditionalExpression CreateConditionalExpression(SqlExpr conditionalExpression)
            => new OraConditionalExpression(conditionalExpression);
    }
}
