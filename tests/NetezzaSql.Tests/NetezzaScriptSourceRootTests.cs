// Tests of the source 055's NzsParser makes for a Netezza script in which no statement is read.
using Miberia.Netezza.Script.Parser;
using Zenletia.Common.Tools.Parser;

namespace NetezzaSql.Tests;

public class NetezzaScriptSourceRootTests
{
    [Fact]
    public void ScriptWithOnlyACommentKeepsItsCommentsInTheRoot()
    {
        var parser = new NzsParser(null, false);
        var source = parser.Parse("script.sql", "-- nothing to run yet\n", CancellationToken.None);

        Assert.NotNull(source);
        var root = Assert.IsType<CommentedRoot>(source.Root);
        Assert.Contains("nothing to run yet", root.GetText());
    }
}
