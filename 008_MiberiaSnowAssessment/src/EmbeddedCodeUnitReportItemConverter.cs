/*
 * Empty subclass: SnowTableRecordConverter handles embedded code unit rows, and Export registers
 * it with MEF under that row's ITableRecordConverter.
 */
using System.ComponentModel.Composition;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Snow.Assessment;

[Export(typeof(ITableRecordConverter<EmbeddedCodeUnitReportItem>))]
public class EmbeddedCodeUnitReportItemConverter : SnowTableRecordConverter<EmbeddedCodeUnitReportItem>
{
}
