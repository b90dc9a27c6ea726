/*
 * Sorts file extensions into fully supported, partially supported and project-configuration
 * groups, all compared case-insensitively, and derives the supported, processed and unsupported
 * sets from them. Every property builds a fresh set on each access.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer;

namespace Snowflake.SnowConvert.PythonSnow.Common;

public class PySclFileNameExtensions : FilenameExtensionsBase
{
    public ImmutableHashSet<string> SupportedProjectConfigurationExtensions => ImmutableHashSet.Create(StringComparer.OrdinalIgnoreCase, ".gradle", ".sbt", ".xml");
    public override ImmutableHashSet<string> FullSupportedExtensions => ImmutableHashSet.Create(StringComparer.OrdinalIgnoreCase,
        ".py", ".ipynb", ".python", ".sql", ".hql", ".scala", ".dbxsql");

    public override ImmutableHashSet<string> PartialSupportedExtensions => ImmutableHashSet.Create(StringComparer.OrdinalIgnoreCase,
        ".dbc", ".java");

    public override ImmutableHashSet<string> SupportedExtensions => ImmutableHashSet.CreateRange(StringComparer.OrdinalIgnoreCase,
        FullSupportedExtensions.Union(PartialSupportedExtensions).Union(SupportedProjectConfigurationExtensions));

    /// <summary>
    /// Holds the same content as SupportedExtensions, copied into a new set.
    /// </summary>
    public override ImmutableHashSet<string> NonOtherExtensions => ImmutableHashSet.CreateRange(StringComparer.OrdinalIgnoreCase, SupportedExtensions);

    public override IEnumerable<string> GetNotSupportedExtensions(IEnumerable<string> allExtensions)
    {
        // Only full support counts here, so [".py", ".JAVA", ".txt"] gives [".JAVA", ".txt"].
        // Partial and configuration extensions are reported as well.
        return allExtensions.Where(f => !FullSupportedExtensions.Contains(f));
    }

    public IImmutableSet<string> ProcessedExtensions()
    {
        // Unlike SupportedExtensions, this leaves out .gradle, .sbt and .xml.
        return ImmutableHashSet.CreateRange(StringComparer.OrdinalIgnoreCase,
        FullSupportedExtensions.Union(PartialSupportedExtensions));
    }
}
