/*
 * Builds a parameter mode node from the ANSI IN and OUT keywords, both created by SqlEmit with the
 * same comments and passed in that order. @in and @out are only verbatim C# identifiers, and the
 * internal Create method only calls the constructor.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvInAndOutParameterMode InAndOutParameterMode(Comments comments = default)
        {
            return CreateInAndOutParameterMode
            (
                @in: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.In, comments),
                @out: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Out, comments)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvInAndOutParameterMode CreateInAndOutParameterMode(SqlKeyword @in, SqlKeyword @out)
        {
            return new HvInAndOutParameterMode
            (
                @in: @in,
                @out: @out
            );
        }
    }
}
