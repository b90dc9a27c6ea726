using Snowflake.SnowConvert.CodeUnitRegistry;
using System;

namespace Miberia.Snow.T12ToSnow.PreConversionAssessment;

/// <summary>
/// Positional split + classification of a dot-chained qualified DbPart, the single place so the
/// recorded-binding path and the assessment-dump CSVs agree on which segment of
/// <c>[db.]schema.name</c> a placeholder is: a name of three or more parts is database.schema.object,
/// a 2-part name is schema.object, and a 1-part name is the object alone.
/// </summary>
internal static class TdQualifiedNameLayout
{
    private const int OnePartCount = 1;
    private const int TwoPartCount = 2;

    // Indexes within the two-part schema.name layout.
    private const int SchemaIndexInTwoPart = 0;
    private const int NameIndexInTwoPart = 1;

    // 3-part layout: database.schema.name, where the name keeps any remaining segments.
    private const int DatabaseIndexInThreePart = 0;
    private const int SchemaIndexInThreePart = 1;
    private const int NameStartIndexInThreePart = 2;

    private const char SegmentSeparator = '.';

    /// <summary>
    /// Splits a literal qualified name into (database, schema, name). A 2-part name yields
    /// schema and name; a name of three or more parts joins its remaining segments into the
    /// object name.
    /// </summary>
    public static (string? Database, string? Schema, string Name) Split(string qualifiedFullText)
    {
        // Empty input yields no database or schema and an empty name.
        if (string.IsNullOrEmpty(qualifiedFullText))
        {
            return (null, null, string.Empty);
        }

        // Splits on every dot. "A.B.C.D" gives database A, schema B and name "C.D".
        string[] parts = qualifiedFullText.Split(SegmentSeparator);

        switch (parts.Length)
        {
            case OnePartCount:
                return (null, null, parts[0]);
            case TwoPartCount:
                return (null, parts[SchemaIndexInTwoPart], parts[NameIndexInTwoPart]);
            default:
                // Taking parts.Length - 2 segments from index 2 covers every remaining segment.
                return (
                    parts[DatabaseIndexInThreePart],
                    parts[SchemaIndexInThreePart],
                    string.Join(SegmentSeparator, parts, NameStartIndexInThreePart, parts.Length - 2));
        }
    }

    /// <summary>
    /// Classifies one positional segment of a qualified name. A single segment is the object;
    /// in a 2-part name index 0 is the schema; in longer names index 0 is the database,
    /// index 1 the schema and the rest the object.
    /// </summary>
    public static ScriptBindingsKind Classify(int segmentCount, int segmentIndex)
    {
        switch (segmentCount)
        {
            // The <= also covers zero or negative counts, which are treated as the object.
            case <= OnePartCount:
                return ScriptBindingsKind.Object;
            case TwoPartCount:
                return segmentIndex == SchemaIndexInTwoPart
                    ? ScriptBindingsKind.Schema
                    : ScriptBindingsKind.Object;
            default:
                // Any index of 2 or more is the object, e.g. count 4, index 3.
                return segmentIndex switch
                {
                    DatabaseIndexInThreePart => ScriptBindingsKind.Database,
                    SchemaIndexInThreePart => ScriptBindingsKind.Schema,
                    _ => ScriptBindingsKind.Object,
                };
        }
    }
}
