// Tests of the DB2 grammar (143 AST, 179 Db2Parser) through the dialect parser's own entry point
// (SqlParser.ParseStat on a text buffer): the statement is read into DB2 nodes, printed back with every
// token, and the printed text reads back into the same tree.
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
using Miberia.DB2.Sql.Parser;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using StringBuffer = Zenletia.Parsers.Coco.Buffers.StringBuffer;

namespace MiscSql.Tests;

public class Db2ParserTests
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
    public void Db2CreateTableReadsDialectOptionsAndWritesBack()
    {
        const string sql = "CREATE TABLE t (a INT NOT NULL, b VARCHAR(10)) IN ts1 INDEX IN ts2";
        var statement = Parse(new Db2Parser(null, false), sql);
        var table = Assert.IsAssignableFrom<SqlCreateTable>(statement);
        Assert.Equal(2, table.Descendants().OfType<SqlColumnDefinition>().Count());
        Assert.NotEmpty(table.Descendants().OfType<Db2TablespaceClause>());

        var printed = Print(statement);
        Assert.Equal(Squash(sql), Squash(printed));
        Assert.True(statement.SEquals(Parse(new Db2Parser(null, false), printed)), printed);
    }

    [Fact]
    public void Db2ValuesRowWithoutItsClosingParenthesisIsNoRow()
    {
        const string sql = "VALUES (1, 2), (3, 4";
        var statement = new Db2Parser(null, false).ParseStat(new StringBuffer(sql, 0, sql.Length), CancellationToken.None);
        Assert.Equal("VALUES(1,2)", Squash(Print(statement)));
    }
}
