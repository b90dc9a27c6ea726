using System;
using System.Collections.Generic;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Binds a declared object's authored column-ref text to a definition name. Both sides are keyed by the
/// language's own canonical symbol key (<see cref="SqlSymbolKeyFactory"/>), so differently spelled
/// references to the same object resolve to the same definition name. A single-quoted literal never binds.
/// </summary>
public sealed class TestbedColumnRefBinder
{
    private readonly SqlSymbolKeyFactory keyFactory;
    private readonly IReadOnlyDictionary<string, string> definitionNameByKey;

    public TestbedColumnRefBinder(IEnumerable<string> definitionNames, SqlSymbolKeyFactory keyFactory)
    {
        this.keyFactory = keyFactory;

        // Ordinal comparison because case folding, if any, is already applied by the key factory.
        Dictionary<string, string> byKey = new(StringComparer.Ordinal);

        foreach (string definitionName in definitionNames)
        {
            // A name the factory yields no key for is skipped and can never be bound.
            string? definitionKey = keyFactory.CreateKey(definitionName)?.Key;

            if (definitionKey != null)
            {
                // First wins: two definition names can share a key, and the first one is kept.
                byKey.TryAdd(definitionKey, definitionName);
            }
        }

        definitionNameByKey = byKey;
    }

    /// <summary>The definition name <paramref name="rawRef"/> spells, or null when none does.</summary>
    public string? Bind(string rawRef)
    {
        // A quoted value is text, never an identifier.
        if (IsStringLiteral(rawRef))
        {
            return null;
        }

        // A ref with no key binds to nothing instead of throwing.
        string? lookupKey = keyFactory.CreateKey(rawRef)?.Key;

        return lookupKey != null && definitionNameByKey.TryGetValue(lookupKey, out string? definitionName)
            ? definitionName
            : null;
    }

    /// <summary>True when the ref is a single-quoted literal.</summary>
    private static bool IsStringLiteral(string value)
    {
        // Needs at least two characters, so a lone quote is not treated as a literal.
        return value.Length >= 2 && value[0] == '\'' && value[^1] == '\'';
    }
}
