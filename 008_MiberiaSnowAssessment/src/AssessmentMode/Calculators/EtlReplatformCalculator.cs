/*
 * Collects ETL replatform report items in a ConcurrentBag and returns them unchanged as the rows
 * of the EtlReplatformReport. Items can be added only through the IEtlReplatformCalculator
 * interface, and the counts are worked out from the bag on every read.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment.AssessmentMode.ETLReplatform;

namespace Miberia.Snow.Assessment.AssessmentMode.Calculators;

[Export(typeof(IAssessmentCalculator))]
[Export(typeof(IAssessmentDynamicCalculator))]
[Export(typeof(IEtlReplatformCalculator))]
public class EtlReplatformCalculator : AssessmentDynamicCalculator, IEtlReplatformCalculator
{
    private readonly ConcurrentBag<EtlReplatformReportItem> items = new();

    public EtlReplatformCalculator() { }

    public override ReportKind Kind => ReportKind.EtlReplatformReport;

    public override IEnumerable<IReportField> EnumerateRows(IAssessmentModeModel model)
    {
        return items;
    }

    void IEtlReplatformCalculator.Add(EtlReplatformReportItem item)
    {
        items.Add(item);
    }

    /// <summary>
    /// Matches with invariant-culture case-insensitive comparison, not the ordinal comparison that
    /// FileCount uses.
    /// </summary>
    public bool ContainsTechnology(string technologyName)
    {
        return items.Any(entry => entry.Technology.Equals(technologyName, StringComparison.InvariantCultureIgnoreCase));
    }

    public int Count => items.Count;
    /// <summary>
    /// Recomputed on each read from the distinct file names, ignoring case.
    /// </summary>
    public int FileCount => items.Select(x => x.FileName).Distinct(StringComparer.OrdinalIgnoreCase).Count();
    public IEnumerable<EtlReplatformReportItem> Items => items;
}
