using Snowflake.SnowConvert.Databases.Abstractions;

namespace SqlEngine.Tests;

/// <summary>The DB2 case of <see cref="ScriptDialectConversionTests"/>: DB2's script parser (179) and converter (089).</summary>
public sealed partial class ScriptDialectConversionTests
{
    [Fact]
    public async Task Db2()
    {
        var output = await Convert(SourceDialect.Db2, "Db2",
            ("customers", "CREATE TABLE customers (id INTEGER NOT NULL, name VARCHAR(100), born TIMESTAMP);\n"),
            ("customer_names", "CREATE VIEW customer_names AS SELECT name FROM customers;\n"),
            ("rename_customer", "CREATE PROCEDURE rename_customer(IN x INTEGER)\nLANGUAGE SQL\nBEGIN\n  UPDATE customers SET name = 'x' WHERE id = x;\nEND;\n"),
            ("broken", "CREATE TABLE broken (id INTEGER,, name VARCHAR(10);\n"));

        var customers = Converted(output, "customers");
        Assert.Contains("CREATE TABLE customers(id INTEGER NOT NULL, name VARCHAR(100), born TIMESTAMP)", customers);
        Assert.Contains("\"component\": \"db2\"", customers);
        Assert.Contains("AS SELECT name FROM customers;", Converted(output, "customer_names"));
        Assert.Contains("CREATE PROCEDURE rename_customer(IN x INTEGER) RETURNS VARCHAR LANGUAGE SQL", Converted(output, "rename_customer"));
        AssertParsingError(output, "broken");
    }
}
