/*
 * Exports via MEF a SnowTableRecordConverter for TopLevelCodeUnitReportItem rows.
 */
using System.ComponentModel.Composition;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Snow.Assessment;

[Export(typeof(ITableRecordConverter<TopLevelCodeUnitReportItem>))]
public class TopLevelCodeUnitReportItemConverter() : SnowTableRecordConverter<TopLevelCodeUnitReportItem>;
