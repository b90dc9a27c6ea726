/*
 * Wraps an expression as a routine body: RoutineBodyExpr forwards it to CreateRoutineBodyExpr,
 * which calls the constructor, with no tokens created and no comments taken.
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
        public HvRoutineBodyExpr RoutineBodyExpr(SqlExpr expr)
        {
            return CreateRoutineBodyExpr
            (
                expr: expr
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvRoutineBodyExpr CreateRoutineBodyExpr(SqlExpr expr)
        {
            return new HvRoutineBodyExpr
            (
                expr: expr
            );
        }
    }
}
