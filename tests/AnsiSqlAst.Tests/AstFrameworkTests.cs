// The framework (stubs/Zenletia.Common) through the ANSI SQL AST's own node classes (056): building a node
// with its factory and builder, walking its children and slots, replacing a node through a ReplacerContext,
// serializing a tree and reading it back, visiting it with a delegate provider, and emitting its SQL text.
using System.IO;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace AnsiSqlAst.Tests;

public class AstFrameworkTests
{
    private static readonly SqlEmit E = SqlEmit.Instance;

    private static SqlSingleNameExpr Name(string text) => E.SingleNameExpr(E.Ident(text));

    /// <summary>WHERE a + b * c = 1</summary>
    private static SqlWhereClause SampleWhere()
        => E.WhereClause(E.Eql(E.Plus(Name("a"), E.Mult(Name("b"), Name("c"))), E.LiteralExpr(E.Literal(1))));

    private static string[] Tokens(ICompound node) => node.DescendentAtoms().Select(a => a.Text).ToArray();

    private static string Sql(IAst node) => SqlLanguageServices.Instance.PrettyPrinter is Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter printer
        ? printer.Print(node)
        : throw new InvalidOperationException("The ANSI SQL language has no printer.");

    [Fact]
    public void NodeIsBuiltWithItsFactoryAndBuilder()
    {
        var builder = SqlPlus.Factory.CreateBuilder();
        builder.Left = Name("a");
        builder.Right = Name("b");

        var plus = builder.Build();

        Assert.IsType<SqlPlus>(plus);
        Assert.Equal(new[] { "a", "+", "b" }, Tokens(plus));
        Assert.Equal(SqlConstants.Plus, plus.TypeId);

        // A builder made from a node keeps the node while nothing changes, and copies it when a member does.
        Assert.Same(plus, SqlPlus.Factory.CreateBuilder(plus).Build());
        var changed = SqlPlus.Factory.CreateBuilder(plus);
        changed.Right = Name("c");
        var copy = changed.Build();
        Assert.NotSame(plus, copy);
        Assert.Same(plus.Left, copy.Left);
        Assert.Equal(new[] { "a", "+", "c" }, Tokens(copy));
        Assert.Equal(new[] { "a", "+", "b" }, Tokens(plus));

        // A nested builder of a member is built with its owner.
        var nested = SqlPlus.Factory.CreateBuilder(plus);
        var right = nested.GetRightBuilder(SqlMult.Factory);
        right.Left = Name("x");
        right.Right = Name("y");
        Assert.Equal(new[] { "a", "+", "x", "*", "y" }, Tokens(nested.Build()));

        // A required member that was never set is reported by the builder.
        var incomplete = SqlPlus.Factory.CreateBuilder();
        incomplete.Left = Name("a");
        Assert.Throws<InvalidOperationException>(() => incomplete.Build());
    }

    [Fact]
    public void ChildrenAndSlotsAreWalkedInDocumentOrder()
    {
        var where = SampleWhere();
        var eql = (SqlEql)where.Condition;
        var plus = (SqlPlus)eql.Left;

        // The slots of SqlPlus: left operand, operator token, right operand.
        var slots = plus.ChildNodes().ToList();
        Assert.Equal(3, slots.Count);
        Assert.IsType<SqlSingleNameExpr>(slots[0]);
        Assert.IsType<SqlOperator>(slots[1]);
        Assert.IsType<SqlMult>(slots[2]);

        // Children are the compounds only; descendants go down to the tokens, in document order.
        Assert.Equal(new ICompound[] { plus.Left, plus.Right }, plus.Children().ToArray());
        Assert.Equal(new[] { "WHERE", "A", "+", "B", "*", "C", "=", "1" }, Tokens(where).Select(t => t.ToUpperInvariant()).ToArray());
        Assert.Equal(
            new[] { typeof(SqlEql), typeof(SqlPlus), typeof(SqlSingleNameExpr), typeof(SqlMult), typeof(SqlSingleNameExpr), typeof(SqlSingleNameExpr), typeof(SqlLiteralExpr) },
            where.DescendentCompounds().Select(c => c.GetType()).ToArray());
        Assert.Equal("WHERE", where.GetStart().Text.ToUpperInvariant());
        Assert.Equal("1", where.GetEnd().Text);
    }

    [Fact]
    public void NodeIsReplacedThroughAReplacerContext()
    {
        var where = SampleWhere();
        var b = ((SqlMult)((SqlPlus)((SqlEql)where.Condition).Left).Right).Left;

        var replaced = new ReplacerContext(new Dictionary<IAst, IAst> { [b] = Name("z") }).Run(where);

        Assert.NotSame(where, replaced);
        Assert.Equal(new[] { "a", "+", "z", "*", "c", "=", "1" }, Tokens(replaced).Skip(1).ToArray());
        // The original tree is unchanged, and what the replacement did not touch is shared.
        Assert.Equal(new[] { "a", "+", "b", "*", "c", "=", "1" }, Tokens(where).Skip(1).ToArray());
        Assert.Same(((SqlPlus)((SqlEql)where.Condition).Left).Left, ((SqlPlus)((SqlEql)replaced.Condition).Left).Left);

        // A replacer that changes nothing gives the same tree back.
        Assert.Same(where, new ReplacerContext(new Dictionary<IAst, IAst>()).Run(where));
    }

    [Fact]
    public void TreeIsSerializedAndReadBackEqual()
    {
        var where = SampleWhere();
        var serializer = Serializer.ForAssemblies(typeof(SqlCompound).Assembly);

        using var stream = new MemoryStream();
        serializer.Serialize(where, serializer.CreateContext(stream));
        Assert.True(stream.Length > 0);

        stream.Position = 0;
        var back = serializer.Deserialize(serializer.CreateContext(stream, write: false));

        var clause = Assert.IsType<SqlWhereClause>(back);
        Assert.NotSame(where, clause);
        Assert.True(where.SEquals(clause));
        Assert.Equal(Tokens(where), Tokens(clause));
        Assert.False(where.SEquals(E.WhereClause(Name("a"))));
    }

    /// <summary>Records the hooks it overrides, by node, in the order the provider calls them.</summary>
    private sealed class RecordingProvider : SqlDelegateProvider<List<string>>
    {
        protected override void EnterNodeCompound(SqlCompound node, List<string> ctx) => ctx.Add("enter " + node.GetType().Name);

        protected override void ExitNodeCompound(SqlCompound node, List<string> ctx) => ctx.Add("exit " + node.GetType().Name);

        protected override void BeforeChildrenPlus(SqlPlus node, List<string> ctx) => ctx.Add("before Plus");

        protected override void VisitPlus(SqlPlus node, List<string> ctx) => ctx.Add("visit Plus");

        protected override void AfterChildrenPlus(SqlPlus node, List<string> ctx) => ctx.Add("after Plus");

        protected override void VisitSingleNameExpr(SqlSingleNameExpr node, List<string> ctx) => ctx.Add("visit " + node.GetStart().Text);
    }

    [Fact]
    public void DelegateProviderVisitsInTheOrderOfItsVisitorRequests()
    {
        var provider = new RecordingProvider();
        var plus = E.Plus(Name("a"), Name("b"));

        // The provider overrides the Compound enter/exit hooks (for every compound kind) and three Plus hooks.
        var plusRequests = provider.GetRequests(SqlLanguageServices.Instance.Extent, SqlConstants.Plus);
        Assert.Equal(VisitorRequest.EnterNode | VisitorRequest.BeforeChildren | VisitorRequest.Visit | VisitorRequest.AfterChildren | VisitorRequest.ExitNode, plusRequests);
        var nameRequests = provider.GetRequests(SqlLanguageServices.Instance.Extent, SqlConstants.SingleNameExpr);
        Assert.Equal(VisitorRequest.EnterNode | VisitorRequest.Visit | VisitorRequest.ExitNode, nameRequests);

        var events = new List<string>();
        provider.Walk(plus, events);

        Assert.Equal(new[]
        {
            "enter SqlPlus", "before Plus", "visit Plus",
            "enter SqlSingleNameExpr", "visit a", "exit SqlSingleNameExpr",
            "enter SqlSingleNameExpr", "visit b", "exit SqlSingleNameExpr",
            "after Plus", "exit SqlPlus",
        }, events);
    }

    [Fact]
    public void EmitWritesTheNodesSqlText()
    {
        Assert.Equal("a + b", Sql(E.Plus(Name("a"), Name("b"))));
        Assert.Equal("WHERE a + b * c = 1", Sql(SampleWhere()));
        Assert.Equal("WHERE a + z * c = 1", Sql(new ReplacerContext(n => n is SqlSingleNameExpr s && s.GetStart().Text == "b" ? Name("z") : n).Run(SampleWhere())));
    }
}
