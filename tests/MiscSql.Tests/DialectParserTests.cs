// Tests of the BigQuery and Vertica grammars through each dialect parser's own entry point
// (SqlParser.ParseStat on a text buffer): the statement is read into the dialect's nodes, printed back
// with every token, and the printed text reads back into the same tree.
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.BQ.Sql.Ast;
using Miberia.BQ.Sql.Parser;
using Miberia.Vt.Sql.Ast;
using Miberia.Vt.Sql.Parser;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using StringBuffer = Zenletia.Parsers.Coco.Buffers.StringBuffer;

namespace MiscSql.Tests;

public class DialectParserTests
{
    private static ICompound Parse(SqlParser parser, string sql)
    {
        var statement = parser.ParseStat(new StringBuffer(sql, 0, sql.Length), CancellationToken.None);
        Assert.Empty(parser.Errors);
        return Assert.IsAssignableFrom<ICompound>(statement);
    }

    private static string Print(IAst node) => ((PrettyPrinter)node.Services.PrettyPrinter).Print(node);

    private static string Squash(string text) => Regex.Replace(text, @"\s+", string.Empty);

    /// <summary>The text written back holds every token of the input, and reads back into the same tree.</summary>
    private static void AssertWritesBack(Func<SqlParser> parser, ICompound statement, string sql)
    {
        var printed = Print(statement);
        Assert.Equal(Squash(sql), Squash(printed));
        var again = Parse(parser(), printed);
        Assert.True(statement.SEquals(again), "the printed text does not read back into the same tree:\n" + printed);
    }

    [Fact]
    public void BigQuerySelectReadsSafeCastRawStringAndBacktickedPath()
    {
        const string sql = "SELECT SAFE_CAST(x AS INT64) AS y, r'a\\d' AS z FROM `proj.ds.t` WHERE a > 1";
        var select = Assert.IsType<SqlSelect>(Parse(new BQParser(null, false), sql));

        var cast = Assert.Single(select.Descendants().OfType<BQSafeCast>());
        Assert.Equal("INT64", Assert.Single(cast.Descendants().OfType<BQTypeAliasKeyword>()).Text);
        Assert.Equal("r'a\\d'", Assert.Single(select.Descendants().OfType<BQRawStringLiteral>()).Text);
        Assert.Equal("`proj.ds.t`", Assert.Single(select.Descendants().OfType<SqlTableOrQueryFactor>()).Descendants().OfType<SqlIdent>().Single().Text);
        Assert.Single(select.Descendants().OfType<SqlWhereClause>());

        AssertWritesBack(() => new BQParser(null, false), select, sql);
    }

    [Fact]
    public void BigQueryViewColumnWithOptionsGivesItsNameInEveryFormat()
    {
        var view = Assert.IsType<SqlCreateView>(Parse(new BQParser(null, false), "CREATE VIEW ds.v (s.a OPTIONS(description = 'x')) AS SELECT 1"));
        var column = Assert.Single(view.Descendants().OfType<BQNameOption>());
        Assert.Equal("s.a", column.GetName(NameFormat.SimpleQualified));
        Assert.Equal("a", column.GetName(NameFormat.Qualified)); // the inner name's last part, as it gives it, not ""
    }

    [Fact]
    public void VerticaCreateTableReadsSegmentationAndKsafe()
    {
        const string sql = "CREATE TABLE t (a INT, b VARCHAR(10)) SEGMENTED BY HASH(a) ALL NODES KSAFE 1";
        var table = Assert.IsType<SqlCreateTable>(Parse(new VtParser(null, false), sql));

        Assert.Equal(2, table.Descendants().OfType<SqlColumnDefinition>().Count());
        var segmentation = Assert.Single(table.Descendants().OfType<VtHashSegmentationClause>());
        Assert.Equal("a", Assert.Single(segmentation.Descendants().OfType<SqlArgument>()).Descendants().OfType<SqlIdent>().Single().Text);
        Assert.Single(table.Descendants().OfType<VtKsafeOption>());

        AssertWritesBack(() => new VtParser(null, false), table, sql);
    }

    [Fact]
    public void AnsiKeywordTableStaysAnsiAfterADialectScannerIsMade()
    {
        // A BigQuery parser first: its words (OPTIONS ...) must not become keywords of the ANSI scanner.
        Parse(new BQParser(null, false), "SELECT 1 AS x");
        var select = Assert.IsType<SqlSelect>(Parse(new SqlParser(null, null, false), "SELECT options FROM t"));
        Assert.Equal("options", select.Descendants().OfType<SqlIdent>().First().Text);
    }
}
