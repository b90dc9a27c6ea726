// Replaces Zenletia.Common.Tools.Transform.TransformationVisitors of the maker's framework (not in the first
// commit): the object (exported into the MEF container of a conversion, 105/120 `new
// TransformationVisitors(container)`) through which the tasks get the transformation visitors of a contract
// ("Dr->Snow", "FullSemanticAnalysis" ...): the plug-in delegates exported under that contract
// (typeof(IExtensibleAstDelegate)) from the container, walked by a collector, a replacer or a transformer.
// The visitors publish their events through the EventAggregator exported in the container, if any. Dump
// (015 EFProcess, when the process is disposed) writes how many visitors were made per contract.
using System.Collections.Concurrent;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics;
using Miberia.Common.Events;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Visitor;

namespace Zenletia.Common.Tools.Transform;

public partial class TransformationVisitors
{
    private readonly CompositionContainer container;
    private readonly ConcurrentDictionary<string, DelegateTable> tables = new(StringComparer.Ordinal);
    private readonly ConcurrentDictionary<string, int> made = new(StringComparer.Ordinal);

    /// <summary>The visitors of the delegates exported in <paramref name="container"/>.</summary>
    public TransformationVisitors(CompositionContainer container)
    {
        this.container = container ?? throw new ArgumentNullException(nameof(container));
    }

    /// <summary>A visitor that walks with the search hooks of the delegates of <paramref name="contract"/>.</summary>
    public Collector<T> GetCollector<T>(string contract, Traversal traversal = Traversal.Default)
        => Track(contract, new Collector<T>(Table(contract), Events(contract), traversal));

    /// <summary>A visitor that replaces nodes with the delegates of <paramref name="contract"/>.</summary>
    public Replacer<T> GetReplacer<T>(string contract, Traversal traversal = Traversal.Default)
        => Track(contract, new Replacer<T>(Table(contract), Events(contract), traversal));

    /// <summary>A top-down transformer of the delegates of <paramref name="contract"/> (PrefixTransformAstDelegate).</summary>
    public Transformer<T> GetTopDownTransformer<T>(string contract, Traversal traversal = Traversal.Default)
        => Track(contract, new TopDownTransformer<T>(Table(contract), Events(contract), traversal));

    /// <summary>A bottom-up transformer of the delegates of <paramref name="contract"/> (PostfixTransformAstDelegate).</summary>
    public Transformer<T> GetBottomUpTransformer<T>(string contract, Traversal traversal = Traversal.Default)
        => Track(contract, new BottomUpTransformer<T>(Table(contract), Events(contract), traversal));

    /// <summary>The delegates of a contract, read from the container once (one read at a time: a container made
    /// without IsThreadSafe, as 069's, breaks when the tasks of two files compose the same parts at once).</summary>
    private DelegateTable Table(string contract)
    {
        ArgumentNullException.ThrowIfNull(contract);
        return tables.GetOrAdd(contract, c => { lock (tables) return new DelegateTable(c, container.GetExportedValues<IExtensibleAstDelegate>(c)); });
    }

    /// <summary>The events of a contract's visitors: through the container's EventAggregator, when one is exported (looked up each time, as a process exports it when it starts).</summary>
    private EventSource Events(string contract)
    {
        EventAggregator aggregator;
        try
        {
            aggregator = container.GetExportedValueOrDefault<EventAggregator>();
        }
        catch (ObjectDisposedException)
        {
            aggregator = null;
        }
        return new EventSource(aggregator, contract);
    }

    private TVisitor Track<TVisitor>(string contract, TVisitor visitor)
    {
        made.AddOrUpdate(contract ?? string.Empty, 1, static (_, n) => n + 1);
        return visitor;
    }

    /// <summary>How many visitors were made per contract.</summary>
    public IReadOnlyDictionary<string, int> Made => made;

    /// <summary>Writes how many visitors were made per contract, and how many delegates each contract has, to the trace.</summary>
    public void Dump()
    {
        foreach (var (contract, count) in made.OrderBy(p => p.Key, StringComparer.Ordinal))
        {
            var delegates = tables.TryGetValue(contract, out var t) ? t.Count : 0;
            Trace.WriteLine($"Transformation visitors for '{contract}': {count} ({delegates} delegates)", nameof(TransformationVisitors));
        }
    }
}
