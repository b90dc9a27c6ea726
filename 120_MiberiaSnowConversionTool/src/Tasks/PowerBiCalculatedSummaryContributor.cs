/*
 * Fills the Power BI repointing section of the metrics summary from the optional MEF-imported
 * repointing calculator. Its items are filtered to rows whose Technology equals "Power BI"
 * ignoring case and materialized once. The list is then counted in several ways: a presence flag,
 * file counts from the inherited CountDistinctFiles and CountSuccessfullyRepointedFiles helpers,
 * total rows, rows containing SQL, rows with pending work, and grouped counts by status, type and
 * subtype. If the calculator has no export, the method returns before writing any key.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.Common.Utils.LoggerUtils;

namespace Miberia.Snow.ConversionTool.Tasks;

/// <summary>
/// Engine block for <c>assessment_metrics_summary.json</c> — Power BI repointing
/// owned by <see cref="IEtlAndBiRepointingCalculator"/> filtered to the Power BI
/// report technology.
/// </summary>
[Export(typeof(ICalculatedSummaryContributor))]
internal class PowerBiCalculatedSummaryContributor : CalculatedSummaryContributorBase
{
    // Technology discriminator for rows sourced from `.pbix` artifacts.
    internal const string PowerBiReportTechnology = "Power BI";

    private const string EnginePowerBiRepointingHasProcessedItems =
        "EnginePowerBiRepointingOutputPresent";
    private const string EnginePowerBiRepointingProcessedFiles =
        "EnginePowerBiRepointingProcessedFiles";
    private const string EnginePowerBiSuccessfullyRepointedFiles =
        "EnginePowerBiSuccessfullyRepointedFiles";
    private const string EnginePowerBiTotalEntries =
        "EnginePowerBiTotalEntries";
    private const string EnginePowerBiContainsSqlCount =
        "EnginePowerBiContainsSqlCount";
    private const string EnginePowerBiPendingWorkCount =
        "EnginePowerBiPendingWorkCount";
    private const string EnginePowerBiEntriesByStatus =
        "EnginePowerBiEntriesByStatus";
    private const string EnginePowerBiEntriesByType =
        "EnginePowerBiEntriesByType";
    private const string EnginePowerBiEntriesBySubtype =
        "EnginePowerBiEntriesBySubtype";
    private const string SummaryTrue = "true";
    private const string SummaryFalse = "false";

    private readonly IEtlAndBiRepointingCalculator? etlAndBiRepointingCalculator;

    [ImportingConstructor]
    public PowerBiCalculatedSummaryContributor(
        [Import(AllowDefault = true)] IEtlAndBiRepointingCalculator? etlAndBiRepointingCalculator)
    {
        this.etlAndBiRepointingCalculator = etlAndBiRepointingCalculator;
    }

    public override void TryMergeIntoSummary(
        Dictionary<string, string> summary,
        ILogger? logger = null)
    {
        if (etlAndBiRepointingCalculator is null)
        {
            return;
        }

        // ToList runs the filter once for every metric below. Technology is dereferenced on each
        // row, so a row with null Technology would throw here.
        var powerBiItems = etlAndBiRepointingCalculator.Items
            .Where(item => item.Technology.Equals(
                PowerBiReportTechnology,
                StringComparison.OrdinalIgnoreCase))
            .ToList();

        // "true" only when at least one Power BI row exists; with none, the total, SQL and pending
        // counts below are still written, as "0".
        summary[EnginePowerBiRepointingHasProcessedItems] = powerBiItems.Any()
            ? SummaryTrue
            : SummaryFalse;

        summary[EnginePowerBiRepointingProcessedFiles] = CountDistinctFiles(powerBiItems).ToString();

        summary[EnginePowerBiSuccessfullyRepointedFiles] = CountSuccessfullyRepointedFiles(powerBiItems).ToString();

        // Counts rows rather than files, so a file that contributes several entries adds each of
        // them here.
        summary[EnginePowerBiTotalEntries] = powerBiItems.Count.ToString();

        // Additional distributional metrics
        summary[EnginePowerBiContainsSqlCount] = powerBiItems.Count(item => item.ContainsSql).ToString();
        summary[EnginePowerBiPendingWorkCount] = powerBiItems.Count(item => item.PendingWork).ToString();
        // Status is converted with ToString before grouping, while Type and Subtype are grouped as
        // they are.
        summary[EnginePowerBiEntriesByStatus] = SerializeCountsByGroup(powerBiItems, item => item.Status.ToString());
        summary[EnginePowerBiEntriesByType] = SerializeCountsByGroup(powerBiItems, item => item.Type);
        summary[EnginePowerBiEntriesBySubtype] = SerializeCountsByGroup(powerBiItems, item => item.Subtype);
    }
}
