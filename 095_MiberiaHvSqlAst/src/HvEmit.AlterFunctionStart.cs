/*
 * Builds the start of an ALTER FUNCTION statement from two ANSI keywords and a list of start
 * options; the internal Create method only calls the constructor.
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
        public HvAlterFunctionStart AlterFunctionStart(Sequence<SqlStartOption>? options = null, Comments comments = default)
        {
            // A null options argument becomes Sequence<SqlStartOption>.Empty, so the node never
            // receives a null list. ALTER and FUNCTION come from SqlEmit, which matches the
            // SqlKeyword parameters of CreateAlterFunctionStart.
            return CreateAlterFunctionStart
            (
                alter: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Alter, comments),
                function: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Function, comments),
                options: options is null ? Sequence<SqlStartOption>.Empty : options
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvAlterFunctionStart CreateAlterFunctionStart(SqlKeyword alter, SqlKeyword function, Sequence<SqlStartOption> options)
        {
            return new HvAlterFunctionStart
            (
                alter: alter,
                function: function,
                options: options
            );
        }
    }
}
