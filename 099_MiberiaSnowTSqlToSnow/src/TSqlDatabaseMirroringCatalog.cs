using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Identifies the sys.database_mirroring catalog view and the EXISTS predicate that
/// sys.sp_dbmmonitoraddmonitoring uses to evaluate database mirroring state.
/// </summary>
public static class TSqlDatabaseMirroringCatalog
{
    /// <summary>
    /// SQL Server system-catalog schema name that distinguishes sys.database_mirroring
    /// from a user-defined dbo catalog view with the same object name.
    /// </summary>
    private const string SourceSchemaName = "sys";

    /// <summary>
    /// Final object-name segment of the EXISTS predicate emitted by
    /// sys.sp_dbmmonitoraddmonitoring to inspect database mirroring state.
    /// </summary>
    private const string DatabaseMirroringViewName = "database_mirroring";

    /// <summary>
    /// Final column segment of the mirroring GUID predicate checked inside the
    /// EXISTS subquery.
    /// </summary>
    private const string MirroringGuidColumnName = "mirroring_guid";

    /// <summary>
    /// Minimum number of name segments required to decide whether a selected relation has
    /// an explicit schema as well as an object segment.
    /// </summary>
    private const int QualifiedNameMinimumSegmentCount = 2;

    /// <summary>
    /// Detects an EXISTS predicate selecting from sys.database_mirroring with a
    /// mirroring_guid IS NOT NULL filter.
    /// </summary>
    public static bool IsDatabaseMirroringExistsPredicate(
        SqlExpr expression,
        IAnsiSymbolResolver symbolResolver,
        ISystemCatalogMapper systemCatalogMapper)
    {
        // Only an EXISTS whose subquery is a plain SqlSelect qualifies. Any other query expression
        // kind returns false.
        if (expression is not SqlExistsPredicate
            {
                TableSubQuery.QueryExpression: SqlSelect selectNode
            })
        {
            return false;
        }

        var fromClause = selectNode.SelectBody.FromClause;
        // A FROM clause with at least one table factor resolving to the builtin view is enough.
        // Other tables or factor kinds in the same FROM do not prevent a match.
        if (fromClause is null
            || !fromClause.Tables.OfType<SqlTableOrQueryFactor>()
                .Any(tableFactor => IsDatabaseMirroringCatalog(
                    tableFactor,
                    symbolResolver,
                    systemCatalogMapper)))
        {
            return false;
        }

        // A missing WHERE clause gives a null condition, which the predicate check rejects.
        return HasMirroringGuidIsNotNullPredicate(selectNode.SelectBody.WhereClause?.Condition);
    }

    /// <summary>
    /// Resolves the selected object symbol. sys is built in, so the qualified sys.database_mirroring
    /// spelling and actual dbo.database_mirroring shadow resolve to different symbols.
    /// </summary>
    public static bool IsDatabaseMirroringCatalog(
        SqlTableOrQueryFactor node,
        IAnsiSymbolResolver symbolResolver,
        ISystemCatalogMapper systemCatalogMapper)
    {
        // This syntactic check runs before symbol resolution. An unqualified database_mirroring is
        // rejected even if it would resolve to the sys view.
        if (!HasExplicitSysSchema(node.TableOrQuery))
        {
            return false;
        }

        var originalName = node.TableOrQuery.GetName();
        if (string.IsNullOrEmpty(originalName))
        {
            return false;
        }

        // The symbol is looked up by the full name as written, so sys.database_mirroring and a
        // dbo.database_mirroring resolve to different symbols.
        var selectedSymbol = symbolResolver.GetSymbol<IDdlSymbol>(originalName);
        // The symbol must be builtin, and its schema and object names must match sys and
        // database_mirroring, compared case-insensitively.
        return systemCatalogMapper.IsBuiltinViewOrTable(selectedSymbol)
            && selectedSymbol is not null
            && SourceSchemaName.Equals(
                selectedSymbol.SchemaName,
                StringComparison.OrdinalIgnoreCase)
            && DatabaseMirroringViewName.Equals(
                selectedSymbol.ObjectName,
                StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Requires an explicit sys schema qualifier immediately before the catalog view
    /// name. Other schemas can shadow this built-in catalog view.
    /// </summary>
    private static bool HasExplicitSysSchema(ISqlName tableOrQuery)
    {
        var nameSegments = tableOrQuery.Names.ToList();
        // A one-segment name such as database_mirroring has no schema to inspect and is rejected.
        if (nameSegments.Count < QualifiedNameMinimumSegmentCount)
        {
            return false;
        }

        // The second-to-last segment is the schema. For example, master.[sys].[database_mirroring]
        // yields [sys], which is compared as sys after delimiter stripping.
        return SourceSchemaName.Equals(
            CommonUtils.StripIdentifierDelimiters(nameSegments[^QualifiedNameMinimumSegmentCount]),
            StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Requires the actual mirroring-session predicate inside the EXISTS subquery, without
    /// relying on the procedure name or comment text.
    /// </summary>
    private static bool HasMirroringGuidIsNotNullPredicate(SqlExpr? condition) =>
        condition switch
        {
            TSqlIs { Right: SqlLiteralExpr { Literal.Kind: LiteralKind.NULL }, Not.HasValue: true } predicate =>
                IsMirroringGuidColumn(predicate.Left),
            SqlAnd predicate =>
                HasMirroringGuidIsNotNullPredicate(predicate.Left)
                    || HasMirroringGuidIsNotNullPredicate(predicate.Right),
            SqlParenthesizedExpr parenthesized =>
                parenthesized.Expr.OfType<SqlExpr>().Any(HasMirroringGuidIsNotNullPredicate),
            _ => false,
        };

    /// <summary>
    /// Accepts the mirroring_guid predicate written as a simple or table-qualified name.
    /// </summary>
    private static bool IsMirroringGuidColumn(SqlExpr expression)
    {
        // For a qualified name only the right-hand segment is checked, so any table qualifier or
        // alias is accepted. Other expression shapes yield no column name and fail the comparison.
        var columnName = expression switch
        {
            TSqlQualifiedNameExpr qualifiedName => qualifiedName.Right.GetName(),
            TSqlSingleNameExpr singleName => singleName.GetName(),
            _ => string.Empty,
        };

        return MirroringGuidColumnName.Equals(
            CommonUtils.StripIdentifierDelimiters(columnName),
            StringComparison.OrdinalIgnoreCase);
    }
}
