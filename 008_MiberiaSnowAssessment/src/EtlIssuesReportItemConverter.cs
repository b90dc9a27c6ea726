using System.ComponentModel.Composition;
using Miberia.Common.Utils;

namespace Miberia.Snow.Assessment;

/// <inheritdoc/>
#pragma warning disable CS0618
[Export(typeof(Miberia.Common.Utils.CsvUtils.ITableRecordConverter<EtlReplatformIssuesReportItem>))]
#pragma warning restore CS0618
public class EtlIssuesReportItemConverter : SnowTableRecordConverter<EtlReplatformIssuesReportItem>
{
   
}
