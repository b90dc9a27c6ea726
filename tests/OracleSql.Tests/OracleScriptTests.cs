// Tests of the Oracle grammar stack as the program runs it: an Oracle script is loaded through 126's
// ScriptParser (what 186's OraLoaderProvider hands out as the Oracle loader), which reads the SQL*Plus
// commands itself and nests 147's OraParser on each SQL statement and PL/SQL unit; the trees are 161's and
// 003's nodes, written back by their pretty printer.
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Script.Ast;
using Miberia.Ora.Script.Parser;
using Miberia.Ora.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.PrettyPrinter;

namespace OracleSql.Tests;

public class OracleScriptTests
{
    /// <summary>
    /// Parses the script as the loader does, under the fixed name "script.sql" and with no
    /// cancellation. It only asserts that a source comes back, so syntax errors stay in
    /// source.Errors for each test to check.
    /// </summary>
    private static AstSource ParseScript(string sql)
    {
        var parser = new ScriptParser(null, false);
        var source = parser.Parse("script.sql", sql, CancellationToken.None);
        Assert.NotNull(source);
        return source;
    }

    /// <summary>
    /// A root of any other type fails the test here. The list keeps SQL*Plus commands, statements
    /// and empty statements in script order, so tests can index it by position.
    /// </summary>
    private static List<IScriptStat> Statements(AstSource source)
        => Assert.IsType<OrasUnit>(source.Root).Stats.ToList();

    /// <summary>
    /// Unwraps the termination wrapper and checks the inner node's type in one step. SQL*Plus
    /// commands such as SET and PROMPT come back wrapped the same way as SQL statements.
    /// </summary>
    private static T StatementOf<T>(IScriptStat stat)
        => Assert.IsType<T>(Assert.IsType<OrasStatWithTermination>(stat).Stat);

    /// <summary>
    /// The printer is reached through the node's own Services, so each node is printed by the
    /// printer of the grammar that built it. The cast to the concrete PrettyPrinter is needed to
    /// call Print.
    /// </summary>
    private static string Print(IAst node) => ((PrettyPrinter)node.Services.PrettyPrinter).Print(node);

    /// <summary>
    /// Removes every run of whitespace, so comparisons check the tokens and their order but not the
    /// layout. For example, "SELECT a\n  FROM t" and "SELECT a FROM t" both become "SELECTaFROMt".
    /// </summary>
    private static string Squash(string text) => Regex.Replace(text, @"\s+", string.Empty);

    /// <summary>
    /// The joined errors become the failure message, so a failing test shows every parse error, one
    /// per line, rather than only a count.
    /// </summary>
    private static void AssertNoErrors(AstSource source)
        => Assert.True(source.Errors.Count == 0, string.Join(Environment.NewLine, source.Errors));

    /// <summary>The text written back holds every token of the input, and reads back into the same tree.</summary>
    private static void AssertWritesBack(AstSource source, string sql)
    {
        var printed = Print(source.Root);
        // Equal squashed text shows that no token was dropped, added or moved by the printer.
        Assert.Equal(Squash(sql), Squash(printed));
        // Reparsing the printed text shows that the printer emits text the same grammar accepts
        // without errors.
        var again = ParseScript(printed);
        AssertNoErrors(again);
        // Token equality alone cannot show that tokens are grouped the same way. Comparing the two
        // roots with SEquals catches a printed text that reads back into a different tree.
        Assert.True(source.Root.SEquals(again.Root), "the printed text does not read back into the same tree:\n" + printed);
    }

    [Fact]
    public void PackageSpecAndBodyWithCursorLoopAndExceptionBlock()
    {
        // Each PL/SQL unit is closed by a line holding only a slash. The semicolons inside the
        // package do not end the unit.
        const string sql = """
            CREATE OR REPLACE PACKAGE emp_pkg AS
              PROCEDURE raise_all(p_pct IN NUMBER);
            END emp_pkg;
            /
            CREATE OR REPLACE PACKAGE BODY emp_pkg AS
              PROCEDURE raise_all(p_pct IN NUMBER) IS
                CURSOR c_emp IS SELECT empno, sal FROM emp;
              BEGIN
                FOR r IN c_emp LOOP
                  UPDATE emp SET sal = r.sal * (1 + p_pct / 100) WHERE empno = r.empno;
                END LOOP;
                COMMIT;
              EXCEPTION
                WHEN NO_DATA_FOUND THEN
                  NULL;
                WHEN OTHERS THEN
                  ROLLBACK;
                  RAISE;
              END raise_all;
            END emp_pkg;
            /
            """;
        var source = ParseScript(sql);

        AssertNoErrors(source);
        var statements = Statements(source);
        // Four entries: the spec, its slash line, the body and its slash line. Each slash comes
        // out as its own empty statement after the unit it closes.
        Assert.Equal(4, statements.Count);
        var spec = StatementOf<OraCreatePackage>(statements[0]);
        Assert.IsType<OrasEmptyStat>(statements[1]);
        var body = StatementOf<OraCreatePackageBody>(statements[2]);
        Assert.IsType<OrasEmptyStat>(statements[3]);

        // Descendants searches the whole subtree, so Assert.Single also proves that the spec holds
        // exactly one procedure declaration anywhere.
        var declaration = Assert.Single(spec.Descendants().OfType<OraPlProcedureDeclaration>());
        var heading = Assert.Single(declaration.Descendants().OfType<OraPlRoutineHeading>());
        // NameFormat.Simple gives the bare name "raise_all".
        Assert.Equal("raise_all", heading.Name.GetName(NameFormat.Simple));
        Assert.Single(heading.Descendants().OfType<OraPlParameterDeclaration>());

        // In the body the procedure has an IS and a block, so it is a definition node rather than
        // the declaration node found in the spec.
        var procedure = Assert.Single(body.Descendants().OfType<OraPlProcedureDefinition>());
        var cursor = Assert.Single(procedure.Descendants().OfType<OraPlCursorDefinition>());
        // The cursor's query is parsed into a full SqlSelect nested in the PL/SQL tree.
        Assert.Single(cursor.Descendants().OfType<SqlSelect>());
        var loop = Assert.Single(procedure.Descendants().OfType<OraPlCursorForLoop>());
        Assert.Single(loop.Descendants().OfType<SqlUpdateStatement>());
        // The two WHEN branches, NO_DATA_FOUND and OTHERS, give two handlers in one section. Only
        // the OTHERS branch re-raises, so there is exactly one SqlRaise.
        var handlers = Assert.Single(procedure.Descendants().OfType<SqlExceptionHandlerSection>());
        Assert.Equal(2, handlers.Descendants().OfType<SqlExceptionHandler>().Count());
        Assert.Single(handlers.Descendants().OfType<SqlRaise>());

        AssertWritesBack(source, sql);
    }

    [Fact]
    public void CreateTableBuildsColumnsWithOracleTypes()
    {
        // empno carries NOT NULL and PRIMARY KEY, hiredate carries DEFAULT SYSDATE, and sal
        // carries NUMBER(7,2). These are what the checks on columns[0], [2] and [3] look for.
        const string sql = """
            CREATE TABLE emp (
              empno NUMBER(4) NOT NULL PRIMARY KEY,
              ename VARCHAR2(10),
              hiredate DATE DEFAULT SYSDATE,
              sal NUMBER(7,2)
            );
            """;
        var source = ParseScript(sql);

        AssertNoErrors(source);
        // The statement is the generic SqlCreateTable node. The Oracle-specific relational body,
        // OraRelationalTable, sits beneath it.
        var create = StatementOf<SqlCreateTable>(Assert.Single(Statements(source)));
        Assert.Equal("emp", create.TableName.GetName(NameFormat.Simple));
        var table = Assert.Single(create.Descendants().OfType<OraRelationalTable>());
        var columns = table.Descendants().OfType<SqlColumnDefinition>().ToList();
        // The columns come back in the order they were written.
        Assert.Equal(new[] { "empno", "ename", "hiredate", "sal" }, columns.Select(c => c.ColumnName.GetName(NameFormat.Simple)));
        Assert.Single(columns[0].Descendants().OfType<SqlPrimaryKey>());
        Assert.Single(columns[2].Descendants().OfType<SqlDefaultColumnConstraint>());
        // Only sal is checked for a size node, although NUMBER(4) and VARCHAR2(10) also carry a
        // size in the text.
        Assert.Single(columns[3].Descendants().OfType<SqlDataTypeSize>());

        AssertWritesBack(source, sql);
    }

    [Fact]
    public void ViewAliasWithSeveralInlineConstraints()
    {
        // The empno alias carries two inline constraints, UNIQUE and PRIMARY KEY, and each is
        // followed by RELY DISABLE NOVALIDATE. The ename alias has none.
        const string sql = "CREATE VIEW emp_v (empno UNIQUE RELY DISABLE NOVALIDATE PRIMARY KEY RELY DISABLE NOVALIDATE, ename) AS SELECT empno, ename FROM emp;";
        var source = ParseScript(sql);

        AssertNoErrors(source);
        var view = StatementOf<SqlCreateView>(Assert.Single(Statements(source)));
        // Takes the first alias with inline constraints, the one written for empno.
        var alias = view.Descendants().OfType<OraViewAliasInlineConstraint>().First();
        var constraints = Assert.Single(alias.Descendants().OfType<OraColumnConstraintSequence>());
        // Two constraints in one sequence: the state words after UNIQUE do not end the sequence
        // before PRIMARY KEY.
        Assert.Equal(2, constraints.Descendants().OfType<OraColumnInlineConstraint>().Count());

        AssertWritesBack(source, sql);
    }

    [Fact]
    public void SelectWithConnectByAndOuterJoinOperator()
    {
        // Uses Oracle-only syntax: a comma join, the (+) outer-join marker, START WITH with
        // CONNECT BY PRIOR, and the LEVEL pseudocolumn.
        const string sql = """
            SELECT e.ename, d.dname, LEVEL
            FROM emp e, dept d
            WHERE e.deptno = d.deptno(+)
            START WITH e.mgr IS NULL
            CONNECT BY PRIOR e.empno = e.mgr;
            """;
        var source = ParseScript(sql);

        AssertNoErrors(source);
        var select = StatementOf<SqlSelect>(Assert.Single(Statements(source)));
        // The two references are the table references emp e and dept d.
        Assert.Equal(2, select.Descendants().OfType<OraNameObjectReference>().Count());
        var where = Assert.Single(select.Descendants().OfType<SqlWhereClause>());
        // The (+) after d.deptno is read as an outer-join expression inside the WHERE clause.
        Assert.Single(where.Descendants().OfType<SqlExprOuterJoin>());
        // START WITH and CONNECT BY are grouped under one hierarchical clause. CONNECT BY gets an
        // Oracle node, while START WITH uses the generic node.
        var hierarchy = Assert.Single(select.Descendants().OfType<SqlHierarchicalQueryClause>());
        Assert.Single(hierarchy.Descendants().OfType<SqlStartWith>());
        var connectBy = Assert.Single(hierarchy.Descendants().OfType<OraConnectBy>());
        Assert.Single(connectBy.Descendants().OfType<SqlPrior>());

        AssertWritesBack(source, sql);
    }

    [Fact]
    public void SqlPlusScriptReadsCommandsAndNestsStatements()
    {
        // None of these lines ends with a slash, and only the SELECT has a semicolon. The other
        // commands end at the line break.
        var lines = new[]
        {
            "SET SERVEROUTPUT ON",
            "PROMPT Creating the report",
            "SPOOL report.log",
            "REM the main query",
            "SELECT COUNT(*) FROM emp;",
            "SPOOL OFF",
            "@other_script.sql",
        };
        var source = ParseScript(string.Join("\n", lines));

        AssertNoErrors(source);
        var statements = Statements(source);
        // One statement per line, which proves that each SQL*Plus command ends at its line break.
        Assert.Equal(lines.Length, statements.Count);
        StatementOf<OrasSet>(statements[0]);
        // PROMPT keeps the rest of its line as one argument text, spaces included.
        Assert.Equal("Creating the report", StatementOf<OrasPrompt>(statements[1]).Arguments.Text);
        // The spool file name is a node rather than a string, so it is printed to get its text.
        Assert.Equal("report.log", Print(StatementOf<OrasSpool>(statements[2]).FileName.Value));
        // REM yields a list of arguments, and here the single argument holds the whole remark.
        Assert.Equal("the main query", Assert.Single(StatementOf<OrasRemark>(statements[3]).Arguments).Text);
        // COUNT(*) is the only function call in the query.
        Assert.Single(StatementOf<SqlSelect>(statements[4]).Descendants().OfType<SqlFunctionExpr>());
        // SPOOL OFF fills SpoolOption, while SPOOL report.log fills FileName instead.
        Assert.True(StatementOf<OrasSpool>(statements[5]).SpoolOption.HasValue);
        // The @ line is read as a START command, with the file name as its single argument.
        var start = StatementOf<OrasStart>(statements[6]);
        Assert.Equal("other_script.sql", Assert.Single(start.Arguments).Text);

        // The printer writes each command back (without the script's line breaks, which the printer
        // of the first commit has no layout for).
        for (int i = 0; i < lines.Length; i++)
            Assert.Equal(Squash(lines[i]), Squash(Print(statements[i])));
    }

    [Fact]
    public void SyntaxErrorIsReportedAndTheTextKept()
    {
        const string sql = "SELECT FROM WHERE;\nSELECT 1 FROM dual;";
        var source = ParseScript(sql);

        // There is exactly one error: after the broken statement, parsing goes on and reads the
        // second statement cleanly.
        var error = Assert.Single(source.Errors);
        Assert.Equal(1, error.Line);
        Assert.Contains("SELECT could not be parsed", error.Text);
        // "SELECT " is seven characters long, so FROM begins at column 8. This shows that columns
        // count from 1.
        Assert.Contains("FAILED TOKEN: 'FROM' at line 1, column 8", error.Text);
        var statements = Statements(source);
        // The failed statement still takes its place in the list, so there are two statements.
        Assert.Equal(2, statements.Count);
        // The 1 in the valid second statement is its only literal.
        Assert.Single(StatementOf<SqlSelect>(statements[1]).Descendants().OfType<SqlLiteral>());
        // Even with the error, printing the root gives back every token of the input, including
        // the text that failed.
        Assert.Equal(Squash(sql), Squash(Print(source.Root)));
    }

    [Fact]
    public void IsJsonKeepsStrictKeywordAsWritten()
    {
        // A block comment sits between JSON and the lowercase "strict". Squashing keeps the
        // comment text, so the round trip checks that both the comment and the keyword's spelling
        // survive.
        const string sql = "SELECT a FROM t WHERE b IS JSON /* mode */ strict;";
        var source = ParseScript(sql);

        AssertNoErrors(source);
        var select = StatementOf<SqlSelect>(Assert.Single(Statements(source)));
        Assert.Single(select.Descendants().OfType<OraIsJsonExpr>());

        AssertWritesBack(source, sql);
    }

    [Fact]
    public void AlterSessionParallelWithoutDegree()
    {
        // PARALLEL DML is written with no degree after it.
        const string sql = "ALTER SESSION ENABLE PARALLEL DML;";
        var source = ParseScript(sql);

        AssertNoErrors(source);
        // The search starts from the root, so the node is found without unwrapping the statement.
        Assert.Single(source.Root.Descendants().OfType<OraAlterSessionParallel>());

        AssertWritesBack(source, sql);
    }

    [Fact]
    public void MultiplicationChainLeavesModForTheAlias()
    {
        // "mod" follows a * b, and the test expects it to be taken as the column alias, since FROM
        // follows it rather than an operand.
        const string sql = "SELECT a * b mod FROM t;";
        var source = ParseScript(sql);

        AssertNoErrors(source);
        // Only the statement type is checked here; the SEquals round trip pins down the rest of
        // the tree.
        StatementOf<SqlSelect>(Assert.Single(Statements(source)));

        AssertWritesBack(source, sql);
    }
}
