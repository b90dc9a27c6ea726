// Tests of the Greenplum grammar (068 AST, 132 GPParser) through the dialect parser's own entry point
// (SqlParser.ParseStat on a text buffer): the statement is read into Greenplum nodes, printed back with
// every token, and the printed text reads back into the same tree.
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.GP.Sql.Ast;
using Miberia.GP.Sql.Parser;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using StringBuffer = Zenletia.Parsers.Coco.Buffers.StringBuffer;

namespace GreenplumSql.Tests;

public class GPParserTests
{
    /// <summary>
    /// ParseStat reads one statement from a buffer over the whole string, from offset 0 to its full
    /// length. Errors are collected on the parser instead of being thrown, so Errors must be
    /// checked before the result is required to be a compound node.
    /// </summary>
    private static ICompound Parse(SqlParser parser, string sql)
    {
        var statement = parser.ParseStat(new StringBuffer(sql, 0, sql.Length), CancellationToken.None);
        Assert.Empty(parser.Errors);
        return Assert.IsAssignableFrom<ICompound>(statement);
    }

    /// <summary>
    /// The node's pretty-printer service is cast to the concrete PrettyPrinter to call Print. A
    /// service of any other type throws InvalidCastException.
    /// </summary>
    private static string Print(IAst node) => ((PrettyPrinter)node.Services.PrettyPrinter).Print(node);

    /// <summary>
    /// Removing all whitespace checks that every token comes back in order while ignoring the
    /// printer's spacing. For example, "DISTRIBUTED BY (a)" and "DISTRIBUTED BY(a)" both become
    /// "DISTRIBUTEDBY(a)".
    /// </summary>
    private static string Squash(string text) => Regex.Replace(text, @"\s+", string.Empty);

    [Fact]
    public void GPCreateTableReadsDistributedByAndWritesBack()
    {
        const string sql = "CREATE TABLE t (a INT NOT NULL, b VARCHAR(10)) DISTRIBUTED BY (a)";
        var statement = Parse(new GPParser(null, false), sql);
        var table = Assert.IsAssignableFrom<SqlCreateTable>(statement);
        Assert.Equal(2, table.Descendants().OfType<SqlColumnDefinition>().Count());
        Assert.NotEmpty(table.Descendants().OfType<GPDistributedBy>());

        var printed = Print(statement);
        Assert.Equal(Squash(sql), Squash(printed));
        // A fresh parser reads the printed text, and SEquals compares the two trees structurally.
        // The printed text is the failure message, so it shows when the trees differ.
        Assert.True(statement.SEquals(Parse(new GPParser(null, false), printed)), printed);
    }

    [Fact]
    public void GPCopyNewlineWithoutAsKeepsItsValue()
    {
        const string sql = "COPY t FROM '/data/t.csv' WITH NEWLINE 'LF' DELIMITER ','";
        var statement = Parse(new GPParser(null, false), sql);
        var option = Assert.Single(statement.Descendants().OfType<GPCopyNewLineOption>());
        // NEWLINE is written without AS, so the optional AS token stays empty; the value 'LF' is
        // still read as the option's value.
        Assert.False(option.Aas.HasValue);

        var printed = Print(statement);
        Assert.Equal(Squash(sql), Squash(printed));
    }

    [Fact]
    public void GPFormatFillEmitsFieldsNotList()
    {
        // No text is parsed here: the emitter builds the node directly, so only its printed
        // keyword can be checked.
        var fill = GPEmit.Instance.FormatFill();

        Assert.Equal("FILLMISSINGFIELDS", Squash(Print(fill)));
    }
}
