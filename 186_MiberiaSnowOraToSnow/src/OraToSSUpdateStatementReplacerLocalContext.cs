using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Represents the local context for the Oracle to Snowflake update statement transformer.
/// This context is used to manage the state related to the current update statement transformation.
/// </summary>
public struct OraToSSUpdateStatementReplacerLocalContext
{
    /// <summary>
    /// Indicates whether the update statement has a WHERE ... CURRENT OF expression.
    /// </summary>
    internal bool HasCurrentOf;
    /// <summary>
    /// Null when the update has no SETROW action to analyse.
    /// </summary>
    internal OraSetRowAnalysis? SetRow;
}
