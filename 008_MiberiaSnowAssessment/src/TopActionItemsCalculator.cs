/*
 * Computes what share of all issue instances comes from the first N unique issues. FilteredIssues
 * drops issues whose Level appears in the configured excluded categories. TotalIssues sums
 * Instances over that filtered set once and caches the result. GetTopIssuesDistributionPercentage
 * sums Instances over the first topNumber filtered issues, optionally sorted by Instances in
 * descending order. It passes both sums to the percentage calculator and truncates the result to
 * an int.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Assessment;

[Export(typeof(ITopActionItemsCalculator))]
public class TopActionItemsCalculator : ITopActionItemsCalculator
{
    private readonly IEwiProcessor ewiProcessor;
    private readonly IPercentageCalculator percentageCalculator;
    private readonly IEwiFormatter formatter;
    private readonly IAssessmentConfigurationProvider configurationProvider;
    /// <summary>
    /// Caches the instance total after its first use; nothing in this class resets it, so issues
    /// added to the processor later do not change the total.
    /// </summary>
    int? totalIssues;

    [ImportingConstructor]
    public TopActionItemsCalculator(
        IEwiProcessor ewiProcessor,
        IPercentageCalculator percentageCalculator,
        IEwiFormatter formatter,
        IAssessmentConfigurationProvider configurationProvider)
    {
        // A null provider or Configuration fails at construction, so FilteredIssues can read
        // ExcludedIssueCategories directly.
        ArgumentNullException.ThrowIfNull(configurationProvider?.Configuration);

        this.ewiProcessor = ewiProcessor;
        this.percentageCalculator = percentageCalculator;
        this.formatter = formatter;
        this.configurationProvider = configurationProvider;
        totalIssues = null;
    }

    /// <summary>
    /// Uses the same exclusion filter as the top-N sum, so both the numerator and the denominator
    /// leave out the same categories.
    /// </summary>
    private int TotalIssues => totalIssues ??= FilteredIssues.Sum(issue => issue.Instances);

    private IEnumerable<CustomIssueItem> FilteredIssues => ewiProcessor.UniqueIssues
            // Remove issues excluded categories.
            .Where(issue => !configurationProvider.Configuration.ExcludedIssueCategories.Contains(issue.Level));

    public int GetTopIssuesDistributionPercentage(int topNumber, bool sortByInstances = false)
    {
        var totalTopIssues = GetFilteredIssues(topNumber, sortByInstances)
                .Sum(issue => issue.Instances);

        // For example, a total of 200 with 150 in the top 3 gives 75. A rate of 66.67 becomes 66,
        // because the cast truncates. A total of 0 gives 0.
        return (int)percentageCalculator.GetRate(TotalIssues, totalTopIssues);
    }

    private IEnumerable<CustomIssueItem> GetFilteredIssues(int topNumber, bool sortByInstances = false)
    {
        // Without sorting, Take keeps the first N issues in the order UniqueIssues yields them. A
        // topNumber of 0 or less gives an empty set and a result of 0.
        var filteredIssues = sortByInstances
                // Order the issues based on occurrences.
                ? FilteredIssues.OrderByDescending(x => x.Instances)
                : FilteredIssues;

        return filteredIssues
            // Take the top N.
            .Take(topNumber);
    }

}
