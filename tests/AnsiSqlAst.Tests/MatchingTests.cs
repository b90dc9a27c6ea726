// Tree matching (Zenletia.Common.Tools.Matching) through the ANSI SQL AST's own generated matchers:
// MatcherProcessor prepares a matcher from a pattern tree of Miberia.AnsiSql.AST nodes, through
// ASTMatcherFactory, and the matcher is run on other trees of those nodes.
using System.Text;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.AMG;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace AnsiSqlAst.Tests;

/// <summary>
/// Each test builds a pattern tree from SQL nodes, turns it into a matcher with Prepare, and runs
/// that matcher on other trees to check success, the bindings it yields, and the pattern text it
/// writes.
/// </summary>
public class MatchingTests
{
    /// <summary>The generated processor is abstract; a language's processor derives from it.</summary>
    private sealed class AnsiMatcherProcessor : MatcherProcessor
    {
        /// <summary>
        /// The base processor uses this factory to create the matchers for each SQL node kind met
        /// in a pattern tree.
        /// </summary>
        public AnsiMatcherProcessor()
        {
            Factory = new ASTMatcherFactory();
        }
    }

    /// <summary>
    /// One shared emitter builds every node in these tests, both the patterns and the trees they
    /// are matched against.
    /// </summary>
    private static readonly SqlEmit E = SqlEmit.Instance;

    /// <summary>
    /// A name such as "$x" in a pattern acts as a variable bound under "x", and "$$before" binds a
    /// run of list items under "before". Any other text must match literally.
    /// </summary>
    private static SqlSingleNameExpr Name(string text) => E.SingleNameExpr(E.Ident(text));

    /// <summary>
    /// Each argument is a single-name expression, and the arguments are joined by commas. Call("f")
    /// gives an empty argument list, which the sequence test relies on.
    /// </summary>
    private static SqlFunctionExpr Call(string function, params string[] arguments)
        => E.FunctionExpr(Name(function), E.ArgumentList(new Sequence<SqlArgumentBase, SqlComma>(arguments.Select(a => (SqlArgumentBase)E.Argument(Name(a))))));

    /// <summary>
    /// A new processor and a new PrepareContext are made on every call, so no preparation state is
    /// shared between tests.
    /// </summary>
    private static IMatcher Prepare(ICompound pattern) => new AnsiMatcherProcessor().PrepareTypeMatcher(pattern, new PrepareContext());

    [Fact]
    public void PatternMatchesAndYieldsItsBindings()
    {
        // The left operand is a variable that takes any subtree, while the right operand must be
        // the name b.
        var matcher = Prepare(E.Plus(Name("$x"), Name("b")));
        var tree = E.Plus(Name("a"), Name("b"));

        // MatchCompound gives a single result, and its indexer returns the subtree bound to a
        // variable name.
        var result = matcher.MatchCompound(tree);

        Assert.True(result.Success);
        Assert.True(Name("a").SEquals((IAst)result["x"]));
        // MultiMatchCompound starts from an empty successful result and yields one result for
        // every way the pattern fits. With no sequence variables there is exactly one here, and
        // Assert.Same shows the binding is the tree's own node.
        var all = matcher.MultiMatchCompound(tree, new MatchResult(true), new MatchContext()).ToList();
        Assert.Single(all);
        Assert.Same(tree.Left, all[0]["x"]);
    }

    [Fact]
    public void PatternFailsOnAnotherTokenOrNodeKind()
    {
        var matcher = Prepare(E.Plus(Name("$x"), Name("c")));

        Assert.False(matcher.MatchCompound(E.Plus(Name("a"), Name("b"))).Success);
        // The operands would bind, but a Minus node never matches a Plus pattern.
        Assert.False(matcher.MatchCompound(E.Minus(Name("a"), Name("c"))).Success);
        Assert.Empty(matcher.MultiMatchCompound(E.Plus(Name("a"), Name("b")), new MatchResult(true), new MatchContext()));
    }

    [Fact]
    public void RepeatedVariableMatchesOnlyEqualSubtrees()
    {
        // The second occurrence of x must be structurally equal to what the first one bound, so a
        // + a matches and a + b does not.
        var matcher = Prepare(E.Plus(Name("$x"), Name("$x")));

        Assert.True(matcher.MatchCompound(E.Plus(Name("a"), Name("a"))).Success);
        Assert.False(matcher.MatchCompound(E.Plus(Name("a"), Name("b"))).Success);
        Assert.Empty(matcher.MultiMatchCompound(E.Plus(Name("a"), Name("b")), new MatchResult(true), new MatchContext()));
    }

    [Fact]
    public void SequencePatternMultiMatchesEachItem()
    {
        // The two sequence variables take the runs before and after the single argument bound to
        // x. With three arguments there are three results; at i = 1, before holds [a], x is b, and
        // after holds [c].
        var matcher = Prepare(Call("f", "$$before", "$x", "$$after"));
        var tree = Call("f", "a", "b", "c");

        var results = matcher.MultiMatchCompound(tree, new MatchResult(true), new MatchContext()).ToList();

        var arguments = tree.ArgumentList.Arguments;
        Assert.Equal(3, results.Count);
        for (int i = 0; i < 3; i++)
        {
            Assert.Same(arguments[i], results[i]["x"]);
            Assert.Equal(i, ((System.Collections.IList)results[i]["before"]).Count);
            Assert.Equal(2 - i, ((System.Collections.IList)results[i]["after"]).Count);
        }
        // A different function name fails, and an empty argument list fails because x needs
        // exactly one item.
        Assert.Empty(matcher.MultiMatchCompound(Call("g", "a", "b"), new MatchResult(true), new MatchContext()));
        Assert.Empty(matcher.MultiMatchCompound(Call("f"), new MatchResult(true), new MatchContext()));
    }

    [Fact]
    public void GenerateMatchinePatternWritesThePattern()
    {
        var builder = new StringBuilder();

        // In the written text, a variable appears as (_ x), each property as @`_.Name`, and a
        // literal token as its quoted text.
        Prepare(E.Plus(Name("$x"), Name("b"))).GenerateMatchinePattern(builder);

        Assert.Equal("(SqlPlus _: ((@`_.Left` :(_ x))&(@`_.Right` :(SqlSingleNameExpr _: ((@`_.Name` :(SqlIdent \"b\")))))))", builder.ToString());
    }

    [Fact]
    public void GenerateMatchinePatternOfARowValueSpecialCaseIsBalanced()
    {
        var builder = new StringBuilder();

        Prepare(E.RowValueExpressionSpecialCase(E.RowValueSpecialCase(Name("a")))).GenerateMatchinePattern(builder);

        // Each node closes its own three openers, no more.
        Assert.Equal("(SqlRowValueExpressionSpecialCase _: ((@`_.RowValueSpecialCase` :(SqlRowValueSpecialCase _: ((@`_.NonParenthesizedValueExpressionPrimary` :(SqlSingleNameExpr _: ((@`_.Name` :(SqlIdent \"a\"))))))))))", builder.ToString());
    }
}
