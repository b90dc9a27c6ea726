// Tests of the Snowflake dialect as the program runs it: 166's SfLoaderProvider hands out 070's SfsParser
// as the loader of Snowflake sources (IRepoLoader.Load, called by the repository); SfsParser cuts the
// script into statements and nests 106's SfParser on each. The trees are 137's script nodes around 058's
// (and 056's) SQL nodes, written back by the language services' pretty printer. And 109's JavaScript
// AST, which the converters build JavaScript procedure bodies with (JSEmit) and print (JSPrettyPrinter).
using System.Globalization;
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Script.Ast;
using Miberia.SnowFlake.Script.Parser;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.JavaScript.AST;
using Zenletia.JavaScript.Tools.PrettyPrinter;

namespace SnowflakeSql.Tests;

/// <summary>
/// Parses Snowflake SQL through the dialect's repository loader, asserts the shape of the resulting
/// tree, then prints it and reads it back. The JavaScript tests instead build trees with JSEmit and
/// compare the printer's exact text.
/// </summary>
public class SnowflakeSqlTests
{
    /// <summary>Loads <paramref name="sql"/> from a file the way the repository does, through the dialect's loader.</summary>
    private static SfsSource Load(string sql)
    {
        // The loader reads by path, so the SQL goes to a temp file; a GUID name keeps tests that
        // run in parallel from sharing one file.
        var path = Path.Combine(Path.GetTempPath(), $"sf-{Guid.NewGuid():N}.sql");
        File.WriteAllText(path, sql);
        try
        {
            // The parser is driven through its IRepoLoader interface, the same entry point the
            // repository calls.
            IRepoLoader loader = new SfsParser(null);
            // Only the file-system source store is supplied; the other context arguments are null.
            var context = new LoadContext(null, null, FileSystemItemSourceStore.Instance, null);
            // Load returning false fails the test at once; parse errors do not make it return
            // false, as the syntax-error test shows, so they are checked separately through
            // Errors.
            Assert.True(loader.Load(path, in context, out var result));
            return Assert.IsType<SfsSource>(result.Item);
        }
        finally
        {
            // The file is removed even when an assertion throws; the returned source has already
            // been built.
            File.Delete(path);
        }
    }

    private static List<SfsStatWithTermination> Statements(AstSource source)
    {
        // Every top-level statement must come wrapped with its terminator; any other node type
        // fails the test here.
        var unit = Assert.IsType<SfsUnit>(source.Root);
        return unit.Stats.Select(s => Assert.IsType<SfsStatWithTermination>(s)).ToList();
    }

    /// <summary>
    /// The services expose the printer through a general type, so it is cast to PrettyPrinter to
    /// reach Print.
    /// </summary>
    private static string Print(IAst node) => ((PrettyPrinter)node.Services.PrettyPrinter).Print(node);

    /// <summary>
    /// Drops all whitespace, so comparisons ignore layout the printer changes: "SELECT a , b" and
    /// "SELECT a,b" both become "SELECTa,b".
    /// </summary>
    private static string Squash(string text) => Regex.Replace(text, @"\s+", string.Empty);

    /// <summary>The text written back holds every token of the input, and reads back into the same tree.</summary>
    private static void AssertWritesBack(AstSource source, string sql)
    {
        // First check: the printed text carries the same tokens in the same order as the input,
        // ignoring spacing.
        var printed = Print(source.Root);
        Assert.Equal(Squash(sql), Squash(printed));
        // Second check: the printed text goes through the same temp-file loader and must parse
        // cleanly and compare equal by SEquals.
        var again = Load(printed);
        Assert.Empty(again.Errors);
        Assert.True(source.Root.SEquals(again.Root), "the printed text does not read back into the same tree:\n" + printed);
    }

    [Fact]
    public void CreateOrReplaceTableBuildsColumnsWithSnowflakeTypes()
    {
        // Covers NUMBER with precision and scale, NOT NULL, DEFAULT and the VARIANT type in one
        // column list.
        const string sql = "CREATE OR REPLACE TABLE t1 (id NUMBER(38,0) NOT NULL, name VARCHAR(20) DEFAULT 'x', v VARIANT);";
        var source = Load(sql);

        Assert.Empty(source.Errors);
        var statement = Assert.Single(Statements(source));
        Assert.Equal(";", statement.Semicolon.Value.Text);
        var create = Assert.IsType<SqlCreateTable>(statement.Stat);
        // OR REPLACE is found under TableStart by a descendant search, not as a direct field.
        Assert.Single(create.TableStart.Descendants().OfType<SqlOrReplace>());
        Assert.Equal("t1", create.TableName.GetName(NameFormat.Simple));
        var columns = Assert.Single(create.Descendants().OfType<SqlTableElementList>())
            .TableElements.Select(e => Assert.IsType<SqlColumnDefinition>(e)).ToList();
        Assert.Equal(new[] { "id", "name", "v" }, columns.Select(c => c.ColumnName.GetName(NameFormat.Simple)));
        var number = Assert.Single(columns[0].Descendants().OfType<SfNumberType>());
        // NUMBER(38,0) yields two precision literals, 38 and 0.
        Assert.Equal(2, number.Descendants().OfType<SqlLiteralPrecision>().Count());
        // NOT NULL is expected as a SqlNullColumnConstraint; Contains allows other options on the
        // column.
        Assert.Contains(columns[0].ColumnOptions, o => o is SqlNullColumnConstraint);
        Assert.Single(columns[1].ColumnOptions.OfType<SqlDefaultColumnConstraint>());
        Assert.Single(columns[2].Descendants().OfType<SqlVariantType>());

        AssertWritesBack(source, sql);
    }

    [Fact]
    public void SelectWithLateralFlattenAndQualifyBuildsTheQueryTree()
    {
        // Combines a comma join with LATERAL FLATTEN using a named argument, and a QUALIFY filter
        // on a window function.
        const string sql = "SELECT t.id, f.value FROM t, LATERAL FLATTEN(input => t.v) f "
            + "QUALIFY ROW_NUMBER() OVER (PARTITION BY t.id ORDER BY t.ts DESC) = 1;";
        var source = Load(sql);

        Assert.Empty(source.Errors);
        var select = Assert.IsType<SqlSelect>(Assert.Single(Statements(source)).Stat);
        Assert.Equal(2, select.SelectBody.Columns.Count);
        // Both t.id and f.value are expected as qualified-name expressions.
        Assert.All(select.SelectBody.Columns, c => Assert.IsType<SqlQualifiedNameExpr>(c));

        var clauses = select.SelectBody.SelectBodyClauses.ToList();
        // Exactly two clauses, FROM and QUALIFY; the comma join and the lateral factor therefore
        // sit inside the FROM clause.
        Assert.Equal(2, clauses.Count);
        var from = Assert.IsType<SqlFromClause>(clauses[0]);
        var lateral = Assert.Single(from.Descendants().OfType<SqlLateralTableFactor>());
        var flatten = Assert.Single(lateral.Descendants().OfType<SqlTableValuedFunctionCall>());
        Assert.Equal("FLATTEN", flatten.Name.GetName(NameFormat.Simple));
        var input = Assert.Single(flatten.ArgumentList.Descendants().OfType<SqlNamedArgument>());
        Assert.Equal("input", input.ParameterName.GetName(NameFormat.Simple));
        // The named-argument arrow is kept as its own token text.
        Assert.Equal("=>", input.NamedAnnotation.Text);
        // The alias f is reached as the single SqlIdent under the correlation name.
        Assert.Equal("f", Assert.Single(lateral.Descendants().OfType<SqlAsCorrelationName>()).Descendants().OfType<SqlIdent>().Single().Text);

        var qualify = Assert.IsType<SqlQualify>(clauses[1]);
        // "ROW_NUMBER() OVER (...) = 1" is expected as an equality whose left side holds the
        // window.
        var condition = Assert.IsType<SqlEql>(qualify.BooleanExpression);
        var window = Assert.Single(condition.Descendants().OfType<SqlOverExpression>());
        Assert.Single(window.Descendants().OfType<SqlWindowPartitionClause>());
        Assert.Single(window.Descendants().OfType<SqlOrderBy>());

        AssertWritesBack(source, sql);
    }

    [Fact]
    public void ScriptingProcedureBuildsDeclareBlockAndExceptionHandler()
    {
        // The $$-quoted body holds DECLARE, an assignment, RETURN and an EXCEPTION handler; the
        // test expects it parsed as script nodes rather than kept as one string.
        const string sql = "CREATE OR REPLACE PROCEDURE p() RETURNS VARCHAR LANGUAGE SQL AS\n$$\nDECLARE\n  x INTEGER DEFAULT 0;\n"
            + "BEGIN\n  x := x + 1;\n  RETURN x;\nEXCEPTION\n  WHEN OTHER THEN\n    RETURN 'err';\nEND;\n$$;";
        var source = Load(sql);

        Assert.Empty(source.Errors);
        var procedure = Assert.IsType<SfCreateProcedure>(Assert.Single(Statements(source)).Stat);
        Assert.Equal("p", procedure.SchemaQualifiedRoutineName.GetName(NameFormat.Simple));
        var body = Assert.Single(procedure.Descendants().OfType<SfDoubleDollarSignBody>());
        // The body has a single statement, the BEGIN...END block wrapped in SfStat;
        // ChildNodes().First() unwraps it.
        var block = Assert.IsType<SfCompoundStat>(Assert.IsType<SfStat>(Assert.Single(body.Stats)).ChildNodes().First());

        var declare = block.DeclareSection.Value;
        var variable = Assert.Single(declare.Descendants().OfType<SqlLocalVariableDeclare>());
        Assert.Equal("x", Assert.Single(variable.Descendants().OfType<SqlIdent>()).Text);

        // Each block statement is unwrapped the same way, giving "x := x + 1" and "RETURN x".
        var statements = block.Statements.Select(s => Assert.IsType<SfStat>(s).ChildNodes().First()).ToList();
        Assert.Equal(2, statements.Count);
        var assign = Assert.IsType<SfAssignStat>(statements[0]);
        Assert.Equal(":=", assign.ColonAssign.Text);
        Assert.IsType<SqlPlus>(assign.Expr);
        Assert.IsType<SqlReturnStatement>(statements[1]);

        var handler = Assert.Single(block.Exception.Value.Descendants().OfType<SqlExceptionHandler>());
        // The WHEN condition OTHER is found as the single Atom among the condition's descendants.
        Assert.Equal("OTHER", Assert.Single(handler.Condition.SelectMany(c => c.Descendants()).OfType<Atom>()).Text);
        Assert.IsType<SqlReturnStatement>(Assert.IsType<SfStat>(Assert.Single(handler.Statements)).ChildNodes().First());

        AssertWritesBack(source, sql);
    }

    [Fact]
    public void QuotedNameEndingInEscapedBackslashEndsAtItsClosingQuote()
    {
        // As SQL this reads SELECT "a\\" AS x, "b" AS y FROM t1; one clean statement means the
        // quote after the doubled backslash closed the first name.
        const string sql = "SELECT \"a\\\\\" AS x, \"b\" AS y FROM t1;";
        var source = Load(sql);

        Assert.Empty(source.Errors);
        Assert.Single(Statements(source));
        AssertWritesBack(source, sql);
    }

    [Fact]
    public void StatementWithSyntaxErrorIsReportedAndTheNextOneStillParses()
    {
        // The trailing comma leaves an empty select item. FROM starts at column 11: "SELECT" fills
        // columns 1 to 6, then a space, "a", ",", and a space fill 7 to 10.
        const string sql = "SELECT a, FROM t;\nCREATE TABLE t2 (c INT);";
        var source = Load(sql);

        var error = Assert.Single(source.Errors);
        Assert.Equal(1, error.Line);
        Assert.Equal(11, error.Column);
        Assert.Contains("Select List", error.Text);
        Assert.Contains("FAILED TOKEN: 'FROM' at line 1, column 11", error.Text);

        var statements = Statements(source);
        Assert.Equal(2, statements.Count);
        var select = Assert.IsType<SqlSelect>(statements[0].Stat);
        // The broken select item becomes an error node holding the tokens it took up, FROM and t.
        var bad = Assert.Single(select.SelectBody.Columns, c => c.IsError);
        Assert.Equal(new[] { "FROM", "t" }, bad.ErrorText.Select(a => a.Text));
        Assert.IsType<SqlCreateTable>(statements[1].Stat);
        // Recovery happens at the semicolon, so the second statement parses without error.
        Assert.False(statements[1].Stat.IsError);

        // Only the token check is used here, because AssertWritesBack would also require the
        // reparsed text to have no errors.
        Assert.Equal(Squash(sql), Squash(Print(source.Root)));
    }

    [Fact]
    public void JavaScriptProcedureBodyIsBuiltAndPrinted()
    {
        var js = JSEmit.Instance;
        var sqlText = js.NameValuePropertyAssignment("sqlText", js.Literal("SELECT COUNT(*) FROM t", QuoteType.DoubleQuote));
        var execute = js.Call(js.Dot(js.Id("snowflake"), "execute"), js.ObjectLiteral(sqlText));
        var resultSet = js.VarStat(js.VarDeclarator("rs", execute));
        var hasRow = js.Call(js.Dot(js.Id("rs"), "next"));
        var firstColumn = js.Call(js.Dot(js.Id("rs"), "getColumnValue"), js.Literal(1));
        // Builds the body var rs = snowflake.execute({sqlText: ...}); if (rs.next()) return
        // rs.getColumnValue(1); return null;
        var body = js.Block(resultSet, js.If(hasRow, js.Block(js.Return(firstColumn))), js.Return(js.Null()));

        // Three statements: the var declaration, the if, and the final return.
        Assert.Equal(3, body.Stats.Count);
        // The expected text fixes the printer's layout: a newline after each statement inside
        // braces and no space after "if".
        Assert.Equal(
            "{ var rs = snowflake.execute({ sqlText : \"SELECT COUNT(*) FROM t\" });\nif(rs.next()) { return rs.getColumnValue(1);\n} return null;\n}",
            JSPrettyPrinter.Instance.Print(body));
    }

    [Fact]
    public void JavaScriptFunctionBodyStartingWithAKeywordPrefixIsKeptAsItsBody()
    {
        const string sql = "CREATE OR REPLACE FUNCTION f(X FLOAT) RETURNS FLOAT LANGUAGE JAVASCRIPT AS $$\nselectedValue = X * 2;\nreturn selectedValue;\n$$;";
        var source = Load(sql);

        Assert.Empty(source.Errors);
        var function = Assert.IsType<SfCreateFunction>(Assert.Single(Statements(source)).Stat);
        Assert.Single(function.Descendants().OfType<SfRoutineBody>());
        AssertWritesBack(source, sql);
    }

    [Fact]
    public void ArrowFunctionIsParenthesizedWhenAMemberOfItIsCalled()
    {
        var js = JSEmit.Instance;
        // The cast to Choice selects an expression body for the arrow instead of a block.
        var arrow = js.ArrowFunction(js.ArgList(js.Id("x")), (Choice<JSExpr, JSBlock>)js.Id("x"));

        // Without parentheses, JavaScript would read ".call" as part of the arrow's body x, not as
        // a call on the function.
        Assert.Equal("((x) => x).call(null, 1)", JSPrettyPrinter.Instance.Print(js.Call(js.Dot(arrow, "call"), js.Null(), js.Literal(1))));
    }

    [Fact]
    public void NegativeNumbersArePrintedWithAnAsciiMinusUnderAnyCulture()
    {
        // The culture is saved and restored in finally, so later code on this thread keeps the
        // original one.
        var culture = CultureInfo.CurrentCulture;
        try
        {
            // Swedish writes a negative number with U+2212, which is no minus sign in JavaScript.
            CultureInfo.CurrentCulture = new CultureInfo("sv-SE");
            Assert.Equal("-5", JSPrettyPrinter.Instance.Print(JSEmit.Instance.Literal(-5)));
            // Property-name numbers are held to the same ASCII minus as printed literals.
            Assert.Equal("-5", PropertyNameValue.Number(-5).Text);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void MaskingPolicyBodyBuiltByTheEmitterPrintsItsArrow()
    {
        // The policy body is the argument list, the return type and the expression after "->".
        var source = Load("CREATE MASKING POLICY p AS (val STRING) RETURNS STRING -> val;");
        Assert.Empty(source.Errors);
        var parsed = Assert.Single(source.Root.Descendants().OfType<SfMaskingPolicyBody>());

        // The parsed parts are rebuilt through the emitter, so the printer works on an
        // emitter-built node rather than the parser's output.
        var built = SfEmit.Instance.MaskingPolicyBody(parsed.ArgTypeToMask, parsed.ExprOnArgName, parsed.NameDataType);

        // Squashed, "(val STRING) RETURNS STRING -> val" becomes this string; it fails if the
        // printer leaves out "->".
        Assert.Equal("(valSTRING)RETURNSSTRING->val", Squash(Print(built)));
    }
}
