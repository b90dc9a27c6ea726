// The lambda searchers (Zenletia.Common.Tools Searcher / ReplaceSearcher with Spec / RSpec specs), which
// converters use inside their rules to look for or rewrite nodes of a subtree.
using Miberia.Ansi.Script.Parser;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Search;
using Zenletia.Common.Visitor;

namespace Transform.Tests;

public class SearcherTests
{
    /// <summary>
    /// Fails the test on any parse error and returns only the root, which the searchers walk.
    /// </summary>
    private static ICompound Parse(string sql)
    {
        var source = new AnsisParser(null, false).Parse("script.sql", sql, CancellationToken.None);
        Assert.Empty(source.Errors);
        return source.Root;
    }

    [Fact]
    public void SearcherCallsTheSpecOnEveryNodeOfItsTypeAndStops()
    {
        // The script holds three table factors: t1 and t2 in the join of the first SELECT and t3
        // in the second.
        var root = Parse("SELECT a.x FROM t1 a JOIN t2 b ON a.id = b.id;\nSELECT y FROM t3;");
        var names = new List<string>();
        var selects = 0;
        // The |= below merges this spec with a SqlSelect spec, so a single walk serves both.
        SpecDef<SearchState> spec = Spec.New<SqlTableOrQueryFactor>(t => names.Add(t.TableOrQuery.GetName(NameFormat.Simple)));
        spec |= RSpec<ReplaceState>.New((SqlSelect select, SearchState state) =>
        {
            // Every SELECT in the script sits under the unit root, so a parent is always set when
            // this runs.
            Assert.NotNull(state.Parent);
            selects++;
        });
        // A walk that runs to the end returns true; the pre-order visit yields t1, t2, t3 and two
        // selects.
        Assert.True(new Searcher { Spec = spec }.Execute(root, Traversal.PreOrder));
        Assert.Equal(new[] { "t1", "t2", "t3" }, names);
        Assert.Equal(2, selects);

        names.Clear();
        var stopAtFirst = new Searcher<SearchState>
        {
            Spec = RSpec<ReplaceState>.New((SqlTableOrQueryFactor t, SearchState state) =>
            {
                names.Add(t.TableOrQuery.GetName(NameFormat.Simple));
                // Stop(true) ends the walk at the first table, so names holds only t1 and Execute
                // returns false.
                state.Visitor.Stop(true);
            }),
        };
        Assert.False(stopAtFirst.Execute(root));
        Assert.Equal(new[] { "t1" }, names);
    }

    [Fact]
    public void ReplaceSearcherPutsTheResultsInPlace()
    {
        var root = Parse("SELECT a.x FROM t1 a JOIN t2 b ON a.id = b.id;\nSELECT y FROM t3;");
        var original = root;
        var sql = SqlEmit.Instance;
        var searcher = new ReplaceSearcher
        {
            Spec = RSpec<ReplaceState>.New<SqlTableOrQueryFactor, SqlTableOrQueryFactor>(t =>
                t.TableOrQuery.GetName(NameFormat.Simple) == "t3" ? sql.TableOrQueryFactor(sql.SimpleName(sql.Ident("t9")), t.Options) : t),
        };
        // root is passed by ref and gets the rebuilt tree; the lambda returns t unchanged for t1
        // and t2.
        Assert.True(searcher.Execute(ref root));
        Assert.NotSame(original, root);
        var tables = root.DescendentCompounds().OfType<SqlTableOrQueryFactor>().Select(t => t.TableOrQuery.GetName(NameFormat.Simple));
        Assert.Equal(new[] { "t1", "t2", "t9" }, tables);
        // Nothing to replace: the tree is left as it is.
        var again = root;
        // With t3 already renamed, the lambda returns every node as it was, so Execute reports
        // false and leaves the root reference unchanged.
        Assert.False(searcher.Execute(ref again));
        Assert.Same(root, again);
    }
}
