using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Per-visit parameter carried into the dynamic management function
/// rebuilds -- the issue to report.
/// </summary>
public struct TSqlDynamicManagementFunctionLocalContext
{
    /// <summary>
    /// The issue reported by the rebuild.
    /// </summary>
    public IssueName Issue;
}
