// Tests of the Netezza grammar through its parser's own entry point (SqlParser.ParseStat on a text
// buffer): the statement is read into Netezza nodes, printed back with every token, and the printed
// text reads back into the same tree.
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Netezza.Parser;
using Miberia.Netezza.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using StringBuffer = Zenletia.Parsers.Coco.Buffers.StringBuffer;

namespace NetezzaSql.Tests;

public class NetezzaParserTests
{
    private static ICompound Parse(SqlParser parser, string sql)
    {
        var statement = parser.ParseStat(new StringBuffer(sql, 0, sql.Length), CancellationToken.None);
        Assert.Empty(parser.Errors);
        return Assert.IsAssignableFrom<ICompound>(statement);
    }

    private static string Print(IAst node) => ((PrettyPrinter)node.Services.PrettyPrinter).Print(node);

    private static string Squash(string text) => Regex.Replace(text, @"\s+", string.Empty);

    [Fact]
    public void CreateTableReadsDistributeAndOrganizeOnAndWritesBack()
    {
        const string sql = "CREATE TABLE t (a INT, b VARCHAR(10)) DISTRIBUTE ON HASH (a) ORGANIZE ON (b)";
        var table = Assert.IsType<SqlCreateTable>(Parse(new NzParser(null, false), sql));

        var distribute = Assert.Single(table.Descendants().OfType<NzDistributeOn>());
        var hash = Assert.IsType<NzDistributeOnHash>(distribute.Type);
        Assert.True(hash.Hash.HasValue);
        var organize = Assert.Single(table.Descendants().OfType<NzOrganizeOn>());
        Assert.IsType<NzOrganizeOnColumn>(organize.Type);

        var printed = Print(table);
        Assert.Equal(Squash(sql), Squash(printed));
        var again = Parse(new NzParser(null, false), printed);
        Assert.True(table.SEquals(again), "the printed text does not read back into the same tree:\n" + printed);
    }
}
