#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;

using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// Reads whether each column of a table compares case-insensitively, out of the
/// CodeUnit the table was registered from, using
/// <see cref="Columns.IsCaseSpecific"/>.
///
/// <para>Only sources of the platform checked below are answered; every other
/// source is answered with no opinion.</para>
/// </summary>
internal static class SourceColumnCaseRule
{
    /// <returns>
    /// Per column name, whether the column compares case-insensitively,
    /// or <c>null</c> when the registry has nothing to say.
    /// </returns>
    internal static IReadOnlyDictionary<string, bool>? For(CodeUnit unit)
    {
        // Sources from any platform other than SSIS get null, meaning no opinion, not an answer of
        // false.
        if (unit.Source is not { Platform: SourcePlatform.Ssis })
        {
            return null;
        }

        var columns = unit.Signature?.Columns;
        // A missing or empty column list also gets null, never an empty map.
        if (columns is not { Count: > 0 })
        {
            return null;
        }

        // Lookups ignore the case of the column name. Of two names differing only by case, the
        // later column wins.
        var builder = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
        foreach (var column in columns)
        {
            if (column.Name is { Length: > 0 })
            {
                // A missing IsCaseSpecific flag counts as not case-specific, so the column is
                // treated as case-insensitive and the value stored is true.
                builder[column.Name] = !(column.IsCaseSpecific ?? false);
            }
        }

        return builder;
    }
}
