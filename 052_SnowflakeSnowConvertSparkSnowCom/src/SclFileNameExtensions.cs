/*
 * Defines which file extensions count as Scala inputs, all compared case-insensitively. They are
 * grouped into fully supported, partially supported and project configuration files, then combined
 * into broader sets.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer;

namespace Snowflake.SnowConvert.SparkSnow.Common;

[ExcludeFromCodeCoverage]
public class SclFileNameExtensions : FilenameExtensionsBase
{
    /// <summary>
    /// Each of these properties builds a fresh set on every access.
    /// </summary>
    public ImmutableHashSet<string> SupportedProjectConfigurationExtensions => ImmutableHashSet.Create(StringComparer.OrdinalIgnoreCase, new[] { ".gradle", ".sbt", ".xml" });

    public override ImmutableHashSet<string> FullSupportedExtensions => ImmutableHashSet.Create(StringComparer.OrdinalIgnoreCase, new[] { ".scala", ".ipynb", ".sql", ".python", ".dbxsql" });

    public override ImmutableHashSet<string> PartialSupportedExtensions => ImmutableHashSet.Create(StringComparer.OrdinalIgnoreCase, new[] { ".dbc", ".java" });

    /// <summary>
    /// Union of the three groups: 5 full, 2 partial and 3 configuration extensions give 10 entries.
    /// </summary>
    public override ImmutableHashSet<string> SupportedExtensions => ImmutableHashSet.CreateRange(StringComparer.OrdinalIgnoreCase, FullSupportedExtensions.Union(PartialSupportedExtensions).Union(SupportedProjectConfigurationExtensions));

    /// <summary>
    /// Adds .py, which is not in SupportedExtensions, giving 11 entries.
    /// </summary>
    public override ImmutableHashSet<string> NonOtherExtensions => ImmutableHashSet.CreateRange(StringComparer.OrdinalIgnoreCase, SupportedExtensions.Add(".py"));

    public override IEnumerable<string> GetNotSupportedExtensions(IEnumerable<string> allExtensions)
    {
        // The filter is lazy and case-insensitive, so .SCALA is dropped while .py is kept.
        return allExtensions.Where(f => !SupportedExtensions.Contains(f));
    }

    public IImmutableSet<string> ProcessedExtensions()
    {
        // Leaves out the project configuration extensions, which leaves 7 entries.
        return ImmutableHashSet.CreateRange(StringComparer.OrdinalIgnoreCase, FullSupportedExtensions.Union(PartialSupportedExtensions));
    }
}
