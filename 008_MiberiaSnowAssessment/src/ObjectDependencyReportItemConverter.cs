using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Object dependency report item converter.
/// </summary>
[Export(typeof(ITableRecordConverter<ObjectDependency>))]
public class ObjectDependencyReportItemConverter : SnowTableRecordConverter<ObjectDependency>;
