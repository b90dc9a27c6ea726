/*
 * Defines the string keys that name rows of a conversion report, grouped by kind: grants, revokes,
 * materialized views, aggregates, sequences and SQL types, plus two keys for functions that return
 * void. Each key built with nameof has a value equal to its own identifier, so renaming one
 * changes the report key. The two void-function keys use literals that differ from their
 * identifiers.
 */
namespace Miberia.Snow.PgToSnow;

/// <summary>
/// Because these are const fields, their values are copied into calling assemblies at compile time,
/// so changing a value takes effect only after those callers are rebuilt.
/// </summary>
public static class PgReportFieldKey
{
    /// <summary>
    /// Grant keys cover only five metrics: LoC and object conversion rates, and totals of lines,
    /// occurrences and parsing errors. Grants have no character, fully-converted, conversion-error
    /// or warning keys.
    /// </summary>
    public const string SqlGrantLoCConversionRate = nameof(SqlGrantLoCConversionRate);
    public const string SqlGrantObjectConversionRate = nameof(SqlGrantObjectConversionRate);
    public const string SqlGrantTotalLinesOfCode = nameof(SqlGrantTotalLinesOfCode);
    public const string SqlGrantTotalOccurrences = nameof(SqlGrantTotalOccurrences);
    public const string SqlGrantTotalParsingErrors = nameof(SqlGrantTotalParsingErrors);
    /// <summary>
    /// Revoke keys mirror the grant set one for one and differ only in the Revoke prefix.
    /// </summary>
    public const string SqlRevokeLoCConversionRate = nameof(SqlRevokeLoCConversionRate);
    public const string SqlRevokeObjectConversionRate = nameof(SqlRevokeObjectConversionRate);
    public const string SqlRevokeTotalLinesOfCode = nameof(SqlRevokeTotalLinesOfCode);
    public const string SqlRevokeTotalOccurrences = nameof(SqlRevokeTotalOccurrences);
    public const string SqlRevokeTotalParsingErrors = nameof(SqlRevokeTotalParsingErrors);

    /// <summary>
    /// Materialized views carry the full ten-metric set, which adds character conversion rate,
    /// total characters, fully converted occurrences, conversion errors and warnings to the five
    /// grant metrics.
    /// </summary>
    public const string MaterializedViewCharacterConversionRate = nameof(MaterializedViewCharacterConversionRate);
    public const string MaterializedViewFullyConvertedOccurrences = nameof(MaterializedViewFullyConvertedOccurrences);
    public const string MaterializedViewLoCConversionRate = nameof(MaterializedViewLoCConversionRate);
    public const string MaterializedViewObjectConversionRate = nameof(MaterializedViewObjectConversionRate);
    public const string MaterializedViewTotalCharacters = nameof(MaterializedViewTotalCharacters);
    public const string MaterializedViewTotalConversionErrors = nameof(MaterializedViewTotalConversionErrors);
    public const string MaterializedViewTotalLinesOfCode = nameof(MaterializedViewTotalLinesOfCode);
    public const string MaterializedViewTotalOccurrences = nameof(MaterializedViewTotalOccurrences);
    public const string MaterializedViewTotalParsingErrors = nameof(MaterializedViewTotalParsingErrors);
    public const string MaterializedViewTotalWarnings = nameof(MaterializedViewTotalWarnings);

    /// <summary>
    /// Aggregate keys repeat the same ten metrics, in the same alphabetical order, under the
    /// Aggregate prefix.
    /// </summary>
    public const string AggregateCharacterConversionRate = nameof(AggregateCharacterConversionRate);
    public const string AggregateFullyConvertedOccurrences = nameof(AggregateFullyConvertedOccurrences);
    public const string AggregateLoCConversionRate = nameof(AggregateLoCConversionRate);
    public const string AggregateObjectConversionRate = nameof(AggregateObjectConversionRate);
    public const string AggregateTotalCharacters = nameof(AggregateTotalCharacters);
    public const string AggregateTotalConversionErrors = nameof(AggregateTotalConversionErrors);
    public const string AggregateTotalLinesOfCode = nameof(AggregateTotalLinesOfCode);
    public const string AggregateTotalOccurrences = nameof(AggregateTotalOccurrences);
    public const string AggregateTotalParsingErrors = nameof(AggregateTotalParsingErrors);
    public const string AggregateTotalWarnings = nameof(AggregateTotalWarnings);

    /// <summary>
    /// Sequence keys follow the same ten-metric layout as the materialized view and aggregate keys.
    /// </summary>
    public const string SequenceCharacterConversionRate = nameof(SequenceCharacterConversionRate);
    public const string SequenceFullyConvertedOccurrences = nameof(SequenceFullyConvertedOccurrences);
    public const string SequenceLoCConversionRate = nameof(SequenceLoCConversionRate);
    public const string SequenceObjectConversionRate = nameof(SequenceObjectConversionRate);
    public const string SequenceTotalCharacters = nameof(SequenceTotalCharacters);
    public const string SequenceTotalConversionErrors = nameof(SequenceTotalConversionErrors);
    public const string SequenceTotalLinesOfCode = nameof(SequenceTotalLinesOfCode);
    public const string SequenceTotalOccurrences = nameof(SequenceTotalOccurrences);
    public const string SequenceTotalParsingErrors = nameof(SequenceTotalParsingErrors);
    public const string SequenceTotalWarnings = nameof(SequenceTotalWarnings);

    /// <summary>
    /// SqlType keys complete the ten-metric groups, and their values begin with SqlType because
    /// nameof returns the identifier exactly as it is written.
    /// </summary>
    public const string SqlTypeCharacterConversionRate = nameof(SqlTypeCharacterConversionRate);
    public const string SqlTypeFullyConvertedOccurrences = nameof(SqlTypeFullyConvertedOccurrences);
    public const string SqlTypeLoCConversionRate = nameof(SqlTypeLoCConversionRate);
    public const string SqlTypeObjectConversionRate = nameof(SqlTypeObjectConversionRate);
    public const string SqlTypeTotalCharacters = nameof(SqlTypeTotalCharacters);
    public const string SqlTypeTotalConversionErrors = nameof(SqlTypeTotalConversionErrors);
    public const string SqlTypeTotalLinesOfCode = nameof(SqlTypeTotalLinesOfCode);
    public const string SqlTypeTotalOccurrences = nameof(SqlTypeTotalOccurrences);
    public const string SqlTypeTotalParsingErrors = nameof(SqlTypeTotalParsingErrors);
    public const string SqlTypeTotalWarnings = nameof(SqlTypeTotalWarnings);

    /// <summary>
    /// Report row for the count of Postgres functions that return void.
    /// </summary>
    public const string UDFReturnsVoidCount = "FunctionReturnsVoidCount";

    /// <summary>
    /// Report row for the lines-of-code total over Postgres functions that return void.
    /// </summary>
    public const string UDFReturnsVoidLoc = "FunctionReturnsVoidLoc";
}
