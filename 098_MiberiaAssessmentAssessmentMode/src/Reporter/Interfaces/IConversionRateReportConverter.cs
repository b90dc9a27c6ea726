/*
 * Table record converter for conversion rate report entries, with a settable report name.
 */
using Miberia.Common.AssessmentModel.Report;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Assessment.AssessmentMode.Reporter.Interfaces;

public interface IConversionRateReportConverter : ITableRecordConverter<AstConversionRateReportEntry>
{
	string ReportName { get; set; }
}
