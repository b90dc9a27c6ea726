/*
 * Holds a FROM clause, a WHERE clause, an optional message literal and the text of a
 * message-raising statement, all settable only during object initialization.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow
{
    public class ConditionalFromWhereInformation
    {
        public SqlLiteral OptionalMessage { get; init; }
        public string MessageRaiseStatement { get; init; }
        public SqlFromClause FromClause { get; init; }
        public SqlWhereClause WhereClause { get; init; }

    }
}
