using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// Identifies a mapplet/mapping by its folder name and mapping/mapplet name for issue registry.
/// </summary>
public readonly record struct MappletKey(string FolderName, string MappletName)
{
    /// <summary>
    /// Ordinal ignore-case equality/hashing. Keys whose components differ only in case
    /// would otherwise be treated as distinct entries and silently miss issue lookups.
    /// </summary>
    public static IEqualityComparer<MappletKey> OrdinalIgnoreCaseComparer { get; } = new CaseInsensitiveComparer();

    /// <summary>
    /// Equals and GetHashCode must use the same ordinal ignore-case rule, or dictionary lookups
    /// would miss matching keys.
    /// </summary>
    private sealed class CaseInsensitiveComparer : IEqualityComparer<MappletKey>
    {
        public bool Equals(MappletKey x, MappletKey y) =>
            string.Equals(x.FolderName, y.FolderName, StringComparison.OrdinalIgnoreCase)
            && string.Equals(x.MappletName, y.MappletName, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Each part is hashed case-insensitively before combining, so keys equal under Equals
        /// always hash alike.
        /// </summary>
        public int GetHashCode(MappletKey obj) =>
            HashCode.Combine(
                StringComparer.OrdinalIgnoreCase.GetHashCode(obj.FolderName),
                StringComparer.OrdinalIgnoreCase.GetHashCode(obj.MappletName));
    }
}
