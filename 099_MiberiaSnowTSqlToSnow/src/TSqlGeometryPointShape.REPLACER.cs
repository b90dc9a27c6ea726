/*
 * Decides whether a T-SQL scope resolution on a geometry type that builds a point or measures a
 * distance can be converted. IsConvertibleScope holds the core rule. IsConvertibleScopePoint and
 * IsConvertibleScopeDistance first locate the enclosing scope through TSqlGeographyScope.Find and
 * require the node under test to be that scope's right side. A point needs three non-null
 * arguments; a distance needs both points to carry equal integer SRID literals; a point whose
 * parents include a variable assignment is accepted only with SRID 0.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

public static class TSqlGeometryPointShape
{
    /// <summary>
    /// The x, y and SRID arguments; a POINT call with any other argument count is not converted.
    /// </summary>
    private const int PointArgumentCount = 3;

    public static bool IsConvertibleScope(
        TSqlScopeResolution scope,
        TSqlToSnowContext context
    )
    {
        if (!TSqlGeographyScope.IsGeometryType(scope.Left))
        {
            return false;
        }

        if (IsConvertibleDistance(scope.Right))
        {
            return true;
        }

        // For example, geometry::Point(1, 2, 4326) assigned to a local variable is rejected, while
        // the same call with SRID 0, or outside any assignment, is accepted.
        return IsConvertiblePoint(scope.Right)
            && (
                !CanReachVariable(scope, context)
                || (TryGetLiteralSrid(scope.Right, out var srid) && srid == 0)
            );
    }

    public static bool IsConvertibleScopePoint(
        SqlFunctionExpr function,
        TSqlToSnowContext context
    )
    {
        var scope = TSqlGeographyScope.Find(context);

        // The function may be the right side itself or the receiver of a method called on it, as
        // in geometry::Point(...).STDistance(...).
        return scope is not null
            && IsConvertibleScope(scope, context)
            && (
                ReferenceEquals(scope.Right, function)
                || scope.Right is SqlDirectInvocation invocation
                    && ReferenceEquals(invocation.ValueExpressionPrimary, function)
            );
    }

    public static bool IsConvertibleScopeDistance(
        SqlDirectInvocation invocation,
        TSqlToSnowContext context
    )
    {
        var scope = TSqlGeographyScope.Find(context);

        return scope is not null
            && TSqlGeographyScope.IsGeometryType(scope.Left)
            && ReferenceEquals(scope.Right, invocation)
            && IsConvertibleDistance(invocation);
    }

    private static bool IsConvertiblePoint(SqlExpr expr)
    {
        if (
            expr is not SqlFunctionExpr function
            || function.ArgumentList.Arguments.Count != PointArgumentCount
        )
        {
            return false;
        }

        var name = FunctionArgumentUtils.GetFunctionName(function, NameFormat.Dotted);
        CommonUtils.RemoveBrackets(ref name);

        return name.Equals("POINT", System.StringComparison.OrdinalIgnoreCase)
            && FunctionArgumentUtils.GetArgumentAt<SqlArgument>(function, 0)?.Expr is not null
            && FunctionArgumentUtils.GetArgumentAt<SqlArgument>(function, 1)?.Expr is not null
            && FunctionArgumentUtils.GetArgumentAt<SqlArgument>(function, 2)?.Expr is not null;
    }

    private static bool IsConvertibleDistance(SqlExpr expr)
    {
        // Point(0, 0, 0).STDistance(geometry::Point(3, 4, 0)) passes. A mismatch such as 0 against
        // 4326 returns false, and so does an SRID that is not an integer literal.
        if (
            expr is SqlDirectInvocation invocation
            && invocation.ArgumentList.HasValue
            && TSqlGeographyScope
                .GetNormalizedMethodName(invocation)
                .Equals("STDISTANCE", System.StringComparison.OrdinalIgnoreCase)
            && invocation.ArgumentList.Value.Arguments.Count == 1
            && invocation.ArgumentList.Value.Arguments[0] is SqlArgument sqlArgument
            && sqlArgument.Expr is TSqlScopeResolution otherScope
            && TSqlGeographyScope.IsGeometryType(otherScope.Left)
            && TryGetLiteralSrid(invocation.ValueExpressionPrimary, out var left)
            && TryGetLiteralSrid(otherScope.Right, out var right)
        )
        {
            return left == right;
        }

        return false;
    }

    private static bool CanReachVariable(TSqlScopeResolution scope, TSqlToSnowContext context)
    {
        // Only parents after the scope are examined; if the scope is not among them, the scan
        // starts at index 0.
        var parents = context.GetParents();
        var start = 0;

        for (var i = 0; i < parents.Count; i++)
        {
            if (ReferenceEquals(parents[i], scope))
            {
                start = i + 1;
                break;
            }
        }

        for (var i = start; i < parents.Count; i++)
        {
            switch (parents[i])
            {
                // The first matching parent decides. A geometry scope with a convertible distance
                // ends the scan with false, other scope resolutions are passed over, a SET or
                // variable assignment returns true, and any other node is skipped.
                case TSqlScopeResolution candidate
                    when TSqlGeographyScope.IsGeometryType(candidate.Left)
                        && IsConvertibleDistance(candidate.Right):
                    return false;
                case TSqlScopeResolution:
                    break;
                case TSqlSetLocalVariableStatement:
                case SqlLocalVariableAssignExpression:
                case TSqlLocalVariableAssignExpression:
                    return true;
            }
        }

        return false;
    }

    private static bool TryGetLiteralSrid(SqlExpr expr, out int srid)
    {
        // Preset so srid is 0 on every false return; IsConvertibleScope only compares it with 0
        // after a true result.
        srid = 0;

        return IsConvertiblePoint(expr)
            && expr is SqlFunctionExpr function
            && TSqlGeographyScope.TryGetIntegerSrid(
                FunctionArgumentUtils.GetArgumentAt<SqlArgument>(function, 2)?.Expr,
                out srid
            );
    }
}
