/*
 * Empty subclass: SnowTableRecordConverter handles repointing rows, and Export registers it with
 * MEF under that row's ITableRecordConverter.
 */
using System.ComponentModel.Composition;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Snow.Assessment;

[Export(typeof(ITableRecordConverter<EtlAndBiRepointingReportItem>))]
public class EtlAndBiRepointingReportItemConverter : SnowTableRecordConverter<EtlAndBiRepointingReportItem>
{
}
