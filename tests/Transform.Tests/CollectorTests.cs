// The search job of the transformation engine: a collector of TransformationVisitors walks an ANSI script
// parsed by 124/136 with the search delegates MEF exports under its contract, calling their hooks in
// tree order with the walk's state (parents) in the context, and honouring SkipChildren.
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Miberia.Ansi.Script.Parser;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;

namespace Transform.Tests;

public class CollectorTests
{
    public const string Contract = "Test->CollectTables";

    public sealed class TablesContext : SearchContext
    {
        public TablesContext()
            : base(null)
        {
        }

        public List<string> Tables { get; } = new();
        public List<string> Order { get; } = new();
        public List<Compound> Parents { get; } = new();
    }

    /// <summary>Collects the names of the tables a script reads from.</summary>
    [Export(Contract, typeof(IExtensibleAstDelegate))]
    public sealed class TableCollector : SearchAstDelegate<SqlTableOrQueryFactor, TablesContext>
    {
        protected override void Visit(SqlTableOrQueryFactor node, TablesContext ctx)
        {
            ctx.Tables.Add(node.TableOrQuery.GetName(NameFormat.Simple));
            ctx.Parents.Add(((ISearchState)ctx).SearchState.Parent);
        }
    }

    /// <summary>Records entering and leaving statements; does not look inside the second one.</summary>
    [Export(Contract, typeof(IExtensibleAstDelegate))]
    public sealed class StatementCollector : SearchAstDelegate<SqlSelect, TablesContext>
    {
        protected override void EnterNode(SqlSelect node, TablesContext ctx)
        {
            ctx.Order.Add("enter");
            if (ctx.Order.Count(o => o == "enter") == 2)
                ctx.Visitor.SkipChildren();
        }

        protected override void ExitNode(SqlSelect node, TablesContext ctx) => ctx.Order.Add("exit");
    }

    [Fact]
    public void CollectorVisitsTheDelegatesNodesInTreeOrder()
    {
        const string sql = "SELECT a.x FROM t1 a JOIN t2 b ON a.id = b.id;\nSELECT y FROM t3;";
        var source = new AnsisParser(null, false).Parse("script.sql", sql, CancellationToken.None);
        Assert.Empty(source.Errors);

        using var container = new CompositionContainer(new TypeCatalog(typeof(TableCollector), typeof(StatementCollector)));
        var collector = new TransformationVisitors(container).GetCollector<TablesContext>(Contract);
        Assert.Equal(2, collector.DelegateCount);

        var context = new TablesContext();
        collector.Execute(source, context);

        Assert.Equal(new[] { "t1", "t2" }, context.Tables);
        Assert.Equal(new[] { "enter", "exit", "enter", "exit" }, context.Order);
        Assert.All(context.Parents, p => Assert.Contains(p.DescendentCompounds(), n => n is SqlTableOrQueryFactor));
    }
}
