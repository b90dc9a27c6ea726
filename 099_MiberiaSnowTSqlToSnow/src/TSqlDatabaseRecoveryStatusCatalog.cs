/*
 * Recognises a T-SQL EXISTS predicate that selects from sys.database_recovery_status and filters
 * on database_id equal to a database-identity expression. IsAccessibilityExistsPredicate chains
 * the checks. The subquery must be a SELECT, some plain table factor in its FROM must pass
 * IsRecoveryStatusCatalog, and its WHERE must contain a database_id equality. The catalog check
 * needs both an explicit sys segment in the written name and a resolved symbol that the
 * ISystemCatalogMapper reports as built-in. IsRecoveryStatusFromClause is a looser public form of
 * the FROM check, and IsSoleDatabaseIdIdentityPredicate a stricter form of the WHERE check.
 */
using System;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using static Miberia.AnsiSql.AST.NameFormat;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Recognises the <c>EXISTS (SELECT ... FROM sys.database_recovery_status WHERE
/// database_id = DB_ID() ...)</c> predicate. Reads only resolver-backed catalog metadata via
/// <see cref="ISystemCatalogMapper"/>.
/// </summary>
public static class TSqlDatabaseRecoveryStatusCatalog
{
    private const string SourceSchemaName = "sys";
    private const string RecoveryStatusViewName = "database_recovery_status";
    public const string DatabaseIdColumnName = "database_id";
    /// <summary>
    /// Schema plus object, so a bare one-part name never qualifies.
    /// </summary>
    private const int QualifiedNameMinimumSegmentCount = 2;

    public static bool IsAccessibilityExistsPredicate(
        SqlExpr expression,
        IAnsiSymbolResolver symbolResolver,
        ISystemCatalogMapper systemCatalogMapper)
    {
        if (expression is not SqlExistsPredicate predicate
            || predicate.TableSubQuery?.QueryExpression is not SqlSelect selectExpression)
        {
            return false;
        }

        var fromClause = selectExpression.SelectBody.FromClause;
        if (fromClause is null
            || !fromClause.Tables
                .OfType<SqlTableOrQueryFactor>()
                .Any(tableFactor => IsRecoveryStatusCatalog(tableFactor, symbolResolver, systemCatalogMapper)))
        {
            return false;
        }

        // A missing WHERE clause passes null, which matches no case in
        // HasDatabaseIdIdentityPredicate and yields false.
        return HasDatabaseIdIdentityPredicate(selectExpression.SelectBody.WhereClause?.Condition);
    }

    public static bool IsRecoveryStatusCatalog(
        SqlTableOrQueryFactor node,
        IAnsiSymbolResolver symbolResolver,
        ISystemCatalogMapper systemCatalogMapper)
    {
        // The written name is checked before resolution, so database_recovery_status without a sys
        // prefix is rejected even if the resolver could find it.
        if (!HasExplicitSysSchema(node.TableOrQuery))
        {
            return false;
        }

        var tableOrViewName = node.TableOrQuery.GetName(Normalized);
        if (string.IsNullOrEmpty(tableOrViewName))
        {
            return false;
        }

        // The resolved symbol must also be built-in and named sys.database_recovery_status,
        // compared case-insensitively; the written name alone is not enough.
        var resolved = symbolResolver.GetSymbol<IDdlSymbol>(tableOrViewName);
        return systemCatalogMapper.IsBuiltinViewOrTable(resolved)
            && resolved is ISqlQualifiedSymbol qualifiedSymbol
            && SourceSchemaName.Equals(qualifiedSymbol.SchemaName, StringComparison.OrdinalIgnoreCase)
            && RecoveryStatusViewName.Equals(qualifiedSymbol.ObjectName, StringComparison.OrdinalIgnoreCase);
    }

    private static bool HasExplicitSysSchema(ISqlName tableOrQuery)
    {
        var qualifiedNameSegments = tableOrQuery.Names.ToList();
        if (qualifiedNameSegments.Count < QualifiedNameMinimumSegmentCount)
        {
            return false;
        }

        // The second-to-last name segment is the schema.
        var schemaNameSegment = qualifiedNameSegments[^2];
        // For [sys].[database_recovery_status] the segment [sys] is stripped to sys. For
        // master.sys.database_recovery_status the middle segment is used. For
        // dbo.database_recovery_status the check fails.
        return SourceSchemaName.Equals(
            schemaNameSegment.StripIdentifierDelimiters(),
            StringComparison.OrdinalIgnoreCase);
    }

    private static bool HasDatabaseIdIdentityPredicate(
        SqlExpr condition)
    {
        // Every branch returns, so the loop body runs once and recursion does the search. AND
        // descends into both sides and parentheses into each contained expression; any other node
        // type yields false. For example, state = 0 AND (database_id = DB_ID()) fails on state = 0
        // and then succeeds inside the parentheses.
        for (var current = condition; ;)
        {
            if (current is SqlEql equality)
            {
                return IsDatabaseIdIdentityEquality(equality.Left, equality.Right)
                    || IsDatabaseIdIdentityEquality(equality.Right, equality.Left);
            }

            if (current is SqlAnd andExpression)
            {
                return HasDatabaseIdIdentityPredicate(andExpression.Left)
                    || HasDatabaseIdIdentityPredicate(andExpression.Right);
            }

            if (current is SqlParenthesizedExpr { Expr.Count: > 0 } parenthesized)
            {
                return parenthesized.Expr
                    .OfType<SqlExpr>()
                    .Any(HasDatabaseIdIdentityPredicate);
            }

            return false;
        }
    }

    /// <summary>
    /// True if <paramref name="fromClause"/> references the <c>sys.database_recovery_status</c>
    /// catalog view, either as a table factor recognised by <see cref="IsRecoveryStatusCatalog"/>
    /// or as a derived table whose correlation name is <c>database_recovery_status</c>.
    /// </summary>
    public static bool IsRecoveryStatusFromClause(
        SqlFromClause? fromClause,
        IAnsiSymbolResolver symbolResolver,
        ISystemCatalogMapper systemCatalogMapper)
    {
        if (fromClause is null)
        {
            return false;
        }

        // The first matching element wins. A derived table is accepted on its alias alone, without
        // the resolver or mapper.
        foreach (var fromElement in fromClause.Tables)
        {
            if (fromElement is SqlTableOrQueryFactor tableFactor)
            {
                if (IsRecoveryStatusCatalog(tableFactor, symbolResolver, systemCatalogMapper))
                {
                    return true;
                }
            }
            else if (fromElement is SqlDerivedTableFactor derived && HasViewCorrelationName(derived))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True if <paramref name="condition"/> is exactly one identity equality involving
    /// <c>database_id</c>, in either side order, optionally wrapped in parentheses that hold a
    /// single expression.
    /// </summary>
    public static bool IsSoleDatabaseIdIdentityPredicate(
        SqlExpr? condition)
    {
        // AND is not searched here, and parentheses are unwrapped only when they hold one
        // expression. So database_id = DB_ID() AND x = 1 returns false, and so does a null
        // condition.
        for (var current = condition; ;)
        {
            if (current is SqlEql equality)
            {
                return IsDatabaseIdIdentityEquality(equality.Left, equality.Right)
                    || IsDatabaseIdIdentityEquality(equality.Right, equality.Left);
            }

            if (current is SqlParenthesizedExpr { Expr.Count: 1 } parenthesized)
            {
                current = parenthesized.Expr.First;
                continue;
            }

            return false;
        }
    }

    /// <summary>
    /// True for a derived table whose correlation name is <c>database_recovery_status</c>.
    /// </summary>
    private static bool HasViewCorrelationName(SqlDerivedTableFactor derived)
    {
        // With no AS correlation option, or one whose name has no value, the result is false.
        var correlation = derived.GetOption<SqlAsCorrelationName>();
        if (correlation?.CorrelationName is not { HasValue: true } namedCorrelation)
        {
            return false;
        }

        var bareName = namedCorrelation.Value.GetName(NameFormat.Original).StripIdentifierDelimiters();
        return RecoveryStatusViewName.Equals(bareName, StringComparison.OrdinalIgnoreCase);
    }

    private static bool IsDatabaseIdIdentityEquality(
        SqlExpr columnSide,
        SqlExpr identitySide)
    {
        return IsNamedColumn(columnSide, DatabaseIdColumnName)
            && IsDatabaseIdentityExpression(identitySide);
    }

    /// <summary>
    /// True for a <c>DB_ID</c> call, a host parameter, a name expression, or parentheses
    /// that contain any such expression.
    /// </summary>
    private static bool IsDatabaseIdentityExpression(SqlExpr expression)
    {
        // Any name or host parameter counts, so database_id = @id and database_id =
        // other.database_id both match. DB_ID matches with any arguments, since only the function
        // name is compared.
        return expression switch
        {
            SqlFunctionExpr function => IsDbIdCall(function),
            SqlParenthesizedExpr { Expr.Count: > 0 } parenthesized =>
                parenthesized.Expr.OfType<SqlExpr>().Any(IsDatabaseIdentityExpression),
            SqlHostParameterName or SqlExprName => true,
            _ => false,
        };
    }

    private static bool IsDbIdCall(SqlFunctionExpr function)
    {
        var functionName = FunctionArgumentUtils.GetFunctionName(function, Original);
        return "DB_ID".Equals(functionName, StringComparison.OrdinalIgnoreCase);
    }

    private static bool IsNamedColumn(SqlExpr expression, string columnName)
    {
        // A qualified reference contributes only its last part, so drs.database_id matches. Any
        // other expression maps to an empty string, which cannot equal database_id.
        var bareName = (expression switch
        {
            TSqlQualifiedNameExpr qualified => qualified.Right.GetName(Normalized),
            TSqlSingleNameExpr single => single.GetName(Normalized),
            _ => string.Empty,
        }).StripIdentifierDelimiters();

        return columnName.Equals(bareName, StringComparison.OrdinalIgnoreCase);
    }
}
