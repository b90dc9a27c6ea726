// Tests of the three-word lock modes of LOCK TABLE (192's ShareUpdateExclusiveMode and ShareRowExclusiveMode).
using Miberia.Pg.Sql.Ast;

namespace PostgresRedshiftSql.Tests;

public class PgLockModeTests
{
    [Fact]
    public void ShareRowExclusiveAndShareUpdateExclusiveParse()
    {
        var rowExclusive = PostgresScriptTests.ParseScript("LOCK TABLE t IN SHARE ROW EXCLUSIVE MODE;");
        Assert.Empty(rowExclusive.Errors);
        Assert.Single(rowExclusive.Root.Descendants().OfType<PgShareRowExclusive>());

        var updateExclusive = PostgresScriptTests.ParseScript("LOCK TABLE t IN SHARE UPDATE EXCLUSIVE MODE;");
        Assert.Empty(updateExclusive.Errors);
        Assert.Single(updateExclusive.Root.Descendants().OfType<PgShareUpdateExclusive>());
    }

    [Theory]
    [InlineData("LOCK TABLE t IN SHARE ROW SHARE MODE;")]
    [InlineData("LOCK TABLE t IN SHARE UPDATE SHARE MODE;")]
    public void ThirdWordOtherThanExclusiveIsNotReadAsALockMode(string sql)
    {
        var source = PostgresScriptTests.ParseScript(sql);

        // SHARE is not EXCLUSIVE: the statement is reported, not read as SHARE ... EXCLUSIVE.
        Assert.NotEmpty(source.Errors);
        Assert.Empty(source.Root.Descendants().OfType<PgShareRowExclusive>());
        Assert.Empty(source.Root.Descendants().OfType<PgShareUpdateExclusive>());
    }
}
