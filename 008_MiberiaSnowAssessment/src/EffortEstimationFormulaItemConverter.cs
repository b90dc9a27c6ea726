using System.ComponentModel.Composition;
using Miberia.Common.Utils;

namespace Miberia.Snow.Assessment;

/// <inheritdoc/>
[Export(typeof(Miberia.Common.Utils.CsvUtils.ITableRecordConverter<EffortEstimationFormulaItem>))]
public class EffortEstimationFormulaItemConverter : SnowTableRecordConverter<EffortEstimationFormulaItem>
{
}
