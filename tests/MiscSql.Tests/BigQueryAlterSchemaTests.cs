// Tests of BigQuery ALTER SCHEMA ... SET through BQParser's own entry point (SqlParser.ParseStat on a
// text buffer).
using Miberia.BQ.Sql.Ast;
using Miberia.BQ.Sql.Parser;
using Zenletia.Common.AST;
using StringBuffer = Zenletia.Parsers.Coco.Buffers.StringBuffer;

namespace MiscSql.Tests;

public class BigQueryAlterSchemaTests
{
    private static (object Statement, int Errors) Parse(string sql)
    {
        var parser = new BQParser(null, false);
        var statement = parser.ParseStat(new StringBuffer(sql, 0, sql.Length), CancellationToken.None);
        return (statement, parser.Errors.Count());
    }

    [Fact]
    public void SetActionNeedsTheSetKeyword()
    {
        var (statement, errors) = Parse("ALTER SCHEMA ds SET OPTIONS(description = 'x')");
        Assert.Equal(0, errors);
        var set = Assert.Single(Assert.IsAssignableFrom<ICompound>(statement).Descendants().OfType<BQSetAlterSchema>());
        Assert.Equal("SET", set.Set.Text);

        // Another word in place of SET is no SET action.
        (statement, errors) = Parse("ALTER SCHEMA ds UNSET OPTIONS(description = 'x')");
        Assert.True(errors > 0 || statement is not ICompound compound || !compound.Descendants().OfType<BQSetAlterSchema>().Any(),
            "UNSET was read as the SET action");
    }
}
