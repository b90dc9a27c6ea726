/*
 * Specializes view expression counting to function calls whose name from FunctionArgumentUtils
 * equals the subclass's name, ignoring case.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;

namespace Miberia.Snow.OraToSnow;

public abstract class OraViewSqlFunctionExprCollector : OraViewSqlExprCollector<SqlFunctionExpr>
{
    protected abstract string FunctionName { get; }
    
    protected override bool IsApplicable(SqlFunctionExpr node)
        => FunctionArgumentUtils.GetFunctionName(node).Equals(FunctionName, StringComparison.OrdinalIgnoreCase);
}
