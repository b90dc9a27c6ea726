// Tests of the Spark SQL parser (189's SparkParser, built on the Hive and ANSI parsers) through its own
// statement entry. The Spark script parser that the program nests it in (Miberia.Spark.Script.Parser's
// SparksParser, used by 091's SparkLoaderProvider) is not in the first commit.
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;
using Miberia.Spark.Sql.Ast;
using Miberia.Spark.Sql.Parser;
using Zenletia.Common.AST;
using static HiveSparkSql.Tests.ParserTestSupport;

namespace HiveSparkSql.Tests;

public class SparkSqlTests
{
    private static SparkParser NewParser() => new SparkParser(null, false);

    [Fact]
    public void CreateTableUsingDeltaReadsAndWritesBack()
    {
        const string sql = "CREATE TABLE events (id BIGINT, name STRING) USING DELTA";
        var parser = NewParser();
        var create = Assert.IsType<SqlCreateTable>(ParseStatement(parser, sql));

        Assert.Empty(parser.Errors);
        var usingClause = Assert.Single(create.Descendants().OfType<SparkUsing>());
        Assert.Equal("DELTA", usingClause.DataSource.GetName(NameFormat.Simple));
        Assert.Equal("STRING", Assert.Single(create.Descendants().OfType<SparkTypeAliasKeyword>()).Text);
        Assert.Equal(2, create.Descendants().OfType<SqlColumnDefinition>().Count());

        AssertWritesBack(NewParser, create, sql);
    }

    [Fact]
    public void SelectWithLateralViewExplodeReadsAndWritesBack()
    {
        const string sql = "SELECT id, item FROM orders LATERAL VIEW explode(items) t AS item WHERE id > 10";
        var parser = NewParser();
        var select = Assert.IsType<SqlSelect>(ParseStatement(parser, sql));

        Assert.Empty(parser.Errors);
        var lateral = Assert.Single(select.Descendants().OfType<HvLateralView>());
        var explode = Assert.IsType<SqlFunctionExpr>(lateral.Expr);
        Assert.Equal("explode", Assert.IsType<SqlSingleNameExpr>(explode.Descendants().First()).Descendants().OfType<SqlIdent>().Single().Text);
        Assert.Equal("t", lateral.TableAlias.Value.GetName(NameFormat.Simple));
        Assert.Equal("item", Assert.Single(lateral.Columns).Descendants().OfType<SqlIdent>().Single().Text);
        // LATERAL and WHERE open clauses of the query; neither is read as an alias of the table.
        Assert.False(Assert.Single(select.Descendants().OfType<SqlTableOrQueryFactor>()).Descendants().OfType<SqlAsCorrelationName>().Any());
        Assert.Single(select.Descendants().OfType<SqlWhereClause>());

        AssertWritesBack(NewParser, select, sql);
    }

    [Fact]
    public void StatementInErrorIsReported()
    {
        var parser = NewParser();
        var select = Assert.IsType<SqlSelect>(ParseStatement(parser, "SELECT a FROM t WHERE"));

        var error = Assert.Single(parser.Errors);
        Assert.Equal(49, error.Code);
        Assert.Equal(17, error.Column);
        Assert.Contains("the WHERE could not be parsed", error.Text);
        Assert.True(Assert.Single(select.Descendants().OfType<SqlWhereClause>()).IsError);
    }

    [Fact]
    public void IsExpressionBuiltByTheEmitterPrintsItsOperator()
    {
        var parser = NewParser();
        var select = Assert.IsType<SqlSelect>(ParseStatement(parser, "SELECT a FROM t WHERE a = b"));
        Assert.Empty(parser.Errors);
        var names = Assert.Single(select.Descendants().OfType<SqlWhereClause>()).Descendants().OfType<SqlSingleNameExpr>().ToList();

        // The operator node takes its text from the Spark operator table (OperatorExt).
        var isExpr = SparkEmit.Instance.BinaryExpr(names[0], Miberia.Spark.Sql.Ast.BinaryOperator.Is, names[1]);

        Assert.Equal("a IS b", Print(isExpr).Trim());
    }

    [Fact]
    public void QueryParameterBuiltByTheEmitterPrintsItsBraces()
    {
        var parser = NewParser();
        var select = Assert.IsType<SqlSelect>(ParseStatement(parser, "SELECT 'x'"));
        Assert.Empty(parser.Errors);

        // The braces take their text from the Spark punctuator table (PunctuatorExt).
        var parameter = SparkEmit.Instance.QueryParameter(Assert.Single(select.Descendants().OfType<SqlLiteral>()));

        Assert.Equal("{{'x'}}", Squash(Print(parameter)));
    }
}
