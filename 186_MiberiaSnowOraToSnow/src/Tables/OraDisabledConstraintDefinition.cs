using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow.Tables
{
    /// <summary>
    /// Pairs a disabled-constraint rewrite with the column it applies to (none for an out-of-line or foreign-key constraint).
    /// </summary>
    internal readonly record struct OraDisabledConstraintDefinition(OraDisabledConstraintRewrite Rewrite, SqlName Column = null);
}
