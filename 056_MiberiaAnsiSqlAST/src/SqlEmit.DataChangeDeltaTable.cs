/*
 * Builds a data change delta table node shaped as result option, TABLE, then the statement in
 * parentheses. The public method turns the ResultOption enum into its node and creates the TABLE
 * keyword and both parentheses, all with the same comments. It then passes the five pieces to the
 * internal creator in source order.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlDataChangeDeltaTable DataChangeDeltaTable(ResultOption resultOption, SqlDataChangeStatement statement, Comments comments = default)
    {
        return CreateDataChangeDeltaTable(
            Instance.ResultOption(resultOption, comments),
            Instance.Keyword(AST.Keyword.Table, comments),
            Instance.Punctuator(AST.Punctuator.Lpar, comments),
            statement,
            Instance.Punctuator(AST.Punctuator.Rpar, comments)
        );
    }

    [ExcludeFromCodeCoverage]
    internal SqlDataChangeDeltaTable CreateDataChangeDeltaTable(SqlResultOption resultOption, SqlKeyword table, SqlPunctuator lpar, SqlDataChangeStatement statement, SqlPunctuator rpar)
    {
        return new SqlDataChangeDeltaTable(resultOption, table, lpar, statement, rpar);
    }
}
