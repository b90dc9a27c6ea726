/*
 * Rewrites the header of an ALTER PROCEDURE statement to CREATE OR ALTER PROCEDURE by returning a
 * token edit. It returns null for every other rule or statement shape.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace Snowflake.SnowConvert.Arrange;

public static class TSqlHeaderRewriter
{
    private const string CreateOrAlterProcedure = "CREATE OR ALTER PROCEDURE";

    public static TSqlTokenEdit? Find(TSqlStatement statement, TSqlHeaderRewrite rewrite)
    {
        ArgumentNullException.ThrowIfNull(statement);
        return rewrite == TSqlHeaderRewrite.AlterProcedure ? FindAlterProcedure(statement) : null;
    }

    private static TSqlTokenEdit? FindAlterProcedure(TSqlStatement statement)
    {
        IList<TSqlParserToken>? tokens = statement.ScriptTokenStream;
        if (tokens is null || statement.FirstTokenIndex < 0)
        {
            return null;
        }
        int first = statement.FirstTokenIndex;
        int last = statement.LastTokenIndex;
        if (tokens[first].TokenType != TSqlTokenType.Alter)
        {
            return null;
        }

        // Only whitespace tokens are skipped between ALTER and the keyword. For ALTER PROC p the
        // edit spans the ALTER token through the PROC token, and a comment token in between yields
        // no edit.
        int index = first + 1;
        while (index <= last && tokens[index].TokenType == TSqlTokenType.WhiteSpace)
        {
            index++;
        }

        if (index <= last && (tokens[index].TokenType == TSqlTokenType.Procedure
            || tokens[index].TokenType == TSqlTokenType.Proc))
        {
            return new TSqlTokenEdit(first, index, CreateOrAlterProcedure);
        }
        return null;
    }
}
