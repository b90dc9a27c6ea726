// Tests of the Databricks SQL parser (066's DbxParser, built on the Spark, Hive and ANSI parsers) through its
// own statement entry. The Databricks script parser that the program nests it in (208's DbxsParser, used by
// 158's DbxLoaderProvider) waits for the Spark script parser and Databricks script AST, which the first
// commit does not hold.
using Miberia.AnsiSql.AST;
using Miberia.Databricks.Parser;
using Miberia.Databricks.Sql.Ast;
using Miberia.Spark.Sql.Ast;
using Zenletia.Common.AST;
using static HiveSparkSql.Tests.ParserTestSupport;

namespace HiveSparkSql.Tests;

public class DatabricksSqlTests
{
    private static DbxParser NewParser() => new DbxParser(null, false);

    [Fact]
    public void MergeIntoReadsAndWritesBack()
    {
        const string sql = "MERGE INTO target t USING updates s ON t.id = s.id "
            + "WHEN MATCHED THEN UPDATE SET t.amount = s.amount "
            + "WHEN NOT MATCHED THEN INSERT (id, amount) VALUES (s.id, s.amount)";
        var parser = NewParser();
        var merge = Assert.IsType<SqlMergeStatement>(ParseStatement(parser, sql));

        Assert.Empty(parser.Errors);
        Assert.Equal("t", merge.AsCorrelationName.Value.Descendants().OfType<SqlIdent>().Single().Text);
        Assert.IsType<SqlEql>(merge.SearchCondition);
        Assert.Equal(2, merge.MergeOperation.Count());
        var update = Assert.Single(merge.Descendants().OfType<SparkMergeUpdateSpecification>());
        Assert.Equal(new[] { "UPDATE", "SET" }, update.Descendants().OfType<SqlKeyword>().Take(2).Select(k => k.Text));
        Assert.Single(merge.Descendants().OfType<SqlMergeInsertSpecification>());

        AssertWritesBack(NewParser, merge, sql);
    }

    [Fact]
    public void TimeTravelReadsAsDeltaTableReference()
    {
        const string sql = "SELECT * FROM events VERSION AS OF 3";
        var parser = NewParser();
        var select = Assert.IsType<SqlSelect>(ParseStatement(parser, sql));

        Assert.Empty(parser.Errors);
        var reference = Assert.Single(select.Descendants().OfType<DbxDeltaTableReference>());
        Assert.Equal("VERSION", Assert.Single(reference.Descendants().OfType<DbxVersionOrTimestampKeyword>()).Text);

        AssertWritesBack(NewParser, select, sql);
    }

    [Fact]
    public void MergeInErrorIsReported()
    {
        var parser = NewParser();
        var merge = ParseStatement(parser,
            "MERGE INTO target t USING (SELECT id FROM updates WHERE) s ON t.id = s.id WHEN MATCHED THEN DELETE");

        // The source query does not parse, so there is no MERGE; the error names the WHERE it stopped at.
        Assert.Null(merge);
        Assert.NotEmpty(parser.Errors);
        Assert.All(parser.Errors, error =>
        {
            Assert.Equal(49, error.Code);
            Assert.Equal(1, error.Line);
            Assert.Equal(51, error.Column);
            Assert.Contains("the WHERE could not be parsed", error.Text);
        });
    }
}
