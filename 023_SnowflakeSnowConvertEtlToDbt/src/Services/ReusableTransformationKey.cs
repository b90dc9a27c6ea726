namespace Snowflake.SnowConvert.EtlToDbt.Services;

using System.Collections.Generic;
using System;

/// <summary>
/// Key identifying a reusable transformation by repository folder name and transformation name.
/// </summary>
/// <param name="FolderName">Repository folder name.</param>
/// <param name="TransformationName">Transformation name.</param>
public readonly record struct ReusableTransformationKey(string FolderName, string TransformationName)
{
    /// <summary>
    /// Case-insensitive comparer used by registry and lookup maps.
    /// </summary>
    public static IEqualityComparer<ReusableTransformationKey> OrdinalIgnoreCaseComparer { get; } =
        new CaseInsensitiveComparer();

    /// <summary>
    /// The record's default equality is case-sensitive, so maps that must treat "Folder/Map" and
    /// "folder/map" as one key pass this comparer explicitly.
    /// </summary>
    private sealed class CaseInsensitiveComparer : IEqualityComparer<ReusableTransformationKey>
    {
        public bool Equals(ReusableTransformationKey x, ReusableTransformationKey y)
        {
            return string.Equals(x.FolderName, y.FolderName, StringComparison.OrdinalIgnoreCase) &&
                   string.Equals(x.TransformationName, y.TransformationName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Hashes each part with the same ordinal-ignore-case rule as Equals, so keys that compare
        /// equal always land in the same bucket.
        /// </summary>
        public int GetHashCode(ReusableTransformationKey obj)
        {
            return HashCode.Combine(
                StringComparer.OrdinalIgnoreCase.GetHashCode(obj.FolderName),
                StringComparer.OrdinalIgnoreCase.GetHashCode(obj.TransformationName)
            );
        }
    }
}
