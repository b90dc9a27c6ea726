/*
 * Wraps a variable name and its assignment expression in an HvAssignmentStat. Neither method
 * creates tokens or takes comments, so the public method only forwards both arguments to
 * CreateAssignmentStat, which calls the constructor.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvAssignmentStat AssignmentStat(SqlName name, SqlLocalVariableAssignExpression assignmentExpr)
        {
            return CreateAssignmentStat
            (
                name: name,
                assignmentExpr: assignmentExpr
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvAssignmentStat CreateAssignmentStat(SqlName name, SqlLocalVariableAssignExpression assignmentExpr)
        {
            return new HvAssignmentStat
            (
                name: name,
                assignmentExpr: assignmentExpr
            );
        }
    }
}
