/*
 * Builds a USING join specification with a parenthesised column list and an optional correlation
 * name.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlNamedColumnsJoin NamedColumnsJoin(SqlNameList columns = null, SqlAsCorrelationName correlationName = null, Comments comments = default)
    {
        // USING and both parentheses share the given comments. Null columns are replaced by a
        // default list from Instance.NameList(), and the correlation name is wrapped with
        // Option.New.
        return CreateNamedColumnsJoin(Instance.Keyword(AST.Keyword.Using, comments), Instance.Punctuator(AST.Punctuator.Lpar, comments), columns ?? Instance.NameList(), Instance.Punctuator(AST.Punctuator.Rpar, comments), Option.New(correlationName));
    }

    [ExcludeFromCodeCoverage]
    internal SqlNamedColumnsJoin CreateNamedColumnsJoin(SqlKeyword @using, SqlPunctuator lpar, SqlNameList columns, SqlPunctuator rpar, Option<SqlAsCorrelationName> correlationName)
    {
        return new SqlNamedColumnsJoin(@using, lpar, columns, rpar, correlationName);
    }
}
