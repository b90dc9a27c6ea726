// Tests of the sources 124's AnsisParser and 136's SqlParser make for an ANSI SQL script in which no
// statement is read.
using Miberia.Ansi.Script.Parser;
using Miberia.AnsiSql.Parser;
using Zenletia.Common.Tools.Parser;

namespace AnsiSqlParser.Tests;

public class AnsiSourceRootTests
{
    [Fact]
    public void AnsiScriptWithOnlyACommentKeepsItsCommentsInTheRoot()
    {
        var parser = new AnsisParser(null, false);
        var source = parser.Parse("script.sql", "-- nothing to run yet\n", CancellationToken.None);

        Assert.NotNull(source);
        var root = Assert.IsType<CommentedRoot>(source.Root);
        Assert.Contains("nothing to run yet", root.GetText());
    }

    [Fact]
    public void SqlParserSourceWithOnlyACommentKeepsItsCommentsInTheRoot()
    {
        var parser = new SqlParser(null, null, false);
        var source = parser.Parse("script.sql", "-- nothing to run yet\n", CancellationToken.None);

        Assert.NotNull(source);
        var root = Assert.IsType<CommentedRoot>(source.Root);
        Assert.Contains("nothing to run yet", root.GetText());
    }
}
