// Tests of the SQL Server (T-SQL) parser as the program runs it: a T-SQL script is loaded through 160's
// TSqlScriptParser (what the "Transact" loader provider, TSqlScriptLoaderProvider, hands out for a .sql
// item, called as IScriptParser.Parse), which cuts the script into GO batches and statements and nests
// 144's TSqlParser on each statement. The trees are 128's script nodes around 123's/056's SQL nodes.
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Script.Parser;
using Miberia.Transact.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;

namespace TransactSql.Tests;

public class TransactSqlParserTests
{
    private static AstSource ParseScript(string sql)
    {
        // AssertWritesBack re-parses through this helper as well, so both parses use the same
        // parser setting.
        IScriptParser parser = new TSqlScriptParser(null, isDynamicSqlContext: false) { DropNestedCommentCloses = true };
        var source = parser.Parse("script.sql", sql, CancellationToken.None);
        Assert.NotNull(source);
        return source;
    }

    /// <summary>
    /// The root must be a TSqlsUnit, and its batches are the GO-separated sections of the script.
    /// </summary>
    private static List<TSqlsBatch> Batches(AstSource source) => Assert.IsType<TSqlsUnit>(source.Root).Batches.ToList();

    /// <summary>The SQL statements of a batch (the statement nodes the script statements hold).</summary>
    private static List<IScriptTopLevelElement> Statements(TSqlsBatch batch)
        => batch.Statements.OfType<TSqlsStat>().Select(s => s.Statement).ToList();

    /// <summary>The statement a T-SQL body statement holds (body statements are wrapped with their semicolon).</summary>
    private static ISqlStatement Inner(ISqlStatement statement) => statement is TSqlStat stat ? stat.Stat : statement;

    private static string Print(IAst node) => ((PrettyPrinter)node.Services.PrettyPrinter).Print(node);

    private static string Squash(string text) => Regex.Replace(text, @"\s+", string.Empty);

    /// <summary>The text written back holds every token of the input, and reads back into the same tree.</summary>
    private static void AssertWritesBack(AstSource source, string sql)
    {
        var printed = Print(source.Root);
        Assert.Equal(Squash(sql), Squash(printed));
        // The printed text is parsed again, which must yield no errors and the same tree.
        var again = ParseScript(printed);
        Assert.Empty(again.Errors);
        Assert.True(source.Root.SEquals(again.Root), "the printed text does not read back into the same tree:\n" + printed);
    }

    [Fact]
    public void CreateProcedureWithVariablesControlFlowAndTryCatchBuildsTheBody()
    {
        const string sql = """
            CREATE PROCEDURE dbo.CountUp @limit INT AS
            BEGIN
              DECLARE @i INT = 0;
              WHILE @i < @limit
              BEGIN
                SET @i = @i + 1;
              END
              IF @i > 5 PRINT 'big' ELSE PRINT 'small';
              BEGIN TRY
                SELECT 1 / 0;
              END TRY
              BEGIN CATCH
                SELECT ERROR_MESSAGE();
              END CATCH
            END
            """;
        var source = ParseScript(sql);

        Assert.Empty(source.Errors);
        // The whole procedure is one statement in the only batch.
        var create = Assert.IsType<SqlCreateProcedure>(Assert.Single(Statements(Assert.Single(Batches(source)))));
        // The name is dotted as dbo.CountUp, and the last simple name in it is the routine name.
        Assert.Equal("CountUp", Assert.IsType<SqlDotName>(create.SchemaQualifiedRoutineName).Descendants().OfType<SqlSimpleName>().Last().GetName(NameFormat.Simple));
        var parameter = Assert.IsType<TSqlProcedureParameter>(Assert.Single(create.ParameterList.Value.Descendants().OfType<TSqlProcedureParameter>()));
        // The parameter's name keeps its leading @.
        Assert.Equal("@limit", Assert.Single(parameter.Descendants().OfType<TSqlAtName>()).GetName(NameFormat.Simple));

        var body = Assert.IsType<TSqlRoutineBody>(create.RoutineBody);
        // The body holds one BEGIN ... END compound, which is unwrapped from its semicolon
        // wrapper.
        var block = Assert.IsType<SqlCompoundStat>(Inner(Assert.Single(body.Statements)));
        var statements = block.Statements.Select(Inner).ToList();
        // There are four statements: DECLARE, WHILE, IF and TRY/CATCH. The WHILE block and the
        // TRY/CATCH carry no semicolon, yet each counts once.
        Assert.Equal(4, statements.Count);

        var declare = Assert.IsType<SqlDeclareStatement>(statements[0]);
        var variable = Assert.Single(declare.Descendants().OfType<TSqlLocalVariableDeclare>());
        Assert.Equal("@i", Assert.Single(variable.Descendants().OfType<TSqlAtName>()).GetName(NameFormat.Simple));
        // The "= 0" initializer appears as an assign expression in the variable declaration.
        Assert.Single(variable.Descendants().OfType<SqlLocalVariableAssignExpression>());

        var loop = Assert.IsType<SqlWhile>(statements[1]);
        Assert.IsType<SqlLt>(loop.Condition);
        Assert.Single(loop.Body.Descendants().OfType<TSqlSetLocalVariableStatement>());

        var branch = Assert.IsType<SqlBaseIf>(statements[2]);
        Assert.IsType<SqlGt>(branch.ConditionalExpression);
        Assert.IsType<TSqlPrint>(Inner(Assert.Single(branch.Statements)));
        // The THEN branch holds one PRINT directly, and the ELSE part holds the other.
        Assert.Single(branch.Else.Value.Descendants().OfType<TSqlPrint>());

        var tryCatch = Assert.IsType<TSqlTryCatchStatement>(statements[3]);
        // The TRY part holds the SELECT whose 1 / 0 becomes an SqlDiv node.
        Assert.Single(Inner(Assert.Single(tryCatch.TryStatement)).Descendants().OfType<SqlDiv>());
        Assert.IsType<SqlSelect>(Inner(Assert.Single(tryCatch.CatchStatement)));

        AssertWritesBack(source, sql);
    }

    [Fact]
    public void CreateTableBuildsColumnsWithTypesAndConstraints()
    {
        const string sql = "CREATE TABLE dbo.Orders (id INT NOT NULL PRIMARY KEY, customer NVARCHAR(50) NULL, amount DECIMAL(10,2));";
        var source = ParseScript(sql);

        Assert.Empty(source.Errors);
        var create = Assert.IsType<SqlCreateTable>(Assert.Single(Statements(Assert.Single(Batches(source)))));
        var elements = Assert.Single(create.Descendants().OfType<SqlTableElementList>());
        var columns = elements.Descendants().OfType<SqlColumnDefinition>().ToList();
        Assert.Equal(new[] { "id", "customer", "amount" }, columns.Select(c => c.ColumnName.GetName(NameFormat.Simple)));
        // Every column is written with a type, so ColumnType is filled for all three.
        Assert.All(columns, c => Assert.True(c.ColumnType.HasValue));

        // NOT NULL and plain NULL are both SqlNullColumnConstraint. Only NOT NULL fills Not, as
        // the check on the second column confirms.
        Assert.Contains(columns[0].ColumnOptions, o => o is SqlNullColumnConstraint n && n.Not.HasValue);
        Assert.Single(columns[0].Descendants().OfType<SqlPrimaryKey>());
        var nullable = Assert.IsType<SqlNullColumnConstraint>(Assert.Single(columns[1].ColumnOptions));
        Assert.False(nullable.Not.HasValue);
        // DECIMAL(10,2) has two literal arguments, 10 and 2.
        Assert.Equal(2, columns[2].Descendants().OfType<SqlLiteral>().Count());

        AssertWritesBack(source, sql);
    }

    [Fact]
    public void SelectWithTopAndCteBuildsTheQuery()
    {
        const string sql = "WITH recent AS (SELECT id, amount FROM dbo.Orders WHERE amount > 10) SELECT TOP 5 id FROM recent ORDER BY amount DESC;";
        var source = ParseScript(sql);

        Assert.Empty(source.Errors);
        var with = Assert.IsType<SqlWithCte>(Assert.Single(Statements(Assert.Single(Batches(source)))));
        var cte = Assert.IsType<SqlCommonTableExpression>(Assert.Single(with.CTEs));
        Assert.Single(cte.Descendants().OfType<SqlWhereClause>());
        var select = Assert.IsType<SqlSelect>(with.Statement);
        var top = Assert.Single(select.Descendants().OfType<TSqlTopClause>());
        // TOP 5 keeps the literal text "5", and Percent stays empty because no PERCENT is written.
        Assert.Equal("5", Assert.Single(top.Expression.Descendants().OfType<SqlLiteral>()).Text);
        Assert.False(top.Percent.HasValue);
        Assert.Single(select.Descendants().OfType<SqlOrderBy>());

        AssertWritesBack(source, sql);
    }

    [Fact]
    public void EmptyStringLiteralBeforeEqualsIsAColumnAlias()
    {
        // An empty string literal followed by "=" is read as the alias form 'alias' = expression,
        // so the alias node's expression is the 1.
        const string sql = "SELECT '' = 1 FROM t;";
        var source = ParseScript(sql);

        Assert.Empty(source.Errors);
        var select = Assert.IsType<SqlSelect>(Assert.Single(Statements(Assert.Single(Batches(source)))));
        var alias = Assert.Single(select.Descendants().OfType<TSqlExprAlias>());
        Assert.Equal("1", Squash(Print(alias.Expr)));

        AssertWritesBack(source, sql);
    }

    [Fact]
    public void ParameterListWithoutClosingParenthesisIsReported()
    {
        var source = ParseScript("CREATE PROCEDURE p (@a INT AS SELECT 1;");

        var error = Assert.Single(source.Errors);
        // The closing parenthesis is missing, so the parser fails at the AS that comes where ")"
        // is expected.
        Assert.Contains("FAILED TOKEN: 'AS'", error.Text);
    }

    [Fact]
    public void CheckConstraintWithoutNamesIsReported()
    {
        // With constraint names the statement parses cleanly. Without any, exactly one error is
        // reported.
        Assert.Empty(ParseScript("ALTER TABLE t NOCHECK CONSTRAINT c1, c2;").Errors);
        Assert.Single(ParseScript("ALTER TABLE t NOCHECK CONSTRAINT;").Errors);
    }

    [Fact]
    public void BatchWithSyntaxErrorReportsItAndTheOtherStatementsStillParse()
    {
        // GO splits the script into two batches, and only the first one contains the broken
        // statement.
        const string sql = "SELECT a FROM t;\nSELECT FROM WHERE;\nGO\nUPDATE t SET a = 1 WHERE b = 2;";
        var source = ParseScript(sql);

        var error = Assert.Single(source.Errors);
        Assert.Equal(2, error.Line);
        Assert.Equal(1, error.Column);
        // The error is placed at the statement start, column 1, while the failing token is FROM at
        // column 8, just after "SELECT " (7 characters).
        Assert.Contains("FAILED TOKEN: 'FROM' at line 2, column 8", error.Text);

        var batches = Batches(source);
        Assert.Equal(2, batches.Count);
        Assert.Single(batches[0].Go);
        var first = Statements(batches[0]);
        Assert.Equal(2, first.Count);
        Assert.IsType<SqlSelect>(first[0]);
        // The bad statement stands in the batch as an error node holding its text.
        var bad = Assert.IsAssignableFrom<Compound>(first[1]);
        Assert.True(bad.IsError);
        // The error node keeps the raw tokens of the text it could not parse.
        Assert.Equal(new[] { "SELECT", "FROM", "WHERE" }, bad.ErrorText.Select(a => a.Text));
        Assert.IsType<TSqlUpdateStatement>(Assert.Single(Statements(batches[1])));

        // The round trip is left out because the script has an error, so only the token text is
        // compared.
        Assert.Equal(Squash(sql), Squash(Print(source.Root)));
    }
}
