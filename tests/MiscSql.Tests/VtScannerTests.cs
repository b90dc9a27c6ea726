// Tests of the Vertica scanner through the dialect parser's own entry point (SqlParser.ParseStat on a
// text buffer): names that only begin with an operator word are read as whole names.
using Miberia.AnsiSql.AST;
using Miberia.Vt.Sql.Parser;
using Zenletia.Common.AST;
using StringBuffer = Zenletia.Parsers.Coco.Buffers.StringBuffer;

namespace MiscSql.Tests;

public class VtScannerTests
{
    [Fact]
    public void NamesBeginningWithLikebOrIlikebStayWholeNames()
    {
        const string sql = "SELECT likebar, ilikebx FROM t";
        var parser = new VtParser(null, false);
        var statement = parser.ParseStat(new StringBuffer(sql, 0, sql.Length), CancellationToken.None);
        Assert.Empty(parser.Errors);

        var select = Assert.IsType<SqlSelect>(statement);
        var names = select.Descendants().OfType<SqlIdent>().Select(ident => ident.Text).ToList();
        Assert.Contains("likebar", names);
        Assert.Contains("ilikebx", names);
    }

    [Fact]
    public void TimezoneErrorNodePrintsWithoutThrowing()
    {
        // An error node for unparseable input has no Timezone keyword; it prints as its own (empty) text.
        var location = default(LocationInfo);
        var errorNode = Miberia.Vt.Sql.Ast.VtTimezone.Factory.NewErrorNode(ref location);

        Assert.Equal(string.Empty, errorNode.ToString());
    }
}
