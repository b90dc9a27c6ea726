namespace Snowflake.SnowConvert.Testbed.Generation;

using System.Collections.Generic;
using State;

/// <summary>
/// A fill the testbed PLACED on a real row (CP4): the recorded fill, the column it pins, the pinned
/// value and the sibling pins carried on the same row.
/// </summary>
internal sealed record PlacedFill(
    PredicateFillState Fill,
    int ColumnIndex,
    object? PinnedValue,
    IReadOnlyList<FillCompanion> Companions);

/// <summary>
/// One sibling conjunct of a compound gate, held CONCRETE on a credited fill's row (SC5): the column the
/// conjunct read and the value it pinned, carried as a GENERATOR VALUE.
/// </summary>
internal sealed record FillCompanion(int ColumnIndex, object? Value);
