/*
 * Builds the start of a REPLACE FUNCTION statement, in the same shape as AlterFunctionStart but
 * with REPLACE in place of ALTER. Both keywords are ANSI ones from SqlEmit with the same comments.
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
        public HvReplaceFunctionStart ReplaceFunctionStart(Sequence<SqlStartOption>? options = null, Comments comments = default)
        {
            // A null options argument becomes Sequence<SqlStartOption>.Empty, so the node always
            // holds a list.
            return CreateReplaceFunctionStart
            (
                rEPLACE: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.REPLACE, comments),
                function: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Function, comments),
                options: options is null ? Sequence<SqlStartOption>.Empty : options
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvReplaceFunctionStart CreateReplaceFunctionStart(SqlKeyword rEPLACE, SqlKeyword function, Sequence<SqlStartOption> options)
        {
            return new HvReplaceFunctionStart
            (
                rEPLACE: rEPLACE,
                function: function,
                options: options
            );
        }
    }
}
