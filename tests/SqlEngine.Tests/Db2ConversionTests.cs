/*
 * These DB2 cases belong to the partial class ScriptDialectConversionTests. Each tuple gives a
 * file name and a one-statement script, and Converted reads the result back by that same name. The
 * first test checks tables, a view, a query, two procedures and a malformed script. The second
 * checks that a foreign key constraint survives table conversion.
 */
using Snowflake.SnowConvert.Databases.Abstractions;

namespace SqlEngine.Tests;

/// <summary>The DB2 case of <see cref="ScriptDialectConversionTests"/>: DB2's script parser (179) and converter (089).</summary>
public sealed partial class ScriptDialectConversionTests
{
    [Fact]
    public async Task Db2()
    {
        // The broken script has a doubled comma and no closing parenthesis. The other six are
        // valid, so only it should be reported as a parsing error.
        var output = await Convert(SourceDialect.Db2, "Db2",
            ("customers", "CREATE TABLE customers (id INTEGER NOT NULL, name VARCHAR(100), born TIMESTAMP);\n"),
            ("orders", "CREATE TABLE orders (id INTEGER, total NUMERIC(12,2), created TIMESTAMP DEFAULT CURRENT TIMESTAMP);\n"),
            ("top_orders", "SELECT id FROM orders ORDER BY total DESC FETCH FIRST 10 ROWS ONLY;\n"),
            ("customer_names", "CREATE VIEW customer_names AS SELECT name FROM customers;\n"),
            ("rename_customer", "CREATE PROCEDURE rename_customer(IN x INTEGER, OUT n INTEGER)\nLANGUAGE SQL\nBEGIN\n  SET n = x;\n  UPDATE customers SET name = 'x' WHERE id = x;\nEND;\n"),
            ("classify", "CREATE PROCEDURE classify(IN p_id INTEGER, OUT p_label VARCHAR(20))\nLANGUAGE SQL\nBEGIN\n  DECLARE v_total NUMERIC(12,2);\n  SELECT total INTO v_total FROM orders WHERE id = p_id;\n  SET p_label = 'x';\nEND;\n"),
            ("broken", "CREATE TABLE broken (id INTEGER,, name VARCHAR(10);\n"));

        var customers = Converted(output, "customers");
        Assert.Contains("CREATE TABLE customers(id INTEGER NOT NULL, name VARCHAR(100), born TIMESTAMP)", customers);
        // The converted customers file carries a JSON comment naming db2 as its component.
        Assert.Contains("\"component\": \"db2\"", customers);
        Assert.Contains("AS SELECT name FROM customers;", Converted(output, "customer_names"));
        Assert.Contains("CREATE PROCEDURE rename_customer(x INTEGER, n OUT INTEGER) RETURNS VARCHAR LANGUAGE SQL", Converted(output, "rename_customer"));
        Assert.Contains("n := x;", Converted(output, "rename_customer"));
        Assert.Contains("\nEND;\n$$;", Converted(output, "rename_customer")); // the body's block ends with ';'
        // v_total is a declared local variable and p_id is a parameter. Both get a colon prefix
        // when used inside the SELECT.
        Assert.Contains("SELECT total INTO :v_total FROM orders WHERE id = :p_id;", Converted(output, "classify"));
        var orders = Converted(output, "orders");
        Assert.Contains("total NUMERIC(12, 2), created TIMESTAMP DEFAULT CURRENT_TIMESTAMP())", orders);
        // Assert.Single requires exactly one COMMENT = in the orders output. Zero or two matches
        // fail the test.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(orders, "COMMENT = "));
        Assert.Contains("ORDER BY total DESC FETCH FIRST 10 ROWS ONLY;", Converted(output, "top_orders"));
        AssertParsingError(output, "broken");
    }

    [Fact]
    public async Task Db2_TableWithForeignKey_KeepsItsReferentialConstraint()
    {
        // 089 Db2TableElementListReplacer takes the key out of the element list; Db2CreateTableReplacer put it back
        // only for hybrid tables, so the table came out without it.
        var output = await Convert(SourceDialect.Db2, "Db2",
            ("parent", "CREATE TABLE parent (id INTEGER NOT NULL PRIMARY KEY);\n"),
            ("child", "CREATE TABLE child (id INTEGER, pid INTEGER, CONSTRAINT fk1 FOREIGN KEY (pid) REFERENCES parent (id));\n"));
        // The expected output drops the spaces before the column lists and keeps the constraint
        // name fk1.
        Assert.Contains("CREATE TABLE child(id INTEGER, pid INTEGER, CONSTRAINT fk1 FOREIGN KEY(pid) REFERENCES parent(id))", Converted(output, "child"));
    }
}
