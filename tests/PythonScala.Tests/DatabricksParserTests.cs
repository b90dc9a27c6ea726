// Tests of the Databricks notebook parser (107 DatabricksParser over 030's notebook AST) on a notebook as the
// archive stores it (a JSON object with its language and its commands), through its entry point
// (new DatabricksParser(params).Parse(name, buffer, token)): each command is parsed in its cell's language.
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Databricks.Parser;
using Snowflake.SnowConvert.Json.AST;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco.Buffers;

namespace PythonScala.Tests;

public class DatabricksParserTests
{
    private static JsonSource Parse(string pythonCommand) => new DatabricksParser(null).Parse("sales.dbc",
        new StringBuffer("{\"name\": \"sales\", \"language\": \"sql\", \"commands\": [\n"
            + " {\"command\": \"SELECT region, sum(amount) FROM sales GROUP BY region\"},\n"
            + " {\"command\": \"%python\\n" + pythonCommand + "\"},\n"
            + " {\"command\": \"%md\\n# Notes\"}\n]}\n"),
        CancellationToken.None);

    [Fact]
    public void SqlAndPythonCellsAreParsedInTheirLanguages()
    {
        var nodes = Parse("df = spark.table('sales').filter('amount > 0')").Root.Descendants().ToList();

        Assert.Single(nodes.OfType<DbxMagicPythonElement>());
        Assert.NotEmpty(nodes.OfType<DbxStringSqlElement>());
        // A markdown cell prints back as the notebook wrote it (the notebook kept as a Databricks archive).
        Assert.Contains("\"command\": \"%md\\n# Notes\"", DbxSource.CustomPrettyPrint((JsonDocument)Parse("df = spark.table('sales')").Root, null));
    }

    [Fact]
    public void CellWithASyntaxErrorIsKeptNotThrown()
    {
        var nodes = Parse("df = spark.table((").Root.Descendants().ToList();

        Assert.Empty(nodes.OfType<DbxMagicPythonElement>());
        Assert.Contains(nodes.OfType<JsonStringElement>(), e => e.String.Text.Contains("spark.table(("));
    }

    [Fact]
    public void MultiLineSqlCellIsExportedWithEveryLineAsAMagicLine()
    {
        // 102's DbxExportedWriter writes a %sql cell back as exported source: each SQL line is a MAGIC line, and a
        // later "%sql" inside the SQL stays.
        var exported = new Snowflake.SnowConvert.SparkCommon.Tasks.DbxExportedCode.DbxExportedWriter(null).Convert(
            "{\"language\": \"python\", \"commands\": [{\"command\": \"%sql\\nSELECT a\\nFROM t WHERE c LIKE '%sql%'\"}]}")
            .ReplaceLineEndings("\n");

        Assert.Contains("# MAGIC %sql\n# MAGIC SELECT a\n# MAGIC FROM t WHERE c LIKE '%sql%'\n", exported);
    }
}
