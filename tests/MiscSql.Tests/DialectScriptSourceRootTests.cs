// Tests of the sources the DB2 (179's Db2sParser) and BigQuery (198's BQsParser) script parsers make
// for a script in which no statement is read.
using Miberia.BQ.Script.Parser;
using Miberia.DB2.Script.Parser;
using Zenletia.Common.Tools.Parser;

namespace MiscSql.Tests;

public class DialectScriptSourceRootTests
{
    [Fact]
    public void Db2ScriptWithOnlyACommentKeepsItsCommentsInTheRoot()
    {
        var parser = new Db2sParser(null, false);
        var source = parser.Parse("script.sql", "-- nothing to run yet\n", CancellationToken.None);

        Assert.NotNull(source);
        var root = Assert.IsType<CommentedRoot>(source.Root);
        Assert.Contains("nothing to run yet", root.GetText());
    }

    [Fact]
    public void BigQueryScriptWithOnlyACommentKeepsItsCommentsInTheRoot()
    {
        var parser = new BQsParser(null, false);
        var source = parser.Parse("script.sql", "-- nothing to run yet\n", CancellationToken.None);

        Assert.NotNull(source);
        var root = Assert.IsType<CommentedRoot>(source.Root);
        Assert.Contains("nothing to run yet", root.GetText());
    }
}
