using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;

namespace Miberia.RS.SymbolTable;

/// <summary>
/// Maps CONVERT type spellings to type aliases where the name differs from the enum member.
/// </summary>
public static class RSConvertTypeSpellings
{
    public const string Datetime = "datetime";

    private const string Text = "text";
    private const string Timestamptz = "timestamptz";

    /// <summary>
    /// Spellings checked first; datetime maps to Timestamp and text to Char.
    /// </summary>
    private static readonly FrozenDictionary<string, SqlTypeAlias> AliasesByLiteralSpelling =
        new Dictionary<string, SqlTypeAlias>(StringComparer.OrdinalIgnoreCase)
        {
            [Datetime] = SqlTypeAlias.Timestamp,
            [Text] = SqlTypeAlias.Char,
            [Timestamptz] = SqlTypeAlias.Timestamptz,
        }.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);

    public static bool TryResolveAlias(string spelling, out SqlTypeAlias alias)
    {
        alias = default;
        if (string.IsNullOrEmpty(spelling))
            return false;

        if (AliasesByLiteralSpelling.TryGetValue(spelling, out alias))
            return true;

        // Numeric strings parse to undefined enum values, so IsDefined drops them; Unknown is also
        // refused (SqlTypeAlias has no Unknown member, so it never parses).
        return Enum.TryParse(spelling, ignoreCase: true, out alias)
            && Enum.IsDefined(alias);
    }
}
