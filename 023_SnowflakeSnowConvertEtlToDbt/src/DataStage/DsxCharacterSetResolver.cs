using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// Reads the <c>CharacterSet</c> property from a parsed .dsx Source unit's Header.
/// </summary>
/// <remarks>
/// Only the first Header of the Source unit in document order is consulted. An unrecognised or
/// absent value resolves to null, the conservative "cannot establish" answer, rather than a guess
/// about which decoder to apply.
/// </remarks>
public static class DsxCharacterSetResolver
{
    // The recognized character sets. A value outside this set is unrecognised rather than
    // guessed, so it falls through to the conservative "cannot establish" answer.
    private static readonly HashSet<string> RecognizedCharacterSets =
        new(StringComparer.OrdinalIgnoreCase) { "CP1252", "CP932", "ENGLISH" };

    /// <summary>
    /// Resolves the <c>CharacterSet</c> value declared by the first Header of the given .dsx
    /// Source unit.
    /// </summary>
    /// <returns>
    /// The declared value when the first Header's <c>CharacterSet</c> names one of CP1252,
    /// CP932, or ENGLISH; <see langword="null"/> when there is no Header, the property is absent,
    /// or it declares an unrecognised value.
    /// </returns>
    public static string? Resolve(DsxSource source)
    {
        // Each step is null-propagating, so a missing unit, Header or property yields null rather
        // than throwing.
        var characterSet = source.Unit?.TopLevelElements.OfType<DsxHeader>().FirstOrDefault()?.Property("CharacterSet");
        // The set matches case-insensitively but returns the text as declared, so "cp1252" comes
        // back lower-case.
        return characterSet is not null && RecognizedCharacterSets.Contains(characterSet) ? characterSet : null;
    }
}
