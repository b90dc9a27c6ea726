// Tests of the PostGIS column type public.geometry(type, srid) (192's CreateGeometryTypeParameters).
using Miberia.Pg.Sql.Ast;

namespace PostgresRedshiftSql.Tests;

public class PgGeometryTypeTests
{
    [Fact]
    public void GeometryTypeWordKeepsItsSourceText()
    {
        // The geometry type takes its type word, point, and its SRID, 4326, and is qualified by
        // the public schema.
        const string sql = "CREATE TABLE g (id INTEGER, geom public.geometry(point, 4326));";
        var source = PostgresScriptTests.ParseScript(sql);

        Assert.Empty(source.Errors);
        // The type word keeps its lowercase spelling as written.
        var keyword = Assert.Single(source.Root.Descendants().OfType<PgGeometryTypeKeyword>());
        Assert.Equal("point", keyword.Text);
        // Only the squashed text is compared here; there is no reparse.
        Assert.Equal(PostgresScriptTests.Squash(sql), PostgresScriptTests.Squash(PostgresScriptTests.Print(source.Root)));
    }
}
