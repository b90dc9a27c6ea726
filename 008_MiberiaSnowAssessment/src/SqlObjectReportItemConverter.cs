/*
 * Registers the base Snow table-record conversion as the SqlObjectItem converter, unchanged.
 */
using System.ComponentModel.Composition;

namespace Miberia.Snow.Assessment;

[Export(typeof(Miberia.Common.Utils.CsvUtils.ITableRecordConverter<SqlObjectItem>))]
public class SqlObjectReportItemConverter : SnowTableRecordConverter<SqlObjectItem>
{
}
