// Tests of the object type that 059's COMMENT ON nodes report (ISqlCommentType.GetCommentType), the text 211's
// PgCommentOnUnsupportedReplacer puts into its warning when it comments the statement out.
using Miberia.Pg.Sql.Ast;

namespace PostgresRedshiftSql.Tests;

public class PgCommentOnTests
{
    [Fact]
    public void CommentOnForeignDataWrapperReportsTheWholeObjectType()
    {
        var source = PostgresScriptTests.ParseScript("COMMENT ON FOREIGN DATA WRAPPER w IS 'x';");

        Assert.Empty(source.Errors);
        var node = Assert.Single(source.Root.Descendants().OfType<PgCommentOnForeign>());
        Assert.Equal("FOREIGN DATA WRAPPER", node.GetCommentType());
    }
}
