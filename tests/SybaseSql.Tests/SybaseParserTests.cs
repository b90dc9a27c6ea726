// Tests of the Sybase parser as the program runs it: a Sybase script is loaded through 080's SysParser
// (what the "Sybase" loader provider, SysLoaderProvider, hands out for a .sql item, called as
// IScriptParser.Parse), which cuts the script into batches and statements and nests 200's SyParser on
// each statement. The trees are 086's script nodes around 185's/123's/056's SQL nodes.
using System.Text.RegularExpressions;
using Miberia.Sybase.Script.Parser;
using Miberia.Sybase.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;

namespace SybaseSql.Tests;

public class SybaseParserTests
{
    private static AstSource ParseScript(string sql)
    {
        IScriptParser parser = new SysParser(null, isDynamicSqlContext: false);
        var source = parser.Parse("script.sql", sql, CancellationToken.None);
        Assert.NotNull(source);
        return source;
    }

    private static string Print(IAst node) => ((PrettyPrinter)node.Services.PrettyPrinter).Print(node);

    private static string Squash(string text) => Regex.Replace(text, @"\s+", string.Empty);

    [Fact]
    public void SybaseStatementsParseIntoTheirDialectNodesAndPrintBack()
    {
        const string sql = """
            CREATE VARIABLE row_limit INT = 5;
            MESSAGE 'starting' TO CLIENT;
            SELECT TOP 3 START AT 2 name FROM customers;
            """;
        var source = ParseScript(sql);

        Assert.Empty(source.Errors);
        var nodes = source.Root.Descendants().ToList();
        Assert.Single(nodes.OfType<SyCreateVariable>());
        Assert.Single(nodes.OfType<SyMessageStatement>());
        Assert.Single(nodes.OfType<SyStartAt>());
        Assert.Equal(Squash(sql), Squash(Print(source.Root)));
    }
}
