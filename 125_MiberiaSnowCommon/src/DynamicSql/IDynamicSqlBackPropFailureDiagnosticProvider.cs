/*
 * Try-pattern lookup: only when it returns true do the out parameters carry an expression's issue
 * and its arguments.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Common.DynamicSql;

public interface IDynamicSqlBackPropFailureDiagnosticProvider
{
    bool TryGetDynamicSqlBackPropFailureDiagnostic(SqlExpr expression, out IssueName issue, out string[] arguments);
}
