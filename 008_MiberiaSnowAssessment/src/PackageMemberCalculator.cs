using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.Assessment;

/// <summary>
/// One package member item, carrying the name of its package.
/// </summary>
public class PackageMemberItem : SqlObjectItem
{
    public string PackageName { get; set; } = string.Empty;
}

public interface IPackageMemberCalculator
{
    IReadOnlyCollection<PackageMemberItem> Items { get; }
    void AddItem(PackageMemberItem item);

    /// <summary>
    /// Records the converted (target) symbol key for a parent object by its
    /// ObjectId.
    /// </summary>
    void RecordTargetSymbolKey(string objectId, ISymbolKey symbolKey);

    void Clear();
}

/// <summary>
/// Keeps a package member's symbol keys (by its ObjectId) in memory; the
/// repository stores the items themselves, never the key objects.
/// </summary>
[Export(typeof(IPackageMemberCalculator))]
public class PackageMemberCalculator : IPackageMemberCalculator, IAssessmentComponent
{
    private readonly IPackageMemberRepository repository;
    private readonly ConcurrentDictionary<string, SymbolKeyRefs> symbolKeys = new();

    [ImportingConstructor]
    public PackageMemberCalculator(IPackageMemberRepository repository)
    {
        this.repository = repository;
    }

    /// <summary>
    /// Each read re-enumerates the repository and copies the current in-memory keys onto the rows,
    /// so keys recorded after an add still appear.
    /// </summary>
    public IReadOnlyCollection<PackageMemberItem> Items =>
        repository.EnumerateDistinct().Select(Hydrate).ToArray();

    // The first non-null source key wins; the target key is filled in
    // via RecordTargetSymbolKey.
    public void AddItem(PackageMemberItem item)
    {
        // One entry per ObjectId is shared by every item with that id, so all duplicates see the
        // same source and target keys.
        var refs = symbolKeys.GetOrAdd(item.SQLObjectId, _ => new SymbolKeyRefs());
        if (item.SourceSymbolKey != null)
            Interlocked.CompareExchange(ref refs.Source, item.SourceSymbolKey, null);

        repository.Add(item);
    }

    public void RecordTargetSymbolKey(string objectId, ISymbolKey symbolKey)
    {
        if (string.IsNullOrEmpty(objectId))
            return;

        // A target key may arrive before any item with this id is added; the entry is created now
        // and picked up by later items.
        var refs = symbolKeys.GetOrAdd(objectId, _ => new SymbolKeyRefs());
        refs.Target = symbolKey;
    }

    public void Clear()
    {
        // Keys are cleared with the rows so a later run cannot attach stale keys to reused
        // ObjectIds.
        symbolKeys.Clear();
        repository.Clear();
    }

    private PackageMemberItem Hydrate(PackageMemberItem row)
    {
        // Rows whose id has no recorded keys are returned as stored, with their key properties
        // left unchanged.
        if (symbolKeys.TryGetValue(row.SQLObjectId, out var refs))
        {
            row.SourceSymbolKey = refs.Source;
            row.TargetSymbolKey = refs.Target;
        }

        return row;
    }
}
