using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Identifies Teradata's procedure result-code variables: <c>ACTIVITY_COUNT</c>, <c>SQLCODE</c> and <c>SQLSTATE</c>.
/// </summary>
public static class T12ProcedureResultCodeVariablesUtils
{
    /// <summary>
    /// Compares upper-invariant text, so "sqlcode" and "SqlCode" match too.
    /// </summary>
    public static bool IsProcedureResultCodeVariable(this ISqlName nameExpr) => nameExpr
        .GetName(NameFormat.AnyName)
        .ToUpperInvariant() is "ACTIVITY_COUNT" or "SQLCODE" or "SQLSTATE";
}
