using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.DynamicSql;

/// <summary>
/// One captured EXECUTE IMMEDIATE argument: its source, its rendered form if any, and the
/// reason it was not checked, if any.
/// </summary>
internal sealed record DynamicSqlStatement(
    int Index,
    string Source,
    string? Rendered,
    string? NotCheckedReason);

/// <summary>
/// The dynamic SQL a deployment procedure can issue, and the objects it creates.
/// </summary>
internal sealed record ProcedureDynamicSql(
    IReadOnlyList<DynamicSqlStatement> Statements,
    IReadOnlySet<string> CreatedObjects)
{
    /// <summary>
    /// Shared empty value for a procedure with no dynamic SQL; callers must not add to its set.
    /// </summary>
    public static readonly ProcedureDynamicSql None = new(
        Array.Empty<DynamicSqlStatement>(),
        new HashSet<string>());
}
