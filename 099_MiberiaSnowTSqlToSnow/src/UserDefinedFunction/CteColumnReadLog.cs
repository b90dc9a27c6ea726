using System;
using System.Collections.Generic;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction;

/// <summary>
/// Remembers which CTE column slots were consumed as a carried prior value.
///
/// <para>
/// Keyed by (variable, CTE name), compared case-insensitively, so only the
/// exact slot a write populates counts as read.
/// </para>
/// </summary>
public class CteColumnReadLog
{
    private readonly HashSet<string> reads =
        new(StringComparer.OrdinalIgnoreCase);

    public void AddRead(string variable, string cteName) =>
        reads.Add(Key(variable, cteName));

    public bool IsRead(string variable, string cteName) =>
        reads.Contains(Key(variable, cteName));

    public void Clear() => reads.Clear();

    private static string Key(string variable, string cteName) =>
        $"{cteName}.{variable}";
}
