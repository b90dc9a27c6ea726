/*
 * Builds the rows of the top-level code-unit summary table from the assessment model. Object
 * summaries are grouped by a key made from the CodeUnit, CodeUnitCategory and NestingLevel
 * details. Each summary that the configured object definition accepts as top-level becomes a row
 * with its conversion rates and totals of the ParsingEwis and OtherEwis detail values.
 * SummarizeInformation drops rows whose parent category is "OUT OF SCOPE", orders the rest by
 * parent category and then code unit, and stores the query in CodeUnitSummaries.
 */
namespace Miberia.Snow.Assessment;

using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Common.Contracts.AssessmentModel.Enums;
using Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels;
using System.ComponentModel.Composition;

[Export(typeof(IAssessmentCalculator))]
[Export(typeof(IAssessmentOverallCodeUnitSummaryCalculator))]
public class AssessmentOverallCodeUnitSummaryCalculator : AssessmentCalculator, IAssessmentOverallCodeUnitSummaryCalculator
{
    private readonly IPercentageCalculator percentageCalculator;
    private readonly IAssessmentConfigurationProvider assessmentConfigurationProvider;
    /// <summary>
    /// Null until SummarizeInformation runs. It then holds a deferred query, so each enumeration
    /// rebuilds the rows from the model.
    /// </summary>
    private IEnumerable<TopLevelCodeUnitRow> codeUnitSummaries;

    public IEnumerable<TopLevelCodeUnitRow> CodeUnitSummaries => this.codeUnitSummaries;

    [ImportingConstructor]
    public AssessmentOverallCodeUnitSummaryCalculator(
        IPercentageCalculator percentageCalculator,
        IAssessmentConfigurationProvider assessmentConfigurationProvider)
    {
        this.percentageCalculator = percentageCalculator;
        this.assessmentConfigurationProvider = assessmentConfigurationProvider;
    }



    /// <summary>
    /// Iterator method: nothing is read from the model until the result is enumerated.
    /// </summary>
    public IEnumerable<TopLevelCodeUnitRow> GetCodeUnitSummaries(IAssessmentModeModel model)
    {
        var topLevelCodeUnitSummaries = GetTopLevelCodeUnitSummaries(model);

        IObjectDefinition objectDefinition = this.assessmentConfigurationProvider.Configuration.ObjectDefinition;
        foreach (var codeUnitSummary in topLevelCodeUnitSummaries)
        {
            if (!objectDefinition.IsTopLevelCodeUnit(codeUnitSummary))
                continue;

            // Occurrences come from the Success entry, cast to CharacterConversionSummaryEntry, or
            // 0 when there is none. For example, 8 successes in 10 occurrences give GetRate(10,
            // 8).
            int convertedOccurrences = codeUnitSummary.ConversionSummaryEntries.TryGetValue(ConversionResult.Success, out ConversionSummaryEntry entry) ? ((CharacterConversionSummaryEntry)entry).Occurrences : 0;
            var conversionRate = this.percentageCalculator.GetRate(codeUnitSummary.TotalOccurrences, convertedOccurrences);
            var uniqueLoCConversionRate = this.percentageCalculator.GetRate(codeUnitSummary.LineConversionRate);

            // Category and code unit come from the first details entry only. When there are no
            // entries, both become empty strings.
            var additionalDetails = codeUnitSummary.AdditionalDetails.FirstOrDefault();
            var codeUnitCategory = GetValueFromAdditionalDetails(additionalDetails, "CodeUnitCategory");
            var codeUnit = GetValueFromAdditionalDetails(additionalDetails, nameof(TopLevelCodeUnitRow.CodeUnit));

            // EWI counts, unlike the category, are summed over every details entry.
            var (totalParsingEwis, totalOtherEwis) = AggregateAdditionalDetailsInformation(codeUnitSummary.AdditionalDetails);

            yield return new TopLevelCodeUnitRow(codeUnitCategory, codeUnit, conversionRate, uniqueLoCConversionRate, 
                codeUnitSummary.TotalOccurrences, codeUnitSummary.TotalLineCount, totalParsingEwis, totalOtherEwis);
        }
    }

    protected override void SummarizeInformation(IAssessmentSummary summary)
    {
        // In order to get the rows order it's important to get it alphabetically
        this.codeUnitSummaries = GetCodeUnitSummaries(summary.Model)
            .Where(row => row.CodeUnitParentCategory != "OUT OF SCOPE")
            .OrderBy(row => row.CodeUnitParentCategory)
            .ThenBy(row => row.CodeUnit);
        base.SummarizeInformation(summary);
    }

    private IEnumerable<ObjectSummary> GetTopLevelCodeUnitSummaries(IAssessmentModeModel model)
        => model.GetObjectSummaryByCriteria(c => CodeUnitSummaryKeyFactory
            .CreateKey(
                GetValueFromAdditionalDetails(c.AdditionalDetails, nameof(TopLevelCodeUnitRow.CodeUnit)),
                GetValueFromAdditionalDetails(c.AdditionalDetails, "CodeUnitCategory"),
                GetValueFromAdditionalDetails(c.AdditionalDetails, "NestingLevel")));

    /// <summary>
    /// Returns an empty string for null details, a missing key or a null value, so callers never
    /// receive null.
    /// </summary>
    private string GetValueFromAdditionalDetails(AdditionalDetails additionalDetails, string key)
    {
        if (additionalDetails is not null && additionalDetails.TryGetValue(key, out string value))
        {
            return value ?? string.Empty;
        }

        return string.Empty;
    }

    /// <summary>
    /// TryParse leaves 0 on failure, so missing or non-numeric values add nothing; for example,
    /// "3", "x" and "2" sum to 5.
    /// </summary>
    private (int TotalParsingEwis, int TotalOtherEwis) AggregateAdditionalDetailsInformation(IEnumerable<AdditionalDetails> additionalDetailsEnumerable)
    {
        return additionalDetailsEnumerable.Aggregate(
            (TotalParsingEwis: 0, TotalOtherEwis: 0),
            (accumulated, additionalDetails) =>
            {
                int.TryParse(GetValueFromAdditionalDetails(additionalDetails, "ParsingEwis"), out var parsingEwis);
                int.TryParse(GetValueFromAdditionalDetails(additionalDetails, "OtherEwis"), out var otherEwis);

                return (
                    accumulated.TotalParsingEwis + parsingEwis,
                    accumulated.TotalOtherEwis + otherEwis
                );
            }
        );
    }
}
