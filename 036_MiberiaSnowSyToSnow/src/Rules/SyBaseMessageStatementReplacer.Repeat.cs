/*
 * Builds the argument list for Sy message statements; derived rules pass it to the call they emit
 * in place of the statement.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Sybase.Sql.Ast;
using System.Linq;

namespace Miberia.Snow.SyToSnow.Rules
{
    internal abstract class SyBaseMessageStatementReplacer<T>
        : SingleReplaceAstDelegate<SyMessageStatement, T, SyToSnowContext>
        where T : class, ISqlAstNode
    {
        /// <summary>
        /// One expression is passed through alone, and with two only the second is kept. With three
        /// or more, the first two swap and the third follows, so (a, b, c, d) gives (b, a, c).
        /// </summary>
        protected static SqlArgumentList GetMessageArguments(Sequence<SqlExpr> expressions)
        {
            var items = expressions.ToList();
            if (items.Count == 1)
            {
                return Sql.ArgumentList(items[0]);
            }
            if (items.Count == 2)
            {
                return Sql.ArgumentList(items[1]);
            }

            var severity = items[0];
            var log = items[1];
            var message = items[2];
            return Sql.ArgumentList(log, severity, message);
        }
    }
}
