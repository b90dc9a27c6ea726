using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Represents one statement inside a source function body, rewritten to use
/// the helper function's input variable in place of the source function's
/// parameter(s): the variable it is assigned to, the rewritten value and the
/// column used as its condition.
/// </summary>
public sealed record OraLiftedBodyStep(string Variable, SqlExpr Value, string ConditionColumn = null);
