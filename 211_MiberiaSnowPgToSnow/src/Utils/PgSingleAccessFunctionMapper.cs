using Miberia.Snow.Common;
using System.Collections.Generic;

namespace Miberia.Snow.PgToSnow.Utils;

/// <summary>
/// PostgreSQL end of the per-source access-function mapper: <c>SESSION_USER</c> is mapped to <c>CURRENT_USER</c>
/// </summary>
public class PgSingleAccessFunctionMapper : SqlSingleAccessFunctionMapper
{
    /// <summary>
    /// The key is the source function name and the value is its Snowflake replacement.
    /// </summary>
    protected override void AddFunctions(IDictionary<string, string> functions)
    {
        functions.Add("SESSION_USER", "CURRENT_USER");
    }
}
