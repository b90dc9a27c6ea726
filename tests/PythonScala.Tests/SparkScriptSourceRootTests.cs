// Tests of the source 219's SparksParser makes for a Spark script in which no statement is read.
using Snowflake.CodeModeling.Spark.Script.Parser;
using Zenletia.Common.Tools.Parser;

namespace PythonScala.Tests;

public class SparkScriptSourceRootTests
{
    [Fact]
    public void SparkScriptWithOnlyACommentKeepsItsCommentsInTheRoot()
    {
        var source = new SparksParser().Parse("job.sql", "-- nothing to run yet\n");

        Assert.NotNull(source);
        var root = Assert.IsType<CommentedRoot>(source.Root);
        Assert.Contains("nothing to run yet", root.GetText());
    }
}
