// The assessment's grammar element of a TIMESTAMP column type (056 SqlTimestamp.GetGrammarElement) on an ANSI
// script parsed as the program loads it (124's AnsisParser nesting 136's SqlParser).
using Miberia.Ansi.Script.Parser;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using SnowFlake.Common.Script.Ast;

namespace AnsiSqlParser.Tests;

public class TimestampGrammarElementTests
{
    [Fact]
    public void TimestampWithoutTimeZone_IsNotReportedAsWithTimeZone()
    {
        IScriptParser parser = new AnsisParser(null, false);
        var source = parser.Parse("script.sql", "CREATE TABLE t1 (created TIMESTAMP WITHOUT TIME ZONE);", CancellationToken.None);

        Assert.Empty(source.Errors);
        var timestamp = Assert.Single(source.Root.Descendants().OfType<SqlTimestamp>());
        Assert.Equal(SqlType.Timestampntz, timestamp.Value);
        Assert.Equal("TIMESTAMP WITHOUT TIME ZONE", timestamp.GetGrammarElement(null));
    }
}
