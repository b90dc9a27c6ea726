// Tests of the source 126's ScriptParser makes for an Oracle script in which no statement is read.
using Miberia.Ora.Script.Parser;
using Zenletia.Common.Tools.Parser;

namespace OracleSql.Tests;

public class OracleScriptSourceRootTests
{
    [Fact]
    public void ScriptWithOnlyACommentKeepsItsCommentsInTheRoot()
    {
        var parser = new ScriptParser(null, false);
        var source = parser.Parse("script.sql", "-- nothing to run yet\n", CancellationToken.None);

        Assert.NotNull(source);
        var root = Assert.IsType<CommentedRoot>(source.Root);
        Assert.Contains("nothing to run yet", root.GetText());
    }
}
