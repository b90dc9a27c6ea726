using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Parsers.Coco.Buffers;

namespace HiveSparkSql.Tests;

internal static class ParserTestSupport
{
    internal static string Print(IAst node) => ((PrettyPrinter)node.Services.PrettyPrinter).Print(node);

    internal static string Squash(string text) => Regex.Replace(text, @"\s+", string.Empty);

    /// <summary>
    /// One statement through the SQL parser's own statement entry (ParseStat: the whole text is scanned,
    /// then one statement is parsed, as the script parsers nest the SQL parser on each statement).
    /// </summary>
    internal static ISqlTopLevelStatement ParseStatement(SqlParser parser, string sql)
        => parser.ParseStat(new StringBuffer(sql, 0, sql.Length), CancellationToken.None);

    /// <summary>The text written back holds every token of the input, and reads back into the same tree.</summary>
    internal static void AssertWritesBack(Func<SqlParser> newParser, ICompound statement, string sql)
    {
        var printed = Print(statement);
        Assert.Equal(Squash(sql), Squash(printed));
        var parser = newParser();
        var again = ParseStatement(parser, printed);
        Assert.Empty(parser.Errors);
        Assert.True(statement.SEquals(again), "the printed text does not read back into the same tree:\n" + printed);
    }
}
