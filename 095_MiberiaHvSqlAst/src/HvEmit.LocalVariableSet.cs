/*
 * Builds an assignment of an expression to a local variable from the variable name, an ANSI Assign
 * operator made by SqlEmit with the caller's comments, and the expression. CreateLocalVariableSet
 * takes a SqlOperator, so the assign token comes from SqlEmit rather than Instance.Operator.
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
        public HvLocalVariableSet LocalVariableSet(SqlName variableName, SqlExpr expression, Comments comments = default)
        {
            return CreateLocalVariableSet
            (
                variableName: variableName,
                assign: SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Assign, comments),
                expression: expression
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvLocalVariableSet CreateLocalVariableSet(SqlName variableName, SqlOperator assign, SqlExpr expression)
        {
            return new HvLocalVariableSet
            (
                variableName: variableName,
                assign: assign,
                expression: expression
            );
        }
    }
}
