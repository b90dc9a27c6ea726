/*
 * Empty subclass: SnowTableRecordConverter handles table information rows, and Export registers it
 * with MEF under that row's ITableRecordConverter.
 */
using System.ComponentModel.Composition;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Snow.Assessment;

[Export(typeof(ITableRecordConverter<TableInformationReportItem>))]
public class TableInformationReportItemConverter : SnowTableRecordConverter<TableInformationReportItem>
{
}
