// Tests of the PARTITION actions of ALTER TABLE (059's PgAlterTableDetachPartition and its PgEmit factory).
using Miberia.Pg.Sql.Ast;

namespace PostgresRedshiftSql.Tests;

public class PgAlterTablePartitionTests
{
    [Fact]
    public void DetachPartitionBuiltFromScratchPrintsDetach()
    {
        var source = PostgresScriptTests.ParseScript("ALTER TABLE t DETACH PARTITION p;");
        Assert.Empty(source.Errors);
        var parsed = Assert.Single(source.Root.Descendants().OfType<PgAlterTableDetachPartition>());

        var built = new PgAlterTableDetachPartition.Builder { PartitionName = parsed.PartitionName.Value }.Build();

        Assert.Equal("DETACHPARTITIONp", PostgresScriptTests.Squash(PostgresScriptTests.Print(built)));
    }
}
