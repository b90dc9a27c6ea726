/*
 * Checks that Netezza and Greenplum scripts convert through the shared Convert helper of this
 * partial test class. Each test passes five named scripts, then reads the converted text back by
 * name. It checks the tables, the view and the dialect-specific output, and expects a parse error
 * on a malformed script. Both tests use the same tables and view, so only the distribution clause
 * and the fourth script differ.
 */
using Snowflake.SnowConvert.Databases.Abstractions;

namespace SqlEngine.Tests;

/// <summary>The Netezza and Greenplum cases of <see cref="ScriptDialectConversionTests"/>: their script parsers (055, 132) and converters (116, 115).</summary>
public sealed partial class ScriptDialectConversionTests
{
    [Fact]
    public async Task Netezza()
    {
        // Each tuple pairs a script's text with the name that Converted and AssertParsingError
        // later look up; the tables end in Netezza's DISTRIBUTE ON clause.
        var output = await Convert(SourceDialect.Netezza, "Netezza",
            ("customers", "CREATE TABLE customers (id INTEGER NOT NULL, name VARCHAR(100), born TIMESTAMP) DISTRIBUTE ON (id);\n"),
            ("orders", "CREATE TABLE orders (id INTEGER, total NUMERIC(12,2)) DISTRIBUTE ON (id);\n"),
            ("customer_names", "CREATE VIEW customer_names AS SELECT name FROM customers;\n"),
            ("merge_orders", "MERGE INTO orders o USING customers c ON o.id = c.id WHEN MATCHED THEN UPDATE SET total = 0;\n"),
            ("broken", "CREATE TABLE broken (id INTEGER,, name VARCHAR(10);\n"));

        var customers = Converted(output, "customers");
        // The expected text puts COMMENT straight after the closing parenthesis of the column
        // list, so the DISTRIBUTE ON clause is not carried into the table.
        Assert.Contains("CREATE TABLE customers(id INTEGER NOT NULL, name VARCHAR(100), born TIMESTAMP) COMMENT", customers);
        Assert.Contains("\"component\": \"netezza\"", customers);
        Assert.DoesNotContain("MissingElementInTarget", Converted(output, "merge_orders")); // a MERGE is Snowflake's as written (008 listed its clauses, not the statement)
        Assert.Contains("total NUMBER(12, 2)", Converted(output, "orders"));
        Assert.Contains("AS SELECT name FROM customers;", Converted(output, "customer_names"));
        // The broken script has a doubled comma and never closes its column list.
        AssertParsingError(output, "broken");
    }

    [Fact]
    public async Task Greenplum()
    {
        var output = await Convert(SourceDialect.Greenplum, "Greenplum",
            ("customers", "CREATE TABLE customers (id INTEGER NOT NULL, name VARCHAR(100), born TIMESTAMP) DISTRIBUTED BY (id);\n"),
            ("orders", "CREATE TABLE orders (id INTEGER, total NUMERIC(12,2)) DISTRIBUTED BY (id);\n"),
            ("customer_names", "CREATE VIEW customer_names AS SELECT name FROM customers;\n"),
            ("rename_customer", "CREATE FUNCTION rename_customer(x INTEGER) RETURNS VOID AS $$\nBEGIN\n  UPDATE customers SET name = 'x' WHERE id = x;\nEND;\n$$ LANGUAGE plpgsql;\n"),
            ("broken", "CREATE TABLE broken (id INTEGER,, name VARCHAR(10);\n"));

        var customers = Converted(output, "customers");
        Assert.Contains("CREATE TABLE customers(id INTEGER NOT NULL, name VARCHAR(100), born TIMESTAMP) COMMENT", customers);
        Assert.Contains("\"component\": \"greenplum\"", customers);
        Assert.Contains("total NUMBER(12, 2)", Converted(output, "orders"));
        Assert.Contains("AS SELECT name FROM customers;", Converted(output, "customer_names"));
        // A plpgsql function returning VOID is expected as a SQL-language procedure returning
        // VARIANT.
        Assert.Contains("CREATE OR REPLACE PROCEDURE rename_customer(x INTEGER) RETURNS VARIANT LANGUAGE SQL", Converted(output, "rename_customer"));
        // Inside the body the parameter x gains a colon, while the string literal 'x' stays as
        // written.
        Assert.Contains("UPDATE customers SET name = 'x' WHERE id = :x;", Converted(output, "rename_customer"));
        AssertParsingError(output, "broken");
    }
}
