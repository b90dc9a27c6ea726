/*
 * Wraps a statement as a routine body, beside RoutineBodyExpr for expressions. The public method
 * forwards the ISqlStatement to CreateRoutineBodyStat, which calls the constructor, and no tokens
 * or comments are involved.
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
        public HvRoutineBodyStat RoutineBodyStat(ISqlStatement statement)
        {
            return CreateRoutineBodyStat
            (
                statement: statement
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvRoutineBodyStat CreateRoutineBodyStat(ISqlStatement statement)
        {
            return new HvRoutineBodyStat
            (
                statement: statement
            );
        }
    }
}
