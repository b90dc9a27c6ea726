// Tests of the Spark script parser (219 SparksParser over 218's script AST) through its entry point
// (new SparksParser().Parse(name, code)): each statement up to a ';' is handed to the Spark SQL parser (221).
using Miberia.AnsiSql.AST;
using Snowflake.CodeModeling.Spark.Script.AST;
using Snowflake.CodeModeling.Spark.Script.Parser;

namespace PythonScala.Tests;

public class SparkScriptParserTests
{
    private static (SparksUnit unit, int errors) Parse(string code)
    {
        var source = new SparksParser().Parse("job.sql", code);
        return (Assert.IsType<SparksUnit>(source.Root), source.Errors.Count);
    }

    [Fact]
    public void StatementsOfTheScriptAreParsedBySparkSql()
    {
        var (unit, errors) = Parse("-- load\nCREATE TABLE events (id BIGINT, name STRING) USING DELTA;\n"
            + "SELECT id, name FROM events WHERE id > 10;\n");

        Assert.Equal(0, errors);
        var stats = unit.Descendants().OfType<SparksStatWithTermination>().Select(s => s.GetStat()).ToList();
        Assert.Equal(2, stats.Count);
        Assert.IsType<SqlCreateTable>(stats[0]);
        Assert.IsAssignableFrom<ISqlQuery>(stats[1]);
    }

    [Fact]
    public void SyntaxErrorIsReportedNotThrown()
    {
        var (unit, errors) = Parse("SELECT FROM WHERE;\nSELECT 1;\n");

        Assert.Equal(1, errors);
        Assert.Equal(2, unit.Descendants().OfType<SparksStatWithTermination>().Count(s => s.GetStat() is SqlSelect));
    }
}
