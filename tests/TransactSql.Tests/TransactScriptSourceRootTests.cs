// Tests of the source 160's TSqlScriptParser makes for a Transact-SQL script in which no statement is read.
using Miberia.Transact.Script.Parser;
using Zenletia.Common.Tools.Parser;

namespace TransactSql.Tests;

public class TransactScriptSourceRootTests
{
    [Fact]
    public void ScriptWithOnlyACommentKeepsItsCommentsInTheRoot()
    {
        var parser = new TSqlScriptParser(null, isDynamicSqlContext: false);
        var source = parser.Parse("script.sql", "-- nothing to run yet\n", CancellationToken.None);

        Assert.NotNull(source);
        var root = Assert.IsType<CommentedRoot>(source.Root);
        Assert.Contains("nothing to run yet", root.GetText());
    }
}
