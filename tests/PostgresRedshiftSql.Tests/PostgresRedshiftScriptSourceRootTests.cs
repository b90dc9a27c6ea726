// Tests of the sources 078's PgsParser and 145's RSsParser make for a PostgreSQL or Redshift script in
// which no statement is read.
using Miberia.Pg.Script.Parser;
using Miberia.RS.Script.Parser;
using Zenletia.Common.Tools.Parser;

namespace PostgresRedshiftSql.Tests;

public class PostgresRedshiftScriptSourceRootTests
{
    [Fact]
    public void PostgresScriptWithOnlyACommentKeepsItsCommentsInTheRoot()
    {
        var parser = new PgsParser(null, false);
        var source = parser.Parse("script.sql", "-- nothing to run yet\n", CancellationToken.None);

        Assert.NotNull(source);
        var root = Assert.IsType<CommentedRoot>(source.Root);
        Assert.Contains("nothing to run yet", root.GetText());
    }

    [Fact]
    public void RedshiftScriptWithOnlyACommentKeepsItsCommentsInTheRoot()
    {
        var parser = new RSsParser(null, false);
        var source = parser.Parse("script.sql", "-- nothing to run yet\n", CancellationToken.None);

        Assert.NotNull(source);
        var root = Assert.IsType<CommentedRoot>(source.Root);
        Assert.Contains("nothing to run yet", root.GetText());
    }
}
