// The assessment's grammar element of a set operator (056 SqlUnion.GetGrammarElement) on an ANSI script
// parsed as the program loads it (124's AnsisParser nesting 136's SqlParser).
using Miberia.Ansi.Script.Parser;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using SnowFlake.Common.Script.Ast;

namespace AnsiSqlParser.Tests;

public class SetOperatorGrammarElementTests
{
    [Fact]
    public void LowerCaseUnionAll_IsReportedAsUnionAll()
    {
        IScriptParser parser = new AnsisParser(null, false);
        var source = parser.Parse("script.sql", "SELECT a FROM t1 union all SELECT b FROM t2;", CancellationToken.None);

        Assert.Empty(source.Errors);
        var union = Assert.Single(source.Root.Descendants().OfType<SqlUnion>());
        Assert.Equal("UNION ALL", union.GetGrammarElement(null));
    }
}
