// Tests of the Teradata grammar stack as the program runs it: a Teradata file is loaded through 005's
// TdsParser (what the Teradata loader providers, 005's TdsLoaderProvider and 032's T12LoaderProvider, hand
// out), which reads the script commands itself (the unit rule chosen by the file's extension) and nests
// 045's TdParser on each SQL statement; the trees are 108's and 117's nodes (on 056's ANSI ones), written
// back by their pretty printer.
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Script.Parser;
using Miberia.T12Data.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;

namespace TeradataSql.Tests;

public class TeradataScriptTests
{
    private static AstSource ParseScript(string fileName, string code)
    {
        var parser = new TdsParser(null, false);
        var source = parser.Parse(fileName, code, CancellationToken.None);
        Assert.NotNull(source);
        return source;
    }

    /// <summary>
    /// Both plain and BTEQ roots pass through this helper, because TdsBteqUnit is also accepted as
    /// a TdsUnit.
    /// </summary>
    private static List<IScriptStat> Statements(AstSource source)
        => Assert.IsAssignableFrom<TdsUnit>(source.Root).Stats.ToList();

    /// <summary>
    /// Every top-level statement, dot-commands included, is wrapped in a TdsStatementSColon. This
    /// unwraps it and checks the inner statement against T, which may be an interface.
    /// </summary>
    private static T StatementOf<T>(IScriptStat stat)
        => Assert.IsAssignableFrom<T>(Assert.IsType<TdsStatementSColon>(stat).Statement);

    /// <summary>
    /// The services hand out the printer through an interface, so it is cast to the concrete
    /// PrettyPrinter to call Print.
    /// </summary>
    private static string Print(IAst node) => ((PrettyPrinter)node.Services.PrettyPrinter).Print(node);

    /// <summary>
    /// Removes every whitespace run so that only the token text is compared.
    /// </summary>
    private static string Squash(string text) => Regex.Replace(text, @"\s+", string.Empty);

    private static void AssertNoErrors(AstSource source)
        => Assert.True(source.Errors.Count == 0, string.Join(Environment.NewLine, source.Errors));

    /// <summary>The text written back holds every token of the input, and reads back into the same tree.</summary>
    private static void AssertWritesBack(AstSource source, string fileName, string code)
    {
        var printed = Print(source.Root);
        Assert.Equal(Squash(code), Squash(printed));
        // The same file name is passed again so the re-parse reads the text under the same unit
        // rule as the first parse.
        var again = ParseScript(fileName, printed);
        AssertNoErrors(again);
        // SEquals compares the two trees by structure. A printer that kept the tokens but
        // regrouped them would fail here even though the text check passed.
        Assert.True(source.Root.SEquals(again.Root), "the printed text does not read back into the same tree:\n" + printed);
    }

    [Fact]
    public void CreateMultisetTableWithPrimaryIndex()
    {
        const string sql = """
            CREATE MULTISET TABLE sales.orders (
              order_id INTEGER NOT NULL,
              customer VARCHAR(40),
              amount DECIMAL(12,2)
            ) PRIMARY INDEX (order_id);
            """;
        var source = ParseScript("orders.sql", sql);

        AssertNoErrors(source);
        var create = StatementOf<SqlCreateTable>(Assert.Single(Statements(source)));
        Assert.Single(create.Descendants().OfType<TdMultiSet>());
        var columns = create.Descendants().OfType<SqlColumnDefinition>().ToList();
        // The columns are listed in source order, so the names must match one for one.
        Assert.Equal(new[] { "order_id", "customer", "amount" }, columns.Select(c => c.ColumnName.GetName(NameFormat.Simple)));
        Assert.Single(columns[0].Descendants().OfType<TdNotNullAttribute>());
        var index = Assert.Single(create.Descendants().OfType<TdPrimaryIndex>());
        // The primary index holds exactly one simple name, the indexed column.
        Assert.Equal("order_id", Assert.Single(index.Descendants().OfType<SqlSimpleName>()).GetName(NameFormat.Simple));

        AssertWritesBack(source, "orders.sql", sql);
    }

    [Fact]
    public void SelAbbreviationWithQualifyAndSample()
    {
        const string sql = """
            SEL customer, amount
            FROM sales.orders
            QUALIFY ROW_NUMBER() OVER (PARTITION BY customer ORDER BY amount DESC) = 1
            SAMPLE 10;
            """;
        var source = ParseScript("top.sql", sql);

        AssertNoErrors(source);
        var select = StatementOf<SqlSelect>(Assert.Single(Statements(source)));
        var qualify = Assert.Single(select.Descendants().OfType<SqlQualify>());
        // QUALIFY's condition is the equality at its top, with the window function on its left.
        Assert.IsType<SqlEql>(qualify.BooleanExpression);
        Assert.Single(qualify.Descendants().OfType<TdWindowUDF>());
        var sample = Assert.Single(select.Descendants().OfType<TdSampleClause>());
        // SAMPLE 10 is read as a sample sequence inside the sample clause.
        Assert.Single(sample.Descendants().OfType<TdSampleSequence>());

        AssertWritesBack(source, "top.sql", sql);
    }

    [Fact]
    public void StoredProcedureWithExitHandler()
    {
        const string sql = """
            CREATE PROCEDURE sales.count_orders (IN p_id INTEGER, OUT p_cnt INTEGER)
            BEGIN
              DECLARE EXIT HANDLER FOR SQLEXCEPTION
                BEGIN
                  SET p_cnt = -1;
                END;
              SELECT COUNT(*) INTO :p_cnt FROM sales.orders WHERE order_id = :p_id;
            END;
            """;
        var source = ParseScript("count_orders.sql", sql);

        AssertNoErrors(source);
        var procedure = StatementOf<SqlCreateProcedure>(Assert.Single(Statements(source)));
        // The IN and the OUT parameter each count as one declaration, giving two.
        Assert.Equal(2, procedure.Descendants().OfType<TdParameterDeclaration>().Count());
        var handlers = Assert.Single(procedure.Descendants().OfType<SqlExceptionHandlerSection>());
        var handler = Assert.Single(handlers.Descendants().OfType<SqlExceptionHandler>());
        Assert.Single(handler.Descendants().OfType<TdHandlerSingleStatement>());
        // Only the SELECT ... INTO yields an SqlInto node. The SET inside the handler does not.
        Assert.Single(procedure.Descendants().OfType<SqlInto>());

        AssertWritesBack(source, "count_orders.sql", sql);
    }

    [Fact]
    public void BteqScriptWithIfGotoAndLabel()
    {
        const string bteq = """
            .LOGON tdprod/etl_user,secret;
            DELETE FROM sales.orders_stage ALL;
            .IF ERRORCODE <> 0 THEN .GOTO failed;
            .LABEL failed
            .QUIT 8;
            """;
        var source = ParseScript("load.bteq", bteq);

        AssertNoErrors(source);
        Assert.IsType<TdsBteqUnit>(source.Root);
        var statements = Statements(source);
        // There are five statements: LOGON, DELETE, IF, LABEL and QUIT. The LABEL line has no
        // semicolon yet still counts as its own statement.
        Assert.Equal(5, statements.Count);
        // Dot-commands come through StatementOf as top-level elements, and their concrete type is
        // checked after that.
        Assert.IsType<TdsBTLogOn>(StatementOf<IScriptTopLevelElement>(statements[0]));
        StatementOf<TdDelete>(statements[1]);
        var conditional = StatementOf<TdsIf>(statements[2]);
        // The IF condition is the ERRORCODE <> 0 comparison, held as a binary operation.
        Assert.IsType<TdsBinaryOperation>(conditional.Conditions);
        var jump = Assert.Single(conditional.Descendants().OfType<TdsGoto>());
        // The GOTO nested inside the IF and the LABEL that follows must carry the same label text.
        Assert.Equal("failed", jump.LabelName.Value.Text);
        var label = StatementOf<TdsLabel>(statements[3]);
        Assert.Equal("failed", label.LabelName.Value.Text);
        Assert.IsType<TdsExitOrQuit>(StatementOf<IScriptTopLevelElement>(statements[4]));

        AssertWritesBack(source, "load.bteq", bteq);
    }

    [Fact]
    public void BteqEchoreqWithoutValueLeavesTheNextCommand()
    {
        const string bteq = """
            .SET ECHOREQ ERRORONLY
            .SET ECHOREQ
            .QUIT 8;
            """;
        var source = ParseScript("echo.bteq", bteq);

        AssertNoErrors(source);
        var statements = Statements(source);
        Assert.Equal(3, statements.Count);
        Assert.Equal("ERRORONLY", StatementOf<TdsEchoreq>(statements[0]).EchoreqParameters.Value.Text);
        // The second .SET ECHOREQ has no value, so its parameter slot stays empty instead of
        // swallowing the next line.
        Assert.False(StatementOf<TdsEchoreq>(statements[1]).EchoreqParameters.HasValue);
        // The third statement prints starting with .QUIT, which shows that the value-less ECHOREQ
        // did not consume it.
        Assert.StartsWith(".QUIT", Print(StatementOf<TdsExitOrQuit>(statements[2])));
    }

    [Fact]
    public void SyntaxErrorIsReportedAndTheStatementsAroundItStay()
    {
        const string sql = """
            SELECT customer FROM sales.orders;
            SELECT FROM WHERE;
            SELECT amount FROM sales.orders;
            """;
        var source = ParseScript("broken.sql", sql);

        // Only the middle statement is broken, so exactly one error is reported.
        var error = Assert.Single(source.Errors);
        Assert.Equal(2, error.Line);
        Assert.Equal(1, error.Column);
        // Message is a sequence of parts, so it is joined before the text search.
        Assert.Contains("SELECT could not be parsed", string.Join(" ", error.Message));
        var statements = Statements(source);
        Assert.Equal(3, statements.Count);
        Assert.False(StatementOf<SqlSelect>(statements[0]).IsError);
        var broken = StatementOf<SqlSelect>(statements[1]);
        Assert.True(broken.IsError);
        // The broken statement stays in the tree as an SqlSelect marked IsError, and the error
        // points to that same node instance.
        Assert.Same(broken, error.Node);
        Assert.False(StatementOf<SqlSelect>(statements[2]).IsError);

        // AssertWritesBack is not used here because the re-parse would hit the same error. Only
        // the token text is compared.
        Assert.Equal(Squash(sql), Squash(Print(source.Root)));
    }

    [Fact]
    public void EmittedOperatorHoldsItsSpelling()
    {
        // An operator made by the emitter carries the operator's text, as a parsed one does, so it prints as "+".
        var plus = TdsEmit.Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Plus);
        Assert.Equal("+", plus.Text);
    }
}
