/*
 * Wraps a single SQL expression in an HvExpression: Expression forwards it to CreateExpression,
 * which calls the constructor. Neither method creates tokens or accepts comments, so comments can
 * only come with the expression itself.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvExpression Expression(SqlExpr expression)
        {   
            return CreateExpression
            (
                expression: expression
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvExpression CreateExpression(SqlExpr expression)
        {
            return new HvExpression
            (
                expression: expression
            );
        }
    }
}
