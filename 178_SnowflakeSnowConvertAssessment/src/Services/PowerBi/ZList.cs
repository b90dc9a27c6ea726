using System.Collections;

namespace Snowflake.SnowConvert.Assessment.Services.PowerBi;

/// <summary>
/// A read-only list with value equality: two lists are equal when they hold equal items in the
/// same order. Records holding one compare by content, so re-planning the same manifest yields
/// an equal plan.
/// </summary>
internal sealed class ZList<T> : IReadOnlyList<T>, IEquatable<ZList<T>>
{
    private readonly T[] _items;

    public ZList(IEnumerable<T> items)
    {
        ArgumentNullException.ThrowIfNull(items);
        _items = items.ToArray();
    }

    public int Count => _items.Length;

    public T this[int index] => _items[index];

    public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)_items).GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();

    public bool Equals(ZList<T>? other) =>
        other is not null && (ReferenceEquals(this, other) || _items.AsSpan().SequenceEqual(other._items, EqualityComparer<T>.Default));

    public override bool Equals(object? obj) => obj is ZList<T> other && Equals(other);

    public override int GetHashCode()
    {
        var hash = new HashCode();
        foreach (var item in _items)
        {
            hash.Add(item);
        }
        return hash.ToHashCode();
    }
}
