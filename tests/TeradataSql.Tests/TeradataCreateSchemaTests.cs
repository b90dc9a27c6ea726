// CREATE SCHEMA with a WITH (name = value, ...) property list (045's SchemaWith), read through 005's
// TdsParser as the program loads Teradata scripts.
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Script.Parser;
using Miberia.T12Data.Sql.Ast;

namespace TeradataSql.Tests;

public class TeradataCreateSchemaTests
{
    [Fact]
    public void SchemaWithSingleProperty()
    {
        var source = new TdsParser(null, false).Parse("schema.sql", "CREATE SCHEMA s WITH (a = b);", CancellationToken.None);

        Assert.True(source.Errors.Count == 0, string.Join(Environment.NewLine, source.Errors));
        var stat = Assert.IsType<TdsStatementSColon>(Assert.Single(Assert.IsAssignableFrom<TdsUnit>(source.Root).Stats));
        var with = Assert.Single(Assert.IsAssignableFrom<SqlCreateSchema>(stat.Statement).Descendants().OfType<TdSchemaWith>());
        Assert.Single(with.Descendants().OfType<TdSchemaProperty>());
    }
}
