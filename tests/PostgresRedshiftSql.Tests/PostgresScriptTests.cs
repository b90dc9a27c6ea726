// Tests of the PostgreSQL stack as the program runs it: a PostgreSQL script is loaded through 078's
// PgsParser (what 211's PgLoaderProvider hands out: new PgsParser(errorMessageCustomizer, false), called as
// IScriptParser.Parse by the SQL loader), which cuts the script into psql commands and statements and nests
// 192's PgParser on each statement.
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Script.Ast;
using Miberia.Pg.Script.Parser;
using Miberia.Pg.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;

namespace PostgresRedshiftSql.Tests;

/// <summary>
/// The parse, print and squash helpers are internal so the other test classes here can reuse them.
/// RedshiftScriptTests imports Print and Squash statically.
/// </summary>
public class PostgresScriptTests
{
    internal static AstSource ParseScript(string sql)
    {
        // The parser is called through IScriptParser, the interface the loader uses.
        IScriptParser parser = new PgsParser(null, false);
        var source = parser.Parse("script.sql", sql, CancellationToken.None);
        Assert.NotNull(source);
        return source;
    }

    /// <summary>
    /// Stats also holds psql command lines. OfType keeps only the statements, so indexes into this
    /// list skip those commands.
    /// </summary>
    private static List<PgsStatWithTermination> Statements(AstSource source)
    {
        var unit = Assert.IsType<PgsUnit>(source.Root);
        return unit.Stats.OfType<PgsStatWithTermination>().ToList();
    }

    /// <summary>
    /// Shared by the other test classes through their static or qualified calls.
    /// </summary>
    internal static string Print(IAst node) => ((PrettyPrinter)node.Services.PrettyPrinter).Print(node);

    internal static string Squash(string text) => Regex.Replace(text, @"\s+", string.Empty);

    /// <summary>The text written back holds every token of the input, and reads back into the same tree.</summary>
    private static void AssertWritesBack(AstSource source, string sql)
    {
        // The same three checks as the Oracle helper, but run with the PostgreSQL parser.
        var printed = Print(source.Root);
        Assert.Equal(Squash(sql), Squash(printed));
        var again = ParseScript(printed);
        Assert.Empty(again.Errors);
        Assert.True(source.Root.SEquals(again.Root), "the printed text does not read back into the same tree:\n" + printed);
    }

    [Fact]
    public void PlpgsqlFunctionKeepsItsDollarQuotedBodyAsStatements()
    {
        // The body is dollar-quoted. Its inner semicolons, after v_total INTEGER, the UPDATE, the
        // SELECT, RETURN and END, all stay inside one script statement.
        const string sql = "CREATE OR REPLACE FUNCTION add_qty(p_id INTEGER, p_delta INTEGER) RETURNS INTEGER AS $$\n"
            + "DECLARE\n  v_total INTEGER;\nBEGIN\n"
            + "  UPDATE t1 SET qty = qty + p_delta WHERE id = p_id;\n"
            + "  SELECT qty INTO v_total FROM t1 WHERE id = p_id;\n"
            + "  RETURN v_total;\nEND;\n$$ LANGUAGE plpgsql;";
        var source = ParseScript(sql);

        Assert.Empty(source.Errors);
        // The semicolons inside the body do not end the script statement.
        var function = Assert.IsType<PgCreateFunction>(Assert.Single(Statements(source)).Stat);
        Assert.Equal("add_qty", function.SchemaQualifiedRoutineName.GetName(NameFormat.Simple));
        // ParameterList is optional, so its Value is read; the two parameters give two
        // declarations.
        Assert.Equal(2, function.ParameterList.Value.Descendants().OfType<SqlParameterDeclarationValue>().Count());

        // The dollar-quote tag is kept as written, here "$$".
        var body = Assert.Single(function.Descendants().OfType<SqlRoutineBodyDollarQuote>());
        Assert.Equal("$$", body.DoubleDollarSign.Text);
        // Each body statement is wrapped in a PgStat. The DECLARE section comes first, then the
        // BEGIN...END block as one compound statement.
        var parts = body.Statements.Select(s => Assert.IsType<PgStat>(s).Stat).ToList();
        Assert.IsType<SqlDeclareStatement>(parts[0]);
        var block = Assert.IsType<SqlCompoundStat>(parts[1]);
        // The statements inside the block come back in source order: UPDATE, SELECT INTO, RETURN.
        var inner = block.Descendants().OfType<PgStat>().Select(s => s.Stat.GetType()).ToList();
        Assert.Equal(new[] { typeof(SqlUpdateStatement), typeof(SqlSelect), typeof(SqlReturnStatement) }, inner);
        var select = Assert.Single(block.Descendants().OfType<SqlSelect>());
        Assert.Single(select.Descendants().OfType<SqlInto>());
        Assert.Single(select.Descendants().OfType<SqlWhereClause>());
        // The language name after the closing $$ is kept as written.
        Assert.Equal("plpgsql", Assert.Single(function.Descendants().OfType<PgLanguageNameKeyword>()).Text);

        AssertWritesBack(source, sql);
    }

    [Fact]
    public void CreateTableReadsSerialAsAPostgresTypeAndKeepsTheCheck()
    {
        // SERIAL is a PostgreSQL type alias, id carries PRIMARY KEY, qty carries a CHECK, and note
        // carries a sized VARCHAR.
        const string sql = "CREATE TABLE orders (id SERIAL PRIMARY KEY, qty INTEGER CHECK (qty > 0), note VARCHAR(20));";
        var source = ParseScript(sql);

        Assert.Empty(source.Errors);
        var create = Assert.IsType<SqlCreateTable>(Assert.Single(Statements(source)).Stat);
        var columns = create.Descendants().OfType<SqlColumnDefinition>().ToList();
        Assert.Equal(new[] { "id", "qty", "note" }, columns.Select(c => c.ColumnName.GetName(NameFormat.Simple)));

        // SERIAL is the single atom of id's column type, and it is read as a type alias keyword.
        var serial = Assert.IsType<PgTypeAliasKeyword>(Assert.Single(columns[0].ColumnType.Value.Descendants().OfType<Atom>()));
        Assert.Equal("SERIAL", serial.Text);
        // PRIMARY KEY on the column comes out as a SqlUniqueColumnConstraint in ColumnOptions.
        Assert.Single(columns[0].ColumnOptions.OfType<SqlUniqueColumnConstraint>());
        var check = Assert.Single(columns[1].ColumnOptions.OfType<SqlCheckColumnConstraint>());
        // The check qty > 0 holds a single SqlGt.
        Assert.Single(check.Descendants().OfType<SqlGt>());
        Assert.Single(columns[2].Descendants().OfType<SqlDataTypeSize>());

        AssertWritesBack(source, sql);
    }

    [Fact]
    public void SelectReadsWindowFunctionsAndDoubleColonCasts()
    {
        // qty::numeric(10,2) is a PostgreSQL-style cast, and ROW_NUMBER() OVER (...) is a window
        // function with an alias.
        const string sql = "SELECT id, qty::numeric(10,2), ROW_NUMBER() OVER (PARTITION BY note ORDER BY id) AS rn FROM orders;";
        var source = ParseScript(sql);

        Assert.Empty(source.Errors);
        var select = Assert.IsType<SqlSelect>(Assert.Single(Statements(source)).Stat);
        // The select list holds three entries. The second entry is the cast node itself.
        Assert.Equal(3, select.SelectBody.Columns.Count);
        var cast = Assert.IsType<SqlExplicitCast>(select.SelectBody.Columns[1]);
        Assert.Equal("::", cast.DoubleColon.Text);
        // numeric(10,2) gives the cast's data type a size node.
        Assert.Single(cast.DataType.Descendants().OfType<SqlDataTypeSize>());
        var over = Assert.Single(select.Descendants().OfType<SqlOverExpression>());
        Assert.Single(over.Descendants().OfType<SqlWindowPartitionClause>());
        Assert.Single(over.Descendants().OfType<SqlOrderBy>());
        // The alias after AS is the identifier rn.
        Assert.Equal("rn", Assert.Single(select.Descendants().OfType<SqlAsClause>()).Descendants().OfType<SqlIdent>().Single().Text);

        AssertWritesBack(source, sql);
    }

    [Fact]
    public void PsqlCommandLinesStandBesideTheStatements()
    {
        // Each backslash command stands on its own line, with its arguments and no semicolon.
        const string sql = "\\set ON_ERROR_STOP on\n\\connect sales\nSELECT 1;\n";
        var source = ParseScript(sql);

        Assert.Empty(source.Errors);
        var unit = Assert.IsType<PgsUnit>(source.Root);
        // There are three stats: two commands and the SELECT. The Statements helper would return
        // only the SELECT.
        Assert.Equal(3, unit.Stats.Count);
        var commands = unit.Stats.Take(2).Select(s => Assert.IsType<PgsCommandOption>(s)).ToList();
        // Command.Text holds the whole command line, backslash and arguments included.
        Assert.Equal(new[] { "\\set ON_ERROR_STOP on", "\\connect sales" }, commands.Select(c => c.Command.Text));
        Assert.All(commands, c => Assert.Equal(Miberia.Pg.Script.Ast.LiteralKind.PgsqlCommandOption, c.Command.Kind));
        Assert.IsType<SqlSelect>(Assert.IsType<PgsStatWithTermination>(unit.Stats[2]).Stat);

        // Only token equality is checked here; there is no reparse.
        Assert.Equal(Squash(sql), Squash(Print(source.Root)));
    }

    [Fact]
    public void StatementInErrorIsReportedAndTheScriptGoesOn()
    {
        // The second statement breaks off after "(a =". The third statement must still parse.
        const string sql = "SELECT a::int FROM t;\nSELECT a FROM t WHERE (a = ;\nUPDATE t SET a = 1 WHERE b = 2;";
        var source = ParseScript(sql);

        var error = Assert.Single(source.Errors);
        Assert.Equal(2, error.Line);
        // "SELECT a FROM t " is 16 characters long, so WHERE starts at column 17.
        Assert.Equal(17, error.Column);
        Assert.Contains("the WHERE could not be parsed", error.Text);

        var statements = Statements(source);
        Assert.Equal(3, statements.Count);
        // The broken WHERE stays in the tree as an error node holding its tokens. The semicolon is
        // not among them.
        var bad = Assert.Single(statements[1].Descendants().OfType<SqlWhereClause>());
        Assert.True(bad.IsError);
        Assert.Equal(new[] { "WHERE", "(", "a", "=" }, bad.ErrorText.Select(a => a.Text));
        Assert.IsType<SqlUpdateStatement>(statements[2].Stat);
        // The statement after the error is read as a normal, error-free UPDATE.
        Assert.False(statements[2].Stat.IsError);

        Assert.Equal(Squash(sql), Squash(Print(source.Root)));
    }

    /// <summary>
    /// Running the parse on a task lets the xUnit timeout, which applies to async tests, end the
    /// test if the parse runs past 20 seconds.
    /// </summary>
    [Fact(Timeout = 20000)]
    public async Task ViewGroupedByAnUnqualifiedNameParses()
    {
        const string sql = "CREATE VIEW v AS SELECT name, sum(total) AS total FROM orders GROUP BY name;";
        var source = await Task.Run(() => ParseScript(sql));

        // GROUP ends the table name: it is not read as the alias of orders.
        Assert.Empty(source.Errors);
        // GROUP BY is found inside the view's query.
        Assert.Single(Assert.Single(Statements(source)).Descendants().OfType<SqlGroupBy>());
        Assert.Equal(Squash(sql), Squash(Print(source.Root)));
    }

    [Fact(Timeout = 20000)]
    public async Task TextLeftAfterAViewQueryIsReportedAndTheParseEnds()
    {
        // "extra" follows the alias o and belongs to nothing the view syntax allows.
        const string sql = "CREATE VIEW v AS SELECT id FROM orders o extra;";
        var source = await Task.Run(() => ParseScript(sql));

        var error = Assert.Single(source.Errors);
        Assert.Contains("Create View Options", error.Text);
        // Even with the error, the printed root keeps every token of the input.
        Assert.Equal(Squash(sql), Squash(Print(source.Root)));
    }
}
