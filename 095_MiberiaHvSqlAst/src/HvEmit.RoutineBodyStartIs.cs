/*
 * Builds a routine body start holding only the ANSI IS keyword, made by SqlEmit with the caller's
 * comments. @is is a verbatim C# identifier, and CreateRoutineBodyStartIs only calls the
 * constructor.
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
        public HvRoutineBodyStartIs RoutineBodyStartIs(Comments comments = default)
        {
            return CreateRoutineBodyStartIs
            (
                @is: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Is, comments)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvRoutineBodyStartIs CreateRoutineBodyStartIs(SqlKeyword @is)
        {
            return new HvRoutineBodyStartIs
            (
                @is: @is
            );
        }
    }
}
