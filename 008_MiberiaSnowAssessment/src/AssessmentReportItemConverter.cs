/*
 * Exports a CSV record converter for report items; UseHeader stays false until set.
 */
using Miberia.Common.Utils.CsvUtils;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Assessment;
[Export(typeof(ITableRecordConverter<AssessmentReportItem>))]
public class AssessmentReportItemConverter : SnowTableRecordConverter<AssessmentReportItem>
{
    public override bool UseHeader { get; set; }
}
