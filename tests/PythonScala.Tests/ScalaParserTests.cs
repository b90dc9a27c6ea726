// Tests of the Scala parser (088 ScalaParser over 021's Scala AST) through its entry point as 006's and 069's
// symbol-table tasks call it (new ScalaParser(params).Parse(name, buffer, token)).
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.Parser;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco.Buffers;

namespace PythonScala.Tests;

/// <summary>
/// Each case parses a Scala source and checks that it has no errors, or some, and that identifiers
/// late in the file were reached.
/// </summary>
public class ScalaParserTests
{
    /// <summary>
    /// Shared with the conversion tests. It covers a wildcard import, a case class, an object with
    /// main, a call chain whose lines start with '.', and a match case with a bound varargs pattern
    /// and a guard.
    /// </summary>
    internal const string SparkJob = "import org.apache.spark.sql.SparkSession\n"
        + "import org.apache.spark.sql.functions._\n\n"
        + "case class Sale(region: String, amount: Double)\n\n"
        + "object SalesJob {\n"
        + "  def main(args: Array[String]): Unit = {\n"
        + "    val spark = SparkSession.builder().appName(\"sales\").getOrCreate()\n"
        + "    val sales = spark.read.option(\"header\", \"true\").csv(\"sales.csv\")\n"
        + "    val regions = spark.read.parquet(\"regions\")\n"
        + "    val totals = sales.select(col(\"region\"), col(\"amount\"))\n"
        + "      .filter(col(\"amount\") > 0)\n"
        + "      .groupBy(\"region\")\n"
        + "      .agg(sum(\"amount\").as(\"total\"))\n"
        + "      .join(regions, Seq(\"region\"))\n"
        + "    totals.collect().toSeq match {\n"
        + "      case Seq(first, rest @ _*) if rest.nonEmpty => println(first)\n"
        + "    }\n"
        + "    totals.show()\n"
        + "    spark.stop()\n"
        + "  }\n"
        + "}\n";

    /// <summary>
    /// Also used by other test classes. The file name is always SalesJob.scala whatever the code,
    /// and NotNull fails here if no source is returned.
    /// </summary>
    internal static SclSource Parse(string code)
    {
        var source = new ScalaParser().Parse("SalesJob.scala", new StringBuffer(code), CancellationToken.None);
        Assert.NotNull(source);
        return source;
    }

    [Fact]
    public void SparkJobWithDataFrameChainAndCaseClassParses()
    {
        var source = Parse(SparkJob);

        Assert.Empty(source.Errors);
        var unit = Assert.IsType<SclUnit>(source.Root);
        // Identifiers are gathered from the whole tree. Finding join, the last call of the
        // multi-line chain, shows the chain was parsed to its end.
        var names = unit.Descendants().OfType<SclIdent>().Select(i => i.Text).ToList();
        foreach (var name in new[] { "Sale", "SalesJob", "SparkSession", "select", "filter", "groupBy", "agg", "join" })
            Assert.Contains(name, names);
    }

    [Fact]
    public void MatchWithSeveralCasesParses()
    {
        // Three cases (a literal, a typed pattern and a wildcard), then a second def after the
        // match block.
        var source = Parse("object M {\n  def f(x: Any): String = x match {\n    case 1 => \"one\"\n    case s: String => s\n    case _ => \"other\"\n  }\n  def g(): Int = 2\n}\n");

        Assert.Empty(source.Errors);
        // Finding g shows the parser went on past the match block.
        Assert.Contains("g", source.Root.Descendants().OfType<SclIdent>().Select(i => i.Text));
    }

    [Fact]
    public void SyntaxErrorIsReportedNotThrown()
    {
        // The parenthesis is never closed before the next def.
        var source = Parse("object A {\n  val x = (1 + \n  def f(): Int = 2\n}\n");

        // Only asserts that some error was reported; reaching this line means Parse returned a
        // source without throwing.
        Assert.NotEmpty(source.Errors);
    }

    [Fact]
    public void BlockCommentInsideInterpolatedBlockIsClosed()
    {
        // A block comment sits inside the ${ } of an interpolated string.
        var source = Parse("object A {\n  val a = s\"v ${ /* c */ x} w\"\n  val b = 2\n}\n");

        Assert.Empty(source.Errors);
        // Finding b shows the code after the string was parsed, so the comment and the string both
        // ended.
        Assert.Contains("b", source.Root.Descendants().OfType<SclIdent>().Select(i => i.Text));
    }

    [Fact]
    public void InterpolatedStringWithEscapedQuoteEndsAtItsClosingQuote()
    {
        // The C# literal gives the Scala text s"x\"y"; the escaped quote must not end the string.
        var source = Parse("object A {\n  val a = s\"x\\\"y\"\n  val b = 2\n}\n");

        Assert.Empty(source.Errors);
        Assert.Contains("b", source.Root.Descendants().OfType<SclIdent>().Select(i => i.Text));
    }

    [Fact]
    public void InterpolatedStringEndingInEscapedDollarEndsAtItsClosingQuote()
    {
        // In s"x$$" the $$ is an escaped dollar, and the quote right after it closes the string.
        var source = Parse("object A {\n  val a = s\"x$$\"\n  val b = 2\n}\n");

        Assert.Empty(source.Errors);
        Assert.Contains("b", source.Root.Descendants().OfType<SclIdent>().Select(i => i.Text));
    }
}
