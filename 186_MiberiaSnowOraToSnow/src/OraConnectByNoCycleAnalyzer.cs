/*
 * Decides whether an Oracle select with CONNECT BY NOCYCLE is simple enough to rewrite, and if so
 * extracts its id and parent-id column names. GetRewriteInfo checks the shape of the select body,
 * then passes the CONNECT BY clause to GetConnectByColumns. Any failed check returns null.
 */
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow;

internal static class OraConnectByNoCycleAnalyzer
{
    public static OraConnectByNoCycleInfo? GetRewriteInfo(SqlSelectBody body)
    {
        // Only matches an Oracle select body whose hierarchical clause has a CONNECT BY with
        // NOCYCLE present.
        if (body is not OraSelectBody { HierarchicalClause.ConnectBy: OraConnectBy { Nocycle.HasValue: true } connectBy })
        {
            return null;
        }

        // Any clause other than FROM or the hierarchical clause rejects the query.
        foreach (var clause in body.SelectBodyClauses)
        {
            if (clause is not (SqlFromClause or SqlHierarchicalQueryClause))
            {
                return null;
            }
        }

        // Also requires no start options, a single table source, and select columns that are all
        // plain names.
        if (body.StartOptions.Any()
            || body.FromClause?.SingleTableSource == null
            || !body.Columns.All(IsPlainColumnReference))
        {
            return null;
        }

        return GetConnectByColumns(connectBy);
    }

    private static bool IsPlainColumnReference(SqlExpr column)
    {
        // Unwraps an alias, so `col AS x` still counts as a plain column.
        var expr = column is SqlExprAlias aliasExpr ? aliasExpr.Expr : column;
        return expr is SqlExprName name && !OraHierarchicalPseudocolumns.Contains(name.GetName(NameFormat.Postgres));
    }

    private static OraConnectByNoCycleInfo? GetConnectByColumns(OraConnectBy connectBy)
    {
        if (connectBy.Condition is not SqlEql eq)
        {
            return null;
        }

        SqlExpr? idColumn = null;
        SqlExpr? parentIdColumn = null;
        // The PRIOR side is taken as the id column. For example, `PRIOR emp_id = mgr_id` gives id
        // emp_id and parent mgr_id. If neither side has PRIOR, both stay null and the check below
        // returns null.
        if (eq.Left is SqlPrior { Expr: var leftPriorValue })
        {
            idColumn = leftPriorValue;
            parentIdColumn = eq.Right;
        }
        else if (eq.Right is SqlPrior { Expr: var rightPriorValue })
        {
            idColumn = rightPriorValue;
            parentIdColumn = eq.Left;
        }

        if (idColumn is not SqlExprName idName
            || parentIdColumn is not SqlExprName parentIdName)
        {
            return null;
        }

        var idColumnName = idName.GetName(NameFormat.Syntax);
        var parentIdColumnName = parentIdName.GetName(NameFormat.Syntax);
        if (string.IsNullOrEmpty(idColumnName)
            || OraHierarchicalPseudocolumns.Contains(idColumnName)
            || string.IsNullOrEmpty(parentIdColumnName)
            || OraHierarchicalPseudocolumns.Contains(parentIdColumnName))
        {
            return null;
        }

        return new OraConnectByNoCycleInfo(idColumnName, parentIdColumnName);
    }
}

internal readonly record struct OraConnectByNoCycleNames(string Cte,
    string Path,
    string IsCycle);
