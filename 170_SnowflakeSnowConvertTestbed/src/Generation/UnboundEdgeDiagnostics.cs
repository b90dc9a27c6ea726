using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Collects mined edges that could not be bound, grouped by reason, with a sorted set of example names per
/// reason (one spelling per case-insensitive name, the ordinal-smallest kept).
/// </summary>
internal sealed class UnboundEdgeDiagnostics
{
    internal const int MaxExamplesPerReason = 5;

    internal const string LookupEdgeUnresolved = "ETL lookup edge(s) not bound: an endpoint resolved to no generated table";

    internal const string ParentNotRegistered = "FK binding(s) whose parent has no generated table of that exact spelling; their values are not drawn from a parent";

    /// <summary>
    /// Reasons are ordinal-sorted, so warning lines come out in the same order on every run.
    /// </summary>
    private readonly SortedDictionary<string, SortedSet<string>> _byReason = new(StringComparer.Ordinal);

    internal bool IsEmpty => _byReason.Count == 0;

    internal void Record(string reason, string example)
    {
        if (!_byReason.TryGetValue(reason, out SortedSet<string> examples))
        {
            // Examples are unique case-insensitively; "Orders" and "ORDERS" share one entry.
            _byReason[reason] = examples = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
        }
        // When a case variant already exists, the ordinal-smaller spelling is kept, so "ORDERS"
        // replaces "Orders" whatever the arrival order.
        if (examples.TryGetValue(example, out string existing) && StringComparer.Ordinal.Compare(example, existing) < 0)
        {
            examples.Remove(existing);
        }
        // If the existing spelling was kept, Add is a no-op because the set already holds an equal
        // name.
        examples.Add(example);
    }

    /// <summary>One warning line per reason: the count, the reason and up to <see cref="MaxExamplesPerReason"/> examples.</summary>
    internal IReadOnlyList<string> Warnings() =>
    [
        .. _byReason.Select(entry =>
        {
            string examples = string.Join(" | ", entry.Value.Take(MaxExamplesPerReason));
            // With 7 examples and a limit of 5, the line ends in "… and 2 more"; at 5 or fewer
            // nothing is added.
            int more = entry.Value.Count - MaxExamplesPerReason;
            return $"{entry.Value.Count} {entry.Key}: {examples}{(more > 0 ? $" | … and {more} more" : string.Empty)}";
        }),
    ];

    /// <summary>A short summary for the run note, or null when nothing was recorded.</summary>
    internal string NoteSegment()
    {
        if (IsEmpty)
        {
            return null;
        }
        // The total counts distinct examples, not Record calls, so repeated names are counted
        // once.
        return $"{_byReason.Values.Sum(examples => examples.Count)} mined edge(s) unbound: "
            + string.Join(", ", _byReason.Select(entry => $"{entry.Value.Count} {ShortReason(entry.Key)}"));
    }

    /// <summary>
    /// Reasons other than the two known constants appear in full in the note.
    /// </summary>
    private static string ShortReason(string reason) => reason switch
    {
        LookupEdgeUnresolved => "unresolved lookup endpoint",
        ParentNotRegistered => "unregistered FK parent",
        _ => reason,
    };
}
