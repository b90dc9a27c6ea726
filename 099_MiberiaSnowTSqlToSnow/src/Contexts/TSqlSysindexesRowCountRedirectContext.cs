using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Contexts;

/// <summary>
/// State of the sysindexes row-count redirect to Snow catalog views.
/// </summary>
public struct TSqlSysindexesRowCountRedirectContext
{
    // Select-core the redirect applies to.
    internal TSqlSelectBody Source;

    // Redirect plan.
    internal TSqlSysindexesRowCountRedirectPlan Plan;
}
