using System.Collections.Generic;

namespace Snowflake.SnowConvert.Jobs.Services.Doctor;

/// <summary>
/// Column lookup for doctor check rows — RemoteDocker and Snowflake results come back
/// from two different deserializers, so the shared column names are matched without regard
/// to casing.
/// </summary>
internal static class DoctorResultRow
{
    /// <summary>The named column's value, or <c>null</c> when the row has no such column.</summary>
    public static object Cell(IReadOnlyDictionary<string, object> row, string key)
    {
        // A linear scan is needed because the dictionary's own comparer may be case-sensitive.
        // When two keys differ only by case, whichever comes first in enumeration order wins.
        foreach (var column in row)
        {
            // Ordinal comparison ignores culture, so "ID" and "id" match under any current locale.
            if (column.Key.Equals(key, System.StringComparison.OrdinalIgnoreCase))
            {
                return column.Value;
            }
        }

        // A missing column and a column whose value is null both give null.
        return null;
    }
}
