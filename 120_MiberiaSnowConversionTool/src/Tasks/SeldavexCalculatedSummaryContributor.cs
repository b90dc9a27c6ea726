using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.Common.Utils.LoggerUtils;

namespace Miberia.Snow.ConversionTool.Tasks;

/// <summary>
/// Engine block for <c>assessment_metrics_summary.json</c> — Seldavex repointing
/// owned by <see cref="IEtlAndBiRepointingCalculator"/> filtered to the Seldavex
/// report technology.
/// </summary>
[Export(typeof(ICalculatedSummaryContributor))]
internal class SeldavexCalculatedSummaryContributor : CalculatedSummaryContributorBase
{
    // Technology discriminator for rows sourced from Seldavex `.twb`/`.twbx`
    // artifacts. `EtlAndBiRepointingCalculator` stamps this value on every
    // report item derived from those documents, so any downstream block that
    // needs to narrow the combined collection to Seldavex-specific rows
    // should compare against this constant rather than hard-code the string.
    internal const string SeldavexReportTechnology = "Seldavex";

    /// <summary>
    /// The written key says OutputPresent, not HasProcessedItems; readers match the string.
    /// </summary>
    private const string EngineSeldavexRepointingHasProcessedItems =
        "EngineSeldavexRepointingOutputPresent";
    private const string EngineSeldavexRepointingProcessedFiles =
        "EngineSeldavexRepointingProcessedFiles";
    private const string EngineSeldavexSuccessfullyRepointedFiles =
        "EngineSeldavexSuccessfullyRepointedFiles";
    private const string EngineSeldavexTotalEntries =
        "EngineSeldavexTotalEntries";
    private const string SummaryTrue = "true";
    private const string SummaryFalse = "false";

    private readonly IEtlAndBiRepointingCalculator? etlAndBiRepointingCalculator;

    [ImportingConstructor]
    public SeldavexCalculatedSummaryContributor(
        [Import(AllowDefault = true)] IEtlAndBiRepointingCalculator? etlAndBiRepointingCalculator)
    {
        this.etlAndBiRepointingCalculator = etlAndBiRepointingCalculator;
    }

    public override void TryMergeIntoSummary(
        Dictionary<string, string> summary,
        ILogger? logger = null)
    {
        // If the calculator is not exported, no Seldavex keys are added.
        if (etlAndBiRepointingCalculator is null)
        {
            return;
        }

        // Narrows the shared collection to Seldavex rows ignoring case and materializes the list
        // once because it is counted three times.
        var seldavexItems = etlAndBiRepointingCalculator.Items
            .Where(item => item.Technology.Equals(
                SeldavexReportTechnology,
                StringComparison.OrdinalIgnoreCase))
            .ToList();

        summary[EngineSeldavexRepointingHasProcessedItems] = seldavexItems.Any()
            ? SummaryTrue
            : SummaryFalse;

        // Distinct files, so several entries from one workbook count once.
        summary[EngineSeldavexRepointingProcessedFiles] = CountDistinctFiles(seldavexItems).ToString();

        summary[EngineSeldavexSuccessfullyRepointedFiles] = CountSuccessfullyRepointedFiles(seldavexItems).ToString();

        // Entry count, which can be larger than the file count.
        summary[EngineSeldavexTotalEntries] = seldavexItems.Count.ToString();
    }
}
