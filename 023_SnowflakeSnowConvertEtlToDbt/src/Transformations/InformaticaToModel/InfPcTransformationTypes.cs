/*
 * Holds the transformation type strings and Custom Transformation template names that
 * configurators compare against instance and definition attributes, plus Matches for a trimmed,
 * case-insensitive comparison.
 */
using System;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

/// <summary>
/// Informatica PowerCenter transformation type names.
/// </summary>
public static class InfPcTransformationTypes
{
    public const string Lookup = "Lookup Procedure";
    public const string Router = "Router";
    public const string Filter = "Filter";
    public const string Aggregator = "Aggregator";
    public const string Joiner = "Joiner";
    /// <summary>
    /// Several kinds of transformation share this type; the definition's template name, such as
    /// SqlTransform, tells them apart.
    /// </summary>
    public const string CustomTransformation = "Custom Transformation";
    public const string Sorter = "Sorter";
    public const string Union = "Union Transformation";
    public const string Normalizer = "Normalizer";
    public const string Source = "Source Definition";
    public const string Target = "Target Definition";
    public const string Mapplet = "Mapplet";
    public const string Expression = "Expression";
    public const string SourceQualifier = "Source Qualifier";
    public const string UpdateStrategy = "Update Strategy";
    public const string OutputTransformation = "Output Transformation";
    public const string InputTransformation = "Input Transformation";
    public const string Rank = "Rank";
    public const string SequenceGenerator = "Sequence";
    public const string StoredProcedure = "Stored Procedure";
    public const string TransactionControl = "Transaction Control";
    /// <summary>
    /// An attribute name rather than a transformation type, kept here alongside the type strings.
    /// </summary>
    public const string FilterConditionAttribute = "Filter Condition";
    public const string JavaTransformation = "Java Transformation";

    // Custom Transformation template names
    public const string XmlParser = "XML PARSER";
    /// <summary>
    /// Compared by the SQL Transform configurator against the definition's template name, using an
    /// ordinal, case-sensitive comparison.
    /// </summary>
    public const string SqlTransform = "SQL Transform";

    /// <summary>
    /// Trims only the actual value and ignores case, so " sql transform " matches SqlTransform; a
    /// null actual never matches a non-null expected value.
    /// </summary>
    public static bool Matches(string? actual, string expected)
        => string.Equals(actual?.Trim(), expected, StringComparison.OrdinalIgnoreCase);
}
