using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// The cell slots a foreign key is written into — each target column's value slots alongside the bound marks that
/// guard them, with the column index by name.
/// </summary>
internal readonly record struct ForeignKeyCells(
    object?[][] Cells,
    bool[][] FkBound,
    IReadOnlyDictionary<string, int> IndexByName);
