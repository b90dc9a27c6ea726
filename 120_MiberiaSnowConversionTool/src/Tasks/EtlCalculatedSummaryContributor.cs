/*
 * Fills the ETL section of the shared metrics summary dictionary from two optional MEF-imported
 * calculators. When the replatform calculator is present, its items are grouped by technology
 * ignoring case. Each group is reduced to a PlatformMetrics value holding its distinct package
 * files and its summed EWI, NORVEVEX and PRF counts, and those values are written per platform and
 * as totals. When the issue calculator is present, its Count becomes the total issue count. The
 * two blocks run independently, so either set of keys, both or neither may be written, and any
 * earlier values under these keys are overwritten.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.AssessmentMode.ETLReplatform;
using Miberia.Common.Utils.LoggerUtils;

#nullable enable
namespace Miberia.Snow.ConversionTool.Tasks;

/// <summary>
/// Engine block for <c>assessment_metrics_summary.json</c> — ETL runs owned by
/// <see cref="IEtlReplatformCalculator"/> and SSIS package complexity owned by
/// <see cref="IEtlReplatformIssueCalculator"/>.
/// </summary>
[Export(typeof(ICalculatedSummaryContributor))]
internal class EtlCalculatedSummaryContributor : CalculatedSummaryContributorBase
{
    /// <summary>
    /// Keys this contributor writes into the shared summary; every value is a string, with counts
    /// rendered by ToString and flags by the two literals at the end.
    /// </summary>
    private const string EngineEtlOutputPresent = "EngineEtlOutputPresent";
    private const string EngineEtlProcessedFiles = "EngineEtlProcessedFiles";
    private const string EngineEtlTotalIssues = "EngineEtlTotalIssues";
    private const string EngineEtlPackagesByPlatform = "EngineEtlPackagesByPlatform";
    private const string EngineEtlIssuesByPlatform = "EngineEtlIssuesByPlatform";
    private const string EngineEtlTotalEwis = "EngineEtlTotalEwis";
    private const string EngineEtlTotalFdms = "EngineEtlTotalFdms";
    private const string EngineEtlTotalPrfs = "EngineEtlTotalPrfs";
    private const string EngineEtlEwisByPlatform = "EngineEtlEwisByPlatform";
    private const string EngineEtlFdmsByPlatform = "EngineEtlFdmsByPlatform";
    private const string EngineEtlPrfsByPlatform = "EngineEtlPrfsByPlatform";
    private const string SummaryTrue = "true";
    private const string SummaryFalse = "false";

    private readonly IEtlReplatformCalculator? etlReplatformCalculator;
    private readonly IEtlReplatformIssueCalculator? etlReplatformIssueCalculator;

    /// <summary>
    /// With AllowDefault, MEF passes null for a calculator that has no export instead of failing
    /// composition, so both fields may be null.
    /// </summary>
    [ImportingConstructor]
    public EtlCalculatedSummaryContributor(
        [Import(AllowDefault = true)] IEtlReplatformCalculator? etlReplatformCalculator,
        [Import(AllowDefault = true)] IEtlReplatformIssueCalculator? etlReplatformIssueCalculator)
    {
        this.etlReplatformCalculator = etlReplatformCalculator;
        this.etlReplatformIssueCalculator = etlReplatformIssueCalculator;
    }

    public override void TryMergeIntoSummary(
        Dictionary<string, string> summary,
        ILogger? logger = null)
    {
        if (etlReplatformCalculator is not null)
        {
            // Reports whether the calculator produced any rows; FileCount on the next line comes
            // straight from the calculator and is not derived from these rows.
            summary[EngineEtlOutputPresent] = etlReplatformCalculator.Items.Any()
                ? SummaryTrue
                : SummaryFalse;

            summary[EngineEtlProcessedFiles] = etlReplatformCalculator.FileCount.ToString();

            // Both the grouping and the resulting dictionary ignore case, so rows tagged "SSIS"
            // and "ssis" fall into one platform, keyed by the spelling seen first.
            var metricsByPlatform = etlReplatformCalculator.Items
                .GroupBy(
                    item => item.Technology,
                    StringComparer.OrdinalIgnoreCase)
                .ToDictionary(
                    group => group.Key,
                    group =>
                    {
                        // Packages are distinct file names within the platform, ignoring case:
                        // rows from a.dtsx, A.DTSX and b.dtsx count as 2.
                        var packages = group
                            .Select(item => item.FileName)
                            .Distinct(StringComparer.OrdinalIgnoreCase)
                            .Count();

                        var ewis = group.Sum(item => ParseIssueCount(item.EwiCount));
                        var fdms = group.Sum(item => ParseIssueCount(item.NorvevexCount));
                        var prfs = group.Sum(item => ParseIssueCount(item.PrfCount));

                        // Issues per platform is the sum of the three categories. Example: 3 EWIs,
                        // 1 NORVEVEX and 2 PRFs give 6.
                        return new PlatformMetrics(
                            packages: packages,
                            ewis: ewis,
                            fdms: fdms,
                            prfs: prfs,
                            issues: ewis + fdms + prfs);
                    },
                    StringComparer.OrdinalIgnoreCase);

            summary[EngineEtlPackagesByPlatform] = SerializeByPlatform(
                metricsByPlatform,
                metrics => metrics.Packages);

            summary[EngineEtlIssuesByPlatform] = SerializeByPlatform(
                metricsByPlatform,
                metrics => metrics.Issues);

            summary[EngineEtlEwisByPlatform] = SerializeByPlatform(
                metricsByPlatform,
                metrics => metrics.Ewis);

            summary[EngineEtlFdmsByPlatform] = SerializeByPlatform(
                metricsByPlatform,
                metrics => metrics.Fdms);

            summary[EngineEtlPrfsByPlatform] = SerializeByPlatform(
                metricsByPlatform,
                metrics => metrics.Prfs);

            // Each row lands in exactly one group, so these totals equal the sums over all rows: a
            // platform with 4 EWIs and another with 2 give "6". With no rows the totals are "0".
            summary[EngineEtlTotalEwis] = metricsByPlatform.Values
                .Sum(metrics => metrics.Ewis)
                .ToString();

            summary[EngineEtlTotalFdms] = metricsByPlatform.Values
                .Sum(metrics => metrics.Fdms)
                .ToString();

            summary[EngineEtlTotalPrfs] = metricsByPlatform.Values
                .Sum(metrics => metrics.Prfs)
                .ToString();
        }

        // Independent of the block above, so the total issue count is written even when the
        // replatform calculator is absent.
        if (etlReplatformIssueCalculator is not null)
        {
            summary[EngineEtlTotalIssues] = etlReplatformIssueCalculator.Count.ToString();
        }
    }

    /// <summary>
    /// Per-platform counts, built once per group by the ToDictionary selector and read by both the
    /// per-platform and the total steps; Issues covers only the three issue categories, not
    /// packages.
    /// </summary>
    private readonly record struct PlatformMetrics(
        int packages,
        int ewis,
        int fdms,
        int prfs,
        int issues)
    {
        public int Packages => packages;

        public int Ewis => ewis;

        public int Fdms => fdms;

        public int Prfs => prfs;

        public int Issues => issues;
    }
}
