// Tests of the operators the Spark SQL parser (221) reads at the comparison level (% and IS), through
// the Spark script parser's entry point: each node's operator kind comes from the token through 221's
// keyword mapper, so a printer or a kind-based match sees which operator was written.
using Snowflake.CodeModeling.Spark.Script.AST;
using Snowflake.CodeModeling.Spark.Script.Parser;
using Snowflake.CodeModeling.Spark.Sql.AST;
using Operator = Snowflake.CodeModeling.Spark.Sql.AST.Operator;

namespace PythonScala.Tests;

public class SparkSqlBinaryOperatorTests
{
    [Theory]
    [InlineData("SELECT id FROM events WHERE name IS NULL;", Operator.IS)]
    [InlineData("SELECT id FROM events WHERE id % 2;", Operator.PERC)]
    public void ComparisonOperatorKeepsItsKind(string code, Operator expected)
    {
        var source = new SparksParser().Parse("job.sql", code);

        Assert.Empty(source.Errors);
        var binary = Assert.Single(Assert.IsType<SparksUnit>(source.Root).Descendants().OfType<SparkBinaryExpr>());
        Assert.Equal(expected, binary.Operator.Kind);
    }
}
