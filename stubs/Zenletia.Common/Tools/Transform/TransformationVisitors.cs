// Replaces Zenletia.Common.Tools.Transform.TransformationVisitors of the maker's framework (not in the
// first commit): the shared MEF export through which the conversion tasks get their transformation
// visitors by contract name ("Dr->Snow" ...). This file holds the part the task engine uses (015 EFProcess:
// Dump, when the process is disposed): a record of the visitors made per contract, written to the trace.
// The visitor factories (GetCollector, GetReplacer, GetTopDownTransformer ...) belong with the visitor
// framework and are to be added beside it (the class is partial).
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.Diagnostics;

namespace Zenletia.Common.Tools.Transform;

[Export]
[PartCreationPolicy(CreationPolicy.Shared)]
public partial class TransformationVisitors
{
    private readonly ConcurrentDictionary<string, int> made = new(StringComparer.Ordinal);

    /// <summary>Counts a visitor made for <paramref name="contract"/>.</summary>
    protected internal void Track(string contract) => made.AddOrUpdate(contract ?? string.Empty, 1, static (_, n) => n + 1);

    /// <summary>How many visitors were made per contract.</summary>
    public IReadOnlyDictionary<string, int> Made => made;

    /// <summary>Writes how many visitors were made per contract to the trace.</summary>
    public void Dump()
    {
        foreach (var (contract, count) in made.OrderBy(p => p.Key, StringComparer.Ordinal))
            Trace.WriteLine($"Transformation visitors for '{contract}': {count}", nameof(TransformationVisitors));
    }
}
