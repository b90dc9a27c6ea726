/*
 * Extends the lookup model with fuzzy matching: the reference table, the maximum matches per input
 * (default one), minimum similarity, delimiters, and the fuzzy join and output columns.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Models;

public class SsisFuzzyLookupTransformation : LookupTransformation
{
    public string ReferenceTableName { get; set; } = string.Empty;
    public int MaxOutputMatchesPerInput { get; set; } = 1;
    public double MinSimilarity { get; set; }

    /// <summary>
    /// Delimiters declared on the FuzzyLookup component.
    /// </summary>
    public string? Delimiters { get; set; }

    public List<FuzzyJoinColumn> FuzzyJoinColumns { get; set; } = new();
    public List<FuzzyOutputColumn> FuzzyOutputColumns { get; set; } = new();
}
