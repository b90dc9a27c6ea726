// Tests of the source 159's HvsParser makes for a Hive script in which no statement is read.
using Miberia.Hv.Script.Parser;
using Zenletia.Common.Tools.Parser;

namespace HiveSparkSql.Tests;

public class HiveScriptSourceRootTests
{
    [Fact]
    public void ScriptWithOnlyACommentKeepsItsCommentsInTheRoot()
    {
        var parser = new HvsParser(null, false);
        var source = parser.Parse("script.hql", "-- nothing to run yet\n", CancellationToken.None);

        Assert.NotNull(source);
        var root = Assert.IsType<CommentedRoot>(source.Root);
        Assert.Contains("nothing to run yet", root.GetText());
    }
}
