// The replace job of the transformation engine: a replacer of TransformationVisitors walks an ANSI script
// parsed by 124/136 with the plug-in delegates MEF exports under its contract, puts each replacement in
// place by rebuilding the parents of the replaced node (the generated Compound.Replace of the 056 nodes),
// and reports each replacement through the EventAggregator of the container.
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Miberia.Ansi.Script.Ast;
using Miberia.Ansi.Script.Parser;
using Miberia.AnsiSql.AST;
using Miberia.Common.Events;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Common.Tools.Transform;

namespace Transform.Tests;

public class ReplacerTests
{
    public const string Contract = "Test->RenameTable";

    /// <summary>The context the rule below replaces with.</summary>
    public sealed class RenameContext : ReplaceContext
    {
        public RenameContext()
            : base(null)
        {
        }
    }

    /// <summary>Renames the table t1 to t9, recording what the replacer told it.</summary>
    [Export(Contract, typeof(IExtensibleAstDelegate))]
    public sealed class RenameTableRule : ReplaceAstDelegate<SqlTableOrQueryFactor, SqlTableOrQueryFactor, RenameContext>
    {
        public List<(IAst Original, Compound Parent)> Seen { get; } = new();

        protected override bool IsApplicable(SqlTableOrQueryFactor node, RenameContext ctx)
            => node.TableOrQuery.GetName(NameFormat.Simple) == "t1";

        protected override bool Replace(SqlTableOrQueryFactor node, RenameContext ctx, out SqlTableOrQueryFactor result)
        {
            Seen.Add((ctx.OriginalNode, ctx.Parent));
            var sql = SqlEmit.Instance;
            result = sql.TableOrQueryFactor(sql.SimpleName(sql.Ident("t9")), node.Options);
            return true;
        }
    }

    private static string Print(IAst node) => ((PrettyPrinter)node.Services.PrettyPrinter).Print(node);

    [Fact]
    public void ReplacerPutsTheReplacementInPlaceAndReportsIt()
    {
        const string sql = "SELECT a.x FROM t1 a JOIN t2 b ON a.id = b.id;\nSELECT y FROM t3;";
        IScriptParser parser = new AnsisParser(null, false);
        var source = parser.Parse("script.sql", sql, CancellationToken.None);
        Assert.Empty(source.Errors);
        var builder = source.ToBuilder();

        using var container = new CompositionContainer(new TypeCatalog(typeof(RenameTableRule)));
        var events = EventAggregator.Export(container);
        var reported = new List<NodeReplacedEventArgs>();
        events.Subscribe(new NodeReplaced((IExtensibleAstDelegate sender, in NodeReplacedEventArgs args) => reported.Add(args)), null, Contract);
        var rule = container.GetExportedValues<IExtensibleAstDelegate>(Contract).OfType<RenameTableRule>().Single();

        var context = new RenameContext();
        var changed = new TransformationVisitors(container).GetReplacer<RenameContext>(Contract).Execute(builder, context, reverse: true);

        Assert.True(changed);
        var oldRoot = (AnsisUnit)source.Root;
        var newRoot = Assert.IsType<AnsisUnit>(builder.Root);
        Assert.Contains("t9", Print(newRoot));
        Assert.DoesNotContain("t1", Print(newRoot));
        Assert.Contains("t1", Print(oldRoot));
        // The statement without t1 is shared, not copied; the one with it is rebuilt.
        Assert.Same(oldRoot.Stats[1], newRoot.Stats[1]);
        Assert.NotSame(oldRoot.Stats[0], newRoot.Stats[0]);

        var original = oldRoot.Stats[0].DescendentCompounds().OfType<SqlTableOrQueryFactor>().First();
        var (seenOriginal, seenParent) = Assert.Single(rule.Seen);
        Assert.Same(original, seenOriginal);
        Assert.NotNull(seenParent);
        Assert.Contains(original, seenParent.Children());

        var args = Assert.Single(reported);
        Assert.Same(original, args.Node);
        Assert.Same(context, args.Context);
        Assert.Contains(args.NewNode, newRoot.DescendentCompounds());
    }
}
