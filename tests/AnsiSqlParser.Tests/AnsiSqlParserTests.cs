// Tests of the ANSI SQL parser (136 SqlParser) as the program runs it: an ANSI script is loaded through
// 124's AnsisParser (what the "Ansi" loader provider hands out, called as IScriptParser.Parse by the SQL
// loader or as IRepoLoader.Load by the repository), which cuts the script into statements and nests
// SqlParser on each; 023's ETL translators call SqlParser.ParseStat directly.
using System.Text.RegularExpressions;
using Miberia.Ansi.Script.Ast;
using Miberia.Ansi.Script.Parser;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.Tools.PrettyPrinter;

namespace AnsiSqlParser.Tests;

/// <summary>
/// Parses ANSI scripts the way the loader does, then checks tree shapes, error reports and
/// recovery, comments, and that the printed text parses back unchanged.
/// </summary>
public class AnsiSqlParserTests
{
    /// <summary>
    /// The name is fixed as script.sql. Parse errors stay in source.Errors for each test to check,
    /// and only a null source fails here.
    /// </summary>
    private static AstSource ParseScript(string sql)
    {
        IScriptParser parser = new AnsisParser(null, false);
        var source = parser.Parse("script.sql", sql, CancellationToken.None);
        Assert.NotNull(source);
        return source;
    }

    /// <summary>
    /// The root must be an AnsisUnit, and every statement in it must be wrapped with its
    /// termination; otherwise the assertion fails the test.
    /// </summary>
    private static List<AnsisStatWithTermination> Statements(AstSource source)
    {
        var unit = Assert.IsType<AnsisUnit>(source.Root);
        return unit.Stats.Select(s => Assert.IsType<AnsisStatWithTermination>(s)).ToList();
    }

    /// <summary>
    /// The node's own services supply the printer, so the output is the text the SQL printer writes
    /// for that tree.
    /// </summary>
    private static string Print(IAst node) => ((PrettyPrinter)node.Services.PrettyPrinter).Print(node);

    /// <summary>
    /// All whitespace is removed so that only tokens are compared. For example, "DECIMAL(10, 2)"
    /// and "DECIMAL(10,2)" squash to the same text.
    /// </summary>
    private static string Squash(string text) => Regex.Replace(text, @"\s+", string.Empty);

    /// <summary>The text written back holds every token of the input, and reads back into the same tree.</summary>
    private static void AssertWritesBack(AstSource source, string sql)
    {
        var printed = Print(source.Root);
        Assert.Equal(Squash(sql), Squash(printed));
        // The printed text is parsed again and compared structurally with SEquals, so layout
        // changes pass but a change in tree shape fails.
        var again = ParseScript(printed);
        Assert.Empty(again.Errors);
        Assert.True(source.Root.SEquals(again.Root), "the printed text does not read back into the same tree:\n" + printed);
    }

    [Fact]
    public void SelectWithJoinsAndSubqueryBuildsTheQueryTree()
    {
        const string sql = "SELECT a.x, b.y FROM t1 a INNER JOIN t2 b ON a.id = b.id "
            + "LEFT JOIN (SELECT id FROM t3 WHERE z > 1) c ON c.id = a.id;";
        var source = ParseScript(sql);

        Assert.Empty(source.Errors);
        var statement = Assert.Single(Statements(source));
        Assert.True(statement.HasTerminationToken());
        var select = Assert.IsType<SqlSelect>(statement.Stat);
        Assert.Equal(2, select.SelectBody.Columns.Count);
        Assert.All(select.SelectBody.Columns, c => Assert.IsType<SqlQualifiedNameExpr>(c));

        // The whole statement has a single FROM clause, which holds one table: the outermost join.
        var from = Assert.IsType<SqlFromClause>(Assert.Single(select.SelectBody.SelectBodyClauses));
        // (t1 a INNER JOIN t2 b ...) LEFT JOIN (subquery) c ...: the joins nest to the left.
        var outer = Assert.IsType<SqlJoinedTable>(Assert.Single(from.Tables));
        // The INNER JOIN is the left table reference of the LEFT JOIN, which shows the left
        // nesting.
        var inner = Assert.IsType<SqlJoinedTable>(outer.TableReference);
        var innerJoin = Assert.IsType<SqlNaturalQualifiedJoin>(inner.Join);
        Assert.IsType<SqlInner>(innerJoin.Type.Value);
        var leftJoin = Assert.IsType<SqlNaturalQualifiedJoin>(outer.Join);
        Assert.IsType<SqlJoinTypeOuter>(leftJoin.Type.Value);
        Assert.IsType<SqlOnCondition>(leftJoin.Specification.Value);

        // Descendants is searched because the depth at which the derived table sits under the join
        // is not fixed by the test.
        var derived = Assert.Single(leftJoin.Descendants().OfType<SqlDerivedTableFactor>());
        var subquery = Assert.IsType<SqlSubQuery>(derived.DerivedTable);
        var inside = Assert.Single(subquery.Descendants().OfType<SqlSelect>());
        Assert.Single(inside.SelectBody.SelectBodyClauses.OfType<SqlWhereClause>());

        AssertWritesBack(source, sql);
    }

    [Fact]
    public void CreateTableBuildsColumnsWithTypesAndConstraints()
    {
        const string sql = "CREATE TABLE t1 (id INTEGER NOT NULL PRIMARY KEY, name VARCHAR(20) DEFAULT 'x', amount DECIMAL(10,2));";
        var source = ParseScript(sql);

        Assert.Empty(source.Errors);
        var create = Assert.IsType<SqlCreateTable>(Assert.Single(Statements(source)).Stat);
        Assert.Equal("t1", create.TableName.GetName(NameFormat.Simple));
        var elements = Assert.Single(create.Descendants().OfType<SqlTableElementList>());
        var columns = elements.TableElements.Select(e => Assert.IsType<SqlColumnDefinition>(e)).ToList();
        Assert.Equal(new[] { "id", "name", "amount" }, columns.Select(c => c.ColumnName.GetName(NameFormat.Simple)));

        // NOT NULL comes out as a null column constraint, and PRIMARY KEY sits inside a unique
        // column constraint.
        Assert.Contains(columns[0].ColumnOptions, o => o is SqlNullColumnConstraint);
        Assert.Single(columns[0].ColumnOptions.OfType<SqlUniqueColumnConstraint>().SelectMany(u => u.Descendants().OfType<SqlPrimaryKey>()));
        Assert.Single(columns[1].ColumnOptions.OfType<SqlDefaultColumnConstraint>());
        var size = Assert.Single(columns[2].Descendants().OfType<SqlDataTypeSize>());
        // DECIMAL(10,2) gives one size node holding two literal precisions, 10 and 2.
        Assert.Equal(2, size.Descendants().OfType<SqlLiteralPrecision>().Count());

        AssertWritesBack(source, sql);
    }

    [Fact]
    public void InsertBuildsTargetColumnsAndRows()
    {
        const string sql = "INSERT INTO t1 (id, name) VALUES (1, 'a'), (2, 'b');";
        var source = ParseScript(sql);

        Assert.Empty(source.Errors);
        var insert = Assert.IsType<SqlInsertStatement>(Assert.Single(Statements(source)).Stat);
        var body = Assert.IsType<SqlInsertIntoBody>(insert.Body);
        Assert.Equal("t1", Assert.Single(body.InsertionTarget.Descendants().OfType<SqlSimpleName>()).GetName(NameFormat.Simple));
        var values = Assert.Single(body.Descendants().OfType<SqlInsertValuesConstructor>());
        var columnList = Assert.Single(values.Descendants().OfType<SqlInsertColumnList>());
        Assert.Equal(2, columnList.Descendants().OfType<SqlSingleNameExpr>().Count());
        // ChildNodes takes only direct children, so only the two row parentheses are counted and
        // not the column list.
        var rows = values.ChildNodes().OfType<SqlParenthesizedExpr>().ToList();
        Assert.Equal(2, rows.Count);
        // Each row's quoted string, 'a' or 'b', is read as an SqlNlString node.
        Assert.All(rows, r => Assert.Single(r.Descendants().OfType<SqlNlString>()));

        AssertWritesBack(source, sql);
    }

    [Fact]
    public void StatementWithSyntaxErrorIsReportedAndTheNextOneStillParses()
    {
        // The middle statement lacks a select list. Each statement ends at its semicolon, so the
        // third one is parsed on its own.
        const string sql = "SELECT x FROM t;\nSELECT FROM WHERE;\nUPDATE t SET a = 1 WHERE b = 2;";
        var source = ParseScript(sql);

        var error = Assert.Single(source.Errors);
        Assert.Equal(2, error.Line);
        Assert.Equal(1, error.Column);
        Assert.Contains("FAILED TOKEN: 'FROM' at line 2, column 8", error.Text);

        var statements = Statements(source);
        // The bad statement still takes a slot in the list, so there are three statements and not
        // two.
        Assert.Equal(3, statements.Count);
        Assert.IsType<SqlSelect>(statements[0].Stat);
        // The bad statement stands in the tree as an error node holding its text.
        var bad = Assert.IsType<SqlSelect>(statements[1].Stat);
        Assert.True(bad.IsError);
        Assert.Equal(new[] { "SELECT", "FROM", "WHERE" }, bad.ErrorText.Select(a => a.Text));
        Assert.True(statements[1].HasTerminationToken());
        Assert.IsType<SqlUpdateStatement>(statements[2].Stat);
        Assert.False(statements[2].Stat.IsError);

        // Only the tokens are compared here, with no reparse, because the source holds an error;
        // even the error node's tokens are printed back.
        Assert.Equal(Squash(sql), Squash(Print(source.Root)));
    }

    [Fact]
    public void UnclosedParenthesisIsRecoveredUpToTheEndOfItsStatement()
    {
        // The parenthesis opened in VALUES is never closed. Recovery stops at the semicolon, so
        // the row becomes an error node holding (, 1, , and 2, and the SELECT after it still
        // parses.
        var source = ParseScript("INSERT INTO t1 VALUES (1, 2;\nSELECT 1;");

        var error = Assert.Single(source.Errors);
        Assert.Equal(25, error.Code);
        var statements = Statements(source);
        Assert.Equal(2, statements.Count);
        var row = Assert.Single(statements[0].Descendants().OfType<SqlParenthesizedExpr>());
        Assert.True(row.IsError);
        Assert.Equal(new[] { "(", "1", ",", "2" }, row.ErrorText.Select(a => a.Text));
        Assert.IsType<SqlSelect>(statements[1].Stat);
    }

    [Fact]
    public void ParseStatReportsTheErrorOnTheParser()
    {
        // Here SqlParser is used directly, without the script parser, as the ETL translators call
        // it.
        var parser = new SqlParser(null, null, false);
        const string sql = "SELECT a, FROM t";
        // The buffer covers the whole string, from offset 0 for sql.Length characters.
        var statement = parser.ParseStat(new Zenletia.Parsers.Coco.Buffers.StringBuffer(sql, 0, sql.Length), CancellationToken.None);

        var select = Assert.IsType<SqlSelect>(statement);
        var error = Assert.Single(parser.Errors);
        Assert.Equal(1, error.Line);
        // Column 11 is where FROM begins in "SELECT a, FROM t": SELECT fills columns 1 to 6, a is
        // 8, the comma is 9, and the space is 10.
        Assert.Equal(11, error.Column);
        Assert.Contains("Select List", error.Text);
        // There is no source here, so errors go to parser.Errors, while the returned select still
        // has an error column in its list.
        Assert.Contains(select.SelectBody.Columns, c => c.IsError);
    }

    [Fact]
    public void CommentsStayOnTheirTokensAndArePrintedBack()
    {
        const string sql = "/* head */ SELECT x -- trailing\nFROM t; -- end";
        var source = ParseScript(sql);

        Assert.Empty(source.Errors);
        var statement = Assert.Single(Statements(source));
        var select = Assert.IsType<SqlSelect>(statement.Stat);
        // A comment is attached to a nearby token: the block comment goes above SELECT, the line
        // comment after x goes above FROM on the next line, and the trailing one goes below the
        // semicolon.
        Assert.Equal("/* head */", Assert.Single(select.Select.Comments.Above).Text);
        var from = Assert.Single(select.Descendants().OfType<SqlFromClause>());
        Assert.Equal("-- trailing", Assert.Single(from.From.Value.Comments.Above).Text);
        Assert.Equal("-- end", Assert.Single(statement.Semicolon.Value.Comments.Below).Text);

        var printed = Print(source.Root);
        Assert.Contains("/* head */", printed);
        Assert.Contains("-- trailing", printed);
        Assert.Contains("-- end", printed);
    }

    [Fact]
    public void LoaderReadsTheItemFromItsSourceStore()
    {
        // A unique file name keeps parallel test runs from sharing the file.
        var path = Path.Combine(Path.GetTempPath(), $"ansi-{Guid.NewGuid():N}.sql");
        File.WriteAllText(path, "SELECT 1;\nDROP TABLE t;");
        try
        {
            IRepoLoader loader = new AnsisParser(null, false);
            // Only the source store is given, the file-system store that reads the path. The other
            // context parts are null.
            var context = new LoadContext(null, null, FileSystemItemSourceStore.Instance, null);
            // Load reports success through its return value, and hands out an AnsisSource named
            // after the loaded path.
            Assert.True(loader.Load(path, in context, out var result));
            var source = Assert.IsType<AnsisSource>(result.Item);
            Assert.Equal(path, source.Name);
            var statements = Statements(source);
            Assert.IsType<SqlSelect>(statements[0].Stat);
            Assert.IsType<SqlDropTableStatement>(statements[1].Stat);
        }
        finally
        {
            // The file is removed even when an assertion fails.
            File.Delete(path);
        }
    }

    [Fact]
    public void GrantOfAlterFunctionBuildsAnAlterFunctionPrivilege()
    {
        const string sql = "GRANT ALTER FUNCTION ON f TO u;";
        var source = ParseScript(sql);

        Assert.Empty(source.Errors);
        var statement = Assert.Single(Statements(source));
        // ALTER FUNCTION must give an alter grant and must not be read as a create grant.
        Assert.Single(statement.Descendants().OfType<SqlAlterFunctionGrant>());
        Assert.Empty(statement.Descendants().OfType<SqlCreateFunctionGrant>());

        AssertWritesBack(source, sql);
    }

    [Fact]
    public void SetOperatorWithoutAQueryAfterItIsNotDropped()
    {
        // The last UNION has no query after it. The parse reports errors, yet the UNION token is
        // kept and printed back.
        const string sql = "SELECT a FROM t1 UNION SELECT b FROM t2 UNION;";
        var source = ParseScript(sql);

        Assert.NotEmpty(source.Errors);
        Assert.Equal(Squash(sql), Squash(Print(source.Root)));
    }

    [Fact]
    public void AdditiveOperatorWithoutAnOperandIsNotDropped()
    {
        // The plus has no right operand, yet it is kept and printed back.
        const string sql = "SELECT a + FROM t;";
        var source = ParseScript(sql);

        Assert.NotEmpty(source.Errors);
        Assert.Equal(Squash(sql), Squash(Print(source.Root)));
    }

    [Fact]
    public void MultisetUnionWithoutQuantifierKeepsNoneAfterAnAllUnion()
    {
        // The first union carries ALL and the second carries no quantifier, so exactly one union
        // has AllOrDistinct set.
        const string sql = "SELECT a MULTISET UNION ALL b MULTISET UNION c FROM t;";
        var source = ParseScript(sql);

        Assert.Empty(source.Errors);
        var unions = Assert.Single(Statements(source)).Descendants().OfType<SqlMultisetUnion>().ToList();
        Assert.Equal(2, unions.Count);
        Assert.Single(unions, u => u.AllOrDistinct.HasValue);

        AssertWritesBack(source, sql);
    }
}
