// Tests of the Spark SQL nodes (220) that the emitter builds from operator and punctuator kinds: their
// text comes from 220's OperatorExt and PunctuatorExt tables, and the pretty printer writes it.
using Miberia.AnsiSql.AST;
using Snowflake.CodeModeling.Spark.Script.AST;
using Snowflake.CodeModeling.Spark.Script.Parser;
using Snowflake.CodeModeling.Spark.Sql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;

namespace PythonScala.Tests;

public class SparkSqlEmitTests
{
    private static string Print(IAst node) => ((PrettyPrinter)node.Services.PrettyPrinter).Print(node);

    [Fact]
    public void EmittedOperatorAndPunctuatorTokensPrintTheirText()
    {
        var source = new SparksParser().Parse("job.sql", "SELECT a FROM t WHERE a = 'x';");
        Assert.Empty(source.Errors);
        var root = Assert.IsType<SparksUnit>(source.Root);
        var name = root.Descendants().OfType<SqlSingleNameExpr>().Last();
        var literal = Assert.Single(root.Descendants().OfType<SqlLiteral>());

        Assert.Equal("a DIV a", Print(SparkEmit.Instance.IntegerDivision(name, name)).Trim());
        Assert.Equal("{{'x'}}", Print(SparkEmit.Instance.QueryParameter(literal)).Replace(" ", string.Empty));
    }
}
