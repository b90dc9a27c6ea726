using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Rewrites references to system-catalog columns that have no direct counterpart into
/// expressions over their mapped sibling columns.
/// </summary>
public static class SystemCatalogDerivedColumn
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    // Owner raw name -> derived-column raw name -> translation over the mapped sibling columns.
    private static readonly Dictionary<string, Dictionary<string, Func<Func<string, SqlExpr>, SqlExpr>>> DerivedColumns =
        new(StringComparer.OrdinalIgnoreCase)
        {
            ["SYS.COLUMNS"] = new(StringComparer.OrdinalIgnoreCase)
            {
                // The scale is the numeric scale for numeric columns and the datetime
                // precision for date/time columns, otherwise zero.
                ["SCALE"] = column => FirstNonNull([
                    column("NUMERIC_SCALE"),
                    column("DATETIME_PRECISION")]),

                // Nullable and not an identity column.
                ["IS_NULLABLE"] = column => AllHold(column, [("IS_NULLABLE", "YES"), ("IS_IDENTITY", "NO")]),

                // A computed column is a virtual column.
                ["IS_COMPUTED"] = column => AllHold(column, [("KIND", "VIRTUAL_COLUMN")]),
            },
        };

    /// <summary>
    /// Derived columns whose expression is additionally decorated with a difference warning.
    /// </summary>
    private static readonly Dictionary<string, HashSet<string>> DifferenceMarkedColumns =
        new(StringComparer.OrdinalIgnoreCase)
        {
            ["SYS.COLUMNS"] = new(StringComparer.OrdinalIgnoreCase) { "IS_NULLABLE" },
        };

    /// <summary>
    /// Checks whether the given column of the given owner raw name is a derived column.
    /// </summary>
    public static bool IsDerived(string? sourceObjectName, string sourceColumnName)
        => TryGetRewrite(sourceObjectName, sourceColumnName, out _);

    /// <summary>
    /// Resolves the owner through the catalog mapper and checks whether the column is a
    /// derived column of the resolved owner.
    /// </summary>
    public static bool IsDerived(Snow.Common.ISystemCatalogMapper mapper, Miberia.AnsiSql.SymbolTable.Interfaces.IDdlSymbol? owner, string sourceColumnName)
        => owner != null
            && mapper.IsBuiltinViewOrTable(owner)
            && mapper.TryToMapColumn(owner, sourceColumnName, out var ownerRaw, out _)
            && IsDerived(ownerRaw, sourceColumnName);

    /// <summary>
    /// Builds the derived expression for the column over its sibling columns, or returns
    /// the target column unchanged when the column is not derived.
    /// </summary>
    public static SqlExpr Build(SqlExpr targetColumn, string? sourceObjectName, string sourceColumnName, TSqlToSnowContext ctx, Snow.Assessment.IEwiProcessor ewiProcessor)
    {
        if (!TryGetRewrite(sourceObjectName, sourceColumnName, out var rewrite))
        {
            return targetColumn;
        }
        var expr = rewrite(column => SiblingColumn(targetColumn, column, ctx));
        // Marks the derived value as possibly differing from the source column.
        if (CarriesDifferenceMarker(sourceObjectName, sourceColumnName))
        {
            ewiProcessor.AddEwiDecoration(expr, ctx, IssueName.ObjectOrTableHasDifferences, CommentPos.Same,
                CommonUtils.StripIdentifierDelimiters(sourceColumnName), sourceObjectName ?? string.Empty);
        }
        return SystemColumnProjectedName.KeepWhenProjected(expr, sourceColumnName, ctx);
    }

    private static bool CarriesDifferenceMarker(string? sourceObjectName, string sourceColumnName)
        => !string.IsNullOrEmpty(sourceObjectName)
           && DifferenceMarkedColumns.TryGetValue(sourceObjectName, out var columns)
           && columns.Contains(CommonUtils.StripIdentifierDelimiters(sourceColumnName));

    private static bool TryGetRewrite(string? sourceObjectName, string sourceColumnName, [NotNullWhen(true)] out Func<Func<string, SqlExpr>, SqlExpr>? rewrite)
    {
        rewrite = null;
        return !string.IsNullOrEmpty(sourceObjectName)
               && DerivedColumns.TryGetValue(sourceObjectName, out var columns)
               && columns.TryGetValue(CommonUtils.StripIdentifierDelimiters(sourceColumnName), out rewrite);
    }

    private static SqlExpr FirstNonNull(IReadOnlyList<SqlExpr> columns)
    {
        var args = columns.Select(column => Sql.Argument(column)).ToList();
        args.Add(Sql.Argument(Sql.SignedNumericLiteral(0) as SqlExpr));
        return Sql.FunctionExpr(Sql.SingleNameExpr("COALESCE"), Sql.ArgumentList(args.ToSeq<SqlArgumentBase, SqlComma>()));
    }

    private static SqlExpr AllHold(Func<string, SqlExpr> column, IReadOnlyList<(string Name, string Value)> conditions)
    {
        var predicate = conditions
            .Select(condition => (SqlExpr)Sql.Eql(column(condition.Name), Sql.LiteralExpr(condition.Value), null))
            .Aggregate((left, right) => (SqlExpr)Sql.And(left, right));
        List<SqlExpr> items = [predicate];
        return Sql.ParenthesizedExpr(items);
    }

    /// <summary>
    /// Sibling reference shaped like the call's own column: a qualified reference is
    /// rebuilt against the same qualifier; an unqualified reference stays bare.
    /// </summary>
    private static SqlExpr SiblingColumn(SqlExpr targetColumn, string columnName, TSqlToSnowContext ctx)
    {
        if (targetColumn is TSqlQualifiedNameExpr qualified)
        {
            return qualified.Copy(null, null, TSqlEmit.Instance.SingleNameExpr(Sql.Ident(columnName)), ctx);
        }
        return TSqlEmit.Instance.SingleNameExpr(Sql.Ident(columnName));
    }
}
