// Tests of the Hive stack as the program runs it: a Hive script is loaded through 159's HvsParser (what
// 064's HvLoaderProvider hands out, called as IScriptParser.Parse by the SQL loader), which cuts the script
// into statements and nests 139's HvParser on each one.
using Miberia.AnsiSql.AST;
using Miberia.Hv.Script.Ast;
using Miberia.Hv.Script.Parser;
using Miberia.Hv.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using static HiveSparkSql.Tests.ParserTestSupport;

namespace HiveSparkSql.Tests;

public class HiveScriptTests
{
    /// <summary>
    /// The parser is held as IScriptParser, so Parse is called through the interface. The file name
    /// only labels the source. The source is asserted not null before any test reads its errors or
    /// root.
    /// </summary>
    private static AstSource ParseScript(string sql)
    {
        IScriptParser parser = new HvsParser(null, false);
        var source = parser.Parse("script.hql", sql, CancellationToken.None);
        Assert.NotNull(source);
        return source;
    }

    /// <summary>
    /// The root must be an HvsUnit. Its Stats are filtered to HvsStatWithTermination nodes, each
    /// wrapping one statement in Stat, so a script of two ';'-ended statements gives a list of two.
    /// </summary>
    private static List<HvsStatWithTermination> Statements(AstSource source)
        => Assert.IsType<HvsUnit>(source.Root).Stats.OfType<HvsStatWithTermination>().ToList();

    [Fact]
    public void PartitionedTableStoredAsOrcAndInsertOverwriteReadAndWriteBack()
    {
        const string sql = "CREATE TABLE sales (id INT, amount DECIMAL(10,2)) PARTITIONED BY (dt STRING) STORED AS ORC;\n"
            + "INSERT OVERWRITE TABLE sales PARTITION (dt = '2024-01-01') SELECT id, amount FROM staging WHERE amount > 0;";
        var source = ParseScript(sql);

        // Errors from the nested HvParser appear on the script's source, so an empty list means
        // both statements were read without error.
        Assert.Empty(source.Errors);
        var statements = Statements(source);
        Assert.Equal(2, statements.Count);

        var create = Assert.IsType<SqlCreateTable>(statements[0].Stat);
        var partitionedBy = Assert.Single(create.Descendants().OfType<HvPartitionedBy>());
        // The single PARTITIONED BY column's first identifier is its name, dt.
        Assert.Equal("dt", Assert.Single(partitionedBy.Columns).Descendants().OfType<SqlIdent>().First().Text);
        var stored = Assert.Single(create.Descendants().OfType<HvStored>());
        Assert.Equal("ORC", Assert.Single(stored.Descendants().OfType<HvStoredAsKeyword>()).Text);
        // The partition column sits in its own clause, not in the table element list, so that list
        // holds exactly two column definitions: id and amount.
        Assert.Equal(2, Assert.Single(create.Descendants().OfType<SqlTableElementList>()).Descendants().OfType<SqlColumnDefinition>().Count());

        var insert = Assert.IsType<SqlInsertStatement>(statements[1].Stat);
        var body = Assert.Single(insert.Descendants().OfType<HvInsertIntoBody>());
        Assert.Equal("OVERWRITE", Assert.Single(body.Descendants().OfType<HvOverwriteIntoKeyword>()).Text);
        // PARTITION (dt = '2024-01-01') fills the insert body's optional partition clause.
        Assert.True(body.PartitionClause.HasValue);
        var select = Assert.Single(insert.Descendants().OfType<SqlSelect>());
        Assert.Single(select.Descendants().OfType<SqlFromClause>());
        Assert.Single(select.Descendants().OfType<SqlWhereClause>());

        // The whole script is round-tripped: the printed root keeps every token, including both
        // semicolons. Reading it again gives an error-free tree that is structurally equal to the
        // first.
        Assert.Equal(Squash(sql), Squash(Print(source.Root)));
        var again = ParseScript(Print(source.Root));
        Assert.Empty(again.Errors);
        Assert.True(source.Root.SEquals(again.Root));
    }

    [Fact]
    public void StatementInErrorIsReportedAndTheScriptGoesOn()
    {
        const string sql = "SELECT a FROM t WHERE;\nINSERT OVERWRITE TABLE t SELECT a FROM s;";
        var source = ParseScript(sql);

        // Column numbers are 1-based: in "SELECT a FROM t WHERE" the S is column 1 and the W of
        // WHERE is column 17, where parsing stopped.
        var error = Assert.Single(source.Errors);
        Assert.Equal(1, error.Line);
        Assert.Equal(17, error.Column);
        Assert.Contains("the WHERE could not be parsed", error.Text);

        var statements = Statements(source);
        Assert.Equal(2, statements.Count);
        // The failed statement is not dropped. It still produces a tree, and only its WHERE clause
        // is marked as an error node.
        Assert.True(Assert.Single(statements[0].Descendants().OfType<SqlWhereClause>()).IsError);
        Assert.IsType<SqlInsertStatement>(statements[1].Stat);
        // The property pattern checks that the second statement is not flagged as an error, so the
        // error in the first statement did not spill into it.
        Assert.False(statements[1].Stat is ICompound { IsError: true });

        // Even with an error node in the tree, printing gives back every character of the input
        // apart from whitespace.
        Assert.Equal(Squash(sql), Squash(Print(source.Root)));
    }
}
