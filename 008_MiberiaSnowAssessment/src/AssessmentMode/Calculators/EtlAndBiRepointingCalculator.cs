/*
 * Collects ETL and BI repointing report items from concurrent callers and derives summary counts
 * from them. Add stores each item in a ConcurrentBag and records its file name in a
 * case-insensitive set that is guarded by a lock. EnumerateRows hands the bag itself back as the
 * report rows. The Power BI and Seldavex figures count distinct file names per technology, while
 * the dbt figures count items. Both technology and file name matching ignore case, so "power bi"
 * and "Power BI" are treated as the same technology.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;

namespace Miberia.Snow.Assessment.AssessmentMode.Calculators;

[Export(typeof(IAssessmentCalculator))]
[Export(typeof(IAssessmentDynamicCalculator))]
[Export(typeof(IEtlAndBiRepointingCalculator))]
public class EtlAndBiRepointingCalculator : AssessmentDynamicCalculator, IEtlAndBiRepointingCalculator
{
    private const string DbtTechnology = "dbt";
    private const string PowerBiTechnology = "Power BI";
    private const string SeldavexTechnology = "Seldavex";

    private readonly ConcurrentBag<EtlAndBiRepointingReportItem> items = new();
    /// <summary>
    /// The file name set is a plain HashSet, so unlike the bag it is accessed under a lock for
    /// concurrent Add calls.
    /// </summary>
    private readonly HashSet<string> fileNames = new(StringComparer.OrdinalIgnoreCase);
    public override ReportKind Kind => ReportKind.EtlAndBiRepointingReport;

    public override IEnumerable<IReportField> EnumerateRows(IAssessmentModeModel model)
    {
        return items;
    }

    public int Count => items.Count;
    /// <summary>
    /// Counts distinct file names across every technology, including names registered through
    /// TryAddFile without an item, so it can differ from Count.
    /// </summary>
    public int FileCount { get { lock (fileNames) { return fileNames.Count; } } }
    public IEnumerable<EtlAndBiRepointingReportItem> Items => items;

    /// <summary>
    /// Registering the file ignores whether the name was new, so two items from "A.pbix" give Count
    /// 2 and FileCount 1.
    /// </summary>
    public void Add(EtlAndBiRepointingReportItem item)
    {
        TryAddFile(item.FileName);
        items.Add(item);
    }

    /// <summary>
    /// Returns true only the first time a name is seen, ignoring case, so "a.pbix" after "A.pbix"
    /// returns false.
    /// </summary>
    public bool TryAddFile(string fileName)
    {
        lock (fileNames)
        {
            return fileNames.Add(fileName);
        }
    }

    [AssessmentField("TotalPowerBiFiles", "")]
    public int TotalPowerBiFiles => CountDistinctFiles(PowerBiTechnology);

    [AssessmentField("TotalSeldavexFiles", "")]
    public int TotalSeldavexFiles => CountDistinctFiles(SeldavexTechnology);

    [AssessmentField("SuccessfullyRepointedPowerBiFileCount", "")]
    public int SuccessfullyRepointedPowerBiFileCount => CountDistinctRepointedFiles(PowerBiTechnology);

    [AssessmentField("SuccessfullyRepointedSeldavexFileCount", "")]
    public int SuccessfullyRepointedSeldavexFileCount => CountDistinctRepointedFiles(SeldavexTechnology);

    /// <summary>
    /// dbt is counted per item, not per distinct file as Power BI and Seldavex are.
    /// </summary>
    [AssessmentField("TotalIdentifiedDbtModels", "")]
    public int TotalIdentifiedDbtModels =>
        items.Count(item => item.Technology.Equals(DbtTechnology, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// Counts per item, so two repointed models in one file count as two.
    /// </summary>
    [AssessmentField("SuccessfullyRepointedDbtModelCount", "")]
    public int SuccessfullyRepointedDbtModelCount =>
        items.Count(item =>
            item.Technology.Equals(DbtTechnology, StringComparison.OrdinalIgnoreCase)
            && item.Status == EtlAndBiRepointStatus.Repointed);

    /// <summary>
    /// For example, the items (Power BI, "A.pbix"), (power bi, "a.PBIX") and (Seldavex, "a.pbix")
    /// give 1 for Power BI, because both the technology and the file name match ignoring case.
    /// </summary>
    private int CountDistinctFiles(string technology)
    {
        return items
            .Where(item => item.Technology.Equals(technology, StringComparison.OrdinalIgnoreCase))
            .Select(item => item.FileName)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .Count();
    }

    /// <summary>
    /// A file counts as repointed once any of its items for the technology has status Repointed,
    /// even if other items in the same file have another status.
    /// </summary>
    private int CountDistinctRepointedFiles(string technology)
    {
        return items
            .Where(item =>
                item.Technology.Equals(technology, StringComparison.OrdinalIgnoreCase)
                && item.Status == EtlAndBiRepointStatus.Repointed)
            .Select(item => item.FileName)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .Count();
    }

}
