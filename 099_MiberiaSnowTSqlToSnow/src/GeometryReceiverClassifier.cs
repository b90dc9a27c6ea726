/*
 * Decides whether a method receiver is a GEOMETRY column by resolving it against the FROM sources
 * of the nearest enclosing SELECT. IsGeometry accepts only a bare column name or a name with a
 * one-part qualifier and passes it to GetFromTableColumnType, which walks the query sources
 * indexed for that SELECT. Column types come only from declared tables that are not CTEs and whose
 * column lists are non-empty and unaltered. A type is returned only when exactly one source
 * matches, so other receiver shapes, a missing FROM clause or an ambiguous match all give false.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.TSqlToSnow.XML;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Resolves geometry ownership from a method receiver.
/// </summary>
/// <remarks>
/// Declaration symbols decide actual GEOMETRY objects.
/// </remarks>
public interface ITSqlGeometryReceiverClassifier
{
    /// <summary>
    /// Returns whether the expression owns GEOMETRY methods.
    /// </summary>
    /// <param name="receiver">The expression evaluated
    /// for its own type.</param>
    /// <param name="ctx">The active translation state with the original
    /// invocation parents.</param>
    bool IsGeometry(SqlExpr receiver, TSqlToSnowContext ctx);
}

/// <summary>
/// Default geometry ownership classifier.
/// </summary>
[Export(typeof(ITSqlGeometryReceiverClassifier))]
public sealed class TSqlGeometryReceiverClassifier
    : ITSqlGeometryReceiverClassifier
{
    /// <inheritdoc />
    public bool IsGeometry(SqlExpr receiver, TSqlToSnowContext ctx)
    {
        // A qualified name whose left part is not a single name, and any other expression, maps to
        // null and so to false.
        SqlSymbolType? ownerType = receiver switch
        {
            TSqlSingleNameExpr bareColumn =>
                // SQL Server only grants that bare form a sole visible column.
                GetFromTableColumnType(
                    qualifier: null,
                    column: bareColumn,
                    ctx),
            TSqlQualifiedNameExpr
            {
                Left: TSqlSingleNameExpr qualifier,
                Right: var column
            } => GetFromTableColumnType(qualifier, column, ctx),
            _ => null,
        };
        return ownerType?.Value == SqlType.Geometry;
    }

    private static SqlSymbolType? GetFromTableColumnType(
        TSqlSingleNameExpr? qualifier,
        TSqlSingleNameExpr column,
        TSqlToSnowContext ctx)
    {
        // The nearest SELECT in the parent chain supplies the sources; with no SELECT, or with an
        // erroneous FROM clause, no owner is resolved.
        var parents = ctx.GetParents();
        var select = parents.FirstOfType<SqlSelect>(ctx);
        if (select?.SelectBody.FromClause is not { IsError: false })
        {
            return null;
        }

        var resolver = ctx.SymbolResolver;
        // FROM labels are direct exposed names, not reusable multipart identities.
        var columnKey = resolver.KeyFactory.CreateKey(
            column.GetName(NameFormat.OriginalCase));
        // A non-null tableKey puts the loop in qualified mode; a qualifier whose key cannot be
        // built ends the lookup instead of falling back to a bare search.
        string? tableKey = null;
        if (qualifier is not null)
        {
            tableKey = resolver.KeyFactory.CreateKey(
                qualifier.GetName(NameFormat.OriginalCase))?.Key;
            if (tableKey is null)
            {
                return null;
            }
        }

        SqlSymbolType? sourceType = null;
        var matchingSources = 0;
        var querySources = TSqlXmlQuerySourceIndex.Get(
            select,
            parents,
            resolver.KeyFactory);
        foreach (var source in querySources.Sources)
        {
            if (tableKey is not null)
            {
                if (!string.Equals(
                        source.ExposedKey,
                        tableKey,
                        StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                // Every source whose exposed label matches is counted, even one lacking the
                // column, so two matching labels (count 2), or one label without a declared column
                // (count 1, null type), both end in null.
                matchingSources++;
                if (TryGetDeclaredColumn(source, columnKey, ctx, out var qualified))
                {
                    sourceType = qualified.Type;
                }

                continue;
            }

            // In bare mode only sources that declare the column count; a column found in two
            // joined tables gives a count of 2 and so null.
            if (!TryGetDeclaredColumn(source, columnKey, ctx, out var bare))
            {
                continue;
            }

            // A bare read accepts exactly one typed owner.
            sourceType = bare.Type;
            matchingSources++;
        }

        return matchingSources == 1 ? sourceType : null;
    }

    private static bool TryGetDeclaredColumn(
        TSqlXmlQuerySourceIndex.Source source,
        ISymbolKey columnKey,
        TSqlToSnowContext ctx,
        [NotNullWhen(true)] out IColumnSymbol? column)
    {
        column = null;
        // Sources carrying CTE columns are skipped, and a null column key stops the check before
        // GetSymbol is reached.
        if (source.CteColumns is null
            && ReadDeclaredTable(source, ctx) is { } table
            // Tables with altered columns are not trusted as column owners.
            && !table.HasAlteredColumns
            && DeclaresColumns(table)
            && columnKey is not null
            && table.GetSymbol(columnKey) is IColumnSymbol tableColumn)
        {
            column = tableColumn;
        }

        return column is not null;
    }

    private static ITableSymbol? ReadDeclaredTable(
        TSqlXmlQuerySourceIndex.Source source,
        TSqlToSnowContext ctx)
    {
        var resolver = ctx.SymbolResolver;
        string? tableKey = source.TableKey;
        // A name whose key equals a CTE of the current routine, or that the resolver maps to a CTE
        // symbol, never reaches the table lookup.
        return tableKey is not null
            && !IsRoutineCommonTableExpression(tableKey, ctx)
            && resolver.GetSymbol(resolver.KeyFactory.CreateKey(source.TableName))
                is not ICommonTableExpressionSymbol
            ? resolver.GetSymbol<ITableSymbol>(source.TableName)
            : null;
    }

    private static bool DeclaresColumns(ITableSymbol table)
    {
        return !table.TypeElementNameList.IsEmpty;
    }

    private static bool IsRoutineCommonTableExpression(
        string tableKey,
        TSqlToSnowContext ctx)
    {
        // Each routine CTE name is keyed with the same factory and compared ignoring case; a name
        // whose key is null never matches.
        foreach (var cteName in ctx.SourceCteNames)
        {
            if (string.Equals(
                ctx.SymbolResolver.KeyFactory.CreateKey(cteName)?.Key,
                tableKey,
                StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }
}
