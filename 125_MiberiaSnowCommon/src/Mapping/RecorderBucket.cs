using Zenletia.Common.AST;
using System.Collections.Generic;

namespace Miberia.Snow.Common.Mapping;

/// <summary>
/// A per-file accumulator of recorded pairs and transformer-consumed nodes.
/// Its <see cref="Pairs"/> are read during translated-artifact emission.
/// </summary>
internal sealed class RecorderBucket
{
    /// <summary>
    /// Pairs are kept in recording order. The builder walks them in reverse so that later records
    /// win.
    /// </summary>
    private readonly List<RawPair> pairs = [];

    public RecorderBucket(string fileName, IAst sourceRoot, string? sourceChecksum)
    {
        FileName = fileName;
        SourceRoot = sourceRoot;
        SourceChecksum = sourceChecksum;
    }

    public string FileName { get; }

    public IAst SourceRoot { get; }

    public string? SourceChecksum { get; }

    /// <summary>
    /// Reference equality is used so that structurally equal but distinct nodes are tracked
    /// separately.
    /// </summary>
    public HashSet<IAst> TransformerConsumed { get; } = new(ReferenceEqualityComparer.Instance);
    public IReadOnlyList<RawPair> Pairs => this.pairs;

    public void Add(RawPair pair) => this.pairs.Add(pair);

    public void AddTransformerConsumed(IAst node) => this.TransformerConsumed.Add(node);
}
