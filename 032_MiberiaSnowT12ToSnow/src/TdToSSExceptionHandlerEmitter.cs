using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.Common.AST;
using ToSql = Miberia.AnsiSql.AST.SqlEmit;
using ToSnow = Miberia.SnowFlake.Sql.Ast.SfEmit;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Small helper that enables Exception Handler blocks by writing a
    /// fragment that defines a handler that triggers whenever any exception occurs.
    /// </summary>
    internal static class TdToSSExceptionHandlerEmitter
    {
        private static readonly ToSql Sql = ToSql.Instance;
        private static readonly ToSnow Sf = ToSnow.Instance;

        /// <summary>
        /// Builds an EXCEPTION section with a single WHEN OTHER handler that runs the given
        /// statements; with no arguments the handler body is empty.
        /// </summary>
        public static SqlExceptionHandlerSection WhenOther(params SqlStat[] handlerStatements)
        {
            return Sql.ExceptionHandlerSection(
                declareOrException: DeclareOrExceptionKeyword.Exception,
                exceptionActionHandler: null,  
                @for: false,
                exceptionHandlers: new[]
                {
                    Sql.ExceptionHandler(
                        when: true,
                        condition: Sequence.Create<SqlExceptionCondition, SqlComma>(Sf.ExceptionOther()),
                        then: true,
                        // hand-offs the caller’s statements:
                        statements: handlerStatements
                    )
                }
            );
        }
    }
}
