// Tests of the source 005's TdsParser makes for a Teradata script in which no statement is read.
using Miberia.T12Data.Script.Parser;
using Zenletia.Common.Tools.Parser;

namespace TeradataSql.Tests;

public class TeradataScriptSourceRootTests
{
    [Fact]
    public void ScriptWithOnlyACommentKeepsItsCommentsInTheRoot()
    {
        var parser = new TdsParser(null, false);
        var source = parser.Parse("script.sql", "-- nothing to run yet\n", CancellationToken.None);

        Assert.NotNull(source);
        var root = Assert.IsType<CommentedRoot>(source.Root);
        Assert.Contains("nothing to run yet", root.GetText());
    }
}
