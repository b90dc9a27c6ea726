// Tests of the Redshift stack as the program runs it: a Redshift script is loaded through 145's RSsParser
// (what 204's RSLoaderProvider hands out: new RSsParser(errorMessageCustomizer, false)), which cuts the
// script into statements and nests 197's RSParser (built on the PostgreSQL parser) on each statement.
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.RS.Script.Ast;
using Miberia.RS.Script.Parser;
using Miberia.RS.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using static PostgresRedshiftSql.Tests.PostgresScriptTests;

namespace PostgresRedshiftSql.Tests;

/// <summary>
/// Print and Squash come from PostgresScriptTests through using static. The class's own ParseScript
/// takes precedence over the imported one of the same name.
/// </summary>
public class RedshiftScriptTests
{
    private static AstSource ParseScript(string sql)
    {
        IScriptParser parser = new RSsParser(null, false);
        var source = parser.Parse("script.sql", sql, CancellationToken.None);
        Assert.NotNull(source);
        return source;
    }

    /// <summary>
    /// Unlike the PostgreSQL helper, this does not filter: every stat must be a terminated
    /// statement, or the test fails.
    /// </summary>
    private static List<RSsStatWithTermination> Statements(AstSource source)
    {
        var unit = Assert.IsType<RSsUnit>(source.Root);
        return unit.Stats.Select(s => Assert.IsType<RSsStatWithTermination>(s)).ToList();
    }

    /// <summary>The text written back holds every token of the input, and reads back into the same tree.</summary>
    private static void AssertWritesBack(AstSource source, string sql)
    {
        var printed = Print(source.Root);
        Assert.Equal(Squash(sql), Squash(printed));
        var again = ParseScript(printed);
        Assert.Empty(again.Errors);
        Assert.True(source.Root.SEquals(again.Root), "the printed text does not read back into the same tree:\n" + printed);
    }

    [Fact]
    public void CreateTableKeepsDistributionAndSortKeys()
    {
        // After the column list come three table options: DISTSTYLE KEY, DISTKEY (id), and
        // COMPOUND SORTKEY (region, id).
        const string sql = "CREATE TABLE sales (id INTEGER NOT NULL, region VARCHAR(10), amount DECIMAL(12,2)) "
            + "DISTSTYLE KEY DISTKEY (id) COMPOUND SORTKEY (region, id);";
        var source = ParseScript(sql);

        Assert.Empty(source.Errors);
        var create = Assert.IsType<SqlCreateTable>(Assert.Single(Statements(source)).Stat);
        Assert.Equal(3, create.Descendants().OfType<SqlColumnDefinition>().Count());
        // The options come back in the order they were written.
        var options = create.CreateTableOptions.ToList();
        Assert.Equal(3, options.Count);
        Assert.Equal("KEY", Assert.IsType<RSDistStyleOption>(options[0]).DistStyleOptionKeyword.Text);
        var distkey = Assert.IsType<RSDistkeyOption>(options[1]);
        Assert.Equal("id", distkey.Column.GetName(NameFormat.Simple));
        var sortkey = Assert.IsType<RSSortkeyColumns>(options[2]);
        // CompoundOrInterleaved is optional, so its Value is read; here it is COMPOUND.
        Assert.Equal("COMPOUND", sortkey.CompoundOrInterleaved.Value.Text);
        // The sort key columns keep their written order, region before id.
        Assert.Equal(new[] { "region", "id" }, sortkey.ColumnList.Descendants().OfType<SqlSimpleName>().Select(n => n.GetName(NameFormat.Simple)));

        AssertWritesBack(source, sql);
    }

    [Fact]
    public void StoredProcedureKeepsItsPlpgsqlBodyAndIsCalled()
    {
        // The procedure's dollar-quoted body is followed by a separate CALL statement in the same
        // script.
        const string sql = "CREATE OR REPLACE PROCEDURE update_sales(p_id INTEGER, p_amount DECIMAL(12,2))\nAS $$\n"
            + "DECLARE\n  v_count INTEGER;\nBEGIN\n"
            + "  UPDATE sales SET amount = p_amount WHERE id = p_id;\n"
            + "  SELECT COUNT(*) INTO v_count FROM sales;\n"
            + "  RAISE INFO 'rows %', v_count;\nEND;\n$$ LANGUAGE plpgsql;\n"
            + "CALL update_sales(1, 10.5);";
        var source = ParseScript(sql);

        Assert.Empty(source.Errors);
        var statements = Statements(source);
        Assert.Equal(2, statements.Count);
        var procedure = Assert.IsType<PgCreateProcedure>(statements[0].Stat);
        Assert.Equal("update_sales", procedure.SchemaQualifiedRoutineName.GetName(NameFormat.Simple));
        Assert.Equal(2, procedure.ParameterList.Value.Descendants().OfType<SqlParameterDeclarationValue>().Count());
        var body = Assert.Single(procedure.Descendants().OfType<SqlRoutineBodyDollarQuote>());
        var block = Assert.Single(body.Descendants().OfType<SqlCompoundStat>());
        // Redshift wraps each body statement in RSStat. RAISE INFO comes out as the PostgreSQL
        // PgRaiseStat node.
        var inner = block.Descendants().OfType<RSStat>().Select(s => s.Stat.GetType()).ToList();
        Assert.Equal(new[] { typeof(SqlUpdateStatement), typeof(SqlSelect), typeof(PgRaiseStat) }, inner);
        Assert.Equal("INFO", Assert.Single(block.Descendants().OfType<PgRaiseLevelKeyword>()).Text);
        Assert.Equal("plpgsql", Assert.Single(procedure.Descendants().OfType<PgLanguageNameKeyword>()).Text);
        // The CALL is read as a separate statement, with two arguments.
        var call = Assert.IsType<SqlCall>(statements[1].Stat);
        Assert.Equal(2, call.Descendants().OfType<SqlArgument>().Count());

        AssertWritesBack(source, sql);
    }

    [Fact]
    public void StatementInErrorIsReportedAndTheScriptGoesOn()
    {
        const string sql = "CREATE TABLE t1 (a INTEGER) DISTKEY (a);\nSELECT a FROM t1 WHERE (a = ;\nCALL p(1);";
        var source = ParseScript(sql);

        var error = Assert.Single(source.Errors);
        Assert.Equal(2, error.Line);
        Assert.Equal(18, error.Column);
        Assert.Contains("the WHERE could not be parsed", error.Text);

        var statements = Statements(source);
        Assert.Equal(3, statements.Count);
        // DISTKEY (a) on its own, without DISTSTYLE, gives the table a single option.
        Assert.IsType<RSDistkeyOption>(Assert.IsType<SqlCreateTable>(statements[0].Stat).CreateTableOptions.Single());
        var bad = Assert.Single(statements[1].Descendants().OfType<SqlWhereClause>());
        Assert.True(bad.IsError);
        Assert.Equal(new[] { "WHERE", "(", "a", "=" }, bad.ErrorText.Select(a => a.Text));
        // After the broken statement, the CALL is still read as a statement.
        Assert.IsType<SqlCall>(statements[2].Stat);

        Assert.Equal(Squash(sql), Squash(Print(source.Root)));
    }
}
