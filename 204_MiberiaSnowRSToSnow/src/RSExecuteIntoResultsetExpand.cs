/*
 * Turns an EXECUTE with INTO targets into five Snowflake-style statements built around two
 * caller-chosen names. The resultset name ties the resultset declaration to the cursor
 * declaration, and the cursor name is reused by OPEN, FETCH and CLOSE. The statements come back in
 * the order they must run: declare the resultset from the executed query, declare the cursor over
 * it, open it, fetch into the targets, then close it.
 */
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Expands an EXECUTE with INTO targets into a resultset declaration, a cursor over it,
/// and OPEN, FETCH ... INTO and CLOSE statements on that cursor.
/// </summary>
public static class RSExecuteIntoResultsetExpand
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Snowflake = SfEmit.Instance;
    private static readonly RSEmit RS = RSEmit.Instance;

    public static RSStat[] CreateStatements(SqlExecuteBody queryBody, SqlInto into, (string ResultsetName, string CursorName) names)
    {
        // Reordering breaks the chain: the cursor declaration names the resultset, and FETCH needs
        // the cursor to be opened first.
        return
        [
            CreateResultsetDeclaration(names.ResultsetName, queryBody),
            CreateCursorDeclaration(names.CursorName, names.ResultsetName),
            Statement(Sql.OpenStatement(Sql.SimpleName((SqlIdent)names.CursorName))),
            CreateFetchStatement(names.CursorName, into),
            Statement(Sql.CloseStatement(Sql.CloseStatementName(Sql.SimpleName((SqlIdent)names.CursorName)))),
        ];
    }

    private static RSStat CreateResultsetDeclaration(string resultsetName, SqlExecuteBody queryBody)
    {
        // The original body is wrapped in EXECUTE IMMEDIATE and nested as a query, so its result
        // is what := assigns to the resultset.
        SqlExecute querySource = Sql.Execute(Sql.ExecuteImmediate(), queryBody);
        SfResultsetDeclaration decl = Snowflake.ResultsetDeclaration(
            Sql.SimpleName((SqlIdent)resultsetName),
            Snowflake.ColonAssign(),
            Sql.NestedQuery(querySource)
        );

        return Statement(Snowflake.InlineDeclaration(decl));
    }

    private static RSStat CreateCursorDeclaration(string cursorName, string resultsetName)
    {
        SqlCursorSetQueryOrName declarationSource = Sql.CursorSetQueryOrName(Sql.SimpleName((SqlIdent)resultsetName));
        SfCursorDeclaration decl = Snowflake.CursorDeclaration(Sql.SimpleName((SqlIdent)cursorName), declarationSource);
        return Statement(Snowflake.InlineDeclaration(decl));
    }

    private static RSStat CreateFetchStatement(string cursorName, SqlInto into)
    {
        // The INTO targets keep their original order in the FETCH.
        var args = into.Arguments.ToList();
        SqlFetchStatementInto fetchAction = Sql.FetchStatementInto(Sql.Into(args));
        return Statement(Sql.FetchStatement(Sql.FetchName(Sql.SimpleName((SqlIdent)cursorName)), action: fetchAction));
    }

    private static RSStat Statement(ISqlStatement statement)
        => RS.Stat(statement, true);
}
