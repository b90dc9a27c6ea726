using Miberia.Common.Utils;
using Miberia.Snow.Assessment.AssessmentMode.Model.Exceptions;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Assessment;
#nullable enable

/// <inheritdoc/>
[Export(typeof(Miberia.Common.Utils.CsvUtils.ITableRecordConverter<ExceptionReportItem>))]
public class ExceptionsReportItemConverter : SnowTableRecordConverter<ExceptionReportItem>
{
   
}
