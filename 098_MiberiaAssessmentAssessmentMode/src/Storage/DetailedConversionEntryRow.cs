/*
 * Every property is init-only, so a row is fixed once built. Strings default to empty and the
 * three lists to empty lists, so a row created without children still exposes non-null
 * collections.
 */
using Miberia.Common.Contracts.AssessmentModel.Enums;

namespace Miberia.Assessment.AssessmentMode.Storage;

/// <summary>
/// The materialised result of reading one parent entry with its associated children.
/// </summary>
/// <remarks>
/// This is the unit <see cref="DetailedEntryWindowReader"/> yields.
/// </remarks>
public sealed class DetailedConversionEntryRow
{
    public int Id { get; init; }
    public string NodeType { get; init; } = string.Empty;
    public ConversionResult SelfConversionResult { get; init; }
    public ConversionResult ConversionResult { get; init; }
    public int SelfSizeCharCounts { get; init; }
    public int TotalCharCount { get; init; }
    public int TotalLineCount { get; init; }
    public int Occurrences { get; init; }
    public bool IsEmbedded { get; init; }
    public int ParsingErrors { get; init; }
    public int Warnings { get; init; }
    public int ConversionErrors { get; init; }
    /// <summary>
    /// Null when the stored additional_details_json column is NULL.
    /// </summary>
    public string? AdditionalDetailsJson { get; init; }
    public string FileName { get; init; } = string.Empty;
    public string CodeUnitCategory { get; init; } = string.Empty;
    public string GrammarElement { get; init; } = string.Empty;

    /// <summary>
    /// As DetailedEntryWindowReader fills it, each item's Occurrences comes from the chars table
    /// and its TotalLineCount stays 0.
    /// </summary>
    public IReadOnlyList<CategorizedSummaryRow> CategorizedChars { get; init; } = new List<CategorizedSummaryRow>();
    /// <summary>
    /// As DetailedEntryWindowReader fills it, TotalCharCount holds total_line_chars, TotalLineCount
    /// is set, and Occurrences stays 0.
    /// </summary>
    public IReadOnlyList<CategorizedSummaryRow> CategorizedLines { get; init; } = new List<CategorizedSummaryRow>();
    public IReadOnlyList<string> ScopeIds { get; init; } = new List<string>();
}
