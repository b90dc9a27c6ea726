// Tests of the source 132's GPsParser makes for a Greenplum script in which no statement is read.
using Miberia.GP.Script.Parser;
using Zenletia.Common.Tools.Parser;

namespace GreenplumSql.Tests;

public class GreenplumScriptSourceRootTests
{
    [Fact]
    public void ScriptWithOnlyACommentKeepsItsCommentsInTheRoot()
    {
        var parser = new GPsParser(null, false);
        var source = parser.Parse("script.sql", "-- nothing to run yet\n", CancellationToken.None);

        Assert.NotNull(source);
        var root = Assert.IsType<CommentedRoot>(source.Root);
        Assert.Contains("nothing to run yet", root.GetText());
    }
}
