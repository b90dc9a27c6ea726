using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Collects string layouts — the head slices and literals a string routine's return value is
/// proven by. A consumer composes its span bounds from one of these facets
/// rather than reasoning from the idiom token itself, so the function name never reaches it.
///
/// The descriptor's idiom picks the miner; the miner extracts the layout and the column it
/// belongs to from the function call.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TestbedStringSliceCollector : StringSliceCollectorBase<SqlFunctionExpr>
{
    private readonly IReadOnlyDictionary<SliceIdiom, ISliceIdiomMiner> minersByIdiom;

    [ImportingConstructor]
    public TestbedStringSliceCollector(
        ITestbedMiningStore store,
        IMigrationDataService migrationDataService,
        IColumnOriginResolver originResolver,
        [ImportMany] IEnumerable<ISliceIdiomMiner> miners)
        : base(store, migrationDataService, originResolver)
    {
        // Indexing in the constructor makes a duplicate miner fail at composition rather than on
        // the first matching call.
        minersByIdiom = IndexByIdiom(miners);
    }

    protected override void Visit(SqlFunctionExpr node, PreConversionAssessmentContext ctx)
    {
        // Only functions named in the mapping's slice table are considered; the name is the lookup
        // key.
        if (!ctx.IsMineableObjectScope || !ctx.Mappings.SliceFunctions.TryGetValue(node.GetNodeName(), out var descriptor))
        {
            return;
        }

        var arguments = StringSliceDetection.Arguments(node);
        // A call with more arguments than the idiom allows is some other overload and proves no
        // layout.
        if (arguments.Length > descriptor.MaxArity)
        {
            return;
        }

        // An idiom with no registered miner is skipped rather than treated as an error.
        if (minersByIdiom.TryGetValue(descriptor.Idiom, out var miner)
            && miner.Extract(node, descriptor, arguments, ctx) is { } layout)
        {
            AddStringLayout(ctx, layout.Column, layout.Layout);
        }
    }

    /// <summary>One miner handles one idiom: a duplicate is a wiring fault — two exports
    /// claiming the selection — and fails fast rather than letting catalog order decide.</summary>
    private static IReadOnlyDictionary<SliceIdiom, ISliceIdiomMiner> IndexByIdiom(IEnumerable<ISliceIdiomMiner> miners)
    {
        var byIdiom = new Dictionary<SliceIdiom, ISliceIdiomMiner>();
        foreach (var miner in miners)
        {
            if (byIdiom.TryGetValue(miner.Idiom, out var duplicate))
            {
                throw new InvalidOperationException(
                    $"Two {nameof(ISliceIdiomMiner)} exports handle {miner.Idiom}: "
                    + $"{duplicate.GetType().Name} and {miner.GetType().Name}.");
            }

            byIdiom.Add(miner.Idiom, miner);
        }

        return byIdiom;
    }
}
