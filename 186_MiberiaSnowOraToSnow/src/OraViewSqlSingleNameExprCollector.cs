/*
 * Specializes view expression counting to single-name expressions whose name equals the subclass's
 * name, ignoring case.
 */
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.Snow.OraToSnow;

public abstract class OraViewSqlSingleNameExprCollector : OraViewSqlExprCollector<SqlSingleNameExpr>
{
    protected abstract string SingleNameExprName { get; }

    protected override bool IsApplicable(SqlSingleNameExpr node)
        => node.GetName().Equals(SingleNameExprName, StringComparison.OrdinalIgnoreCase);
}
