using Zenletia.Common.AST;
using System;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Classifies T-SQL SELECT statements whose columns assign local variables.
/// </summary>
public static class TSqlSelectAssignmentIntoSupport
{
    /// <summary>
    /// True when an assignment expression is or contains a nested query.
    /// </summary>
    public static bool HasNestedQueryInAssignments(SqlSelectBody node) =>
        node.Columns.OfType<TSqlLocalVariableAssignExpression>().Any(assignment =>
            assignment.Expression is ISqlSelect ||
            assignment.Expression.Descendants(false)
                .OfType<ISqlSelect>().Any());

    /// <summary>
    /// True when at least one assignment reads the last inserted identity and
    /// every assignment is a plain assignment that reads no session global
    /// other than the identity or <c>@@ROWCOUNT</c>.
    /// </summary>
    public static bool ReadsIdentityInAssignments(
        SqlSelectBody node, ISymbolResolverContext ctx)
    {
        var hasIdentity = false;
        foreach (var assignment in node.Columns.OfType<TSqlLocalVariableAssignExpression>())
        {
            // Any compound operator such as += rejects the whole SELECT, not only that column.
            if (assignment.Operator.Kind != Transact.Sql.Ast.Operator.Assignment)
                return false;
            // The root expression is prepended because descendants do not include it, so a bare
            // SCOPE_IDENTITY() or @@IDENTITY is still classified.
            foreach (var reference in assignment.Expression.Descendants(false)
                .Prepend(assignment.Expression))
            {
                switch (ClassifyRead(reference, ctx))
                {
                    case AssignedRead.Identity:
                        hasIdentity = true;
                        break;
                    case AssignedRead.UnadmittedGlobal:
                        return false;
                }
            }
        }
        // False when there are no assignments or none of them reads the identity, even if every
        // read is admitted.
        return hasIdentity;
    }

    /// <summary>
    /// True when every column is a local-variable assignment and the SELECT
    /// has no FROM and no INTO clause.
    /// </summary>
    public static bool IsExactAssignmentEquivalent(SqlSelectBody node) =>
        node is not null && node.Columns.Count > 0 &&
        node.Columns.All(column => column is TSqlLocalVariableAssignExpression) &&
        node.FromClause is null && node.IntoClause is null;

    private static AssignedRead ClassifyRead(IAst expression, ISymbolResolverContext ctx)
    {
        // SCOPE_IDENTITY is matched by name without regard to case and counts the same as
        // @@IDENTITY.
        if (expression is SqlFunctionExpr function &&
            FunctionArgumentUtils.GetFunctionName(function, Miberia.AnsiSql.AST.NameFormat.NoCaseNoNull)
                .Equals("SCOPE_IDENTITY", StringComparison.OrdinalIgnoreCase))
            return AssignedRead.Identity;

        // Anything that is not a session global, including ordinary local variables, counts as a
        // neutral read.
        if (expression is not TSqlAtNameExpr global || !TSqlSystemVariableUtils.IsSessionGlobal(global, ctx))
            return AssignedRead.Other;

        var sourceName = TSqlSystemVariableUtils.GetSourceName(global);
        if (sourceName.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase))
            return AssignedRead.Identity;
        // @@ROWCOUNT is admitted but does not count as an identity read, so it alone yields false.
        if (sourceName.Equals("@@ROWCOUNT", StringComparison.OrdinalIgnoreCase))
            return AssignedRead.Other;
        // Any other session global makes the whole SELECT fail the check.
        return AssignedRead.UnadmittedGlobal;
    }

    private enum AssignedRead
    {
        Other = 0,
        Identity = 1,
        UnadmittedGlobal = 2,
    }
}
